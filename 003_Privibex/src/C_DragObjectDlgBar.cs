/*
 * Shows a sorted list of trading system items as a read-only text box with an icon and a drop-down
 * button, and tracks one selected index into that list. Pressing the left button on the text box
 * opens a C_DragComboListBox and records where the press began. Moving more than five pixels
 * closes that box and starts a copy drag of the selected item. The context menu puts the selected
 * item's text and the whole item list on the clipboard.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Privibex.Controls;
using RalvoZa;

namespace Privibex
{
    public class C_DragObjectDlgBar : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// -1 means no selection; otherwise an index into m_Content that every reader bounds-checks
        /// except SetSelectedIndex.
        /// </summary>
        private int mi_SelectedIndex;
        private List<C_TradingSystemItem> m_Content;
        /// <summary>
        /// An X of -1 marks that no drag is armed; only X is ever tested or reset.
        /// </summary>
        private Point m_DragStartPos = new Point(-1, -1);
        public Label m_IconLabel;
        public TextBox m_TextBox;
        public Button m_ComboBoxButton;

        /// <summary>
        /// Non-null while a drop-down exists, which blocks a second one from opening by button or
        /// by mouse press.
        /// </summary>
        public C_DragComboListBox mp_ListBox;
        private ContextMenuStrip m_ContextMenuStrip;
        private ToolStripMenuItem m_CopyToolStripMenuItem;
        private IContainer components;

        public C_DragObjectDlgBar()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            GiveFeedback += new GiveFeedbackEventHandler(DragObjectDlgBar_GiveFeedback);
            
            m_Content = new List<C_TradingSystemItem>();
            mi_SelectedIndex = -1;

            if (
                System.Environment.OSVersion.Version.Major != 4
                || System.Environment.OSVersion.Version.Minor != 10)
            { 
                // non win98es
                m_ComboBoxButton.Text = "▼";
            }
        }

        /// <summary>
        /// Returns the live list, so outside changes show up here without the text box being
        /// refreshed.
        /// </summary>
        public List<C_TradingSystemItem> Items
        {
            get
            {
                return m_Content;
            }
        }

        public void UpdateIndicators(List<C_TradingSystemItem> rIndicatorList_)
        {
            m_Content.Clear();
            m_Content.AddRange(rIndicatorList_);
            m_Content.Sort();

            if (m_Content.Count > 0)
            {
                // The old index is kept by position, not by item, so after the sort it may name a
                // different item; an index of 5 with 3 new items falls back to 0.
                if (mi_SelectedIndex < 0
                    || mi_SelectedIndex >= m_Content.Count)
                {
                    mi_SelectedIndex = 0;
                }

                m_TextBox.Text = m_Content[mi_SelectedIndex].ToString();
            }
            else
            {
                mi_SelectedIndex = -1;
                m_TextBox.Text = "";
            }
        }

        public void SetIcon(Icon rIcon_)
        {
            m_IconLabel.Image = rIcon_.ToBitmap();
        }

        /// <summary>
        /// The caller must pass 0 to Count-1: the field is set before the indexer runs, so an
        /// out-of-range index throws and leaves it invalid.
        /// </summary>
        public void SetSelectedIndex(int iIndex_)
        {
            mi_SelectedIndex = iIndex_;
            m_TextBox.Text = m_Content[mi_SelectedIndex].ToString();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_DragObjectDlgBar));
            this.m_IconLabel = new System.Windows.Forms.Label();
            this.m_TextBox = new System.Windows.Forms.TextBox();
            this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ComboBoxButton = new System.Windows.Forms.Button();
            this.m_ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_IconLabel
            // 
            this.m_IconLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_IconLabel.Image")));
            this.m_IconLabel.Location = new System.Drawing.Point(0, 0);
            this.m_IconLabel.Name = "m_IconLabel";
            this.m_IconLabel.Size = new System.Drawing.Size(20, 20);
            this.m_IconLabel.TabIndex = 2;
            // 
            // m_TextBox
            // 
            this.m_TextBox.BackColor = System.Drawing.Color.White;
            this.m_TextBox.ContextMenuStrip = this.m_ContextMenuStrip;
            this.m_TextBox.Location = new System.Drawing.Point(24, 0);
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.ReadOnly = true;
            this.m_TextBox.Size = new System.Drawing.Size(104, 20);
            this.m_TextBox.TabIndex = 1;
            this.m_TextBox.Text = "m_TextBox";
            this.m_TextBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseMove);
            this.m_TextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseDown);
            this.m_TextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseUp);
            // 
            // m_ContextMenuStrip
            // 
            this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_CopyToolStripMenuItem});
            this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
            this.m_ContextMenuStrip.Size = new System.Drawing.Size(167, 48);
            // 
            // m_CopyToolStripMenuItem
            // 
            this.m_CopyToolStripMenuItem.Image = ((System.Drawing.Image)(global::Privibex.Eusdoni.EditCopy));
            this.m_CopyToolStripMenuItem.Name = "m_CopyToolStripMenuItem";
            this.m_CopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.m_CopyToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.m_CopyToolStripMenuItem.Text = "Kopieren";
            this.m_CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // m_ComboBoxButton
            // 
            this.m_ComboBoxButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ComboBoxButton.Location = new System.Drawing.Point(128, 0);
            this.m_ComboBoxButton.Name = "m_ComboBoxButton";
            this.m_ComboBoxButton.Size = new System.Drawing.Size(20, 20);
            this.m_ComboBoxButton.TabIndex = 0;
            this.m_ComboBoxButton.Text = "\\/";
            this.m_ComboBoxButton.Click += new System.EventHandler(this.ComboBoxButton_Click);
            // 
            // C_DragObjectDlgBar
            // 
            this.Controls.Add(this.m_ComboBoxButton);
            this.Controls.Add(this.m_TextBox);
            this.Controls.Add(this.m_IconLabel);
            this.Name = "C_DragObjectDlgBar";
            this.Size = new System.Drawing.Size(148, 141);
            this.m_ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void ComboBoxButton_Click(object sender, System.EventArgs e)
        {
            if (mp_ListBox == null)
            {
                mp_ListBox = new C_DragComboListBox(this);
                mp_ListBox.Show();
            }
        }

        private void CopyMenuItem_Click(object sender, System.EventArgs e)
        {
            if (mi_SelectedIndex < 0 || mi_SelectedIndex >= m_Content.Count)
            {
                return;
            }

            DataObject DataObj = new DataObject();

            // SetData(object) registers each value under its own type name, so the text goes in as
            // a string and the whole list, not just the selected item, goes in under its list
            // type.
            DataObj.SetData(m_Content[mi_SelectedIndex].ToString());
            DataObj.SetData(m_Content);

            C_Clipboard.SetDataObject(DataObj);
        }

        private void DragObjectDlgBar_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // The custom cursor only replaces the default feedback cursors when one has been set.
            if (C_DragAndDrop.mp_GiveFeedbackCursor != null)
            {
                e.UseDefaultCursors = false;
                Cursor.Current = C_DragAndDrop.mp_GiveFeedbackCursor;
            }
        }

        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // A press while the drop-down is open arms no drag.
            if (e.Button == MouseButtons.Left
                &&
                mp_ListBox == null)
            {
                m_DragStartPos.X = e.X;
                m_DragStartPos.Y = e.Y;

                mp_ListBox = new C_DragComboListBox(this);
                mp_ListBox.Show();
            }
        }

        private void TextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // The distance is measured as |dx|+|dy|, so a move from (10,10) to (13,13) gives 6 and
            // starts the drag, while (12,12) gives 4 and does not.
            if (m_DragStartPos.X != -1
                && mi_SelectedIndex >= 0
                && mi_SelectedIndex < m_Content.Count
                && (Math.Abs(m_DragStartPos.X - e.X)
                + Math.Abs(m_DragStartPos.Y - e.Y)) > 5)
            {
                if (mp_ListBox != null)
                {
                    mp_ListBox.Close();
                }

                // DoDragDrop blocks until the drop ends; disarming afterwards means one press
                // yields at most one drag.
                DoDragDrop(m_Content[mi_SelectedIndex], DragDropEffects.Copy);
                m_DragStartPos.X = -1;
            }
        }

        private void TextBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the left button disarms a pending drag that never moved far enough.
                m_DragStartPos.X = -1;
            }
        }
    }
}
