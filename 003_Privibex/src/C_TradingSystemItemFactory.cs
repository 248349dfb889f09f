/*
 * Abstract base for factories that create trading-system items, whether from a buffer, from a
 * parent, or by drag-and-drop. Every virtual member returns null, an empty string, or does nothing
 * unless a derived class overrides it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Privibex
{
	abstract class C_TradingSystemItemFactory
	{
		/// <summary>
		/// Never assigned here, so GetNamesAndKeys returns null unless a derived class fills it.
		/// </summary>
		protected List<C_TradingSystemItem> m_NamesAndKeys;

		public C_TradingSystemItemFactory(){ }

		public virtual C_TradingSystemItem GetNewFromBuffer( I_SerializeRead Buffer_ )
		{
			return null;
		}
		public virtual void GetNewTradingSystemItem( C_TradingSystemItem pParent_ ) { }
		public virtual C_TradingSystemItem GetNew(C_TradingSystemItem rTradingSystemItem_){ return null; }
		public virtual string GetNewMenuName(){ return "";}
		public virtual object Drop( IDataObject rDataObject_ ){ return null; }
		public virtual System.Type GetDropType() { return null; }
		public List<C_TradingSystemItem> GetNamesAndKeys()
		{
			return m_NamesAndKeys;
		}
	}
}
