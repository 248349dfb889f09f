/*
 * Shows the markets of the current quotes source as a tree and the securities of the selected
 * market as a sortable list, in a single MDI child window kept in a static field. Selecting a tree
 * node fills the list. Each selection or focus change decides which copy handler the main form's
 * Edit Copy entry and the context menu item use, and keeps it in mp_EditCopyDelegate. Activation
 * registers the close and copy handlers with the MDI parent, and deactivation withdraws them.
 * Dragging a market node or selected rows more than five pixels starts a copy drag of their
 * symbols.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using RalvoZa;
using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Zeigt einen Kursdatenanbieter mit den enthalten Märkten und Wertpapiere an.
	/// </summary>
	internal class C_SecuritiesWnd : Form
	{
		private System.Windows.Forms.TreeView m_MarketsTreeView;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListView m_SecuritiesListView;
		private System.Windows.Forms.ImageList m_ImageList;
		private System.Windows.Forms.ColumnHeader m_SymbolColumnHeader;
		private System.Windows.Forms.ColumnHeader m_NameColumnHeader;
 		/// <summary>
 		/// Holds the one open instance. It is set in the constructor and cleared in Dispose, so
 		/// OpenForm creates a new window after the old one has closed.
 		/// </summary>
 		private static C_SecuritiesWnd	m_SecuritiesWnd;								//!< Singleton
		/// <summary>
		/// An X of -1 means no drag is pending. MouseDown records the position, and MouseUp or the
		/// start of a drag resets X. Both the tree and the list view use this field.
		/// </summary>
		private System.Drawing.Point m_DragStartPos = new Point(-1,-1);					//!< StartPunkt Drag&Drop
		/// <summary>
		/// The market node pressed with the left button, set only for markets that have securities.
		/// It is cleared when the drag starts or the button is released.
		/// </summary>
		private TreeNode					mp_DoDragDropNode			= null;			//!< StartPunkt Drag&Drop
		private MenuDelegate				mp_FileCloseDelegate;							//!< Delegate für Eintrag im Menu
		/// <summary>
		/// The copy handler offered to the main form: OnTree_EditCopy, OnListView_EditCopy, or null
		/// when nothing can be copied. Its method name shows which control it belongs to.
		/// </summary>
		private MenuDelegate				mp_EditCopyDelegate;							//!< Delegate für Eintrag im Menu
		private System.Windows.Forms.ContextMenuStrip m_ContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_CopyToolStripMenuItem;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Private, so instances come only from OpenForm. The static field is already set here,
		/// before the tree is filled.
		/// </summary>
		private C_SecuritiesWnd()
		{
			InitializeComponent();

			mp_FileCloseDelegate	= new MenuDelegate( this.On_FileClose );
			m_SecuritiesWnd			= this;

			C_QuotesSource pSource = C_QuotesSource.GetQuotesSource();

			foreach( C_Market pMarket in pSource.GetMarkets() )
			{
				InsertMarket( pMarket );
			}

			// Only the root is expanded; deeper levels stay collapsed.
			if( m_MarketsTreeView.Nodes.Count > 0  )
				m_MarketsTreeView.Nodes[0].Expand();

			C_HelpProvider.SetHelpKeyword( this, "SecuritiesForm.htm" );

			// The sorter must be set before SetSecurityColumsAndSortSecurities, which casts it to
			// C_SecurityComparer to mark the sorted column.
			m_SecuritiesListView.ListViewItemSorter = C_SecurityComparer.SecurityComparer;
			SetSecurityColumsAndSortSecurities();
		}
		/// <summary>
		/// Öffnet das Fenster, falls es schon existiert wird es in den Vordergrund geholt. 
		/// </summary>
		public static void OpenForm( Form	pMdiParent_)
		{
			// A second call creates no second window. It restores a minimized window and brings it
			// to the front.
			if( C_SecuritiesWnd.m_SecuritiesWnd == null)
			{
				m_SecuritiesWnd = new C_SecuritiesWnd();
				m_SecuritiesWnd.MdiParent = pMdiParent_;
				m_SecuritiesWnd.Show();
			}
			else
			{
				if( m_SecuritiesWnd.WindowState == FormWindowState.Minimized )
				{
					m_SecuritiesWnd.WindowState = FormWindowState.Normal;
				}
				m_SecuritiesWnd.BringToFront();
			}
		}
		/// <summary>
		/// Schließt das Fenster, falls es offen ist. 
		/// </summary>
		public static void CloseForm()
		{
			if( m_SecuritiesWnd != null )
				m_SecuritiesWnd.Close();
		}
		#region privat
		private C_MainForm	GetMainForm()
		{
			// The cast relies on the MDI parent set by OpenForm being a C_MainForm.
			return (C_MainForm)MdiParent;
		}
		private C_Market	GetMarket( TreeNode	pNode_)
		{
			if( pNode_ != null)
			{
				// Folder nodes for path levels without a market have a null Tag, so this returns
				// null for them.
				return (C_Market)pNode_.Tag;
			}

			return null ;
		}
		/// <summary>
		/// Gibt das oberste Item vom Baum zurück
		/// </summary>
		/// <returns>null, falls kein Eintrag existiert</returns>
		private TreeNode GetRootItem()
		{
			if( m_MarketsTreeView.Nodes.Count > 0 )
				return m_MarketsTreeView.Nodes[0];
			return null ;
		}
		private TreeNode SearchChildItem( TreeNode hItem_, string	rText_)
		{
			foreach( TreeNode pNode in hItem_.Nodes)
			{
				if( pNode.Text == rText_)
				{
					return pNode;
				}
			}
			return null ;
		}
		/// <summary>
		/// Builds the tree path for a market from its name. The first parts of the name, as many as
		/// the base directory has, are skipped, so the root stands for the base directory. Example:
		/// base "data/q" (2 parts) and market "data/q/eu/de" (4 parts) give root, then "eu" as a
		/// folder (image 0, Tag null), then "de" (image 1, Tag the market). A market whose name has
		/// as many parts as the base directory is attached to the root itself.
		/// </summary>
		private void InsertMarket( C_Market	rMarket_)
		{
			int i;
			string Basedir = C_QuotesSource.GetQuotesSource().GetBasedir();
			string [] BasedirParts = null;

			if( Basedir == null)
			{
				BasedirParts = new string [ 0 ];
			}
			else
			{
				// Both separator characters split, so names with mixed separators give the same
				// parts.
				BasedirParts = Basedir.Split( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
			}

			TreeNode hItem = GetRootItem();
			// The root is created only for the first market inserted and is labelled with the
			// quotes provider.
			if( hItem == null )
			{
				hItem = new TreeNode( C_QuotesSource.GetQuotesSource().GetQuotesProvider());
				m_MarketsTreeView.Nodes.Add( hItem );
				hItem.Tag = null ;
			}
			string [] rSplitList = rMarket_.Name.Split( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
			if( BasedirParts.Length == rSplitList.Length )
			{
				hItem.Tag = rMarket_;
				hItem.ImageIndex = 1;
				hItem.SelectedImageIndex = 1;
			}

			// Parts are matched by position only; the skipped leading parts are not compared with
			// the base directory.
			for( i=BasedirParts.Length; i < rSplitList.Length; i++)
			{
				TreeNode hNext = SearchChildItem(hItem, rSplitList[i]);
				// The last part is the market itself. A node with that text that already exists as
				// a folder is reused and switched to image 1.
				if( i == rSplitList.Length-1)
				{
					if( hNext != null)
					{
						hItem = hNext;
						hItem.ImageIndex = 1;
						hItem.SelectedImageIndex = 1;
					}
					else
					{
						TreeNode hChild = new TreeNode(rSplitList[i], 1, 1);
						hChild.Tag = null ;
						hItem.Nodes.Add( hChild );
						hItem = hChild;
					}
					hItem.Tag = rMarket_;
				}
				else
				{
					// Middle parts reuse a child with the same text, or get a new folder node with
					// image 0.
					if( hNext == null)
					{
						TreeNode hChild = new TreeNode(rSplitList[i], 0, 0);
						hChild.Tag = null ;
						hItem.Nodes.Add( hChild );
						hItem = hChild;
					}
					else
					{
						hItem = hNext;
					}
				}
			}
		}
		/// <summary>
		/// Trägt Wertpapiere im ListView ein
		/// Zuvor wird das Flag für Sortierung ausgeschaltet
		/// </summary>
		private void SetSelectedMarket( C_Market pMarket_)
		{
			// A node without a market empties the list.
			if( pMarket_ == null)
			{
				m_SecuritiesListView.Items.Clear();
				return;
			}

			m_SecuritiesListView.BeginUpdate();
			// Sorting is switched off while rows are rewritten, and the saved comparer is put back
			// before EndUpdate.
			IComparer rSaveComparer = m_SecuritiesListView.ListViewItemSorter;
			m_SecuritiesListView.ListViewItemSorter = null ;

			System.Collections.Generic.List<C_Security> Securities = pMarket_.GetSecurities();

			// Existing rows are reused. The first MinCount rows are overwritten, missing rows are
			// appended, and extra rows are removed from the end. With 3 rows and 5 securities,
			// rows 0 to 2 are overwritten and 2 rows are added. With 5 rows and 3 securities, rows
			// 0 to 2 are overwritten and rows 4 and 3 are removed.
			int MinCount = (Securities.Count < m_SecuritiesListView.Items.Count) ? Securities.Count : m_SecuritiesListView.Items.Count;

			for( int i = 0; i < MinCount; i++)
			{
				C_Security Security = Securities[i];

				ListViewItem	SecurityItem = m_SecuritiesListView.Items[i];

				SecurityItem.Text = Security.Symbol;
				SecurityItem.Tag = Security;
				// Reused rows already have the name at sub-item 1, added when the row was created
				// in the loop below.
				SecurityItem.SubItems[1].Text = Security.Name;
			}

			for( int i = MinCount; i < Securities.Count; i++ )
			{
				C_Security Security = Securities[i];

				ListViewItem	SecurityItem = new ListViewItem();
				SecurityItem.Text = Security.Symbol;
				SecurityItem.Tag = Security;
				SecurityItem.SubItems.Add(Security.Name);

				m_SecuritiesListView.Items.Add(SecurityItem );
			}

			// Removing from the end keeps the indices of the remaining rows valid during the loop.
			for( int i = m_SecuritiesListView.Items.Count-1; i >= Securities.Count; i-- )
			{
				m_SecuritiesListView.Items.RemoveAt(i);
			}

			m_SecuritiesListView.ListViewItemSorter = rSaveComparer;
			m_SecuritiesListView.EndUpdate();
		}
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// Clearing the static instance lets the next OpenForm create a fresh window.
				m_SecuritiesWnd = null;

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_SecuritiesWnd));
			this.m_MarketsTreeView = new System.Windows.Forms.TreeView();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_SecuritiesListView = new System.Windows.Forms.ListView();
			this.m_SymbolColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_MarketsTreeView
			// 
			this.m_MarketsTreeView.ContextMenuStrip = this.m_ContextMenuStrip;
			this.m_MarketsTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_MarketsTreeView.HideSelection = false;
			this.m_MarketsTreeView.ImageIndex = 0;
			this.m_MarketsTreeView.ImageList = this.m_ImageList;
			this.m_MarketsTreeView.Location = new System.Drawing.Point(0, 0);
			this.m_MarketsTreeView.Name = "m_MarketsTreeView";
			this.m_MarketsTreeView.SelectedImageIndex = 0;
			this.m_MarketsTreeView.Size = new System.Drawing.Size(184, 273);
			this.m_MarketsTreeView.TabIndex = 0;
			this.m_MarketsTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MarketsTreeView_MouseUp);
			this.m_MarketsTreeView.Enter += new System.EventHandler(this.MarketsTreeView_Enter);
			this.m_MarketsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MarketsTreeView_AfterSelect);
			this.m_MarketsTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MarketsTreeView_MouseMove);
			this.m_MarketsTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MarketsTreeView_MouseDown);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "");
			this.m_ImageList.Images.SetKeyName(1, "");
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(184, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 273);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// m_SecuritiesListView
			// 
			this.m_SecuritiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_SymbolColumnHeader,
            this.m_NameColumnHeader});
			this.m_SecuritiesListView.ContextMenuStrip = this.m_ContextMenuStrip;
			this.m_SecuritiesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_SecuritiesListView.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SecuritiesListView.FullRowSelect = true;
			this.m_SecuritiesListView.HideSelection = false;
			this.m_SecuritiesListView.Location = new System.Drawing.Point(187, 0);
			this.m_SecuritiesListView.Name = "m_SecuritiesListView";
			this.m_SecuritiesListView.Size = new System.Drawing.Size(397, 273);
			this.m_SecuritiesListView.TabIndex = 2;
			this.m_SecuritiesListView.UseCompatibleStateImageBehavior = false;
			this.m_SecuritiesListView.View = System.Windows.Forms.View.Details;
			this.m_SecuritiesListView.SelectedIndexChanged += new System.EventHandler(this.SecuritiesListView_SelectedIndexChanged);
			this.m_SecuritiesListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SecuritiesListView_MouseUp);
			this.m_SecuritiesListView.Enter += new System.EventHandler(this.SecuritiesListView_Enter);
			this.m_SecuritiesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_SecuritiesListView_ColumnClick);
			this.m_SecuritiesListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SecuritiesListView_MouseMove);
			this.m_SecuritiesListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SecuritiesListView_MouseDown);
			// 
			// m_SymbolColumnHeader
			// 
			this.m_SymbolColumnHeader.Text = "Symbol";
			this.m_SymbolColumnHeader.Width = 126;
			// 
			// m_NameColumnHeader
			// 
			this.m_NameColumnHeader.Text = "Name";
			this.m_NameColumnHeader.Width = 135;
			// 
			// m_ContextMenuStrip
			// 
			this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_CopyToolStripMenuItem});
			this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
			this.m_ContextMenuStrip.Size = new System.Drawing.Size(167, 26);
			// 
			// m_CopyToolStripMenuItem
			// 
			this.m_CopyToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
			this.m_CopyToolStripMenuItem.Name = "m_CopyToolStripMenuItem";
			this.m_CopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.m_CopyToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
			this.m_CopyToolStripMenuItem.Text = "Kopieren";
			this.m_CopyToolStripMenuItem.Click += new System.EventHandler(this.m_EditCopyMenuItem_Click);
			// 
			// C_SecuritiesWnd
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 273);
			this.Controls.Add(this.m_SecuritiesListView);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.m_MarketsTreeView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "C_SecuritiesWnd";
			this.ShowInTaskbar = false;
			this.Text = "Wertpapiere";
			this.Deactivate += new System.EventHandler(this.On_Deactivated);
			this.Activated += new System.EventHandler(this.On_Activated);
			this.m_ContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region EditCopy
		/// <summary>
		/// Makes the tree the copy source. A handler that belongs to the list is withdrawn first. A
		/// new handler is offered only when the selected node holds a market with at least one
		/// security. An existing tree handler is kept while that holds and dropped when it no
		/// longer does.
		/// </summary>
		private void TreeEnableEditCopy()
		{
			//Prüfen ob es im andern Kontext war
			if( mp_EditCopyDelegate != null)
			{
				// The delegate's method name shows whether the current handler came from the list
				// view.
				if( mp_EditCopyDelegate.Method.Name != "OnTree_EditCopy")
				{
					mp_EditCopyDelegate		= null;

					C_MainForm pOldMainForm = (C_MainForm)MdiParent;
					pOldMainForm.EnableEditCopy( mp_EditCopyDelegate );
					m_CopyToolStripMenuItem.Enabled = false ;
				}
			}

			C_MainForm pMainForm;
			C_Market pMarket;

			if( mp_EditCopyDelegate == null)
			{
				pMainForm = GetMainForm();
				pMarket = GetMarket( m_MarketsTreeView.SelectedNode );

				// A market without securities is treated like a folder node: there is nothing to
				// copy.
				if( pMarket != null && pMarket.GetSecurityCount() > 0 )
				{
					mp_EditCopyDelegate = new MenuDelegate( this.OnTree_EditCopy);
					pMainForm.EnableEditCopy( mp_EditCopyDelegate );
					m_CopyToolStripMenuItem.Enabled = true ;
					return;
				}
				else
				{
					pMainForm.EnableEditCopy( null );
					m_CopyToolStripMenuItem.Enabled = false ; 
					return;
				}
			}
			else
			{
				// The tree handler is not recreated on each event; it is only checked against the
				// current selection.
				pMarket = GetMarket( m_MarketsTreeView.SelectedNode );
				if( pMarket == null || pMarket.GetSecurityCount() == 0 )
				{
					mp_EditCopyDelegate		= null;
					C_MainForm pMainForm2	= (C_MainForm)MdiParent;
					pMainForm2.EnableEditCopy( null );
					m_CopyToolStripMenuItem.Enabled = false ;
				}
				return;
			}
		}
		/// <summary>
		/// Works like TreeEnableEditCopy for the list view. A handler is offered while at least one
		/// row is selected and withdrawn when the selection becomes empty.
		/// </summary>
		private void ListViewEnableEditCopy()
		{
			//Prüfen ob es im andern Kontext war
			if( mp_EditCopyDelegate != null)
			{
				if( mp_EditCopyDelegate.Method.Name != "OnListView_EditCopy")
				{
					mp_EditCopyDelegate		= null;
					C_MainForm pMainForm	= (C_MainForm)MdiParent;
					pMainForm.EnableEditCopy( null );
					m_CopyToolStripMenuItem.Enabled = false ;
				}
			}

			if( mp_EditCopyDelegate == null)
			{
				C_MainForm pMainForm = (C_MainForm)MdiParent;

				if( m_SecuritiesListView.SelectedItems.Count > 0)
				{
					mp_EditCopyDelegate = new MenuDelegate( this.OnListView_EditCopy);
					pMainForm.EnableEditCopy( mp_EditCopyDelegate );
					m_CopyToolStripMenuItem.Enabled = true ;
				}
				else
				{
					pMainForm.EnableEditCopy( null );
					m_CopyToolStripMenuItem.Enabled = false ;
				}
			}
			else
			{
				if( m_SecuritiesListView.SelectedItems.Count == 0)
				{
					mp_EditCopyDelegate	= null;
					C_MainForm pMainForm = (C_MainForm)MdiParent;
					pMainForm.EnableEditCopy( null );
					m_CopyToolStripMenuItem.Enabled = false ;
				}
			}
		}
		private void On_FileClose()
		{
			Close();
		}
		/// <summary>
		/// Copies the symbol data object of the selected market. TreeEnableEditCopy offers this
		/// handler only when that node holds a market with securities.
		/// </summary>
		private void  OnTree_EditCopy()
		{
			C_Market	pMarket = GetMarket( m_MarketsTreeView.SelectedNode );
			C_Clipboard.SetDataObject( pMarket.GetSymbolsDataObject() );
		}
		/// <summary>
		/// Puts two formats on the clipboard: the selected symbols as C_SecuritySymbols, and the
		/// security names joined with ", " as text. Rows named "Alpha" and "Beta" give the text
		/// "Alpha, Beta".
		/// </summary>
		private void  OnListView_EditCopy()
		{
			ListView.SelectedListViewItemCollection rItems = m_SecuritiesListView.SelectedItems;

			string [] rSymbol = new string [ rItems.Count ];
			System.Text.StringBuilder mname = new System.Text.StringBuilder();

			for( int i=0; i < rItems.Count; i++ )
			{
				C_Security pSecurity = (C_Security)rItems[i].Tag;
				if( i > 0 )
				{
					mname.Append(", ");
				}
				mname.Append( pSecurity.Name );
				rSymbol[i] = pSecurity.Symbol;
			}

			C_SecuritySymbols symbols = new C_SecuritySymbols( rSymbol );
			System.Windows.Forms.DataObject pDataObj = new System.Windows.Forms.DataObject();
			pDataObj.SetData( symbols );
			pDataObj.SetData( mname.ToString());

			C_Clipboard.SetDataObject( pDataObj );
		}
		#endregion
		#region Events
		/// <summary>
		/// Runs each time the window becomes active, so the main form's File Close and Edit Copy
		/// entries act on this window. On_Deactivated withdraws both handlers.
		/// </summary>
		public void On_Activated( object sender, System.EventArgs e )
		{
			C_MainForm pMainForm = GetMainForm();
			pMainForm.EnableFileClose( mp_FileCloseDelegate );
			pMainForm.EnableEditCopy( mp_EditCopyDelegate );
		}
		private void On_Deactivated( object sender, System.EventArgs e )
		{
			C_MainForm pMainForm = GetMainForm();
			pMainForm.EnableFileClose( null );
			pMainForm.EnableEditCopy( null );
		}
		private void MarketsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Folder nodes without a market clear the list.
			if( m_MarketsTreeView.SelectedNode != null && m_MarketsTreeView.SelectedNode.Tag != null )
			{
				SetSelectedMarket((C_Market)m_MarketsTreeView.SelectedNode.Tag);
			}
			else
			{
				SetSelectedMarket(null);
			}

			// A new selection can make copying possible or impossible, so the handler is checked
			// again.
			TreeEnableEditCopy();
		}
		private void MarketsTreeView_Enter(object sender, System.EventArgs e)
		{
			TreeEnableEditCopy();
		}
		private void SecuritiesListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListViewEnableEditCopy();
		}
		private void SecuritiesListView_Enter(object sender, System.EventArgs e)
		{
			ListViewEnableEditCopy();
		}

		#region Drag&Drop
		private void MarketsTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right click selects the node under the cursor first, so the context menu acts on
			// that node.
			if( e.Button == MouseButtons.Right)
			{
				TreeNode pNode = m_MarketsTreeView.GetNodeAt( e.X, e.Y);
				m_MarketsTreeView.SelectedNode = pNode;
			}

			// A drag is prepared only for nodes whose market has securities.
			if( e.Button ==  MouseButtons.Left)
			{
				TreeNode hNode = m_MarketsTreeView.GetNodeAt( e.X, e.Y);
				if( hNode != null)
				{
					C_Market pMarket = GetMarket(hNode);
					if( pMarket != null )
					{
						if( pMarket.GetSecurityCount() > 0)
						{
							m_DragStartPos.X = e.X;
							m_DragStartPos.Y = e.Y;
							mp_DoDragDropNode = hNode;
						}
					}
				}
			}
		}
		private void MarketsTreeView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( mp_DoDragDropNode != null && m_DragStartPos.X != -1)
			{
				// The distance is the sum of the X and Y offsets. A move of 3 right and 3 down (6)
				// starts the drag, while 2 and 2 (4) does not.
				if( Math.Abs(m_DragStartPos.X - e.X) + Math.Abs(m_DragStartPos.Y - e.Y) > 5 )
				{
					C_Market	pMarket = GetMarket( mp_DoDragDropNode );
					
					// The state is reset before DoDragDrop, so later mouse events start no second
					// drag.
					mp_DoDragDropNode = null;
					m_DragStartPos.X = -1;
					DoDragDrop( pMarket.GetSymbols(), DragDropEffects.Copy );
				}
			}
		}
		private void MarketsTreeView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button ==  MouseButtons.Left)
			{
				mp_DoDragDropNode = null;
				m_DragStartPos.X = -1;
			}
		}
		private void SecuritiesListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left )
			{
				// Unlike the tree, the list records the position whatever is selected; MouseMove
				// checks that rows are selected.
				m_DragStartPos.X = e.X;
				m_DragStartPos.Y = e.Y;
			}
		}
		private void SecuritiesListView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( m_DragStartPos.X != -1 && m_SecuritiesListView.SelectedItems.Count > 0 )
			{
				if( Math.Abs(m_DragStartPos.X - e.X) + Math.Abs(m_DragStartPos.Y - e.Y) > 5 )
				{
					string [] rSymbol = new string[m_SecuritiesListView.SelectedItems.Count];
					for( int i=0; i < m_SecuritiesListView.SelectedItems.Count; i++ )
					{
						C_Security pSecurity = (C_Security)m_SecuritiesListView.SelectedItems[i].Tag;
						rSymbol[i] = pSecurity.Symbol;
					}

					C_SecuritySymbols pSymbols = new C_SecuritySymbols( rSymbol );
				
					m_DragStartPos.X = -1; // before the drag: under Mono its loop raises MouseMove again
					DoDragDrop( pSymbols, DragDropEffects.Copy );
				}
			}
		}
		private void SecuritiesListView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button ==  MouseButtons.Left)
			{
				m_DragStartPos.X = -1;
			}
		}
		#endregion
		#endregion

		private void m_EditCopyMenuItem_Click(object sender, System.EventArgs e)
		{
			// The context menu copies from the control that has focus: the whole market from the
			// tree, otherwise the selected rows.
			if( m_MarketsTreeView.ContainsFocus )
				OnTree_EditCopy();
			else
				OnListView_EditCopy();
		}

		private void m_SecuritiesListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			C_SecurityComparer	rComparer = (C_SecurityComparer)m_SecuritiesListView.ListViewItemSorter;

			// Clicking the column already sorted toggles the direction, and clicking the other
			// column switches the sort key.
			if (e.Column == m_SymbolColumnHeader.Index)
			{ 
				// Erneutes Klicken wechselt zwischen auf- und absteigende Reihenfolge
				if( rComparer.GetCompare() == E_CompareSecurity.Compare_Symbol )
				{
					rComparer.SetCompareAscending( !rComparer.GetCompareAscending() );
				}
				else
				{
					rComparer.SetCompare(E_CompareSecurity.Compare_Symbol); 
				}

			}
			else if (e.Column == m_NameColumnHeader.Index)
			{
				if( rComparer.GetCompare() == E_CompareSecurity.Compare_Name )
				{
					rComparer.SetCompareAscending( !rComparer.GetCompareAscending() );
				}
				else
				{
					rComparer.SetCompare(E_CompareSecurity.Compare_Name); 
				}
			}
			SetSecurityColumsAndSortSecurities();
		}
		/// <summary>
		/// Sortiert die Wertpapiere nach den Spalten
		/// </summary>
		void SetSecurityColumsAndSortSecurities()
		{
			C_SecurityComparer	rComparer = (C_SecurityComparer)m_SecuritiesListView.ListViewItemSorter;
			// The sorted column's header gets the direction sign and two spaces before its text;
			// the other header shows plain text.
			string Sort = C_SortCharacters.GetSortSign( rComparer.GetCompareAscending() ) + "  ";
			switch( rComparer.GetCompare() )
			{
				case E_CompareSecurity.Compare_Symbol :
				{
					m_SymbolColumnHeader.Text	= Sort + C_RM.GetString("IDS_SYMBOL");
					m_NameColumnHeader.Text		= C_RM.GetString("IDS_NAME");
					break;
				}
				case E_CompareSecurity.Compare_Name :
				{
					m_SymbolColumnHeader.Text	= C_RM.GetString("IDS_SYMBOL");
					m_NameColumnHeader.Text		= Sort + C_RM.GetString("IDS_NAME");
					break;
				}
			}
			// Sorts the list with the comparer's current key and direction.
			m_SecuritiesListView.Sort();
		}
	}
}
