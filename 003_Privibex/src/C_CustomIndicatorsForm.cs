/*
 * Hosts two tabs over the indicator factory's custom items, a tree of global trading-system items
 * and a control for .NET add-ins, and routes the main window's shared Edit menu to whichever tab
 * is selected. Only one instance exists at a time, kept in a static field that OpenForm fills and
 * Dispose clears. The private constructor registers seven menu handlers, each pairing an On_Edit
 * action with a main-form enable callback. The EnableEdit methods switch those handlers on or off,
 * and the add-ins control also calls them through I_CutCopyPaste. Activation, tab changes and tree
 * selection recompute which Edit commands apply, and deactivation passes the handler list its
 * Deactivate call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Privibex.Resources;

namespace Privibex
{
	//dddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddd
	//
	// Class name:  C_CustomIndicatorsForm
	//
	//dddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddd
	internal class C_CustomIndicatorsForm : System.Windows.Forms.Form, I_CutCopyPaste
	{
		//   *************************
		//   *                       *
		//   *  Component Designer   *
		//   *                       *
		//   *************************
		#region Component Designer
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Both content controls edit data owned by the indicator factory; the private constructor
		/// binds them to it, not InitializeComponent.
		/// </summary>
		private Privibex.C_NET_ADDInsUserControl m_NET_ADDInsUserControl;
		private Privibex.C_TradingSystemItemTreeCtrl m_TradingSystemItemTreeCtrl;
		/// <summary>
		/// The selected tab decides which control receives every Edit command, because each On_Edit
		/// method compares SelectedTab with the two pages.
		/// </summary>
		private System.Windows.Forms.TabControl m_TabControl;
		private System.Windows.Forms.TabPage m_GlobalItemsTabPage;
		private System.Windows.Forms.TabPage m_NET_AddInsTabPage;

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  Dispose
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose clears the singleton reference and the designer components;
			// a finalizer call goes straight to the base class.
			if( disposing )
			{
				// mark as disposed
				mp_CustomIndicatorsForm = null;
				// The designer container exists only when components were added to it, so it is
				// checked before disposing.
				if( components != null )
				{
					components.Dispose();
				}
			}
			// The base call runs in both cases so the window and its child controls are released.
			base.Dispose( disposing );
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  InitializeComponent
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Privibex.C_CustomIndicatorsForm));
			this.m_TabControl = new System.Windows.Forms.TabControl();
			this.m_GlobalItemsTabPage = new System.Windows.Forms.TabPage();
			this.m_TradingSystemItemTreeCtrl = new Privibex.C_TradingSystemItemTreeCtrl();
			this.m_NET_AddInsTabPage = new System.Windows.Forms.TabPage();
			this.m_NET_ADDInsUserControl = new Privibex.C_NET_ADDInsUserControl();
			this.m_TabControl.SuspendLayout();
			this.m_GlobalItemsTabPage.SuspendLayout();
			this.m_NET_AddInsTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TabControl
			// 
			this.m_TabControl.Controls.Add(this.m_GlobalItemsTabPage);
			this.m_TabControl.Controls.Add(this.m_NET_AddInsTabPage);
			this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabControl.Location = new System.Drawing.Point(0, 0);
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.SelectedIndex = 0;
			this.m_TabControl.Size = new System.Drawing.Size(691, 415);
			this.m_TabControl.TabIndex = 0;
			this.m_TabControl.SelectedIndexChanged += new System.EventHandler(this.On_TabControlSelectedIndexChanged);
			// 
			// m_GlobalItemsTabPage
			// 
			this.m_GlobalItemsTabPage.Controls.Add(this.m_TradingSystemItemTreeCtrl);
			this.m_GlobalItemsTabPage.Location = new System.Drawing.Point(4, 22);
			this.m_GlobalItemsTabPage.Name = "m_GlobalItemsTabPage";
			this.m_GlobalItemsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_GlobalItemsTabPage.Size = new System.Drawing.Size(683, 389);
			this.m_GlobalItemsTabPage.TabIndex = 0;
			this.m_GlobalItemsTabPage.Text = "Globale Elemente";
			this.m_GlobalItemsTabPage.UseVisualStyleBackColor = true;
			// 
			// m_TradingSystemItemTreeCtrl
			// 
			this.m_TradingSystemItemTreeCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TradingSystemItemTreeCtrl.Location = new System.Drawing.Point(3, 3);
			this.m_TradingSystemItemTreeCtrl.Name = "m_TradingSystemItemTreeCtrl";
			this.m_TradingSystemItemTreeCtrl.Size = new System.Drawing.Size(677, 383);
			this.m_TradingSystemItemTreeCtrl.TabIndex = 0;
			this.m_TradingSystemItemTreeCtrl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_TradingSystemItemTreeCtrl_AfterSelect);
			// 
			// m_NET_AddInsTabPage
			// 
			this.m_NET_AddInsTabPage.Controls.Add(this.m_NET_ADDInsUserControl);
			this.m_NET_AddInsTabPage.Location = new System.Drawing.Point(4, 22);
			this.m_NET_AddInsTabPage.Name = "m_NET_AddInsTabPage";
			this.m_NET_AddInsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_NET_AddInsTabPage.Size = new System.Drawing.Size(683, 389);
			this.m_NET_AddInsTabPage.TabIndex = 1;
			this.m_NET_AddInsTabPage.Text = ".NET Add-Ins";
			this.m_NET_AddInsTabPage.UseVisualStyleBackColor = true;
			// 
			// m_NET_ADDInsUserControl
			// 
			this.m_NET_ADDInsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_NET_ADDInsUserControl.Location = new System.Drawing.Point(3, 3);
			this.m_NET_ADDInsUserControl.Name = "m_NET_ADDInsUserControl";
			this.m_NET_ADDInsUserControl.Size = new System.Drawing.Size(677, 383);
			this.m_NET_ADDInsUserControl.TabIndex = 0;
			// 
			// C_CustomIndicatorsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(691, 415);
			this.Controls.Add(this.m_TabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "C_CustomIndicatorsForm";
			this.ShowInTaskbar = false;
			this.Text = "Globale Variable, Funktionen, Indikatoren und Signale";
			this.Deactivate += new System.EventHandler(this.On_CustomIndicatorsFormDeactivate);
			this.Activated += new System.EventHandler(this.On_CustomIndicatorsFormActivated);
			this.m_TabControl.ResumeLayout(false);
			this.m_GlobalItemsTabPage.ResumeLayout(false);
			this.m_NET_AddInsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Holds every handler created in the constructor, so the form's Deactivate event can reach
		/// all of them with one call.
		/// </summary>
		private C_MenuHandlerList m_MenuHandlerList = new C_MenuHandlerList();

		/// <summary>
		/// Each handler comes from m_MenuHandlerList.Add and is used by the matching EnableEdit
		/// method; only the private constructor sets them, while the public one just builds the
		/// controls.
		/// </summary>
		private C_MenuHandler m_EditDeleteMenuHandler;
		private C_MenuHandler m_EditInsertMenuHandler;
		private C_MenuHandler m_EditDeleteAllMenuHandler;
		private C_MenuHandler m_EditCutMenuHandler;
		private C_MenuHandler m_EditCopyMenuHandler;
		private C_MenuHandler m_EditPasteMenuHandler;
		private C_MenuHandler m_EditPropertiesMenuHandler;

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		//  Constructor
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		public C_CustomIndicatorsForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		//  Constructor
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private C_CustomIndicatorsForm( System.Windows.Forms.Form pMdiParent_ )
		{
			// The form opens as an MDI child of the window passed to OpenForm.
			MdiParent = pMdiParent_;

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The tree is initialized before it receives its item, and it gets the factory's
			// custom items through GetCustomItemsPtrRef, so edits in the tree act on the factory's
			// data.
			m_TradingSystemItemTreeCtrl.Initialize();
			C_IndicatorFactory IndicatorFactory = C_IndicatorFactory.GetFactory();
			m_TradingSystemItemTreeCtrl.SetTradingSystemItem( IndicatorFactory.GetCustomItemsPtrRef() );

			// The add-ins control works on the NET_AddIns collection of the same custom items and
			// reports which Edit commands apply back through this form's I_CutCopyPaste methods.
			m_NET_ADDInsUserControl.NET_AddIns = IndicatorFactory.GetCustomItems().NET_AddIns;
			m_NET_ADDInsUserControl.CutCopyPasteInterface = this;

			// Each Add pairs the action run when the command fires with the main form's enable
			// callback, so C_MainForm.m_MainForm must already exist; Insert uses a callback that
			// takes text, so the menu can show what will be inserted.
			m_EditDeleteMenuHandler       = m_MenuHandlerList.Add( new MenuDelegate( On_EditDelete ),        new D_EnableMenuItemDelegate( C_MainForm.m_MainForm.EnableEditDelete ) );
			m_EditInsertMenuHandler       = m_MenuHandlerList.Add( new MenuDelegate( On_EditInsert ),        new D_EnableMenuItemWithTextDelegate( C_MainForm.m_MainForm.EnableEditInsert ) );
			m_EditDeleteAllMenuHandler    = m_MenuHandlerList.Add( new MenuDelegate( On_EditDeleteAll ),     new D_EnableMenuItemDelegate( C_MainForm.m_MainForm.EnableEditDeleteAll ) );
			m_EditCutMenuHandler          = m_MenuHandlerList.Add( new MenuDelegate( On_EditCut ),           new D_EnableMenuItemDelegate( C_MainForm.m_MainForm.EnableEditCut ) );
			m_EditCopyMenuHandler         = m_MenuHandlerList.Add( new MenuDelegate( On_EditCopy ),          new D_EnableMenuItemDelegate( C_MainForm.m_MainForm.EnableEditCopy ) );
			m_EditPasteMenuHandler        = m_MenuHandlerList.Add( new MenuDelegate( On_EditPaste ),         new D_EnableMenuItemDelegate( C_MainForm.m_MainForm.EnableEditPaste ) );
			m_EditPropertiesMenuHandler   = m_MenuHandlerList.Add( new MenuDelegate( On_EditProperties ),    new D_EnableMenuItemDelegate( C_MainForm.m_MainForm.EnableEditProperties ) );
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  OpenForm
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		static private C_CustomIndicatorsForm mp_CustomIndicatorsForm = null;

		/// <summary>
		/// The first call creates and shows the form; later calls only restore it from minimized
		/// and bring it to the front, without rebinding any data.
		/// </summary>
		static public void OpenForm( System.Windows.Forms.Form pMdiParent_ )
		{
			if( mp_CustomIndicatorsForm == null )
			{
				mp_CustomIndicatorsForm = new C_CustomIndicatorsForm( pMdiParent_ );
				mp_CustomIndicatorsForm.Show();
			}
			else
			{
				// A minimized window is first set back to Normal so that BringToFront shows it at
				// full size.
				if( mp_CustomIndicatorsForm.WindowState == FormWindowState.Minimized )
				{
                    mp_CustomIndicatorsForm.WindowState = FormWindowState.Normal;
				}
				mp_CustomIndicatorsForm.BringToFront();
			}
		}


		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  IsOpen
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		static public bool IsOpen()
		{
			// True from creation until Dispose clears the static reference.
			return( mp_CustomIndicatorsForm != null );
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  CloseForm
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		static public void CloseForm()
		{
			// Does nothing when no form is open; Close on a form shown with Show disposes it, and
			// that runs Dispose, which clears mp_CustomIndicatorsForm.
			if( mp_CustomIndicatorsForm != null )
			{
				mp_CustomIndicatorsForm.Close();
            }
		}

		
		#region I_CutCopyPase Interface

		/// <summary>
		/// These are called by this form's update methods and by the add-ins control; each one only
		/// forwards the state to its handler.
		/// </summary>
		public void EnableEditCut( bool bEnable_ )
		{
			m_EditCutMenuHandler.Enable( bEnable_ );
		}

		public void EnableEditCopy( bool bEnable_ )
		{
			m_EditCopyMenuHandler.Enable( bEnable_ );
		}

		public void EnableEditPaste( bool bEnable_ )
		{
			m_EditPasteMenuHandler.Enable( bEnable_ );
		}

		public void EnableEditDelete( bool bEnable_ )
		{
			m_EditDeleteMenuHandler.Enable( bEnable_ );
		}

		/// <summary>
		/// Insert takes a label instead of a flag: callers pass null where the other commands get
		/// false, and a label where they get true.
		/// </summary>
		public void EnableEditInsert( string pNewItemText_ )
		{
			m_EditInsertMenuHandler.Enable( pNewItemText_ );
		}

		public void EnableEditDeleteAll( bool bEnable_ )
		{
			m_EditDeleteAllMenuHandler.Enable( bEnable_ );
		}

		public void EnableEditProperties( bool bEnable_ )
		{
			m_EditPropertiesMenuHandler.Enable( bEnable_ );
		}

		#endregion
		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  ActivateTradingSystemItemTree
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void ActivateTradingSystemItemTree( C_TradingSystemItemTreeCtrl rTreeCtrl_ )
		{
			// Paste depends only on the tree's clipboard check, so it is set before the selection
			// test, while every other command needs a selected node.
			EnableEditPaste( rTreeCtrl_.IsPastePossible() );
			if( rTreeCtrl_.SelectedNode != null )
			{
				EnableEditCopy( true );
				// Cut and Delete share one check because a cut also removes the node.
				bool bIsDeletePossible = rTreeCtrl_.IsDeletePossible();
				EnableEditCut( bIsDeletePossible );
				EnableEditDelete( bIsDeletePossible );
				EnableEditInsert( rTreeCtrl_.GetNewMenuName() );
				EnableEditProperties( rTreeCtrl_.IsPropertiesPossible() );
			}
			else
			{
				EnableEditCopy( false );
				EnableEditCut( false );
				EnableEditDelete( false );
				EnableEditInsert( null );
				EnableEditProperties( false );
			}
		}
		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditCopy
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditCopy()
		{
			// The casts to object make both sides compare as references; if a page other than
			// these two is selected, nothing happens.
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				// The tree's click handlers are reused here, so null is passed for sender and
				// arguments.
				m_TradingSystemItemTreeCtrl.Copy_Clicked( null, null );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				m_NET_ADDInsUserControl.On_CopyMenuItemClick( null, null );
			}
		}

		/// <summary>
		/// Switches every command off, including Delete All, which the tree's update path never
		/// sets.
		/// </summary>
		private void DeactivateControlDelegates()
		{
			EnableEditCut( false );
			EnableEditCopy( false );
			EnableEditPaste( false );
			EnableEditDelete( false );
			EnableEditDeleteAll( false );
			EnableEditInsert( null );
			EnableEditProperties( false );
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditCut
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditCut()
		{
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				m_TradingSystemItemTreeCtrl.Cut_Clicked( null, null );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				// The add-ins tab has no single cut action, so a cut is done as a copy followed by
				// a delete.
				m_NET_ADDInsUserControl.On_CopyMenuItemClick( null, null );
				m_NET_ADDInsUserControl.On_DeleteMenuItemClick( null, null );
			}
		}
		
		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditPaste
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditPaste()
		{
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				m_TradingSystemItemTreeCtrl.Paste_Clicked( null, null );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				m_NET_ADDInsUserControl.On_PasteMenuItemClick( null, null );
			}
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditDelete
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditDelete()
		{
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				m_TradingSystemItemTreeCtrl.Delete_Clicked( null, null );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				m_NET_ADDInsUserControl.On_DeleteMenuItemClick( null, null );
			}
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditInsert
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditInsert()
		{
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				m_TradingSystemItemTreeCtrl.New_Clicked( null, null );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				m_NET_ADDInsUserControl.On_AddNET_CodeItem();
			}
		}
		
		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditDeleteAll
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditDeleteAll()
		{
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				m_NET_ADDInsUserControl.On_DeleteAllMenuItemClick( null, null );
			}
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_EditProperties
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_EditProperties()
		{
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				m_TradingSystemItemTreeCtrl.Properties_Clicked( null, null );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				// nichts
			}
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_AddNET_CodeItemMenuItemClick
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_AddNET_CodeItemMenuItemClick(object sender, System.EventArgs e)
		{
			m_NET_ADDInsUserControl.On_AddNET_CodeItem();
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_DeleteNET_CodeItemMenuItemClick
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_DeleteNET_CodeItemMenuItemClick(object sender, System.EventArgs e)
		{
			m_NET_ADDInsUserControl.On_DeleteMenuItemClick( sender, e );
		}


		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_CustomIndicatorsFormActivated
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_CustomIndicatorsFormActivated(object sender, System.EventArgs e)
		{
			// Rebuilds the menu state each time the form gains focus, following the tab-change
			// logic but deciding Insert for the tree differently.
			if( ( object )m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				EnableEditPaste( m_TradingSystemItemTreeCtrl.IsPastePossible() );
				// Delete All is switched off whenever the tree tab is active.
				EnableEditDeleteAll( false );
				if( m_TradingSystemItemTreeCtrl.SelectedNode != null )
				{
					EnableEditCopy( true );
					bool bIsDeletePossible = m_TradingSystemItemTreeCtrl.IsDeletePossible();
					EnableEditCut( bIsDeletePossible );
					EnableEditDelete( bIsDeletePossible );
                    C_TradingSystemItem pTradingSystemItem = m_TradingSystemItemTreeCtrl.GetSelectedTradingSystemItem();
					C_TradingSystemItemList pTradingSystemItemList = pTradingSystemItem.GetTradingSystemItemList();
					// Insert is offered, with the drag-item label, only when the selected item has
					// no item list of its own; an item that has a list gets Insert disabled.
					if( pTradingSystemItemList == null )
					{
						EnableEditInsert( C_RM.GetString( "IDS_NEW_DRAG_ITEM" ) );
					}
					else
					{
						EnableEditInsert( null );
					}
					EnableEditProperties( m_TradingSystemItemTreeCtrl.IsPropertiesPossible() );
				}
				else
				{
					EnableEditCopy( false );
					EnableEditCut( false );
					EnableEditDelete( false );
					EnableEditInsert( null );
					EnableEditProperties( false );
				}
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				// The add-ins control sets its own commands through I_CutCopyPaste, and Insert is
				// then enabled with the new add-in label.
				m_NET_ADDInsUserControl.UpdateMenu();
                EnableEditInsert( C_RM.GetString( "IDS_NEW_ADD_IN" ) );
			}
		}
				
				
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_CustomIndicatorsFormDeactivate
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_CustomIndicatorsFormDeactivate(object sender, System.EventArgs e)
		{
			// Runs when another window takes focus; Activated sets the menu state up again on
			// return.
			m_MenuHandlerList.Deactivate();
		}

				
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  On_TabControlSelectedIndexChanged
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void On_TabControlSelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Everything is switched off first, so no command from the previous tab stays enabled
            // when the new tab does not set it.
            DeactivateControlDelegates();

            if( (object)m_TabControl.SelectedTab == m_GlobalItemsTabPage )
			{
				ActivateTradingSystemItemTree( m_TradingSystemItemTreeCtrl );
			}
			else if( ( object )m_TabControl.SelectedTab == m_NET_AddInsTabPage )
			{
				m_NET_ADDInsUserControl.UpdateMenu();
                EnableEditInsert( C_RM.GetString( "IDS_NEW_ADD_IN" ) );
			}
		}

		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  m_TradingSystemItemTreeCtrl_AfterSelect
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		private void m_TradingSystemItemTreeCtrl_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// A new tree selection changes which commands apply, so the tab-change logic runs
			// again; it ignores its arguments, so nulls are passed.
			On_TabControlSelectedIndexChanged( null, null );
		}

	}
}
