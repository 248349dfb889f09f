/*
 * Wraps a source-code editor in a UserControl that tells one listener where the caret is, and that
 * can move the caret to a line and column it is given. Key, mouse, focus and caret-change events
 * on the editor all lead to SendLineColInformation, which forwards the caret's line and column
 * whenever a listener is set. The context menu built in InitializeComponent sends undo, redo,
 * clipboard, find and replace actions to the editor. Each item's enabled state is refreshed every
 * time the menu opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Privibex.Controls;

namespace Privibex
{
    public class C_LineColRichTextBox : UserControl, Privibex.Controls.I_LineColReceiver
    {

        /// <summary>
        /// The single listener for caret positions; it is null until SetLineColChangedReceiver is
        /// called, and a later call replaces it.
        /// </summary>
        protected Controls.I_LineColChanged mp_LineColChangedReceiver;

        /// <summary>
        /// Raised with no arguments after both the copy and the cut menu actions, and only when
        /// something has subscribed.
        /// </summary>
        public event MenuDelegate EditCutProcessed;

        private const string m_NewLine = "\n";


        #region construction

        /// <summary>
        /// InitializeComponent runs first so the context menu exists; the editor is then built here
        /// and added last, filling the control.
        /// </summary>
        public C_LineColRichTextBox()
        {
            InitializeComponent();


            m_RichTextBox = new RalvoZa.SourceCodeEdit.C_TextEditorControl();
            m_RichTextBox.Document.TextEditorProperties.MouseWheelTextZoom = false;
            m_RichTextBox.Dock = DockStyle.Fill;
            m_RichTextBox.Font = new System.Drawing.Font(
                "Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_RichTextBox.Location = new System.Drawing.Point(0, 0);
            m_RichTextBox.Name = "m_RichTextBox";
            m_RichTextBox.Size = new System.Drawing.Size(150, 88);
            m_RichTextBox.TabIndex = 0;
            m_RichTextBox.Text = "";

            // Each of these handlers calls SendLineColInformation, so the listener is updated on
            // key presses, clicks, focus and caret moves.
            m_RichTextBox.KeyDown += new KeyEventHandler(m_RichTextBox_KeyDown);
            m_RichTextBox.MouseDown += new MouseEventHandler(m_RichTextBox_MouseDown);
            m_RichTextBox.KeyUp += new KeyEventHandler(m_RichTextBox_KeyUp);
            m_RichTextBox.Enter += new EventHandler(m_RichTextBox_Enter);
            m_RichTextBox.Caret.PositionChanged += new EventHandler(Caret_PositionChanged);

            this.Controls.Add(m_RichTextBox);
        }

        /// <summary>
        /// Reads and writes go straight to the editor, so Text.Length in GetWordUnderCursor is the
        /// editor's text length.
        /// </summary>
        public override string Text
        {
            set
            {
                m_RichTextBox.Text = value;
            }
            get
            {
                return m_RichTextBox.Text;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// components owns the context menu strip; the editor is a child control and so is released
        /// by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion


        #region I_LineColReceiver Members

        public void ReceiveLineCol(Privibex.Controls.I_LineCol LineCol_)
        {
            int lineNr = LineCol_.GetLine() - 1; // zero indexed

            if (lineNr < 0 || lineNr >= m_RichTextBox.LineCount)
                return;

            m_RichTextBox.JumpTo(lineNr, LineCol_.GetCol() - 1);
            m_RichTextBox.Focus();
            m_RichTextBox.ScrollToCaret();
        }


        public void SetLineColChangedReceiver(Privibex.Controls.I_LineColChanged pLineColChangedReceiver_)
        {
            mp_LineColChangedReceiver = pLineColChangedReceiver_;
        }


        /// <summary>
        /// Passes Caret.Line and Caret.Column exactly as the editor reports them, with no
        /// conversion, and does nothing when no listener is set.
        /// </summary>
        protected void SendLineColInformation()
        {
            if (mp_LineColChangedReceiver != null)
                mp_LineColChangedReceiver.LineColChanged(
                    m_RichTextBox.Caret.Line,
                    m_RichTextBox.Caret.Column);

        }

        /// <summary>
        /// Exposes the editor itself, so callers can act on it directly without going through this
        /// control.
        /// </summary>
        public RalvoZa.SourceCodeEdit.C_TextEditorControl RichTextBox
        {
            get
            {
                return m_RichTextBox;
            }
        }

        #endregion

        /// <summary>
        /// Returns the run of word characters around the caret, as C_SearchForm.IsWordChar judges
        /// them. It returns an empty string when the caret is at or past the end of the text, or
        /// when it sits on a non-word character.
        /// </summary>
        public string GetWordUnderCursor()
        {
            int iCursor = m_RichTextBox.Caret.Offset;

            if (iCursor >= Text.Length)
                return "";

            int iWordLength = 0;

            // Walks back from the caret while the characters are word characters, leaving iCursor
            // on the first character of the word.
            for (int i = iCursor; i >= 0; --i)
            {
                if (!global::Privibex.Controls.C_SearchForm.IsWordChar(m_RichTextBox.Document.GetCharAt(i)))
                    break;
                else
                {
                    iWordLength++;
                    iCursor = i;
                }
            }

            // iWordLength is zero exactly when the character at the caret is not a word character.
            if (iWordLength > 0)
            {
                // Counts forward from the word start, beginning at 1 for that start character.
                // Example: in "ab cd" with the caret at offset 4, the walk back stops at the space
                // with iCursor 3, the count reaches 2, and GetText(3, 2) gives "cd".
                int iWordLength2 = 1;

                for (int i = iCursor + 1; i < Text.Length; ++i)
                {
                    if (!global::Privibex.Controls.C_SearchForm.IsWordChar(m_RichTextBox.Document.GetCharAt(i)))
                        break;
                    else
                    {
                        iWordLength2++;
                    }
                }

                return m_RichTextBox.Document.GetText(iCursor, iWordLength2);
            }

            return "";
        }


        #region context menu
        /// <summary>
        /// Copy raises the same EditCutProcessed event as cut.
        /// </summary>
        public void m_EditCopyMenuItem_Click(object sender, EventArgs e)
        {
            m_RichTextBox.TextArea.ClipboardHandler.Copy();
            if (EditCutProcessed != null) EditCutProcessed();
        }


        public void m_EditCutMenuItem_Click(object sender, EventArgs e)
        {
            m_RichTextBox.TextArea.ClipboardHandler.Cut();
            if (EditCutProcessed != null) EditCutProcessed();
        }

        public void m_EditPasteMenuItem_Click(object sender, EventArgs e)
        {
            m_RichTextBox.TextArea.ClipboardHandler.Paste();
        }

        public void m_EditDeleteMenuItem_Click(object sender, EventArgs e)
        {
            // Delete acts only while the editor's text area has focus; otherwise the click does
            // nothing.
            if (m_RichTextBox.TextArea.Focused)
                m_RichTextBox.TextArea.ClipboardHandler.Delete();
        }

        private void m_EditSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            m_RichTextBox.TextArea.ClipboardHandler.SelectAll();
        }

        private void m_EditFindMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so Dispose runs only after the dialog closes; the replace
            // handler below follows the same pattern.
            Controls.C_SearchForm searchForm = new Controls.C_SearchForm(null, m_RichTextBox);
            searchForm.ShowDialog();
            searchForm.Dispose();
        }

        private void m_EditReplaceMenuItem_Click(object sender, EventArgs e)
        {
            C_ReplaceForm replaceForm = new C_ReplaceForm(null, m_RichTextBox);
            replaceForm.ShowDialog();
            replaceForm.Dispose();
        }

        private void m_RichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            SendLineColInformation();
        }

        private void m_RichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            SendLineColInformation();
        }

        private void m_RichTextBox_Enter(object sender, EventArgs e)
        {
            SendLineColInformation();
        }

        private void m_RichTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            SendLineColInformation();
        }
        #endregion


        #region Daten
        private RalvoZa.SourceCodeEdit.C_TextEditorControl m_RichTextBox;


        #endregion
        private ContextMenuStrip m_ContextMenuStrip;
        private ToolStripMenuItem m_UndoToolStripMenuItem;
        private ToolStripMenuItem m_RedoToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem m_EditCutToolStripMenuItem;
        private ToolStripMenuItem m_EditCopyToolStripMenuItem;
        private ToolStripMenuItem m_EditPasteToolStripMenuItem;
        private ToolStripMenuItem m_EditDeleteToolStripMenuItem;
        private ToolStripMenuItem m_EditSelectAllToolStripMenuItem;
        private ToolStripMenuItem m_EditFindToolStripMenuItem;
        private ToolStripMenuItem m_EditReplaceToolStripMenuItem;
        private IContainer components;


        /// <summary>
        /// Creates the menu items, sets their shortcuts, texts and Click handlers, and attaches the
        /// strip to this control as its ContextMenuStrip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_UndoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RedoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_EditCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditSelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditFindToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EditReplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ContextMenuStrip
            // 
            this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_UndoToolStripMenuItem,
            this.m_RedoToolStripMenuItem,
            this.toolStripMenuItem1,
            this.m_EditCutToolStripMenuItem,
            this.m_EditCopyToolStripMenuItem,
            this.m_EditPasteToolStripMenuItem,
            this.m_EditDeleteToolStripMenuItem,
            this.m_EditSelectAllToolStripMenuItem,
            this.m_EditFindToolStripMenuItem,
            this.m_EditReplaceToolStripMenuItem});
            this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
            this.m_ContextMenuStrip.Size = new System.Drawing.Size(202, 230);
            this.m_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ContextMenuStrip_Opening);
            // 
            // m_UndoToolStripMenuItem
            // 
            this.m_UndoToolStripMenuItem.Image = global::Privibex.Eusdoni.Undo;
            this.m_UndoToolStripMenuItem.Name = "m_UndoToolStripMenuItem";
            this.m_UndoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.m_UndoToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_UndoToolStripMenuItem.Text = "Rückgängig";
            this.m_UndoToolStripMenuItem.Click += new System.EventHandler(this.m_UndoMenuItem_Click);
            // 
            // m_RedoToolStripMenuItem
            // 
            this.m_RedoToolStripMenuItem.Image = global::Privibex.Eusdoni.Redo;
            this.m_RedoToolStripMenuItem.Name = "m_RedoToolStripMenuItem";
            this.m_RedoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.m_RedoToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_RedoToolStripMenuItem.Text = "Widerherstellen";
            this.m_RedoToolStripMenuItem.Click += new System.EventHandler(this.m_RedoMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(198, 6);
            // 
            // m_EditCutToolStripMenuItem
            // 
            this.m_EditCutToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCut;
            this.m_EditCutToolStripMenuItem.Name = "m_EditCutToolStripMenuItem";
            this.m_EditCutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.m_EditCutToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditCutToolStripMenuItem.Text = "Ausschneiden";
            this.m_EditCutToolStripMenuItem.Click += new System.EventHandler(this.m_EditCutMenuItem_Click);
            // 
            // m_EditCopyToolStripMenuItem
            // 
            this.m_EditCopyToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
            this.m_EditCopyToolStripMenuItem.Name = "m_EditCopyToolStripMenuItem";
            this.m_EditCopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.m_EditCopyToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditCopyToolStripMenuItem.Text = "Kopieren";
            this.m_EditCopyToolStripMenuItem.Click += new System.EventHandler(this.m_EditCopyMenuItem_Click);
            // 
            // m_EditPasteToolStripMenuItem
            // 
            this.m_EditPasteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditPaste;
            this.m_EditPasteToolStripMenuItem.Name = "m_EditPasteToolStripMenuItem";
            this.m_EditPasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.m_EditPasteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditPasteToolStripMenuItem.Text = "Einfügen";
            this.m_EditPasteToolStripMenuItem.Click += new System.EventHandler(this.m_EditPasteMenuItem_Click);
            // 
            // m_EditDeleteToolStripMenuItem
            // 
            this.m_EditDeleteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
            this.m_EditDeleteToolStripMenuItem.Name = "m_EditDeleteToolStripMenuItem";
            this.m_EditDeleteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Delete)));
            this.m_EditDeleteToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditDeleteToolStripMenuItem.Text = "Löschen";
            this.m_EditDeleteToolStripMenuItem.Click += new System.EventHandler(this.m_EditDeleteMenuItem_Click);
            // 
            // m_EditSelectAllToolStripMenuItem
            // 
            this.m_EditSelectAllToolStripMenuItem.Name = "m_EditSelectAllToolStripMenuItem";
            this.m_EditSelectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
            this.m_EditSelectAllToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditSelectAllToolStripMenuItem.Text = "Alles selektieren";
            this.m_EditSelectAllToolStripMenuItem.Click += new System.EventHandler(this.m_EditSelectAllMenuItem_Click);
            // 
            // m_EditFindToolStripMenuItem
            // 
            this.m_EditFindToolStripMenuItem.Image = global::Privibex.Eusdoni.Search;
            this.m_EditFindToolStripMenuItem.Name = "m_EditFindToolStripMenuItem";
            this.m_EditFindToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.m_EditFindToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditFindToolStripMenuItem.Text = "Suchen";
            this.m_EditFindToolStripMenuItem.Click += new System.EventHandler(this.m_EditFindMenuItem_Click);
            // 
            // m_EditReplaceToolStripMenuItem
            // 
            this.m_EditReplaceToolStripMenuItem.Image = global::Privibex.Eusdoni.ReplaceText;
            this.m_EditReplaceToolStripMenuItem.Name = "m_EditReplaceToolStripMenuItem";
            this.m_EditReplaceToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
            this.m_EditReplaceToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.m_EditReplaceToolStripMenuItem.Text = "Ersetzen";
            this.m_EditReplaceToolStripMenuItem.Click += new System.EventHandler(this.m_EditReplaceMenuItem_Click);
            // 
            // C_LineColRichTextBox
            // 
            this.ContextMenuStrip = this.m_ContextMenuStrip;
            this.Name = "C_LineColRichTextBox";
            this.Size = new System.Drawing.Size(150, 289);
            this.m_ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Undo and redo forward to the editor; their items are enabled only if EnableUndo or
        /// EnableRedo was true when the menu opened.
        /// </summary>
        private void m_UndoMenuItem_Click(object sender, EventArgs e)
        {
            m_RichTextBox.Undo();
        }

        private void m_RedoMenuItem_Click(object sender, EventArgs e)
        {
            m_RichTextBox.Redo();
        }

        /// <summary>
        /// This fires in addition to the key, mouse and focus handlers, so the listener may receive
        /// the same position more than once for a single action.
        /// </summary>
        private void Caret_PositionChanged(object sender, EventArgs e)
        {
            SendLineColInformation();
        }

        /// <summary>
        /// Runs each time the menu opens, so the items match the editor's current state; find and
        /// replace stay disabled while the document is empty.
        /// </summary>
        private void m_ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_UndoToolStripMenuItem.Enabled = m_RichTextBox.EnableUndo;
            m_RedoToolStripMenuItem.Enabled = m_RichTextBox.EnableRedo;

            m_EditCutToolStripMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableCut;
            m_EditCopyToolStripMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableCopy;
            m_EditPasteToolStripMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnablePaste;
            m_EditDeleteToolStripMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableDelete;
            m_EditSelectAllToolStripMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableSelectAll;

            m_EditFindToolStripMenuItem.Enabled = m_RichTextBox.Document.TextLength > 0;
            m_EditReplaceToolStripMenuItem.Enabled = m_RichTextBox.Document.TextLength > 0;
        }
    }
}
