/*
 * Stand-in for the RalvoZa.SourceCodeEdit editor control (outside code that no registry serves),
 * written from its callers: a RichTextBox that keeps its text LF-only, counts offsets, lines and
 * columns from 0 on that text and keeps its own undo stack (Mono's native undo corrupts the text).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalvoZa.SourceCodeEdit.Document;

namespace RalvoZa.SourceCodeEdit
{
	public class C_TextEditorControl : RichTextBox
	{
		private string m_LastText = "";
		private bool mb_Applying;
		private int mi_UpdateLevel;
		private bool mb_ChangedInUpdate;
		private Stack<C_Edit> m_UndoStack = new Stack<C_Edit>();
		private Stack<C_Edit> m_RedoStack = new Stack<C_Edit>();

		public C_TextEditorControl()
		{
			Multiline = true;
			WordWrap = false;
			AcceptsTab = true;
			DetectUrls = false;
			ScrollBars = RichTextBoxScrollBars.Both;
			TextArea = new C_TextArea(this);
			Document = new C_Document(this);
		}

		public C_TextArea TextArea { get; private set; }
		public C_Caret Caret { get { return TextArea.Caret; } }
		public C_Document Document { get; private set; }

		/// <summary> The text, LF-only; setting it starts a new undo history </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				mb_Applying = true;
				base.Text = (value ?? "").Replace("\r\n", "\n");
				mb_Applying = false;
				m_LastText = base.Text;
				m_UndoStack.Clear();
				m_RedoStack.Clear();
				Document.OnDocumentChanged();
			}
		}

		public int LineCount
		{
			get { return Text.Split('\n').Length; }
		}

		/// <summary> Puts the caret on line line_, column col_ (both 0-based), clamped to the text </summary>
		public void JumpTo(int line_, int col_)
		{
			Select(Document.PositionToOffset(new Point(col_, line_)), 0);
		}

		public bool EnableUndo { get { return m_UndoStack.Count > 0; } }
		public bool EnableRedo { get { return m_RedoStack.Count > 0; } }

		public new void Undo()
		{
			if (m_UndoStack.Count == 0) return;
			C_Edit edit = m_UndoStack.Pop();
			for (int i = edit.Parts.Count - 1; i >= 0; i--)
			{
				C_EditPart part = edit.Parts[i];
				ApplyEdit(part.Offset, part.Inserted.Length, part.Removed, false);
			}
			m_RedoStack.Push(edit);
		}

		public new void Redo()
		{
			if (m_RedoStack.Count == 0) return;
			C_Edit edit = m_RedoStack.Pop();
			foreach (C_EditPart part in edit.Parts)
				ApplyEdit(part.Offset, part.Removed.Length, part.Inserted, false);
			m_UndoStack.Push(edit);
		}

		/// <summary> Replaces iLength_ characters at iOffset_ by rText_ and leaves the caret after it </summary>
		internal void ApplyEdit(int iOffset_, int iLength_, string rText_, bool bRecord_)
		{
			rText_ = (rText_ ?? "").Replace("\r\n", "\n");
			string removed = m_LastText.Substring(iOffset_, iLength_);
			mb_Applying = true;
			Select(iOffset_, iLength_);
			SelectedText = rText_;
			mb_Applying = false;
			m_LastText = base.Text;
			Select(iOffset_ + rText_.Length, 0);
			if (bRecord_)
				Record(new C_EditPart(iOffset_, removed, rText_));
			TextChangedByEdit();
		}

		/// <summary> Merges the last iCount_ edits into one undo step </summary>
		internal void MergeLast(int iCount_)
		{
			C_Edit merged = new C_Edit();
			List<C_Edit> edits = new List<C_Edit>();
			for (int i = 0; i < iCount_ && m_UndoStack.Count > 0; i++)
				edits.Insert(0, m_UndoStack.Pop());
			foreach (C_Edit edit in edits)
				merged.Parts.AddRange(edit.Parts);
			m_UndoStack.Push(merged);
		}

		internal void BeginUpdate()
		{
			if (mi_UpdateLevel++ == 0) SuspendLayout();
		}

		internal void EndUpdate()
		{
			if (mi_UpdateLevel == 0 || --mi_UpdateLevel > 0) return;
			ResumeLayout();
			Invalidate();
			if (mb_ChangedInUpdate)
			{
				mb_ChangedInUpdate = false;
				Document.OnDocumentChanged();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (mb_Applying) return;

			// Typing, cut and paste: record the difference to the last text
			string text = base.Text;
			if (text.Contains("\r"))
			{
				int iCaret = SelectionStart;
				mb_Applying = true;
				base.Text = text = text.Replace("\r\n", "\n");
				mb_Applying = false;
				Select(Math.Min(iCaret, text.Length), 0);
			}
			int iPrefix = 0;
			int iMax = Math.Min(text.Length, m_LastText.Length);
			while (iPrefix < iMax && text[iPrefix] == m_LastText[iPrefix]) iPrefix++;
			int iSuffix = 0;
			while (iSuffix < iMax - iPrefix && text[text.Length - 1 - iSuffix] == m_LastText[m_LastText.Length - 1 - iSuffix]) iSuffix++;
			if (text.Length == m_LastText.Length && iPrefix == text.Length) return;

			Record(new C_EditPart(iPrefix,
				m_LastText.Substring(iPrefix, m_LastText.Length - iPrefix - iSuffix),
				text.Substring(iPrefix, text.Length - iPrefix - iSuffix)));
			m_LastText = text;
			TextChangedByEdit();
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			if (!mb_Applying) Caret.OnPositionChanged();
		}

		/// <summary>
		/// The editor does undo, redo, cut, copy and paste itself whenever it can at that moment. Other Ctrl
		/// keys go on to the items of the parents' context menus, as the editor passed on the keys it does
		/// not handle (Mono registers no shortcut keys that a ContextMenuStrip's items get after they were added).
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg_, Keys keyData_)
		{
			switch (keyData_)
			{
				case Keys.Control | Keys.Z: Undo(); return true;
				case Keys.Control | Keys.Y: Redo(); return true;
				case Keys.Control | Keys.X: TextArea.ClipboardHandler.Cut(); return true;
				case Keys.Control | Keys.C: TextArea.ClipboardHandler.Copy(); return true;
				case Keys.Control | Keys.V: TextArea.ClipboardHandler.Paste(); return true;
			}
			if ((keyData_ & Keys.Control) != 0)
				for (Control rParent = Parent; rParent != null; rParent = rParent.Parent)
					if (rParent.ContextMenuStrip != null)
						foreach (ToolStripItem rItem in rParent.ContextMenuStrip.Items)
							if (rItem is ToolStripMenuItem && ((ToolStripMenuItem)rItem).ShortcutKeys == keyData_)
							{
								rItem.PerformClick();
								return true;
							}
			return base.ProcessCmdKey(ref msg_, keyData_);
		}

		private void Record(C_EditPart part_)
		{
			C_Edit edit = new C_Edit();
			edit.Parts.Add(part_);
			m_UndoStack.Push(edit);
			m_RedoStack.Clear();
		}

		private void TextChangedByEdit()
		{
			if (mi_UpdateLevel > 0)
				mb_ChangedInUpdate = true;
			else
				Document.OnDocumentChanged();
			Caret.OnPositionChanged();
		}

		private sealed class C_EditPart
		{
			public C_EditPart(int iOffset_, string removed_, string inserted_)
			{
				Offset = iOffset_;
				Removed = removed_;
				Inserted = inserted_;
			}
			public readonly int Offset;
			public readonly string Removed;
			public readonly string Inserted;
		}

		private sealed class C_Edit
		{
			public readonly List<C_EditPart> Parts = new List<C_EditPart>();
		}
	}

	/// <summary> The editing area of the control: selection, caret and clipboard </summary>
	public sealed class C_TextArea
	{
		private C_TextEditorControl m_Owner;

		internal C_TextArea(C_TextEditorControl rOwner_)
		{
			m_Owner = rOwner_;
			SelectionManager = new C_SelectionManager(rOwner_);
			Caret = new C_Caret(rOwner_);
			ClipboardHandler = new C_ClipboardHandler(rOwner_);
		}

		public C_SelectionManager SelectionManager { get; private set; }
		public C_Caret Caret { get; private set; }
		public C_ClipboardHandler ClipboardHandler { get; private set; }
		public bool Focused { get { return m_Owner.Focused; } }

		public void BeginUpdate() { m_Owner.BeginUpdate(); }
		public void EndUpdate() { m_Owner.EndUpdate(); }
		public void ScrollToCaret() { m_Owner.ScrollToCaret(); }

		/// <summary> Replaces the selection, or inserts at the caret, and leaves the caret after the text </summary>
		public void InsertString(string rText_)
		{
			m_Owner.ApplyEdit(m_Owner.SelectionStart, m_Owner.SelectionLength, rText_, true);
		}
	}

	public sealed class C_Caret
	{
		private C_TextEditorControl m_Owner;

		internal C_Caret(C_TextEditorControl rOwner_) { m_Owner = rOwner_; }

		public event EventHandler PositionChanged;

		public int Offset { get { return m_Owner.SelectionStart; } }
		public int Line { get { return m_Owner.Document.OffsetToPosition(Offset).Y; } }
		public int Column { get { return m_Owner.Document.OffsetToPosition(Offset).X; } }

		/// <summary>
		/// X is the column, Y the line, both 0-based. The caret stands at an end of the selection:
		/// moving it to either end keeps the selection, moving it elsewhere ends the selection.
		/// </summary>
		public Point Position
		{
			get { return m_Owner.Document.OffsetToPosition(Offset); }
			set
			{
				int iOffset = m_Owner.Document.PositionToOffset(value);
				if (m_Owner.SelectionLength == 0 || (iOffset != m_Owner.SelectionStart && iOffset != m_Owner.SelectionStart + m_Owner.SelectionLength))
					m_Owner.Select(iOffset, 0);
			}
		}

		internal void OnPositionChanged()
		{
			if (PositionChanged != null) PositionChanged(m_Owner, EventArgs.Empty);
		}
	}

	public sealed class C_SelectionManager
	{
		private C_TextEditorControl m_Owner;

		internal C_SelectionManager(C_TextEditorControl rOwner_) { m_Owner = rOwner_; }

		/// <summary> null when nothing is selected </summary>
		public C_Selection Selection
		{
			get { return m_Owner.SelectionLength == 0 ? null : new C_Selection(m_Owner.SelectionStart, m_Owner.SelectionLength); }
		}

		public void SetSelection(Point start_, Point end_)
		{
			int iStart = m_Owner.Document.PositionToOffset(start_);
			m_Owner.Select(iStart, m_Owner.Document.PositionToOffset(end_) - iStart);
		}

		public void SetSelection(int iOffset_, int iLength_)
		{
			m_Owner.Select(iOffset_, iLength_);
		}

		public void RemoveSelectedText()
		{
			m_Owner.ApplyEdit(m_Owner.SelectionStart, m_Owner.SelectionLength, "", true);
		}
	}

	public sealed class C_ClipboardHandler
	{
		private C_TextEditorControl m_Owner;

		internal C_ClipboardHandler(C_TextEditorControl rOwner_) { m_Owner = rOwner_; }

		public bool EnableCut { get { return m_Owner.SelectionLength > 0 && !m_Owner.ReadOnly; } }
		public bool EnableCopy { get { return m_Owner.SelectionLength > 0; } }
		public bool EnablePaste { get { return !m_Owner.ReadOnly && C_Clipboard.GetDataObject().GetDataPresent(typeof(string)); } }
		public bool EnableDelete { get { return EnableCut; } }
		public bool EnableSelectAll { get { return true; } }

		public void Copy()
		{
			if (EnableCopy) C_Clipboard.SetDataObject(m_Owner.SelectedText);
		}

		public void Cut()
		{
			if (!EnableCut) return;
			Copy();
			Delete();
		}

		public void Paste()
		{
			if (EnablePaste)
				m_Owner.TextArea.InsertString((string)C_Clipboard.GetDataObject().GetData(typeof(string)));
		}

		public void Delete()
		{
			if (EnableDelete) m_Owner.TextArea.SelectionManager.RemoveSelectedText();
		}

		public void SelectAll()
		{
			m_Owner.SelectAll();
		}
	}
}
