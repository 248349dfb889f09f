/*
 * Ties a menu item to the handler it runs and, if given, to a toolbar button, to a second menu
 * item, or to a master item whose button it shares. Enable attaches or clears the handler and
 * updates the enabled state of the item and of the related buttons. A click on the menu item, or
 * on the matching toolbar button, goes to RaiseEvent. RaiseEvent runs the handler, or clicks the
 * second menu item when no handler is set.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
	public class C_MenuItemWithButton
	{
		/// <summary>
		/// Set by Enable and read through mp_MasterButtomMenuItem by dependent items, which compute
		/// the shared button's state from it.
		/// </summary>
		public				bool							Enabled;

		MenuItem								mr_MenuItem;					// Das MenuItem (ist ein Menü-Eintrag)
		MenuItem								mp_SecondMenuItem;				// einen zweiten in der ButtonLeiste (,wenn dort mehr als einer zur Verfügung steht)
		C_MenuItemWithButton					mp_MasterButtomMenuItem;		// der für den Button
		ToolBarButton							mp_Button;						// und der Button muß linkend aufheacnader referenziert werden
		MenuDelegate MenuEvent=null;	// der eigentl. Event-Aufruf muß bei beiden aufgefangen werden.

		private event MenuDelegate mp_Event
		{
			add
			{
				MenuEvent += value;
			}
			remove
			{
				MenuEvent -= value;
			}
		}
				
		public C_MenuItemWithButton(MenuItem rMenuItem_)
		{
			mr_MenuItem					= rMenuItem_;
			// Starts from the menu item's own state until Enable is called.
			Enabled						= mr_MenuItem.Enabled;
			mp_Button					= null;
			mp_SecondMenuItem			= null;
			mp_MasterButtomMenuItem		= null;

			mr_MenuItem.Click			+= new EventHandler(MenuItem_Click);
		}

		public C_MenuItemWithButton(MenuItem rMenuItem_, MenuDelegate pMenuDelegate_) :
			this(rMenuItem_)
		{
			this.Enable(pMenuDelegate_);
		}

		public C_MenuItemWithButton(MenuItem rMenuItem_, ToolBarButton rButton_) :
			this(rMenuItem_)
		{
			mp_Button = rButton_;
			// ButtonClick fires for every button on the toolbar; ToolBar_ButtonClick filters for
			// this one by reference.
			mp_Button.Parent.ButtonClick	+= new ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
		}

		public C_MenuItemWithButton(MenuItem rMenuItem_, C_MenuItemWithButton rMasterButtomMenuItem_) :
			this(rMenuItem_)
		{
			mp_MasterButtomMenuItem = rMasterButtomMenuItem_;
		}

		public C_MenuItemWithButton(MenuItem rMenuItem_, C_MenuItemWithButton rMasterButtomMenuItem_, MenuDelegate pMenuDelegate_) :
			this(rMenuItem_, rMasterButtomMenuItem_)
		{
			this.Enable(pMenuDelegate_);
		}

		public C_MenuItemWithButton(MenuItem rMenuItem_, ToolBarButton rButton_, MenuDelegate pMenuDelegate_) :
			this(rMenuItem_, rButton_)
		{
			this.Enable(pMenuDelegate_);
		}
		
		public C_MenuItemWithButton(MenuItem rMenuItem_, ToolBarButton rButton_, MenuItem rSecondMenuItem_) :
			this(rMenuItem_, rButton_)
		{
			mp_SecondMenuItem			= rSecondMenuItem_;
		}

		public C_MenuItemWithButton(MenuItem rMenuItem_, ToolBarButton rButton_, MenuItem rSecondMenuItem_, MenuDelegate pMenuDelegate_) :
			this(rMenuItem_, rButton_, rSecondMenuItem_)
		{
			this.Enable(pMenuDelegate_);
		}

		public bool IsEnabled()
		{
			return mr_MenuItem.Enabled;
		}
		
		public void Enable(MenuDelegate pMenuDelegate_)
		{
			// A non-null delegate is added only when no handler is set yet, so a later non-null
			// call keeps the first handler; passing null removes the handler and disables the
			// item.
			if (pMenuDelegate_ != null)
			{
				if (MenuEvent==null)
				{
					this.MenuEvent += pMenuDelegate_;

					this.Enabled				= true;
				}
			}
			else 
			{
				MenuEvent = null;

				this.Enabled				= false;
			}

			mr_MenuItem.Enabled			= this.Enabled;

			if (mp_Button != null)
			{
				// The button stays usable while either this item or the second menu item is
				// enabled, since RaiseEvent can fall back to the second item.
				mp_Button.Enabled = this.Enabled || (mp_SecondMenuItem != null && mp_SecondMenuItem.Enabled);
			}
			
			if (mp_MasterButtomMenuItem != null)
			{
				// The master must have been built with a button; its button stays enabled while
				// either the master or this item is enabled.
				mp_MasterButtomMenuItem.mp_Button.Enabled = (mp_MasterButtomMenuItem.Enabled || this.Enabled);
			}
		}

		public void RaiseEvent()
		{
			// Without a handler the click is passed on to the second menu item, if there is one.
			if (MenuEvent != null)
				MenuEvent();
			else if (mp_SecondMenuItem != null)
			{
				mp_SecondMenuItem.PerformClick();
			}
		}

		private void MenuItem_Click(object sender, System.EventArgs e)
		{
			this.RaiseEvent();
		}

		private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if ( Object.ReferenceEquals(e.Button, mp_Button) )
			{
				this.RaiseEvent();
			}
		}
	}
}
