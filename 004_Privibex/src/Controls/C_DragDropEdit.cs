/*
 * Wraps a multiline, non-wrapping text box in its own context menu for cut, copy, paste, delete,
 * select all, find and replace, each with a shortcut key. Each time the menu opens, its items are
 * enabled from the selection, the text length, the read-only state and the clipboard contents.
 * Copy goes through RalvoZa.C_Clipboard, while cut and paste use the text box's own methods. Find
 * and replace open modal dialogs on the inner text box.
 */
using System;
using System.Windows.Forms;

using Privibex.Resources;


namespace Privibex.Controls
{
/// <summary>
/// Summary description for C_DragDropEdit.
/// </summary>
public class C_DragDropEdit : System.Windows.Forms.UserControl
{
	///////////////////////////////////////////////////////////////////////////
	// private member data declarations
	///////////////////////////////////////////////////////////////////////////

	protected System.Windows.Forms.TextBox m_TextBox;

	private System.Windows.Forms.ContextMenu m_ContextMenu;
	private System.Windows.Forms.MenuItem m_EditCutMenuItem;
	private System.Windows.Forms.MenuItem m_EditCopyMenuItem;
	private System.Windows.Forms.MenuItem m_EditPasteMenuItem;
	private System.Windows.Forms.MenuItem m_EditDeleteMenuItem;
	private System.Windows.Forms.MenuItem m_EditSelectAllMenuItem;
	private System.Windows.Forms.MenuItem m_EditFindMenuItem;
	private System.Windows.Forms.MenuItem m_EditReplaceMenuItem;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;


	public C_DragDropEdit()
	{
		InitializeComponent();

		// After designer setup, the delete item's caption is replaced by a resource string.
		m_EditDeleteMenuItem.Text = C_RM.GetString("IDS_DELETE_MENUITEM_TEXT");
	}


	public string GetText()		{ return m_TextBox.Text; }
	/// <summary>
	/// Expects bare \n line ends and turns each one into \r\n, the break a multiline text box
	/// shows. A null argument throws.
	/// </summary>
	public void SetText(string s_)	{ m_TextBox.Text = s_.Replace("\n", "\r\n"); }

	public System.Windows.Forms.TextBox TextBox		{get{ return m_TextBox; }}


	#region Windows Form Designer generated code

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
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


	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.m_TextBox = new System.Windows.Forms.TextBox();
		this.m_ContextMenu = new System.Windows.Forms.ContextMenu();
		this.m_EditCutMenuItem = new System.Windows.Forms.MenuItem();
		this.m_EditCopyMenuItem = new System.Windows.Forms.MenuItem();
		this.m_EditPasteMenuItem = new System.Windows.Forms.MenuItem();
		this.m_EditDeleteMenuItem = new System.Windows.Forms.MenuItem();
		this.m_EditSelectAllMenuItem = new System.Windows.Forms.MenuItem();
		this.m_EditFindMenuItem = new System.Windows.Forms.MenuItem();
		this.m_EditReplaceMenuItem = new System.Windows.Forms.MenuItem();
		this.SuspendLayout();
		// 
		// m_TextBox
		// 
		this.m_TextBox.ContextMenu = this.m_ContextMenu;
		this.m_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_TextBox.HideSelection = false;
		this.m_TextBox.Location = new System.Drawing.Point(0, 0);
		this.m_TextBox.Multiline = true;
		this.m_TextBox.Name = "m_TextBox";
		this.m_TextBox.Size = new System.Drawing.Size(150, 0);
		this.m_TextBox.TabIndex = 0;
		this.m_TextBox.Text = "";
		this.m_TextBox.WordWrap = false;
		// 
		// m_ContextMenu
		// 
		this.m_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_EditCutMenuItem,
																					  this.m_EditCopyMenuItem,
																					  this.m_EditPasteMenuItem,
																					  this.m_EditDeleteMenuItem,
																					  this.m_EditSelectAllMenuItem,
																					  this.m_EditFindMenuItem,
																					  this.m_EditReplaceMenuItem});
		this.m_ContextMenu.Popup += new System.EventHandler(this.m_ContextMenu_Popup);
		// 
		// m_EditCutMenuItem
		// 
		this.m_EditCutMenuItem.Index = 0;
		this.m_EditCutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
		this.m_EditCutMenuItem.Text = "Ausschneiden";
		this.m_EditCutMenuItem.Click += new System.EventHandler(this.m_EditCutMenuItem_Click);
		// 
		// m_EditCopyMenuItem
		// 
		this.m_EditCopyMenuItem.Index = 1;
		this.m_EditCopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
		this.m_EditCopyMenuItem.Text = "Kopieren";
		this.m_EditCopyMenuItem.Click += new System.EventHandler(this.m_EditCopyMenuItem_Click);
		// 
		// m_EditPasteMenuItem
		// 
		this.m_EditPasteMenuItem.Index = 2;
		this.m_EditPasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
		this.m_EditPasteMenuItem.Text = "Einfügen";
		this.m_EditPasteMenuItem.Click += new System.EventHandler(this.m_EditPasteMenuItem_Click);
		// 
		// m_EditDeleteMenuItem
		// 
		this.m_EditDeleteMenuItem.Index = 3;
		this.m_EditDeleteMenuItem.ShowShortcut = false;
		this.m_EditDeleteMenuItem.Text = "Löschen";
		this.m_EditDeleteMenuItem.Click += new System.EventHandler(this.m_EditDeleteMenuItem_Click);
		// 
		// m_EditSelectAllMenuItem
		// 
		this.m_EditSelectAllMenuItem.Index = 4;
		this.m_EditSelectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
		this.m_EditSelectAllMenuItem.Text = "Alles selektieren";
		this.m_EditSelectAllMenuItem.Click += new System.EventHandler(this.m_EditSelectAllMenuItem_Click);
		// 
		// m_EditFindMenuItem
		// 
		this.m_EditFindMenuItem.Index = 5;
		this.m_EditFindMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
		this.m_EditFindMenuItem.Text = "Suchen";
		this.m_EditFindMenuItem.Click += new System.EventHandler(this.m_EditFindMenuItem_Click);
		// 
		// m_EditReplaceMenuItem
		// 
		this.m_EditReplaceMenuItem.Index = 6;
		this.m_EditReplaceMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
		this.m_EditReplaceMenuItem.Text = "Ersetzten";
		this.m_EditReplaceMenuItem.Click += new System.EventHandler(this.m_EditReplaceMenuItem_Click);
		// 
		// C_DragDropEdit
		// 
		this.Controls.Add(this.m_TextBox);
		this.Name = "C_DragDropEdit";
		this.Size = new System.Drawing.Size(150, 0);
		this.ResumeLayout(false);

	}
	#endregion

	private void m_ContextMenu_Popup(object sender, System.EventArgs e)
	{
		{
			// Enablement is recomputed on every open, so a read-only box still offers copy, select
			// all and find.
			m_EditCutMenuItem.Enabled = m_TextBox.SelectionLength > 0 && !m_TextBox.ReadOnly;
			m_EditCopyMenuItem.Enabled = m_TextBox.SelectionLength > 0;
			m_EditPasteMenuItem.Enabled = !m_TextBox.ReadOnly &&  RalvoZa.C_Clipboard.GetDataObject().GetDataPresent(typeof(string));
			m_EditDeleteMenuItem.Enabled = m_TextBox.SelectionLength > 0 && !m_TextBox.ReadOnly;
			m_EditSelectAllMenuItem.Enabled = m_TextBox.Text.Length > 0;
			m_EditFindMenuItem.Enabled = m_TextBox.Text.Length > 0;
			m_EditReplaceMenuItem.Enabled = m_TextBox.Text.Length > 0 && !m_TextBox.ReadOnly;
		}
	}

	private void m_EditCopyMenuItem_Click(object sender, System.EventArgs e)
	{
		// Copies only the selected span; this item is enabled only when the selection is not
		// empty.
		RalvoZa.C_Clipboard.SetDataObject(m_TextBox.Text.Substring(m_TextBox.SelectionStart, m_TextBox.SelectionLength));
	}

	private void m_EditCutMenuItem_Click(object sender, System.EventArgs e)
	{
		m_TextBox.Cut();
	}

	private void m_EditDeleteMenuItem_Click(object sender, System.EventArgs e)
	{
		if (m_TextBox.SelectionLength > 0)
		{
			// Assigning Text moves the caret to the start, so the old position is saved and
			// restored afterwards.
			int iSelStart = m_TextBox.SelectionStart;
		
			m_TextBox.Text = m_TextBox.Text.Remove(
				m_TextBox.SelectionStart,
				m_TextBox.SelectionLength);

			m_TextBox.SelectionStart = iSelStart;
		}
		else if (m_TextBox.SelectionStart >= 0
		&& m_TextBox.SelectionStart < m_TextBox.Text.Length)
		{
			int	iSelStart = 	m_TextBox.SelectionStart;

			// With no selection, deletes the character after the caret, or the whole newline pair
			// when one starts there, so a \r\n is never split. For "ab\r\ncd" with the caret at 2,
			// the result is "abcd" and the caret stays at 2. The length check keeps Substring
			// inside the text near its end.
			if (m_TextBox.SelectionStart <= m_TextBox.Text.Length - System.Environment.NewLine.Length
			&& m_TextBox.Text.Substring(iSelStart, System.Environment.NewLine.Length) == System.Environment.NewLine)
			{
				m_TextBox.Text = m_TextBox.Text.Remove(
					m_TextBox.SelectionStart,
					System.Environment.NewLine.Length);
			}
			else
			{
				m_TextBox.Text = m_TextBox.Text.Remove(
					m_TextBox.SelectionStart,
					1);
			}

			m_TextBox.SelectionStart = iSelStart;
		}

		// Brings the restored caret back into view.
		m_TextBox.ScrollToCaret();
	}

	private void m_EditPasteMenuItem_Click(object sender, System.EventArgs e)
	{
		m_TextBox.Paste();
	}

	private void m_EditSelectAllMenuItem_Click(object sender, System.EventArgs e)
	{
		m_TextBox.SelectionStart = 0;
		m_TextBox.SelectionLength = m_TextBox.Text.Length;
	}

	private void m_EditFindMenuItem_Click(object sender, System.EventArgs e)
	{
		// Both dialogs are modal and are disposed as soon as they close.
		C_SearchForm SearchForm = new C_SearchForm(m_TextBox, null);
		SearchForm.ShowDialog();
		SearchForm.Dispose();
	}

	private void m_EditReplaceMenuItem_Click(object sender, System.EventArgs e)
	{
		C_ReplaceForm ReplaceForm = new C_ReplaceForm(m_TextBox, null);
		ReplaceForm.ShowDialog();
		ReplaceForm.Dispose();
	}
}
}
