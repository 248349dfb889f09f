/*
 * Shows a collection of loaded add-in assemblies as a tree and keeps the edit commands in step
 * with the selection and the clipboard. Each assembly becomes a root node tagged with its add-in
 * object, with optional child groups for indicators, signals and functions. The collection must be
 * assigned through NET_AddIns before adding, deleting or pasting. Every change to the tree or the
 * clipboard ends in UpdateMenu, which pushes the enabled states to the host's cut/copy/paste
 * interface. The context menu works out its own enabled states when it opens.
 */
#region using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using Privibex.Resources;
using RalvoZa;
#endregion using

namespace Privibex
{
	internal class C_NET_ADDInsUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owns the context menu strip created in InitializeComponent and is disposed with this
		/// control.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Constructor
		// Constructor
		public C_NET_ADDInsUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Add a ImageList to the Tree
			m_NET_AddInsTreeView.ImageList = new ImageList();
			// Add the Assembly(computer) icon to the Image list
			m_NET_AddInsTreeView.ImageList.Images.Add(C_RM.GetIcon("IDI_ASSEMBLY")); 
      // Add the Function list icon to the Image list
      m_NET_AddInsTreeView.ImageList.Images.Add(C_RM.GetIcon("IDI_FUNCTION_LIST_TREE")); 
      // Add the indicator icon to the Image list
      m_NET_AddInsTreeView.ImageList.Images.Add(C_RM.GetIcon("IDI_INDICATOR_TREE"));
      // Add the signal icon to the Image list
      m_NET_AddInsTreeView.ImageList.Images.Add(C_RM.GetIcon("IDI_SIGNAL_TREE"));
      // Add the function icon to the Image list
      m_NET_AddInsTreeView.ImageList.Images.Add(C_RM.GetIcon("IDI_FUNCTION_TREE"));
		}
		#endregion Constructor

		#region Methods
		// Set the cut,copy paste interface
		public I_CutCopyPaste CutCopyPasteInterface
		{
			// Set-only; until a host sets it, UpdateMenu does nothing.
			set
			{
				mp_CutCopyPasteInterface = value;
			}
		}
		// is NET Code Addin set or not?	
		public bool NET_AddInsSet
		{
			get
			{
				return m_NET_AddIns!=null;
			}
		}
		// The property NET_AddIns sets the NET AddIns to this UserControl
		public C_NET_AddIns NET_AddIns
		{
			set
			{
				m_NET_AddIns = value;
				// The value must not be null, because its AddIns are enumerated here.
				foreach(C_NET_AddIn pNET_AddIn in value.AddIns)
				{
					AddAddIn(pNET_AddIn);
				}
			}
		}
		// Add AddIn to the TreeView
		private void AddAddIn(C_NET_AddIn rNET_AddIn_)
		{
			// Image index 0 is the assembly icon. The indices 0 to 4 used in this method follow
			// the order in which the constructor adds icons, so changing that order changes the
			// icons shown.
			TreeNode root = new TreeNode(rNET_AddIn_.NameAndPath,0,0);
			// Only root nodes carry a Tag. IsNetAddInSelected and the delete and copy handlers
			// rely on this to tell an assembly from its child nodes.
			root.Tag = rNET_AddIn_;
			m_NET_AddInsTreeView.Nodes.Add(root);
			// A group node is created only when its list has entries, so a root may have zero to
			// three children.
			if(rNET_AddIn_.Indicators.Count>0)
			{
        TreeNode interpreterIndicator = new TreeNode(C_RM.GetString("IDS_INTERPRETER_INDICATOR_LIST"),1,1);
				root.Nodes.Add(interpreterIndicator);
				foreach(C_Interpreter_Indicator pInterpreter_Indicator in rNET_AddIn_.Indicators)
				{
					interpreterIndicator.Nodes.Add(new TreeNode(pInterpreter_Indicator.Name,2,2));
				}
			}
			{	
				if(rNET_AddIn_.Signals.Count>0)
				{
					TreeNode interpreterDebug = new TreeNode(C_RM.GetString("IDS_INTERPRETER_SIGNAL_LIST"),1,1);
					root.Nodes.Add(interpreterDebug);
					foreach(C_Interpreter_Signal pInterpreter_Signal in rNET_AddIn_.Signals)
					{ 
						interpreterDebug.Nodes.Add(new TreeNode(pInterpreter_Signal.Name,3,3));
					}
				}
			}
			{
				if(rNET_AddIn_.Functions.Count>0) 
				{
					TreeNode interpreterConditionalStatement = new TreeNode(C_RM.GetString("IDS_INTERPRETER_FUNCTION_LIST"),1,1);
					root.Nodes.Add(interpreterConditionalStatement);
					foreach(C_Interpreter_Function pInterpreter_Function in rNET_AddIn_.Functions)
					{ 
						interpreterConditionalStatement.Nodes.Add(new TreeNode(pInterpreter_Function.Name,4,4));
					}
				}
			}
		}
		#region checking
		// Is a netAddIn selected?
		public bool IsNetAddInSelected()
		{
			// A child node such as an indicator has no Tag and counts as not selected, so Delete,
			// Copy and Cut apply only to assembly roots.
			TreeNode rSelectedNode = m_NET_AddInsTreeView.SelectedNode;
			if(rSelectedNode != null && rSelectedNode.Tag != null)
			{
				return true;
			}
			return false;
		}
		#endregion checking
		public void SetFocusToTree()
		{
			m_NET_AddInsTreeView.Focus();
		}
		public int AddInCount
		{
			get
			{
				if(m_NET_AddIns != null)
				{
					return m_NET_AddIns.Count;
				}
				return 0;
			}
		}
		// on add NET_Code item
		[PermissionSet(SecurityAction.Demand,Name="FullTrust")]
		public bool On_AddNET_CodeItem()
		{
			using OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = C_RM.GetString("IDS_LOAD_ASSEMBLY_FILTER");
			ofd.FilterIndex = 1;
			ofd.RestoreDirectory = true;
			if(ofd.ShowDialog()==DialogResult.OK)
			{
				String assemblyName = ofd.FileName.Trim();
        C_Interpreter_LinkErrors linkErrors_ = new C_Interpreter_LinkErrors();
        // On failure the collection returns null and fills linkErrors_; the first recorded error
        // is shown to the user.
        C_NET_AddIn pNET_AddIn = m_NET_AddIns.Add(assemblyName,linkErrors_);
        if(pNET_AddIn == null)
				{
          MessageBox.Show(linkErrors_.GetLinkErrorList()[0].ToString(),C_RM.GetString("IDS_EUSDONI"),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
				// The tree is only extended after the collection accepted the assembly, so the
				// tree and the collection stay matched.
				AddAddIn(pNET_AddIn);	
        UpdateMenu();
				return true;
			}
			return false;
		}
		// update menu
		public void UpdateMenu()
		{
			if(mp_CutCopyPasteInterface != null)
			{
				// delete & copy & paste
				mp_CutCopyPasteInterface.EnableEditDelete(IsNetAddInSelected());
				mp_CutCopyPasteInterface.EnableEditCopy(IsNetAddInSelected());
				mp_CutCopyPasteInterface.EnableEditCut(IsNetAddInSelected());
				// Delete All depends on the collection count, not on the selection.
				mp_CutCopyPasteInterface.EnableEditDeleteAll(m_NET_AddIns != null && m_NET_AddIns.Count>0);
				Boolean paste=false;
				IDataObject data = C_Clipboard.GetDataObject();
				if (data.GetDataPresent(typeof(C_NET_AddIn)))
				{
					C_NET_AddIn pNET_AddIn = (C_NET_AddIn)data.GetData(typeof(C_NET_AddIn));
					// Paste is offered only when the clipboard holds an add-in whose path is not
					// already loaded. For example, copying a loaded assembly leaves Paste disabled
					// until that assembly is deleted or cut.
					if(pNET_AddIn != null && !m_NET_AddIns.AssemblyExists(pNET_AddIn.NameAndPath))
					{
						paste=true;
					}
				}
				mp_CutCopyPasteInterface.EnableEditPaste(paste);
			}
		}
		#endregion Methods

		#region Eventhandler
		// context menu opening
		private void On_ContextMenuStripOpening(object sender, CancelEventArgs e)
		{
			Boolean bNet = IsNetAddInSelected();
			m_DeleteMenuItem.Enabled = bNet;
			m_CopyMenuItem.Enabled = bNet;
			m_CutMenuItem.Enabled = bNet;
			m_DeleteAllMenuItem.Enabled = AddInCount>0;
			IDataObject data_object = C_Clipboard.GetDataObject();
			// Here Paste is enabled whenever the clipboard holds an add-in, with no check of the
			// loaded paths.
			m_PasteMenuItem.Enabled = data_object.GetDataPresent(typeof(C_NET_AddIn));
		}
		// Net AddIns tree view mouse down
		private void On_NET_AddInsTreeViewMouseDown(object sender, MouseEventArgs e)
		{
			// A right click selects the node under the pointer before the context menu opens, so
			// the Opening handler sees the clicked node. Clicking empty space sets the selection
			// to null and disables Delete, Copy and Cut.
			if(e.Button ==MouseButtons.Right)
			{
				// Get the node at the current mouse pointer location.
				TreeNode selectedNode = m_NET_AddInsTreeView.GetNodeAt(e.X, e.Y);
				m_NET_AddInsTreeView.SelectedNode=selectedNode;
			}
		}
		// Net AddIns tree view after select
		private void On_NET_AddInsTreeViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			UpdateMenu();
		}
		// On Delate Menu Item click
		public void On_DeleteMenuItemClick(object sender, System.EventArgs e)
		{
			TreeNode rNET_AddInsTreeNode = m_NET_AddInsTreeView.SelectedNode;
			if(rNET_AddInsTreeNode != null)
			{
				// Only tagged roots are deleted; with a child node selected nothing happens. The
				// item is removed from the collection before its node leaves the tree.
				if(rNET_AddInsTreeNode.Tag != null)
				{
					C_NET_AddIn pNET_AddIn = (C_NET_AddIn)rNET_AddInsTreeNode.Tag;
					m_NET_AddIns.Remove(pNET_AddIn);
					rNET_AddInsTreeNode.Remove();
					UpdateMenu();
				}
			}
		}
		// On Delate All Menu Item click
		public void On_DeleteAllMenuItemClick(object sender, System.EventArgs e)
		{
			// Always takes Nodes[0], because each removal shifts the remaining roots forward.
			// Every top-level node is a tagged root, so the cast holds.
			while(m_NET_AddInsTreeView.Nodes.Count>0)
			{
				TreeNode rNET_AddInsTreeNode = m_NET_AddInsTreeView.Nodes[0];
				C_NET_AddIn pNET_AddIn = (C_NET_AddIn)rNET_AddInsTreeNode.Tag;
				m_NET_AddIns.Remove(pNET_AddIn);
				rNET_AddInsTreeNode.Remove();
			}
			UpdateMenu();
		}
		// on cut menu item clikc
		public void On_CutMenuItemClick(object sender, System.EventArgs e)
		{
			// Copy must run before delete, because the delete removes the selected node that copy
			// reads its path from.
			On_CopyMenuItemClick(sender,e);
			if(!mb_CopySucceeded)
			{
				return;
			}
			On_DeleteMenuItemClick(sender,e);
			return;
		}
		// on copy menu item click
		public void On_CopyMenuItemClick(object sender, System.EventArgs e)
		{
			//
			// Get Selected node
			//
			mb_CopySucceeded = false;
			TreeNode rSelectedNode = m_NET_AddInsTreeView.SelectedNode;
			if(rSelectedNode == null)
			{
				return;
			}
			if(rSelectedNode.Tag==null)
			{
				return;
			}
			C_NET_AddIn pNET_AddIn = (C_NET_AddIn)rSelectedNode.Tag;
			if(pNET_AddIn == null)
			{
				return;
			}
			try
			{
				//
				// set clipboard Net Addin
				//
				DataObject data = new DataObject();
				// Only the path is carried. The clipboard object is a new add-in built from
				// NameAndPath with a null second argument, and paste reloads the assembly from
				// that path.
				data.SetData(new C_NET_AddIn(pNET_AddIn.NameAndPath,null));
				C_Clipboard.SetDataObject(data);				
				mb_CopySucceeded = true;
			}
			catch(Exception)
			{
			}			
			// Runs even when setting the clipboard threw, because the exception is swallowed
			// above.
			UpdateMenu();
		}
		// on paste menu item click
		public void On_PasteMenuItemClick(object sender, System.EventArgs e)
		{
			//
			// Get NETAddIn from clipboard
			//
			IDataObject dataFromClipboard = C_Clipboard.GetDataObject();
			if(dataFromClipboard.GetDataPresent(typeof(C_NET_AddIn)))
			{
				C_NET_AddIn pNET_AddIn = (C_NET_AddIn)dataFromClipboard.GetData(typeof(C_NET_AddIn));
				if(pNET_AddIn !=null)
				{
          C_Interpreter_LinkErrors linkErrors_ = new C_Interpreter_LinkErrors();
					// The clipboard object is replaced by the one the collection returns. If that
					// is null, the tree is left unchanged and no message is shown.
					pNET_AddIn = m_NET_AddIns.Add(pNET_AddIn.NameAndPath,linkErrors_);
					if(pNET_AddIn != null)
					{
						AddAddIn(pNET_AddIn);
						UpdateMenu();
					}	
				}				
			}
		}
		/// <summary>
		/// Opens the same file dialog flow as the host's add command.
		/// </summary>
		private void On_AddAddInMenuItemClick(object sender, System.EventArgs e)
		{
			// add
			On_AddNET_CodeItem();
		}	
		#endregion Eventhandler
		#region Dispose
		// Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_NET_AddInsTreeView = new System.Windows.Forms.TreeView();
            this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DeleteAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_AddAddInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_NET_AddInsTreeView
            // 
            this.m_NET_AddInsTreeView.ContextMenuStrip = this.m_ContextMenuStrip;
            this.m_NET_AddInsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_NET_AddInsTreeView.HideSelection = false;
            this.m_NET_AddInsTreeView.Location = new System.Drawing.Point(0, 0);
            this.m_NET_AddInsTreeView.Name = "m_NET_AddInsTreeView";
            this.m_NET_AddInsTreeView.Size = new System.Drawing.Size(409, 202);
            this.m_NET_AddInsTreeView.TabIndex = 0;
            this.m_NET_AddInsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.On_NET_AddInsTreeViewAfterSelect);
            this.m_NET_AddInsTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.On_NET_AddInsTreeViewMouseDown);
            // 
            // m_ContextMenuStrip
            // 
            this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_DeleteMenuItem,
            this.m_DeleteAllMenuItem,
            this.m_CutMenuItem,
            this.m_CopyMenuItem,
            this.m_PasteMenuItem,
            this.toolStripSeparator1,
            this.m_AddAddInMenuItem});
            this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
            this.m_ContextMenuStrip.Size = new System.Drawing.Size(190, 164);
            this.m_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.On_ContextMenuStripOpening);
            // 
            // m_DeleteMenuItem
            // 
            this.m_DeleteMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
            this.m_DeleteMenuItem.Name = "m_DeleteMenuItem";
            this.m_DeleteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.m_DeleteMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_DeleteMenuItem.Text = "Löschen";
            this.m_DeleteMenuItem.Click += new System.EventHandler(this.On_DeleteMenuItemClick);
            // 
            // m_DeleteAllMenuItem
            // 
            this.m_DeleteAllMenuItem.Image = global::Privibex.Eusdoni.EditDeleteAll;
            this.m_DeleteAllMenuItem.Name = "m_DeleteAllMenuItem";
            this.m_DeleteAllMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_DeleteAllMenuItem.Text = "Alles löschen";
            this.m_DeleteAllMenuItem.Click += new System.EventHandler(this.On_DeleteAllMenuItemClick);
            // 
            // m_CutMenuItem
            // 
            this.m_CutMenuItem.Image = global::Privibex.Eusdoni.EditCut;
            this.m_CutMenuItem.Name = "m_CutMenuItem";
            this.m_CutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.m_CutMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_CutMenuItem.Text = "Ausschneiden";
            this.m_CutMenuItem.Click += new System.EventHandler(this.On_CutMenuItemClick);
            // 
            // m_CopyMenuItem
            // 
            this.m_CopyMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
            this.m_CopyMenuItem.Name = "m_CopyMenuItem";
            this.m_CopyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.m_CopyMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_CopyMenuItem.Text = "Kopieren";
            this.m_CopyMenuItem.Click += new System.EventHandler(this.On_CopyMenuItemClick);
            // 
            // m_PasteMenuItem
            // 
            this.m_PasteMenuItem.Image = global::Privibex.Eusdoni.EditPaste;
            this.m_PasteMenuItem.Name = "m_PasteMenuItem";
            this.m_PasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.m_PasteMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_PasteMenuItem.Text = "Einfügen";
            this.m_PasteMenuItem.Click += new System.EventHandler(this.On_PasteMenuItemClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // m_AddAddInMenuItem
            // 
            this.m_AddAddInMenuItem.Name = "m_AddAddInMenuItem";
            this.m_AddAddInMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.m_AddAddInMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_AddAddInMenuItem.Text = "Add-In einfügen";
            this.m_AddAddInMenuItem.Click += new System.EventHandler(this.On_AddAddInMenuItemClick);
            // 
            // C_NET_ADDInsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_NET_AddInsTreeView);
            this.Name = "C_NET_ADDInsUserControl";
            this.Size = new System.Drawing.Size(409, 202);
            this.m_ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		#region Attributes
		// menu items	
		private ToolStripMenuItem m_AddAddInMenuItem;
		/// <summary>
		/// The menu items are enabled in On_ContextMenuStripOpening and triggered by the shortcut
		/// keys set in InitializeComponent.
		/// </summary>
		private ToolStripMenuItem m_DeleteMenuItem;
		private ToolStripMenuItem m_DeleteAllMenuItem;
		private ToolStripMenuItem m_CutMenuItem;
		private ToolStripMenuItem m_CopyMenuItem;
		private ToolStripMenuItem m_PasteMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		/// <summary>
		/// Attached to the tree view, so it opens on a right click inside the tree.
		/// </summary>
		private ContextMenuStrip m_ContextMenuStrip;
		// TreeView
		private TreeView m_NET_AddInsTreeView;
		// The NET AddIns
		private C_NET_AddIns m_NET_AddIns;
		// Cut copy paste interface
		private I_CutCopyPaste mp_CutCopyPasteInterface;
		// Whether the last copy placed the add-in on the clipboard
		private bool mb_CopySucceeded;
		#endregion Attributes
  }
}
