/*
 * A modal dialog edits the ordered list of chart adjustments (indicators, signals and a quotes
 * entry) held by a C_ChartAdjustmentsSplitterProps, working only on a clone of it. The constructor
 * clones the object and registers for updates on the clone's list and on each of its items. Add,
 * paste, delete, drag-drop and the quotes toggle change only the clone's list. Rows then follow
 * through the editor callbacks ChildAdded, TradingSystemItemDeleted and TradingSystemItemChanged,
 * while move up/down also reorder rows directly. On OK both objects are serialized and compared,
 * and the clone's data is written back to the original. Dispose unregisters everything and
 * disposes the clone.
 */
namespace Privibex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms; //! for DragDropEffects
	using Microsoft.VisualBasic; //! Beep

	using RalvoZa;

	using Privibex.Controls; //! C_DragAndDrop, E_DragPosition
	
	
	
	
	///! Chart properties dialog box class.
	internal class C_ChartAdjustmentsSplitterPropsForm : Form, I_TradingSystemItemEditor
	{	
		//====
		// data
		
		private C_ChartAdjustmentsSplitterProps mr_ChartAdjustmentsSplitterProps;
		/// <summary>
		/// Working copy that every edit goes to; its data reaches the original only through the
		/// buffer round trip in OK_Button_Click, and it is disposed in Dispose.
		/// </summary>
		private C_ChartAdjustmentsSplitterProps m_Clone;
		/// <summary>
		/// Non-null only when the dialog was opened with a C_CreateChartPanel parent, meaning the
		/// edited object is new and must be inserted on OK; it is cleared after insertion so that
		/// Dispose no longer disposes the inserted object.
		/// </summary>
		protected C_CreateChartPanel mp_Parent;
		
		private System.Windows.Forms.GroupBox m_IndicatorGroupBox;
		private System.Windows.Forms.Button m_AddIndicatorButton;
		private System.Windows.Forms.GroupBox m_SignalGroupBox;
		private System.Windows.Forms.Button m_AddSignalButton;
		private System.Windows.Forms.ComboBox m_SignalComboBox;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.Button m_DeleteButton;
		private System.Windows.Forms.Button m_PropertiesButton;
		/// <summary>
		/// Each row's Tag holds the clone list's item, and row order mirrors list order; delete,
		/// ChildAdded and the move code rely on row index and list index being the same.
		/// </summary>
		private System.Windows.Forms.ListView m_ChartItemsListView;
		private System.Windows.Forms.ColumnHeader m_ChartItemsColumnHeader;
		private System.Windows.Forms.ComboBox m_IndicatorComboBox;
		private System.Windows.Forms.ImageList m_ImageList;
		private System.Windows.Forms.ContextMenuStrip m_ContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_EditCutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditCopyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditPasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditDeleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_PropertiesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem m_QuotesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem m_UpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_DownToolStripMenuItem;
		private System.ComponentModel.IContainer components;
		
		
		//====
		// construction
		
		///! dialog box constructor
		private C_ChartAdjustmentsSplitterPropsForm(C_ChartAdjustmentsSplitterProps rChartAdjustmentsSplitterProps_, C_TradingSystemItem pParent_)
		{
			mr_ChartAdjustmentsSplitterProps = rChartAdjustmentsSplitterProps_;
			// The clone is what the list view shows; cancelling simply drops it, leaving the
			// original untouched.
			m_Clone = (C_ChartAdjustmentsSplitterProps) mr_ChartAdjustmentsSplitterProps.CloneMe();
			// The as-cast yields null for a null parent or any other parent type, and that null
			// selects the edit-existing path everywhere below.
			mp_Parent = pParent_ as C_CreateChartPanel;
			
			InitializeComponent();
		
			// Only an existing object is watched, so that its deletion elsewhere closes the dialog
			// through TradingSystemItemDeleted.
			if (mp_Parent == null)
			{
				((C_TradingSystemItem)mr_ChartAdjustmentsSplitterProps).RegisterForUpdate(this);
			}
			// Watching the clone's list is what makes ChildAdded fire when add, paste or drop
			// append items; no other code here creates rows for new items.
			m_Clone.GetChartAdjustmentsList().RegisterForUpdate(this);
			
			//! fill the ChartAdjustments list
			foreach (C_ChartAdjustments rElement in m_Clone.GetChartAdjustmentsList())
			{
				// Each item is watched so that a rename updates its row text and a deletion
				// removes its row.
				rElement.RegisterForUpdate(this);

				System.Windows.Forms.ListViewItem pListViewItem = new System.Windows.Forms.ListViewItem(rElement.Name);
				pListViewItem.Tag = rElement;
				// State image 1 marks an active adjustment, 0 an inactive one, taken from
				// m_ImageList.
				pListViewItem.StateImageIndex = rElement.IsActive ? 1 : 0;

				m_ChartItemsListView.Items.Add(pListViewItem);
			}
			
			// Factory entries go in as objects; AddIndicatorButton_Click later casts the selected
			// one to C_Interpreter_Indicator.
			foreach (C_TradingSystemItem rIndicator in C_IndicatorFactory.GetFactory().GetNamesAndKeys())
			{
				m_IndicatorComboBox.Items.Add(rIndicator);
			}
			// pre-selected item to avoid nothing. If the list box is empty, well, it will not help after all.
			m_IndicatorComboBox.SelectedIndex = 0; 
			
			// Signal entries are cast to C_Interpreter_Signal in AddSignalButton_Click.
			foreach (C_TradingSystemItem rSignal in C_SignalFactory.GetFactory().GetNamesAndKeys())
			{
				m_SignalComboBox.Items.Add(rSignal);
			}
			// pre-selected item to avoid nothing. If the list box is empty, well, it will not help after all.
			m_SignalComboBox.SelectedIndex = 0; 
					
			C_HelpProvider.SetHelpKeyword(this, "hidd_chart_adjustment_splitter_props_properties.htm");
		
			// Each handler pairs a local command with the main form's enabler; the list is
			// activated and deactivated with this form, so the main Edit menu drives this dialog
			// only while it is active.
			m_EditCutMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditCut), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditCut));
			m_EditCopyMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditCopy), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditCopy));
			m_EditPasteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditPaste), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditPaste));
			m_EditDeleteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditDelete), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditDelete));
			m_EditPropertiesMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditProperties), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditProperties));
			
			// For a new chart the editor of the first adjustment is opened automatically on the
			// first activation, which relies on the clone's list holding at least one item.
			if (mp_Parent != null) // if we are created by the double-click, we edit the object directly
			{
				m_ActivatedEventHandler = new EventHandler(this.C_ChartAdjustmentsSplitterPropsForm_Activated);
				this.Activated += m_ActivatedEventHandler;
			}
		}

		/// <summary>
		/// One-shot handler that opens the first adjustment's editor in EditSubItem mode with the
		/// chart panel as parent.
		/// </summary>
		private void C_ChartAdjustmentsSplitterPropsForm_Activated(object sender, EventArgs e)
		{
			// Removing itself first keeps the editor from reopening when the form is activated
			// again, for example after that nested editor closes.
			this.Activated -= m_ActivatedEventHandler;
			m_Clone.GetChartAdjustmentsList()[0].Properties(mp_Parent, E_TradingSystemItemEditorFunction.EditSubItem);
		}
		
		
		
		//! Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				
				// Unregistering from the list and from every item still in it, including those
				// added later through ChildAdded, must happen before the clone is disposed below.
				m_Clone.GetChartAdjustmentsList().UnRegisterForUpdate(this);
				foreach (C_ChartAdjustments rElement in m_Clone.GetChartAdjustmentsList())
				{
					rElement.UnRegisterForUpdate(this);
				}
				
				// A parent still set here means OK never inserted the new object (cancel or
				// close), so that object is disposed; after OK both fields are null and neither
				// branch runs.
				if (mp_Parent != null)
				{
					mr_ChartAdjustmentsSplitterProps.Dispose(1);
				}
				else if (mr_ChartAdjustmentsSplitterProps != null)
				{
					((C_TradingSystemItem)mr_ChartAdjustmentsSplitterProps).UnRegisterForUpdate(this);
				}
				
				m_Clone.Dispose(1);
			}
			// The base call runs for both disposing values; the clean-up above runs only for
			// explicit disposal.
			base.Dispose( disposing );
		}

		
		#region Windows Form Designer generated code
		///! Required method for Designer support - do not modify
		///! the contents of this method with the code editor.
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_ChartAdjustmentsSplitterPropsForm));

			m_IndicatorGroupBox = new System.Windows.Forms.GroupBox();
			m_AddIndicatorButton = new System.Windows.Forms.Button();
			m_IndicatorComboBox = new System.Windows.Forms.ComboBox();
			m_SignalGroupBox = new System.Windows.Forms.GroupBox();
			m_AddSignalButton = new System.Windows.Forms.Button();
			m_SignalComboBox = new System.Windows.Forms.ComboBox();
			m_CancelButton = new System.Windows.Forms.Button();
			m_OK_Button = new System.Windows.Forms.Button();
			m_DeleteButton = new System.Windows.Forms.Button();
			m_PropertiesButton = new System.Windows.Forms.Button();
			m_ChartItemsListView = new System.Windows.Forms.ListView();
			m_ChartItemsColumnHeader = new System.Windows.Forms.ColumnHeader();
			m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			m_EditCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			m_EditCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			m_EditPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			m_EditDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			m_PropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			m_QuotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_UpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_DownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_IndicatorGroupBox.SuspendLayout();
			this.m_SignalGroupBox.SuspendLayout();
			this.m_ContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_IndicatorGroupBox
			// 
			this.m_IndicatorGroupBox.Controls.Add(this.m_AddIndicatorButton);
			this.m_IndicatorGroupBox.Controls.Add(this.m_IndicatorComboBox);
			this.m_IndicatorGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_IndicatorGroupBox.Location = new System.Drawing.Point(8, 0);
			this.m_IndicatorGroupBox.Name = "m_IndicatorGroupBox";
			this.m_IndicatorGroupBox.Size = new System.Drawing.Size(496, 44);
			this.m_IndicatorGroupBox.TabIndex = 0;
			this.m_IndicatorGroupBox.TabStop = false;
			this.m_IndicatorGroupBox.Text = "Indikator";
			// 
			// m_AddIndicatorButton
			// 
			this.m_AddIndicatorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_AddIndicatorButton.Location = new System.Drawing.Point(416, 16);
			this.m_AddIndicatorButton.Name = "m_AddIndicatorButton";
			this.m_AddIndicatorButton.Size = new System.Drawing.Size(75, 23);
			this.m_AddIndicatorButton.TabIndex = 1;
			this.m_AddIndicatorButton.Text = "Hinzufügen";
			this.m_AddIndicatorButton.Click += new System.EventHandler(this.AddIndicatorButton_Click);
			// 
			// m_IndicatorComboBox
			// 
			this.m_IndicatorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_IndicatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_IndicatorComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_IndicatorComboBox.Name = "m_IndicatorComboBox";
			this.m_IndicatorComboBox.Size = new System.Drawing.Size(404, 21);
			this.m_IndicatorComboBox.Sorted = true;
			this.m_IndicatorComboBox.TabIndex = 0;
			// 
			// m_SignalGroupBox
			// 
			this.m_SignalGroupBox.Controls.Add(this.m_AddSignalButton);
			this.m_SignalGroupBox.Controls.Add(this.m_SignalComboBox);
			this.m_SignalGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_SignalGroupBox.Location = new System.Drawing.Point(8, 44);
			this.m_SignalGroupBox.Name = "m_SignalGroupBox";
			this.m_SignalGroupBox.Size = new System.Drawing.Size(496, 44);
			this.m_SignalGroupBox.TabIndex = 1;
			this.m_SignalGroupBox.TabStop = false;
			this.m_SignalGroupBox.Text = "Signal";
			// 
			// m_AddSignalButton
			// 
			this.m_AddSignalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_AddSignalButton.Location = new System.Drawing.Point(416, 16);
			this.m_AddSignalButton.Name = "m_AddSignalButton";
			this.m_AddSignalButton.Size = new System.Drawing.Size(75, 23);
			this.m_AddSignalButton.TabIndex = 1;
			this.m_AddSignalButton.Text = "Hinzufügen";
			this.m_AddSignalButton.Click += new System.EventHandler(this.AddSignalButton_Click);
			// 
			// m_SignalComboBox
			// 
			this.m_SignalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_SignalComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_SignalComboBox.Location = new System.Drawing.Point(8, 16);
			this.m_SignalComboBox.Name = "m_SignalComboBox";
			this.m_SignalComboBox.Size = new System.Drawing.Size(404, 21);
			this.m_SignalComboBox.Sorted = true;
			this.m_SignalComboBox.TabIndex = 0;
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(428, 244);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 2;
			this.m_CancelButton.Text = "Abbrechen";
			this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK_Button.Location = new System.Drawing.Point(336, 244);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
			this.m_OK_Button.TabIndex = 3;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// m_DeleteButton
			// 
			this.m_DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_DeleteButton.Location = new System.Drawing.Point(420, 176);
			this.m_DeleteButton.Name = "m_DeleteButton";
			this.m_DeleteButton.Size = new System.Drawing.Size(84, 23);
			this.m_DeleteButton.TabIndex = 2;
			this.m_DeleteButton.Text = "Löschen";
			this.m_DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// m_PropertiesButton
			// 
			this.m_PropertiesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_PropertiesButton.Location = new System.Drawing.Point(420, 140);
			this.m_PropertiesButton.Name = "m_PropertiesButton";
			this.m_PropertiesButton.Size = new System.Drawing.Size(84, 23);
			this.m_PropertiesButton.TabIndex = 4;
			this.m_PropertiesButton.Text = "Eigenschaften";
			this.m_PropertiesButton.Click += new System.EventHandler(this.PropertiesButton_Click);
			// 
			// m_ChartItemsListView
			// 
			this.m_ChartItemsListView.AllowDrop = true;
			this.m_ChartItemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_ChartItemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																													this.m_ChartItemsColumnHeader});
			this.m_ChartItemsListView.ContextMenuStrip = this.m_ContextMenuStrip;
			this.m_ChartItemsListView.HideSelection = false;
			this.m_ChartItemsListView.Location = new System.Drawing.Point(8, 92);
			this.m_ChartItemsListView.MultiSelect = false;
			this.m_ChartItemsListView.Name = "m_ChartItemsListView";
			this.m_ChartItemsListView.Size = new System.Drawing.Size(404, 140);
			this.m_ChartItemsListView.StateImageList = this.m_ImageList;
			this.m_ChartItemsListView.TabIndex = 5;
			this.m_ChartItemsListView.UseCompatibleStateImageBehavior = false;
			this.m_ChartItemsListView.View = System.Windows.Forms.View.Details;
			this.m_ChartItemsListView.SelectedIndexChanged += new System.EventHandler(this.m_ChartItemsListView_SelectedIndexChanged);
			this.m_ChartItemsListView.DoubleClick += new System.EventHandler(this.ChartItemsListView_DoubleClick);
			this.m_ChartItemsListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_ChartItemsListView_DragEnter);
			this.m_ChartItemsListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_ChartItemsListView_DragDrop);
			this.m_ChartItemsListView.DragLeave += new System.EventHandler(this.m_ChartItemsListView_DragLeave);
			this.m_ChartItemsListView.DragOver += new System.Windows.Forms.DragEventHandler(this.m_ChartItemsListView_DragOver);
			this.m_ChartItemsListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ChartItemsListView_MouseDown);
			this.m_ChartItemsListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_ChartItemsListView_MouseMove);
			this.m_ChartItemsListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_ChartItemsListView_MouseUp);
			this.m_ChartItemsListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ChartItemsListView_KeyPress);
			// 
			// m_ChartItemsColumnHeader
			// 
			this.m_ChartItemsColumnHeader.Text = "Chart Elemente";
			this.m_ChartItemsColumnHeader.Width = 408;
			// 
			// m_ContextMenuStrip
			// 
			this.m_ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
																																 this.m_EditCutToolStripMenuItem,
																																 this.m_EditCopyToolStripMenuItem,
																																 this.m_EditPasteToolStripMenuItem,
																																 this.m_EditDeleteToolStripMenuItem,
																																 this.m_PropertiesToolStripMenuItem,
																																 this.toolStripMenuItem1,
																																 this.m_QuotesToolStripMenuItem,
																																 this.toolStripMenuItem2,
																																 this.m_UpToolStripMenuItem,
																																 this.m_DownToolStripMenuItem});
			this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
			this.m_ContextMenuStrip.Size = new System.Drawing.Size(190, 192);
			this.m_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ContextMenuStrip_Opening);
			// 
			// m_EditCutToolStripMenuItem
			// 
			this.m_EditCutToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCut;
			this.m_EditCutToolStripMenuItem.Name = "m_EditCutToolStripMenuItem";
			this.m_EditCutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.m_EditCutToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_EditCutToolStripMenuItem.Text = "Ausschneiden";
			this.m_EditCutToolStripMenuItem.Click += new System.EventHandler(this.m_EditCutMenuItem_Click);
			// 
			// m_EditCopyToolStripMenuItem
			// 
			this.m_EditCopyToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
			this.m_EditCopyToolStripMenuItem.Name = "m_EditCopyToolStripMenuItem";
			this.m_EditCopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.m_EditCopyToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_EditCopyToolStripMenuItem.Text = "Kopieren";
			this.m_EditCopyToolStripMenuItem.Click += new System.EventHandler(this.m_EditCopyMenuItem_Click);
			// 
			// m_EditPasteToolStripMenuItem
			// 
			this.m_EditPasteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditPaste;
			this.m_EditPasteToolStripMenuItem.Name = "m_EditPasteToolStripMenuItem";
			this.m_EditPasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.m_EditPasteToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_EditPasteToolStripMenuItem.Text = "Einfügen";
			this.m_EditPasteToolStripMenuItem.Click += new System.EventHandler(this.m_EditPasteMenuItem_Click);
			// 
			// m_EditDeleteToolStripMenuItem
			// 
			this.m_EditDeleteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
			this.m_EditDeleteToolStripMenuItem.Name = "m_EditDeleteToolStripMenuItem";
			this.m_EditDeleteToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.m_EditDeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.m_EditDeleteToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_EditDeleteToolStripMenuItem.Text = "Löschen";
			this.m_EditDeleteToolStripMenuItem.Click += new System.EventHandler(this.m_EditDeleteMenuItem_Click);
			// 
			// m_PropertiesToolStripMenuItem
			// 
			this.m_PropertiesToolStripMenuItem.Image = global::Privibex.Eusdoni.Properties;
			this.m_PropertiesToolStripMenuItem.Name = "m_PropertiesToolStripMenuItem";
			this.m_PropertiesToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_PropertiesToolStripMenuItem.Text = "Eigenschaften";
			this.m_PropertiesToolStripMenuItem.Click += new System.EventHandler(this.m_PropertiesMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(186, 6);
			// 
			// m_QuotesToolStripMenuItem
			// 
			this.m_QuotesToolStripMenuItem.Image = global::Privibex.Eusdoni.Quotes;
			this.m_QuotesToolStripMenuItem.Name = "m_QuotesToolStripMenuItem";
			this.m_QuotesToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_QuotesToolStripMenuItem.Text = "Kurse darstellen";
			this.m_QuotesToolStripMenuItem.Click += new System.EventHandler(this.m_QuotesMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(186, 6);
			// 
			// m_UpToolStripMenuItem
			// 
			this.m_UpToolStripMenuItem.Image = global::Privibex.Eusdoni.MoveUp;
			this.m_UpToolStripMenuItem.Name = "m_UpToolStripMenuItem";
			this.m_UpToolStripMenuItem.ShortcutKeyDisplayString = "-";
			this.m_UpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
				| System.Windows.Forms.Keys.Back) 
				| System.Windows.Forms.Keys.ShiftKey) 
				| System.Windows.Forms.Keys.Space) 
				| System.Windows.Forms.Keys.F17) 
				| System.Windows.Forms.Keys.Control)));
			this.m_UpToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_UpToolStripMenuItem.Text = "Nach oben";
			this.m_UpToolStripMenuItem.Click += new System.EventHandler(this.m_UpMenuItem_Click);
			// 
			// m_DownToolStripMenuItem
			// 
			this.m_DownToolStripMenuItem.Image = global::Privibex.Eusdoni.MoveDown;
			this.m_DownToolStripMenuItem.Name = "m_DownToolStripMenuItem";
			this.m_DownToolStripMenuItem.ShortcutKeyDisplayString = "+";
			this.m_DownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
				| System.Windows.Forms.Keys.Back) 
				| System.Windows.Forms.Keys.ShiftKey) 
				| System.Windows.Forms.Keys.Space) 
				| System.Windows.Forms.Keys.F17) 
				| System.Windows.Forms.Keys.Control)));
			this.m_DownToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.m_DownToolStripMenuItem.Text = "Nach unten";
			this.m_DownToolStripMenuItem.Click += new System.EventHandler(this.m_DownMenuItem_Click);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "");
			this.m_ImageList.Images.SetKeyName(1, "");
			// 
			// C_ChartAdjustmentsSplitterPropsForm
			// 
			this.AcceptButton = this.m_OK_Button;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(512, 273);
			this.Controls.Add(this.m_OK_Button);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_SignalGroupBox);
			this.Controls.Add(this.m_IndicatorGroupBox);
			this.Controls.Add(this.m_ChartItemsListView);
			this.Controls.Add(this.m_PropertiesButton);
			this.Controls.Add(this.m_DeleteButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_ChartAdjustmentsSplitterPropsForm";
			this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 8);
			this.ShowInTaskbar = false;
			this.Text = "Chart Eigenschaften";
			this.Activated += new System.EventHandler(this.OnActivated);
			this.Deactivate += new System.EventHandler(this.OnDeactivate);
			this.m_IndicatorGroupBox.ResumeLayout(false);
			this.m_SignalGroupBox.ResumeLayout(false);
			this.m_ContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		

		
		//====
		// static interface

		///! Shows the dialogbox and updates the indicator if 'OK' was pressed
		public static void PropertiesDlg(C_ChartAdjustmentsSplitterProps rChartAdjustmentsSplitterProps_, C_TradingSystemItem pParent_)
		{
			// Construction does all the setup; ShowDialog blocks until OK, cancel or a deletion
			// closes the form.
			C_ChartAdjustmentsSplitterPropsForm pDlg = new C_ChartAdjustmentsSplitterPropsForm(rChartAdjustmentsSplitterProps_, pParent_);
			pDlg.ShowDialog();
			// Explicit disposal is what unregisters the form and disposes the clone, and the
			// unused new object too.
			pDlg.Dispose();
		}
		
		
		
		//====
		// implementation
		
		
		///! Get Main Menu
		private C_MainForm GetMainForm()
		{
			// Casts the MDI parent; the result is null when there is none.
			return ((C_MainForm)(MdiParent));
		}
		
		///! Updates the View menu items
		private void UpdateMenu()
		{
			// Cut, copy, delete and properties need any selection, while paste depends on the
			// clipboard content via IsPastePossible.
			m_EditCutMenuHandler.Enable((m_ChartItemsListView.SelectedItems.Count > 0));
			m_EditCopyMenuHandler.Enable((m_ChartItemsListView.SelectedItems.Count > 0));
			m_EditPasteMenuHandler.Enable(IsPastePossible());
			m_EditDeleteMenuHandler.Enable((m_ChartItemsListView.SelectedItems.Count > 0));
			m_EditPropertiesMenuHandler.Enable((m_ChartItemsListView.SelectedItems.Count > 0));
		}
		
		#region Button callbacks (pure I/O)
		
		///! chart 'add' button clicked - add a new indicator
		private void AddIndicatorButton_Click(object sender, EventArgs e)
		{
			// Beeps and does nothing when no indicator is chosen.
			if (m_IndicatorComboBox.SelectedItem == null)
			{
				Interaction.Beep();
				return;
			}
			
			// The factory builds an adjustment from the chosen interpreter; null means nothing was
			// created and the click is ignored.
			C_TradingSystemItem pNew = C_ChartAdjustmentsFactory.GetFactory().GetNew((C_Interpreter_Indicator)m_IndicatorComboBox.SelectedItem);
			if (pNew == null)
			{
				return;
			}
			
			// This relies on the factory returning a C_ChartAdjustmentsIndicator for an indicator
			// interpreter.
			C_ChartAdjustmentsIndicator pChartAdjustmentsIndicator = pNew as C_ChartAdjustmentsIndicator;
			// The item is not appended here; it is handed the clone's list as parent in
			// CreateNewItem mode, and a row appears only when it is appended and ChildAdded fires.
			pChartAdjustmentsIndicator.Properties(m_Clone.GetChartAdjustmentsList(), E_TradingSystemItemEditorFunction.CreateNewItem);
		}
		
		///! chart 'add' button clicked - add a new signal
		private void AddSignalButton_Click(object sender, EventArgs e)
		{
			if (m_SignalComboBox.SelectedItem == null)
			{
				Interaction.Beep();
				return;
			}
			
			C_TradingSystemItem pNew = C_ChartAdjustmentsFactory.GetFactory().GetNew((C_Interpreter_Signal)m_SignalComboBox.SelectedItem);
			if (pNew == null)
			{
				return;
			}
			
			// This relies on the factory returning a C_ChartAdjustmentsSignal for a signal
			// interpreter.
			C_ChartAdjustmentsSignal pChartAdjustmentsSignal = pNew as C_ChartAdjustmentsSignal;
			pChartAdjustmentsSignal.Properties(m_Clone.GetChartAdjustmentsList(), E_TradingSystemItemEditorFunction.CreateNewItem);
		}
		

		///! chart 'properties' button clicked - open the indicator properties dialog
		private void PropertiesButton_Click(object sender, EventArgs e)
		{
			// Beeps on an empty selection.
			if (m_ChartItemsListView.SelectedItems.Count == 0)
			{
				Interaction.Beep();
				return;
			}
			
			C_TradingSystemItem pSelected = (C_TradingSystemItem) m_ChartItemsListView.SelectedItems[0].Tag;
			// Edits the clone's item in place; a new name comes back through
			// TradingSystemItemChanged.
			pSelected.Properties(null, E_TradingSystemItemEditorFunction.EditItem);
		}

		
		///! chart 'delete' button clicked - remove the indicator
		private void DeleteButton_Click(object sender, EventArgs e)
		{
			if (m_ChartItemsListView.SelectedItems.Count == 0)
			{
				Interaction.Beep();
				return;
			}

			// The list index equals the row index because rows mirror the list.
			C_TradingSystemItem pDeleteItem = (C_TradingSystemItem) m_ChartItemsListView.SelectedItems[0].Tag;

			int index = m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().IndexOf(pDeleteItem);

			// The row is removed by TradingSystemItemDeleted when the list reports the deletion,
			// so afterwards the same index names the following row.
			m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().DeleteAt(index);

			// Moves the selection on to the next row: with rows A, B, C, deleting B at 1 leaves A,
			// C and selects C; deleting C at 2 leaves two rows, 2 is not below 2, and nothing is
			// selected.
			if (index < m_ChartItemsListView.Items.Count)
			m_ChartItemsListView.Items[index].Selected = true;
		}

		/// <summary>
		///  OK clicked (Insert new ChartAdjustmentsSplitterProps)
		/// </summary>
		private void OK_Button_Click(object sender, EventArgs e)
		{
			//! Damit wir gleich sehen, ob wirklich was geändert wurde, wandeln wir die Daten wieder in einen Buffer. 
			//!   Der Tausch von Daten über Puffer ist die einzige Standard-Möglichkeit.
			C_MemorySerialisator rNewData = new C_MemorySerialisator();
			// Serializing both objects to buffers lets the byte content decide whether anything
			// changed.
			m_Clone.DataToBuffer(rNewData);
			
			C_MemorySerialisator rExistingData = new C_MemorySerialisator();
			mr_ChartAdjustmentsSplitterProps.DataToBuffer(rExistingData);
			
			// A new object is always written back, even when unchanged; an existing one is written
			// only when the buffers differ.
			if ((mp_Parent != null) || !(rNewData.Equals(rExistingData)))
			{
				// The original takes over the clone's data by reading the clone's buffer, so the
				// clone stays owned by this form.
				mr_ChartAdjustmentsSplitterProps.DataFromBuffer(rNewData.Reader);
			
				if (mp_Parent != null)
				{
					// The panel inserts the now-filled object.
					mp_Parent.InsertChartAdjustmentsSplitterProps();
					// Clearing the parent keeps Dispose from disposing the object just inserted.
					mp_Parent = null;
				}
				else //? This is obsolete, Chart Adjustment Splitter can be edited only once since it now contains list of ChartAdjustments
				{
					((C_TradingSystemItem)mr_ChartAdjustmentsSplitterProps).UnRegisterForUpdate(this);
					mr_ChartAdjustmentsSplitterProps.SendTradingSystemItemChanged(this);
				}
			
				// Nulling the reference keeps Dispose from unregistering a second time.
				mr_ChartAdjustmentsSplitterProps = null;
			}
			
			Close();
		}

			
		///! showing properties of selected item ?
		private void ChartItemsListView_DoubleClick(object sender, EventArgs e)
		{
			// MultiSelect is off, so this means exactly one selected row.
			if (m_ChartItemsListView.SelectedItems.Count == 1)
			{
				PropertiesButton_Click(sender, e);
			}
		}
		#endregion
		
		
		#region Menu callbacks

		///! any indicator for Quotes chart / it should be the first or the last one
		private bool AreQuotesPresent()
		{
			// Scans the clone's list for any quotes entry.
			foreach (C_ChartAdjustments rElement in m_Clone.GetChartAdjustmentsList())
			{
				if (rElement is C_ChartAdjustmentsQuotes)
				{
					return true;
				}
			}
			return false;
		}
		
		///! is the memory content suitable to paste into the ChartAdjustmentsSplitter
		private bool IsPastePossible()
		{
			// Clipboard formats are type names; Type.GetType resolves those it can and returns
			// null for the others, which are skipped.
			foreach (string rElement in C_Clipboard.GetDataObject().GetFormats())
			{
				Type pElementType = Type.GetType(rElement);
				if (pElementType != null)
				{
					// Any C_ChartAdjustments subclass or a C_ChartAdjustmentsList can be pasted.
					if (pElementType.IsSubclassOf(typeof(C_ChartAdjustments)) || (pElementType == typeof(C_ChartAdjustmentsList)))
					{
						// A quotes entry is refused while the clone already holds one; any other
						// accepted format returns true at once.
						if (!AreQuotesPresent() || (pElementType != typeof(C_ChartAdjustmentsQuotes)))
						{
							return true; // One item is checked only
						}
					}
				}
			}
			
			return false;
		}
		
		///! C_MenuHandler On_EditCut
		private void m_EditCutMenuItem_Click(object sender, EventArgs e)
		{
			// Copy leaves the selection unchanged, so the delete that follows removes the same
			// item that was copied.
			m_EditCopyMenuItem_Click(sender, e);
			m_EditDeleteMenuItem_Click(sender, e);
		}
		
		///! C_MenuHandler On_EditCopy
		private void m_EditCopyMenuItem_Click(object sender, EventArgs e)
		{
			if (m_ChartItemsListView.SelectedItems.Count == 1) // One Item selected
			{
				// A clone of the selected item goes to the clipboard rather than the item itself.
				C_Clipboard.SetDataObject(((C_TradingSystemItem)m_ChartItemsListView.SelectedItems[0].Tag).CloneMe());
			}
			else // Multiple Items selected - build the list first
			{
				// This branch also runs with nothing selected, which puts an empty
				// C_ChartAdjustmentsList on the clipboard.
				C_ChartAdjustmentsList rChartAdjustmentsList = new C_ChartAdjustmentsList();
				
				foreach (C_ChartAdjustments rSelected in m_ChartItemsListView.SelectedItems)
				{
					rChartAdjustmentsList.Append(rSelected.CloneMe());
				}
				
				C_Clipboard.SetDataObject(rChartAdjustmentsList);
			}
			
			// The clipboard has changed, so the paste enable state is recalculated.
			UpdateMenu();
		}
		
		///! C_MenuHandler On_EditPaste
		private void m_EditPasteMenuItem_Click(object sender, EventArgs e)
		{
			// The first format that resolves to an adjustment type or to a list is pasted, and the
			// loop stops there.
			string[] rClipboardFormats = C_Clipboard.GetDataObject().GetFormats();
			
			foreach (string rElement in rClipboardFormats)
			{
				Type pElementType = Type.GetType(rElement);
				if (pElementType != null)
				{
					if (pElementType.IsSubclassOf(typeof(C_ChartAdjustments)))
					{
						C_ChartAdjustments rChartAdjustments = (C_ChartAdjustments) C_Clipboard.GetDataObject().GetData(pElementType);
						
						// A clone is appended so that the same clipboard content can be pasted
						// again.
						C_TradingSystemItem pClone = rChartAdjustments.CloneMe();
						// The row is added by ChildAdded when the list reports the new child.
						m_Clone.GetChartAdjustmentsList().Append(pClone, C_TradingSystemItemList.E_FindMode.Add); 
						
						break;
					}
					else if (pElementType == typeof(C_ChartAdjustmentsList))
					{
						// A list is pasted element by element, each cloned and appended in its
						// clipboard order.
						C_ChartAdjustmentsList rChartAdjustmentsList = (C_ChartAdjustmentsList) C_Clipboard.GetDataObject().GetData(pElementType);
						
						foreach (C_ChartAdjustments rChartAdjustment in rChartAdjustmentsList)
						{
							C_TradingSystemItem rNew = rChartAdjustment.CloneMe();
							
							//! insert clone to the chart AdjustmentsList (the window row is added by ChildAdded)
							m_Clone.GetChartAdjustmentsList().Append(rNew, C_TradingSystemItemList.E_FindMode.Add); 
						}
						
						break;
					}
				}
			}
		}
		

		///! C_MenuHandler On_EditDelete
		private void m_EditDeleteMenuItem_Click(object sender, EventArgs e)
		{
			// The button handler beeps on an empty selection and keeps the selection on the next
			// row.
			DeleteButton_Click(null, null);
		}


		///! C_MenuHandler On_EditProperties
		private void m_PropertiesMenuItem_Click(object sender, EventArgs e)
		{
			// Properties open only for exactly one selected row.
			if (m_ChartItemsListView.SelectedItems.Count == 1)
			{
				((C_TradingSystemItem)m_ChartItemsListView.SelectedItems[0].Tag).Properties(null, E_TradingSystemItemEditorFunction.EditItem);
			}
		}
		#endregion
		
		
		
		//===
		// I_TradingSystemItemEditor
		
		///! I_TradingSystemItemEditor Item with this ID has changed, update context
		public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
		{
			//? The one and only possibility is the C_ChartAdjustments, but the IDs are not preserved
			for (int i = 0; i < m_ChartItemsListView.Items.Count; i++)
			{
				// Rows are matched by reference, not by ID, and only their text is refreshed.
				if (object.ReferenceEquals(m_ChartItemsListView.Items[i].Tag, rTradingSystemItem_))
				{
					m_ChartItemsListView.Items[i].Text = rTradingSystemItem_.Name;
					return;
				}
			}
		}
		
		///! I_TradingSystemItemEditor Item with this ID has been deleted
		public void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_)
		{
			// A deleted adjustment loses its row and this form's registration.
			if (rTradingSystemItem_ is C_ChartAdjustments)
			{
				//! this is the Item in ChartAdjustmentsList
				for (int i = 0; i < m_ChartItemsListView.Items.Count; i++)
				{
					if (m_ChartItemsListView.Items[i].Tag == rTradingSystemItem_)
					{
						m_ChartItemsListView.Items.RemoveAt(i);
						
						// The registration is dropped so that a deleted item no longer reports to
						// this form.
						rTradingSystemItem_.UnRegisterForUpdate(this);
						
						return;
					}
				}
			}
			else if (object.ReferenceEquals(rTradingSystemItem_, mr_ChartAdjustmentsSplitterProps))
			{
				// The original was deleted elsewhere; nulling it keeps OK and Dispose away from
				// it.
				mr_ChartAdjustmentsSplitterProps = null;
				Close();
			}
			else if (object.ReferenceEquals(rTradingSystemItem_, mp_Parent))
			{
				// The chart panel that would insert the new object is gone, so the dialog closes.
				Close();
			}
		}
		
		///! I_TradingSystemItemEditor Child added to the Parent
		public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
		{
			// New children are watched like those loaded in the constructor.
			rChild_.RegisterForUpdate(this);
			
			ListViewItem pListViewItem = new ListViewItem(rChild_.Name);
			pListViewItem.Tag = rChild_;
			
			// Rows are walked against the clone's list, which already contains the child; the
			// first mismatch is where the child sits. With list A, X, B and rows A, B, index 1
			// differs (X against B), so the row goes in at 1.
			int i = 0;
			for (; i < m_ChartItemsListView.Items.Count; i++)
			{
				if (!object.ReferenceEquals(m_Clone.GetChartAdjustmentsList()[i], m_ChartItemsListView.Items[i].Tag))
				{
					m_ChartItemsListView.Items.Insert(i, pListViewItem);
					break;
				}
			}
			
			// No mismatch means the child is last in the list: with list A, B, X and rows A, B,
			// the loop ends at 2 and the row is appended.
			if (i >= m_ChartItemsListView.Items.Count)
			{
				m_ChartItemsListView.Items.Add(pListViewItem);
			}
		}
		
		///! I_TradingSystemItemEditor Drag Item Replaced
		public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
		{
		}
		
		
		
		/// <summary>
		/// The editor itself cannot be observed, so registration always reports false.
		/// </summary>
		public bool RegisterForUpdate(C_TradingSystemItem rTradingSystemItem_) // I_TradingSystemItemEditor
		{ 
			return false; 
		}
		
		public void UnRegisterForUpdate(C_TradingSystemItem rTradingSystemItem_) // I_TradingSystemItemEditor
		{ 
		}
		
				
		private void m_CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Toggles the quotes entry: removes the first one found, or otherwise starts creating one.
		/// </summary>
		private void m_QuotesMenuItem_Click(object sender, EventArgs e)
		{
			if (AreQuotesPresent()) // Delete
			{
				for (int i = 0; i < m_Clone.GetChartAdjustmentsList().Count; i++)
				{
					if (m_Clone.GetChartAdjustmentsList()[i] is C_ChartAdjustmentsQuotes)
					{
						// Deletion removes the row through TradingSystemItemDeleted, and return
						// stops the loop after the first quotes entry.
						m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().DeleteAt(i);
						return;
					}
				}
			}
			else // Add - to front
			{
				C_ChartAdjustmentsQuotes pQuotes = new C_ChartAdjustmentsQuotes();
				// The new quotes entry gets the clone's list as parent; its row appears through
				// ChildAdded once it is appended.
				pQuotes.Properties(m_Clone.GetChartAdjustmentsList(), E_TradingSystemItemEditorFunction.CreateNewItem);
			}
		}
		

		//===
		// Drag and Drop
		
		private ListViewItem mp_DoDragDropItem;
		/// <summary>
		/// An X of -1 marks that no drag is pending.
		/// </summary>
		private Point m_DragStartPos = new Point(-1, -1);
		
		private void m_ChartItemsListView_MouseMove(object sender, MouseEventArgs e)
		{
			// A drag starts only after the button went down on a row and the pointer then moved
			// far enough.
			if ((mp_DoDragDropItem != null) && (m_DragStartPos.X != -1))
			{
				// The threshold is the sum of the x and y distances: from (10, 10) to (13, 13)
				// gives 3 + 3 = 6, which is over 5 and starts the drag.
				if (Math.Abs(m_DragStartPos.X - e.X) + Math.Abs(m_DragStartPos.Y - e.Y) > 5)
				{
					C_DragAndDrop.mp_GiveFeedbackCursor = null;
					// DoDragDrop blocks until the drop ends and returns the effect the target
					// chose.
					DragDropEffects eEffect = DoDragDrop(mp_DoDragDropItem.Tag, DragDropEffects.Copy | DragDropEffects.Move);
					C_DragAndDrop.mp_GiveFeedbackCursor = null;
					
					if ((eEffect & DragDropEffects.Move) != 0) // !!!HACK!!! We passed references to C_TradingSystemItem and get C_IndicatorProps
					{
						// A Move result means the item was taken elsewhere, so the original is
						// deleted; its index is looked up after the drop because a drop into this
						// same list may have shifted it.
						int iIndex = m_Clone.GetChartAdjustmentsList().IndexOf((C_TradingSystemItem) mp_DoDragDropItem.Tag);
						m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().DeleteAt(iIndex);
					}
					
					// Clearing both fields ends the drag so that further moves do not start
					// another.
					mp_DoDragDropItem = null;
					m_DragStartPos.X = -1;
				}
			}
		}

		private void m_ChartItemsListView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// GetItemAt returns null on empty space, which leaves no drag pending.
				mp_DoDragDropItem = m_ChartItemsListView.GetItemAt(e.X, e.Y);
				if (mp_DoDragDropItem != null)
				{
					m_DragStartPos.X = e.X;
					m_DragStartPos.Y = e.Y;
				}
			}
		}
		
		private void m_ChartItemsListView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Releasing the left button without a drag cancels the pending one.
				mp_DoDragDropItem = null;
				m_DragStartPos.X = -1;
			}
		}
		
		
		/// <summary>
		/// Number of autoscroll steps since the pointer entered or left a scroll zone; it selects
		/// the wait before the next step.
		/// </summary>
		private int mi_ScrollCount;
		/// <summary>
		/// TickCount of the drag entry or the last scroll step.
		/// </summary>
		private int mi_DragEnterTickCount = -1;
		
		/// <summary>
		/// Returns the first row after the top row whose bottom lies below the visible area, or
		/// null when every row fits or the list is empty.
		/// </summary>
		private ListViewItem FirstInvisibleBottomItem()
		{
			if (m_ChartItemsListView.TopItem == null)
			{
				return null;
			}
			
			Rectangle rClient = m_ChartItemsListView.ClientRectangle;
			for (int i = m_ChartItemsListView.TopItem.Index + 1; i < m_ChartItemsListView.Items.Count; i++) 
			{
				ListViewItem pItem = m_ChartItemsListView.Items[i];
				if (pItem.Bounds.Bottom > rClient.Bottom)
				{
					return pItem;
				}
			}
			
			return null;
		}
		
		private void m_ChartItemsListView_DragOver(object sender, DragEventArgs e)
		{
			C_DragAndDrop.mp_GiveFeedbackCursor = null;
			
			Point pt = m_ChartItemsListView.PointToClient(new Point(e.X, e.Y));
			
			if (m_ChartItemsListView.Scrollable)
			{
				int iNow = Environment.TickCount;
				// Milliseconds since the drag entered or since the last scroll step.
				int iDragEnterDelta = 0;
				if (iNow >= mi_DragEnterTickCount)
				{
					iDragEnterDelta = iNow - mi_DragEnterTickCount;
				}
				else
				{
					iDragEnterDelta = Int32.MaxValue - mi_DragEnterTickCount + iNow;
				}
				
				// The wait before the next step comes from C_DragAndDrop and depends on how many
				// steps have already run.
				int iScrollTimeDiff = C_DragAndDrop.GetScrollTimeDiff(mi_ScrollCount);
				
				//! autoscrolling Up
				ListViewItem pTop = m_ChartItemsListView.TopItem;
				// Within 10 pixels of the top row's upper edge the view scrolls up one row once
				// the wait has passed; on the first row it falls through to the normal drop check
				// and the counter is kept.
				if ((pTop != null) && (pt.Y < (pTop.Bounds.Top + 10)))
				{
					if (pTop.Index > 0)
					{
						if (iDragEnterDelta > iScrollTimeDiff)
						{
							m_ChartItemsListView.Items[pTop.Index - 1].EnsureVisible();
							
							mi_ScrollCount++;
							mi_DragEnterTickCount = iNow;
						}
						
						// Scroll is reported while in the scroll zone, so no drop is offered
						// there.
						e.Effect = DragDropEffects.Scroll;
						return;
					}
				}
				//! autoscrolling Down
				else if (pt.Y > (m_ChartItemsListView.ClientRectangle.Bottom - 10))
				{
					ListViewItem pBottom = FirstInvisibleBottomItem();
					if (pBottom != null)
					{
						if (iDragEnterDelta > iScrollTimeDiff)
						{
							pBottom.EnsureVisible();
							
							mi_ScrollCount++;
							mi_DragEnterTickCount = iNow;
						}
						
						e.Effect = DragDropEffects.Scroll;
						return;
					}
				}
				else // Reset Scroll Counter
				{
					// Outside both zones the timer and step count restart, so a new scroll begins
					// with the first wait.
					mi_DragEnterTickCount = iNow;
					mi_ScrollCount = 0;
				}
			}
			
			ListViewItem pItemAt = m_ChartItemsListView.GetItemAt(pt.X, pt.Y);
			
			// Dropping a row onto itself is refused.
			if ((mp_DoDragDropItem != null) && object.ReferenceEquals(pItemAt, mp_DoDragDropItem))
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				// The list decides the effect from the data, the key state and the allowed
				// effects.
				e.Effect = m_Clone.GetChartAdjustmentsList().DropPossible(e.Data, e.KeyState, e.AllowedEffect, E_DragPosition.Into, null);
			}
			
			// Indicator List is the destination, no-one else.
			// The Quotes is the difference - it is always the first or the last indicators.
			if ((e.Effect != DragDropEffects.None) && e.Data.GetDataPresent(typeof(C_ChartAdjustmentsQuotes)))
			{
				for (int i = 0; i < m_Clone.GetChartAdjustmentsList().Count; i++) 
				{
					if (m_Clone.GetChartAdjustmentsList()[i] is C_ChartAdjustmentsQuotes)
					{
						if (mp_DoDragDropItem != null)
						{
							e.Effect = DragDropEffects.Move; // move == second time, copy == first time
						}
						else
						{
							e.Effect = DragDropEffects.None;
						}
						
						return;
					}
				}
			}
		}

		private void m_ChartItemsListView_DragEnter(object sender, DragEventArgs e)
		{
			// Entering the list starts the autoscroll timing afresh.
			mi_DragEnterTickCount = Environment.TickCount;
			mi_ScrollCount = 0;
		}

		private void m_ChartItemsListView_DragLeave(object sender, EventArgs e)
		{
			C_DragAndDrop.mp_GiveFeedbackCursor = null;
		}
		
		private void m_ChartItemsListView_DragDrop(object sender, DragEventArgs e)
		{
			// Starting at None makes the early return report that nothing was dropped.
			e.Effect = DragDropEffects.None;
			
			Point pt = m_ChartItemsListView.PointToClient(new Point(e.X, e.Y));
			ListViewItem pItemAt = m_ChartItemsListView.GetItemAt(pt.X, pt.Y);
			
			// The row under the pointer, passed with Before so that the dropped item is placed in
			// front of it.
			C_TradingSystemItem rAfter = (pItemAt == null) ? null : (C_TradingSystemItem) pItemAt.Tag;
			
			if ((mp_DoDragDropItem != null) && object.ReferenceEquals(pItemAt, mp_DoDragDropItem))
			{
				return;
			}
			else if (pItemAt != null)
			{
				e.Effect = m_Clone.GetChartAdjustmentsList().Drop(e.Data, e.KeyState, e.AllowedEffect, E_DragPosition.Before, rAfter);
			}
			else
			{
				// Dropping on empty space passes Into with no reference item.
				e.Effect = m_Clone.GetChartAdjustmentsList().Drop(e.Data, e.KeyState, e.AllowedEffect, E_DragPosition.Into, null);
			}
		}
		
		
		#region Up and down (drag'n drop)
		
		/// <summary>
		/// Returns -1 unless exactly one row is selected and there are at least two rows, since
		/// otherwise nothing can move.
		/// </summary>
		private int GetSelectedItemIndex()
		{
			if ((m_ChartItemsListView.SelectedItems.Count == 1) && (m_ChartItemsListView.Items.Count > 1))
			{
				C_TradingSystemItem rSelected = (C_TradingSystemItem) m_ChartItemsListView.SelectedItems[0].Tag;
				return m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().IndexOf(rSelected);
			}
			else
			{
				return -1;
			}
		}
		
		private bool MoveItemUp()
		{
			int iIndex = GetSelectedItemIndex();
			if (iIndex > 0)
			{
				// Swap is called with the lower index of the two neighbours, here the item above,
				// in both move methods.
				m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().Swap(iIndex - 1, this);
				
				// The row above is moved below the selected one: rows A, B, C with B at 1 become
				// B, A, C, and B keeps its selection because its row object stays.
				ListViewItem pTemp = m_ChartItemsListView.Items[iIndex - 1];
				m_ChartItemsListView.SuspendLayout();
				m_ChartItemsListView.Items.RemoveAt(iIndex - 1);
				m_ChartItemsListView.Items.Insert(iIndex, pTemp);
				m_ChartItemsListView.ResumeLayout();
				
				return true;
			}
			
			return false;
		}
		
		private bool MoveItemDown()
		{
			int iIndex = GetSelectedItemIndex();
			// The last row cannot move down.
			if ((iIndex >= 0) && (iIndex < (m_ChartItemsListView.Items.Count - 1)))
			{
				m_Clone.GetChartAdjustmentsList().GetTradingSystemItemList().Swap(iIndex, this);
				
				// The selected row is moved one place on: rows A, B, C with B at 1 become A, C, B.
				ListViewItem pTemp = m_ChartItemsListView.Items[iIndex];
				m_ChartItemsListView.SuspendLayout();
				m_ChartItemsListView.Items.RemoveAt(iIndex);
				m_ChartItemsListView.Items.Insert(iIndex + 1, pTemp);
				m_ChartItemsListView.ResumeLayout();
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Minus moves the selected row up and plus moves it down; the key is marked handled only
		/// when a move happened.
		/// </summary>
		private void m_ChartItemsListView_KeyPress(object sender, KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
				case '-':
					e.Handled = MoveItemUp();
					break;
				
				case '+':
					e.Handled = MoveItemDown();
					break;
			}
		}
		#endregion

		
		#region Menu handling
		
		/// <summary>
		/// Collects the Edit handlers registered in the constructor so they can be switched on and
		/// off together.
		/// </summary>
		private C_MenuHandlerList m_MenuHandlerList = new C_MenuHandlerList();
		
		private C_MenuHandler m_EditCutMenuHandler;
		private C_MenuHandler m_EditCopyMenuHandler;
		private C_MenuHandler m_EditPasteMenuHandler;
		private C_MenuHandler m_EditDeleteMenuHandler;
		private C_MenuHandler m_EditPropertiesMenuHandler;
		
		/// <summary>
		/// Kept so that the one-shot activation handler can remove itself.
		/// </summary>
		private EventHandler m_ActivatedEventHandler;
		
		/// <summary>
		/// Refreshes the enable states before handing the commands to the main menu.
		/// </summary>
		private void OnActivated(object sender, EventArgs e)
		{
			UpdateMenu();
			m_MenuHandlerList.Activate();
		}
		
		/// <summary>
		/// Releases the main menu commands while another window is active.
		/// </summary>
		private void OnDeactivate(object sender, EventArgs e)
		{
			m_MenuHandlerList.Deactivate();
		}
		
		/// <summary>
		/// The wrappers pass null sender and arguments, which the click handlers do not use.
		/// </summary>
		private void On_EditCut()
		{
			m_EditCutMenuItem_Click(null, null);
		}
		
		private void On_EditCopy()
		{
			m_EditCopyMenuItem_Click(null, null);
		}
		
		private void On_EditPaste()
		{
			m_EditPasteMenuItem_Click(null, null);
		}

		private void On_EditDelete()
		{
			m_EditDeleteMenuItem_Click(null, null);
		}

		private void On_EditProperties()
		{
			m_PropertiesMenuItem_Click(null, null);
		}
		
		
		/// <summary>
		/// Selection changes alter which Edit commands are possible.
		/// </summary>
		private void m_ChartItemsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateMenu();
		}
		
		
		private void m_UpMenuItem_Click(object sender, EventArgs e)
		{
			MoveItemUp();
		}

		private void m_DownMenuItem_Click(object sender, EventArgs e)
		{
			MoveItemDown();
		}
		
		/// <summary>
		/// Menu states are recalculated on each opening, since the selection, clipboard and quotes
		/// presence may have changed.
		/// </summary>
		private void m_ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			m_EditCutToolStripMenuItem.Enabled = (m_ChartItemsListView.SelectedItems.Count > 0);
			m_EditCopyToolStripMenuItem.Enabled = (m_ChartItemsListView.SelectedItems.Count > 0);
			m_EditDeleteToolStripMenuItem.Enabled = (m_ChartItemsListView.SelectedItems.Count > 0);

			// With quotes present the item shows a check mark instead of its image.
			if (AreQuotesPresent())
			{
				m_QuotesToolStripMenuItem.Image = null;
				m_QuotesToolStripMenuItem.Checked = true;
			}
			else
			{
				m_QuotesToolStripMenuItem.Image = global::Privibex.Eusdoni.Quotes;
				m_QuotesToolStripMenuItem.Checked = false;
			}
			
			m_EditPasteToolStripMenuItem.Enabled = IsPastePossible();
			
			// Properties need exactly one selected row.
			m_PropertiesToolStripMenuItem.Enabled = (m_ChartItemsListView.SelectedItems.Count == 1);

			// Up is possible from the second row on, down up to the next-to-last row, and both are
			// off when GetSelectedItemIndex returns -1.
			int index = this.GetSelectedItemIndex();
			this.m_UpToolStripMenuItem.Enabled = (index > 0);
			this.m_DownToolStripMenuItem.Enabled = (index >= 0 && index < m_ChartItemsListView.Items.Count-1);
		}
	
	#endregion
	
	}
	
}
