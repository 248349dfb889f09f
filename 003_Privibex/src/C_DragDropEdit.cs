/*
 * A user control that wraps one docked, multi-line text box and drives its editing through a
 * context menu. Every time the menu opens, its entries are enabled or disabled from the current
 * selection, the read-only flag and the clipboard contents. Cut and paste use the text box's own
 * methods, and copy goes through C_Clipboard. Delete rebuilds the Text string and then puts the
 * caret back. Find and replace open modal dialogs bound to the same text box.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Privibex;
using RalvoZa.SourceCodeEdit;
using RalvoZa;
using Privibex.Controls;

namespace Privibex
{
	public class C_DragDropEdit : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.TextBox		m_TextBox;
		private System.Windows.Forms.ContextMenuStrip m_ContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_EditCutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditCopyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditPasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditDeleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditSelectAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditFindToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_EditReplaceToolStripMenuItem;
		private System.ComponentModel.IContainer components;


		public C_DragDropEdit()
		{
			InitializeComponent();
		}
		public string GetText()
		{
			return m_TextBox.Text;

		}

		/// <summary>
		/// Turns each "\n" or "\r\n" into Environment.NewLine, so "a\nb" becomes "a\r\nb" on Windows; s_ must
		/// not be null.
		/// </summary>
		public void SetText(string s_)
		{
			m_TextBox.Text = s_.Replace("\r\n", "\n").Replace("\n", System.Environment.NewLine);
		}

		/// <summary>
		/// Gives callers the inner box directly, so text set through it skips the line-break
		/// normalization in SetText.
		/// </summary>
		public System.Windows.Forms.TextBox TextBox
		{
			get{return m_TextBox;}
		}

#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The context menu strip was created with components as its container, so disposing
			// the container also disposes the menu.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      this.m_TextBox = new System.Windows.Forms.TextBox();
      this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.m_EditSelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_EditReplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_EditCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_EditCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_EditPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_EditDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_EditFindToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_ContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_TextBox
      // 
      this.m_TextBox.ContextMenuStrip = this.m_ContextMenuStrip;
      this.m_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_TextBox.HideSelection = false;
      this.m_TextBox.Location = new System.Drawing.Point(0, 0);
      this.m_TextBox.Multiline = true;
      this.m_TextBox.Name = "m_TextBox";
      this.m_TextBox.Size = new System.Drawing.Size(150, 200);
      this.m_TextBox.TabIndex = 0;
      this.m_TextBox.WordWrap = false;
      // 
      // m_ContextMenuStrip
      // 
      this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_EditCutToolStripMenuItem,
            this.m_EditCopyToolStripMenuItem,
            this.m_EditPasteToolStripMenuItem,
            this.m_EditDeleteToolStripMenuItem,
            this.m_EditSelectAllToolStripMenuItem,
            this.m_EditFindToolStripMenuItem,
            this.m_EditReplaceToolStripMenuItem});
      this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
      this.m_ContextMenuStrip.Size = new System.Drawing.Size(202, 180);
      this.m_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ContextMenuStrip_Opening);
      // 
      // m_EditSelectAllToolStripMenuItem
      // 
      this.m_EditSelectAllToolStripMenuItem.Name = "m_EditSelectAllToolStripMenuItem";
      this.m_EditSelectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
      this.m_EditSelectAllToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditSelectAllToolStripMenuItem.Text = "Alles selektieren";
      this.m_EditSelectAllToolStripMenuItem.Click += new System.EventHandler(this.m_EditSelectAllMenuItem_Click);
      // 
      // m_EditReplaceToolStripMenuItem
      // 
      this.m_EditReplaceToolStripMenuItem.Image = global::Privibex.Eusdoni.ReplaceText;
      this.m_EditReplaceToolStripMenuItem.Name = "m_EditReplaceToolStripMenuItem";
      this.m_EditReplaceToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
      this.m_EditReplaceToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditReplaceToolStripMenuItem.Text = "Ersetzen";
      this.m_EditReplaceToolStripMenuItem.Click += new System.EventHandler(this.m_EditReplaceMenuItem_Click);
      // 
      // m_EditCutToolStripMenuItem
      // 
      this.m_EditCutToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCut;
      this.m_EditCutToolStripMenuItem.Name = "m_EditCutToolStripMenuItem";
      this.m_EditCutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
      this.m_EditCutToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditCutToolStripMenuItem.Text = "Ausschneiden";
      this.m_EditCutToolStripMenuItem.Click += new System.EventHandler(this.m_EditCutMenuItem_Click);
      // 
      // m_EditCopyToolStripMenuItem
      // 
      this.m_EditCopyToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
      this.m_EditCopyToolStripMenuItem.Name = "m_EditCopyToolStripMenuItem";
      this.m_EditCopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.m_EditCopyToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditCopyToolStripMenuItem.Text = "Kopieren";
      this.m_EditCopyToolStripMenuItem.Click += new System.EventHandler(this.m_EditCopyMenuItem_Click);
      // 
      // m_EditPasteToolStripMenuItem
      // 
      this.m_EditPasteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditPaste;
      this.m_EditPasteToolStripMenuItem.Name = "m_EditPasteToolStripMenuItem";
      this.m_EditPasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
      this.m_EditPasteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditPasteToolStripMenuItem.Text = "Einfügen";
      this.m_EditPasteToolStripMenuItem.Click += new System.EventHandler(this.m_EditPasteMenuItem_Click);
      // 
      // m_EditDeleteToolStripMenuItem
      // 
      this.m_EditDeleteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
      this.m_EditDeleteToolStripMenuItem.Name = "m_EditDeleteToolStripMenuItem";
      this.m_EditDeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.m_EditDeleteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditDeleteToolStripMenuItem.Text = "Löschen";
      this.m_EditDeleteToolStripMenuItem.Click += new System.EventHandler(this.m_EditDeleteMenuItem_Click);
      // 
      // m_EditFindToolStripMenuItem
      // 
      this.m_EditFindToolStripMenuItem.Image = global::Privibex.Eusdoni.Search;
      this.m_EditFindToolStripMenuItem.Name = "m_EditFindToolStripMenuItem";
      this.m_EditFindToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
      this.m_EditFindToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
      this.m_EditFindToolStripMenuItem.Text = "Suchen";
      this.m_EditFindToolStripMenuItem.Click += new System.EventHandler(this.m_EditFindMenuItem_Click);
      // 
      // C_DragDropEdit
      // 
      this.Controls.Add(this.m_TextBox);
      this.Name = "C_DragDropEdit";
      this.Size = new System.Drawing.Size(150, 200);
      this.m_ContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

		}

#endregion

		private void m_EditCopyMenuItem_Click(object sender, System.EventArgs e)
		{
			// Copies the selected substring; with an empty selection this is an empty string.
			C_Clipboard.SetDataObject(
				m_TextBox.Text.Substring(m_TextBox.SelectionStart, 
							m_TextBox.SelectionLength));
		}

		private void m_EditCutMenuItem_Click(object sender, System.EventArgs e)
		{
			m_TextBox.Cut();
		}

		private void m_EditDeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			// Assigning Text resets the caret, so the start is saved beforehand and restored
			// afterwards.
			if(m_TextBox.SelectionLength > 0)
			{
				int i = m_TextBox.SelectionStart;
				m_TextBox.Text = 
					m_TextBox.Text.Remove(m_TextBox.SelectionStart, 
						m_TextBox.SelectionLength);
				m_TextBox.SelectionStart = i;
			}
			else if(m_TextBox.SelectionStart >= 0 && 
				m_TextBox.SelectionStart < m_TextBox.Text.Length)
			{
				int i = m_TextBox.SelectionStart;
				
            // With no selection, a whole newline sequence at the caret is removed together so it
            // is not split. For example, "ab\r\ncd" with the caret at 2 becomes "abcd".
            if ((m_TextBox.SelectionStart <= 
               m_TextBox.Text.Length - System.Environment.NewLine.Length) &&
				 (m_TextBox.Text.Substring(i, System.Environment.NewLine.Length) == 
            System.Environment.NewLine))
            {
               m_TextBox.Text = 
                  m_TextBox.Text.Remove(m_TextBox.SelectionStart, 
                  System.Environment.NewLine.Length);
            }
            else
				{
					m_TextBox.Text = m_TextBox.Text.Remove(m_TextBox.SelectionStart, 1);
				}

				m_TextBox.SelectionStart = i;
			}
			// Keeps the caret in view after Text was replaced.
			m_TextBox.ScrollToCaret();
		}

		private void m_EditPasteMenuItem_Click(object sender, System.EventArgs e)
		{
			m_TextBox.Paste();
		}

		private void m_EditSelectAllMenuItem_Click(object 
			sender, System.EventArgs e)
		{
			// Does nothing on empty text.
			if(m_TextBox.Text.Length == 0)
				return;
			m_TextBox.SelectionStart = 0;
			m_TextBox.SelectionLength = m_TextBox.Text.Length;
		}

		private void m_EditFindMenuItem_Click(object sender, EventArgs e)
		{
			// The cast picks the constructor overload that takes a C_TextEditorControl.
			using (C_SearchForm dialog =
				new C_SearchForm(m_TextBox, (C_TextEditorControl)null))
			{

				dialog.ShowDialog();
			}
		}

		private void m_EditReplaceMenuItem_Click(object sender, EventArgs e)
		{
			using (C_ReplaceForm dialog =
				new C_ReplaceForm(this.m_TextBox, null))
			{
				dialog.ShowDialog();
			}
		}

		private void m_ContextMenuStrip_Opening(object sender, 
                         System.ComponentModel.CancelEventArgs e)
        {
            m_EditCutToolStripMenuItem.Enabled = (m_TextBox.SelectionLength > 0) &&
				!m_TextBox.ReadOnly;
            m_EditCopyToolStripMenuItem.Enabled = (m_TextBox.SelectionLength > 0);
            // Paste is enabled only when the clipboard holds string data and the box is writable.
            m_EditPasteToolStripMenuItem.Enabled = !m_TextBox.ReadOnly && 
				((IDataObject)C_Clipboard.GetDataObject()).
				GetDataPresent(typeof(string));
			m_EditDeleteToolStripMenuItem.Enabled = 
				(m_TextBox.SelectionLength > 0) && !m_TextBox.ReadOnly;
			m_EditSelectAllToolStripMenuItem.Enabled = m_TextBox.Text.Length > 0;
			m_EditFindToolStripMenuItem.Enabled = m_TextBox.Text.Length > 0;
			m_EditReplaceToolStripMenuItem.Enabled = 
				(m_TextBox.Text.Length > 0) && !m_TextBox.ReadOnly;
		}
	}
}
