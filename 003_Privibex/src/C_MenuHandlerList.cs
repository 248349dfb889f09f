/*
 * C_ObsoleteSerialization reads nothing in its deserializing constructor and writes nothing in
 * GetObjectData, so it carries no state through serialization. C_MenuHandlerList builds menu
 * handlers through its Add overloads, keeps them in insertion order and returns each new handler
 * to the caller. Activate and Deactivate forward to every handler in that order.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
	[Serializable]
	public class C_ObsoleteSerialization:System.Runtime.Serialization.ISerializable
	{
		public C_ObsoleteSerialization(System.Runtime.Serialization.SerializationInfo info_,
			System.Runtime.Serialization.StreamingContext context_)
		{
		}
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info_,
			System.Runtime.Serialization.StreamingContext context_)
		{
		}
	}
	class C_MenuHandlerList
	{
		private System.Collections.Generic.List<C_MenuHandler> m_MenuHandlerList=new System.Collections.Generic.List<C_MenuHandler>();
		internal C_MenuHandlerList()
		{
		
		}
		/// <summary>
		/// Each call creates and appends a new handler, even when the same delegates were added
		/// before, so duplicates are kept.
		/// </summary>
		internal C_MenuHandler Add(MenuDelegate rMenuDelegate_,D_EnableMenuItemDelegate rEnableMenuItemDelegate_)
		{
			C_MenuHandler oMenuHandler=new C_MenuHandler(rMenuDelegate_,rEnableMenuItemDelegate_);
			m_MenuHandlerList.Add(oMenuHandler);
			return oMenuHandler;
		}
		internal C_MenuHandler Add(MenuDelegate rMenuDelegate_,D_EnableMenuItemWithTextDelegate rEnableMenuItemDelegate_)
		{
			C_MenuHandler oMenuHandler=new C_MenuHandler(rMenuDelegate_,rEnableMenuItemDelegate_);
			m_MenuHandlerList.Add(oMenuHandler);
			return oMenuHandler;
		}
		internal C_MenuHandler Add(MenuDelegate rMenuDelegate_,D_EnableMenuItemDelegate rEnableMenuItemDelegate_,Button rButton_)
		{
			C_MenuHandler oMenuHandler=new C_MenuHandler(rMenuDelegate_,rEnableMenuItemDelegate_,rButton_);
			m_MenuHandlerList.Add(oMenuHandler);
			return oMenuHandler;
		}
		/// <summary>
		/// The handlers are switched on in the order they were added; Deactivate walks the same
		/// order.
		/// </summary>
		internal void Activate()
		{
			for(int n=0;n<m_MenuHandlerList.Count;++n)
			{
				m_MenuHandlerList[n].Activate();
			}
		}
		internal void Deactivate()
		{
			for(int n=0;n<m_MenuHandlerList.Count;++n)
			{
				m_MenuHandlerList[n].Deactivate();
			}
		}
	}
}
