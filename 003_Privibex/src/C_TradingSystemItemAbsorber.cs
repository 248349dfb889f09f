/*
 * Abstract base for a slot that connects a child trading-system item to its parent item, with a
 * tree label prefix looked up from resources by ID. A slot with no parent reports itself as a
 * constant type.
 */
using System.Text;
using Privibex.Resources;

namespace Privibex
{
	abstract class C_TradingSystemItemAbsorber
	{
		#region Construction/Destruction
		public C_TradingSystemItemAbsorber()
		{
		}
		public C_TradingSystemItemAbsorber(C_TradingSystemItem pParentTradingSystemItem_)
		{
			mp_ParentTradingSystemItem = pParentTradingSystemItem_;
		}
		public C_TradingSystemItemAbsorber(string TreePrefixID_, C_TradingSystemItem pParentTradingSystemItem_)
		{
			mp_ParentTradingSystemItem = pParentTradingSystemItem_;
			m_TreePrefix = C_RM.GetString(TreePrefixID_);
		}
		/// <summary>
		/// Passes the call on to the held item. The base GetTradingSystemItem returns null, so a
		/// subclass must override that method for Dispose to work.
		/// </summary>
		public virtual void Dispose(int iLevel_)
		{
			GetTradingSystemItem().Dispose(iLevel_);
		}
		#endregion
		#region Callbacks
		public abstract void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_);
		#endregion
		#region Properties
		public string TreePrefix
		{
			get
			{
				return m_TreePrefix;
			}
		}
		#endregion
		#region Inquiries
		public virtual bool IsConstType()
		{
			return mp_ParentTradingSystemItem == null;
		}
		public C_TradingSystemItem GetParentTradingSystemItem()
		{
			return mp_ParentTradingSystemItem;
		}
		public virtual C_TradingSystemItem GetTradingSystemItem()
		{
			return null;
		}
		#endregion
		#region Data
		protected C_TradingSystemItem mp_ParentTradingSystemItem;
		protected string m_TreePrefix = "";
		#endregion
	}
}
