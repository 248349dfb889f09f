/*
 * Slot that holds one child element for a parent element; subclasses supply the storage through
 * GetDragElement and SetDragElement. Dispose forwards to the held element at the same level.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Privibex.Resources;

namespace Privibex
{
	abstract class C_DragElementAbsorber
	{
		protected string m_TreePrefix = "";
		protected C_DragElement	mp_ParentDragElement;

		public C_DragElementAbsorber()

		{
		}
		public C_DragElementAbsorber(C_DragElement pParentDragElement_)
		{
			mp_ParentDragElement = pParentDragElement_;
		}
		public C_DragElementAbsorber(String TreePrefixID_, C_DragElement pParentDragElement_)
		{
			mp_ParentDragElement = pParentDragElement_;
			m_TreePrefix = C_RM.GetString(TreePrefixID_);
		}
		public virtual void Dispose(int iLevel_)
		{
			GetDragElement().Dispose(iLevel_);
		}

		public String TreePrefix
		{
			get
			{
				return m_TreePrefix;
			}
		}

		/// <summary>
		/// A slot without a parent element counts as constant.
		/// </summary>
		public virtual bool IsConstType()
		{
			return mp_ParentDragElement == null;
		}
		public C_DragElement GetParentDragElement()
		{
			return mp_ParentDragElement;
		}
		public virtual C_DragElement GetDragElement()
		{
			return null;
		}
		public abstract void SetDragElement(C_DragElement rDragElement_);
	}
}
