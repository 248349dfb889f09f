/*
 * Keeps a global, static list of log messages and shows it in a single MDI child window.
 * AddMessage always appends to the list, and it also adds to the list box when the window is open.
 * Opening the window copies the stored messages into a fresh list box. A delete-all action clears
 * both the list and the list box. It can be reached from the context menu or through a menu
 * handler that is activated and deactivated with the window.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Privibex
{
  internal class C_LogForm : Form
  {
    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Clearing the static reference lets OpenForm create a new window after this one is
        // closed.
        mp_LogForm = null;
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_LogForm));
      this.m_ListBox = new System.Windows.Forms.ListBox();
      this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.m_EditDeleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_ContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_ListBox
      // 
      this.m_ListBox.ContextMenuStrip = this.m_ContextMenuStrip;
      this.m_ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_ListBox.FormattingEnabled = true;
      this.m_ListBox.HorizontalScrollbar = true;
      this.m_ListBox.Location = new System.Drawing.Point(0, 0);
      this.m_ListBox.Name = "m_ListBox";
      this.m_ListBox.Size = new System.Drawing.Size(507, 264);
      this.m_ListBox.TabIndex = 0;
      // 
      // m_ContextMenuStrip
      // 
      this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_EditDeleteAllToolStripMenuItem});
      this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
      this.m_ContextMenuStrip.Size = new System.Drawing.Size(153, 48);
      this.m_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ContextMenuStrip_Opening);
      // 
      // m_EditDeleteAllToolStripMenuItem
      // 
      this.m_EditDeleteAllToolStripMenuItem.Enabled = false;
      this.m_EditDeleteAllToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDeleteAll;
      this.m_EditDeleteAllToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
      this.m_EditDeleteAllToolStripMenuItem.Name = "m_EditDeleteAllToolStripMenuItem";
      this.m_EditDeleteAllToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.m_EditDeleteAllToolStripMenuItem.Text = "Alles löschen";
      this.m_EditDeleteAllToolStripMenuItem.Click += new System.EventHandler(this.On_EditDeleteAll);
      // 
      // C_LogForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(507, 274);
      this.Controls.Add(this.m_ListBox);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "C_LogForm";
      this.ShowInTaskbar = false;
      this.Text = "Globale Meldungen, Fehler und Warnungen";
      this.Deactivate += new System.EventHandler(this.On_Deactivate);
      this.Activated += new System.EventHandler(this.On_Activated);
      this.m_ContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private C_LogForm(Form pMdiParent_)
    {
      InitializeComponent();
      this.MdiParent = pMdiParent_;

      string[] aMessageList = new string[m_Messages.Count];
      m_Messages.CopyTo(aMessageList);
      m_ListBox.Items.AddRange(aMessageList);

      // The handler drives the main form's delete-all command through the main form's enable
      // delegate.
      m_EditDeleteAllMenuHandler = new C_MenuHandler(new MenuDelegate(EditDeleteAll),
                                                     new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditDeleteAll));

      if (m_ListBox.Items.Count > 0)
      {
        EnableEditDeleteAll(true);
      }
    }

    public static void OpenForm(Form pMdiParent_)
    {
      if (mp_LogForm == null)
      {
        mp_LogForm = new C_LogForm(pMdiParent_);
        mp_LogForm.Show();
      }
      else
      {
        if (mp_LogForm.WindowState == FormWindowState.Minimized)
        {
          mp_LogForm.WindowState = FormWindowState.Normal;
        }
        mp_LogForm.BringToFront();
      }
    }

    public static void CloseForm()
    {
      if (mp_LogForm != null) mp_LogForm.Close();
    }

    public static void AddMessage(string rMessage_)
    {
      m_Messages.Add(rMessage_);

      if (mp_LogForm != null)
      {
        mp_LogForm.m_ListBox.Items.Add(rMessage_);
        // Enable is repeated for every message, so the handler learns that the list is non-empty.
        mp_LogForm.EnableEditDeleteAll(true);
      }
    }

    public void EnableEditDeleteAll(bool bEnable_)
    {
      m_EditDeleteAllMenuHandler.Enable(bEnable_);
    }

    public void EditDeleteAll()
    {
      m_Messages.Clear();
      m_ListBox.Items.Clear();
      EnableEditDeleteAll(false);
    }

    private static List<string> m_Messages = new List<string>();
    private static C_LogForm mp_LogForm = null;

    private C_MainForm GetMainForm() { return (C_MainForm)MdiParent; }

    private void On_Activated(object sender, System.EventArgs e)
    {
      m_EditDeleteAllMenuHandler.Activate();
    }

    private void On_Deactivate(object sender, System.EventArgs e)
    {
      m_EditDeleteAllMenuHandler.Deactivate();
    }

    private void On_EditDeleteAll(object sender, System.EventArgs e)
    {
      EditDeleteAll();
    }

    private void m_ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The context-menu item is re-enabled on each opening from the current item count,
      // independent of the menu handler.
      m_EditDeleteAllToolStripMenuItem.Enabled = m_ListBox.Items.Count > 0;
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStripMenuItem m_EditDeleteAllToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip m_ContextMenuStrip;
    private System.Windows.Forms.ListBox m_ListBox;
    private C_MenuHandler m_EditDeleteAllMenuHandler;
  }
}
