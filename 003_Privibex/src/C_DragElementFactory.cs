/*
 * Base for factories that build and accept drag elements; here every member returns null or empty
 * or does nothing, so subclasses override what they support. A null drop type makes DropPossible
 * and Drop reject the matching case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Privibex
{
	abstract class C_DragElementFactory
	{
		protected List<C_DragElement>		m_NamesAndKeys;

		public C_DragElementFactory()
		{
		}

		public virtual C_DragElement GetNewFromBuffer(I_SerializeRead Buffer_)
		{
			return null;
		}
		public virtual void GetNewDragElement(C_DragElement pParent_)
		{
		}
		public virtual C_DragElement GetNew(C_DragElement rDragElement_)
		{
			return null;
		}

		public virtual System.String GetNewMenuName()
		{
			return "";
		}
		public virtual Object Drop(IDataObject rDataObject_)
		{
			return null;
		}
		public virtual System.Type GetDropType()
		{
			return null;
		}
		public List<C_DragElement> GetNamesAndKeys()
		{
			return m_NamesAndKeys;
		}
	}

	class C_EmptyDragElementFactory : C_DragElementFactory
	{
		/// <summary>
		/// Created on first request; the private constructor makes it the only instance, and it
		/// keeps all base defaults.
		/// </summary>
		static private C_EmptyDragElementFactory mp_Factory = null;
		static public C_EmptyDragElementFactory GetFactory()
		{
			if (mp_Factory == null)
			{
				mp_Factory = new C_EmptyDragElementFactory();
			}
			return mp_Factory;
		}
		private C_EmptyDragElementFactory()
		{
		}
	}

}
