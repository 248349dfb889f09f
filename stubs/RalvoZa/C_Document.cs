/*
 * Stand-in for the document part of the RalvoZa.SourceCodeEdit editor control (outside code that
 * no registry serves), written from its callers: the control's LF-only text, positions as
 * Point(column, line), replacing text and the undo stack's grouping of edits.
 */
using System;
using System.Drawing;

namespace RalvoZa.SourceCodeEdit.Document
{
	public delegate void D_DocumentEventHandler();

	public sealed class C_Selection
	{
		public C_Selection(int iOffset_, int iLength_)
		{
			Offset = iOffset_;
			Length = iLength_;
		}
		public int Offset { get; private set; }
		public int Length { get; private set; }
	}

	public sealed class C_TextEditorProperties
	{
		/// <summary> Kept for the callers; the stand-in does not zoom </summary>
		public bool MouseWheelTextZoom { get; set; }
	}

	public sealed class C_UndoStack
	{
		private C_TextEditorControl m_Owner;

		internal C_UndoStack(C_TextEditorControl rOwner_) { m_Owner = rOwner_; }

		/// <summary> Merges the last iCount_ edits into one undo step; undoes nothing </summary>
		public void UndoLast(int iCount_)
		{
			m_Owner.MergeLast(iCount_);
		}
	}

	public sealed class C_Document
	{
		private C_TextEditorControl m_Owner;

		internal C_Document(C_TextEditorControl rOwner_)
		{
			m_Owner = rOwner_;
			TextEditorProperties = new C_TextEditorProperties();
			Undo = new C_UndoStack(rOwner_);
		}

		/// <summary> Raised on every change of the text </summary>
		public event D_DocumentEventHandler DocumentChanged;

		public C_TextEditorProperties TextEditorProperties { get; private set; }
		public C_UndoStack Undo { get; private set; }

		public int TextLength { get { return m_Owner.Text.Length; } }

		public string GetText(int iOffset_, int iLength_)
		{
			return m_Owner.Text.Substring(iOffset_, iLength_);
		}

		/// <summary> The character at the offset; at or beyond the text's end '\0', which is no word character </summary>
		public char GetCharAt(int iOffset_)
		{
			return iOffset_ < m_Owner.Text.Length ? m_Owner.Text[iOffset_] : '\0';
		}

		/// <summary> Point(column, line), both 0-based </summary>
		public Point OffsetToPosition(int iOffset_)
		{
			string text = m_Owner.Text;
			iOffset_ = Math.Max(0, Math.Min(iOffset_, text.Length));
			int iLineStart = iOffset_ == 0 ? 0 : text.LastIndexOf('\n', iOffset_ - 1) + 1;
			int iLine = 0;
			for (int i = 0; i < iLineStart; i++)
				if (text[i] == '\n') iLine++;
			return new Point(iOffset_ - iLineStart, iLine);
		}

		/// <summary> The offset of Point(column, line), clamped to the text </summary>
		internal int PositionToOffset(Point position_)
		{
			string[] aLines = m_Owner.Text.Split('\n');
			int iLine = Math.Max(0, Math.Min(position_.Y, aLines.Length - 1));
			int iOffset = 0;
			for (int i = 0; i < iLine; i++)
				iOffset += aLines[i].Length + 1;
			return iOffset + Math.Max(0, Math.Min(position_.X, aLines[iLine].Length));
		}

		public void Replace(int iOffset_, int iLength_, string rText_)
		{
			m_Owner.ApplyEdit(iOffset_, iLength_, rText_, true);
		}

		internal void OnDocumentChanged()
		{
			if (DocumentChanged != null) DocumentChanged();
		}
	}
}
