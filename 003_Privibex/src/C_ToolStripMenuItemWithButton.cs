/*
 * Binds a ToolStripMenuItem to one command delegate, optionally together with a toolbar button, a
 * second menu item or a master item. Clicks on the menu item or the button go to RaiseEvent, which
 * runs the delegate or, if none is held, clicks the second menu item. Enable attaches a delegate
 * and enables the item, or with null detaches it and disables it. It then copies that state to the
 * menu item, the button and the master's button. The constructors chain so that the one-argument
 * version runs first and hooks the menu item's Click.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
	//dddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddd
	//
	// Class name:  C_ToolStripMenuItemWithButton
	//
	//dddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddd
	internal class C_ToolStripMenuItemWithButton
	{
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Variable name:  mp_Event
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		System.Windows.Forms.ToolStripMenuItem mr_MenuItem;
		System.Windows.Forms.ToolStripMenuItem mp_SecondMenuItem;
		C_ToolStripMenuItemWithButton mp_MasterButtomMenuItem;
		System.Windows.Forms.ToolStripButton mp_Button;
		MenuDelegate mp_MenuDelegate = null;
		public bool Enabled;

		/// <summary>
		/// Private event accessors that only add to or remove from mp_MenuDelegate; Enable
		/// subscribes through it, while RaiseEvent invokes the field directly.
		/// </summary>
		private event MenuDelegate mp_Event
		{
			add
			{
				mp_MenuDelegate += value;
			}
			remove
			{
				mp_MenuDelegate -= value;
			}
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  Constructor()
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_ )
		{
			mr_MenuItem = rMenuItem_;
			// Enabled starts from the menu item's current state until Enable is called.
			Enabled = rMenuItem_.Enabled;
			mp_Button = null;
			mp_SecondMenuItem = null;
			mp_MasterButtomMenuItem = null;
			mr_MenuItem.Click += new System.EventHandler( MenuItem_Click );
		}

		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, MenuDelegate pMenuDelegate_ ) : this( rMenuItem_ )
		{
			Enable( pMenuDelegate_ );
		}

		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, System.Windows.Forms.ToolStripButton rButton_ ) : this( rMenuItem_ )
		{
			mp_Button = rButton_;
			mp_Button.Click += new System.EventHandler( ToolBar_ButtonClick );
		}
		
		
		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, C_ToolStripMenuItemWithButton rMasterButtomMenuItem_ ) : this( rMenuItem_ )
		{
			// A dependent item has no button of its own, but it keeps the master's button enabled
			// while it is enabled.
			mp_MasterButtomMenuItem = rMasterButtomMenuItem_;
		}

		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, C_ToolStripMenuItemWithButton rMasterButtomMenuItem_, MenuDelegate pMenuDelegate_ ) : this( rMenuItem_, rMasterButtomMenuItem_ )
		{
			Enable( pMenuDelegate_ );
		}

		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, System.Windows.Forms.ToolStripButton rButton_, MenuDelegate pMenuDelegate_ ) : this( rMenuItem_, rButton_ )
		{
			Enable( pMenuDelegate_ );
		}

		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, System.Windows.Forms.ToolStripButton rButton_, System.Windows.Forms.ToolStripMenuItem rSecondMenuItem_ ) : this( rMenuItem_, rButton_ )
		{
			mp_SecondMenuItem = rSecondMenuItem_;
		}
		
		
		public C_ToolStripMenuItemWithButton( System.Windows.Forms.ToolStripMenuItem rMenuItem_, System.Windows.Forms.ToolStripButton rButton_, System.Windows.Forms.ToolStripMenuItem rSecondMenuItem_, MenuDelegate pMenuDelegate_ ) : this( rMenuItem_, rButton_, rSecondMenuItem_ )
		{
			Enable( pMenuDelegate_ );
		}
		
		public bool IsEnabled()
		{
			return mr_MenuItem.Enabled;
		}

		public void Enable( MenuDelegate pMenuDelegate_ )
		{
			// A delegate is attached only when none is held: a second one is ignored, and Enabled
			// is left as it was, until Enable(null) clears the first.
			if( pMenuDelegate_ != null )
			{
				if( mp_MenuDelegate == null )
				{
					mp_Event += pMenuDelegate_;
					Enabled = true;
				}
			}
			else
			{
				mp_MenuDelegate = null;
				Enabled = false;
			}
			mr_MenuItem.Enabled = Enabled;
			if( mp_Button != null )
			{
				// The button stays usable while the second menu item is enabled, because
				// RaiseEvent falls back to clicking that item when no delegate is held.
				mp_Button.Enabled = Enabled || ( mp_SecondMenuItem != null && mp_SecondMenuItem.Enabled );
			}
			if( mp_MasterButtomMenuItem != null )
			{
				// The master's button is on if either item is enabled; the master must have been
				// built with a button.
				mp_MasterButtomMenuItem.mp_Button.Enabled = mp_MasterButtomMenuItem.Enabled || Enabled;
			}
		}

		public void RaiseEvent()
		{
			// With neither a delegate nor a second item, a click does nothing.
			if( mp_MenuDelegate != null )
			{
				mp_MenuDelegate();
			}
			else if( mp_SecondMenuItem != null )
			{
				mp_SecondMenuItem.PerformClick();
			}
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  MenuItem_Click
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void MenuItem_Click( object sender, System.EventArgs e )
		{
			RaiseEvent();
		}
		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  ToolBar_ButtonClick
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void ToolBar_ButtonClick( object sender, System.EventArgs e )
		{
			RaiseEvent();
		}
	}

}
