/*
 * Runs a find-and-replace dialog over either a plain text box or a source code editor control, and
 * every step branches on whether the text box reference is set. The constructor restores saved
 * options and fills the search field from the selection or from the word at the caret, and Dispose
 * writes the options back. Stepwise search works on a copy of the text that is upper-cased for
 * case-insensitive search and reversed for upward search, then maps the found index back to a
 * selection. Replace alternates with search through mb_Search. Replace All collects every match
 * first, then rewrites the text from the last match backwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RalvoZa;
using RalvoZa.SourceCodeEdit;
using RalvoZa.SourceCodeEdit.Document;

namespace Privibex.Controls
{
	public class C_ReplaceForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Plain text target. When it is non-null every method works on it and ignores the editor
		/// control.
		/// </summary>
		TextBoxBase mp_TextBox;
		C_TextEditorControl mp_TextEditorControl;

		/// <summary>
		/// Holds the selection start while the constructor builds the prefill. Afterwards it is the
		/// index of the first match in the current search cycle, or -1 when no cycle has begun.
		/// </summary>
		int mn_Start;
		int mn_End;

		/// <summary>
		/// Set once a search has wrapped to the start of the text after a cycle began, so that a
		/// later match at or past mn_Start ends the cycle.
		/// </summary>
		bool mb_InSearchFromBegin;
		private System.Windows.Forms.Button m_AbortButton;
		private System.Windows.Forms.Button m_SearchButton;
		private System.Windows.Forms.CheckBox m_SearchWholeWordsCheckBox;
		private System.Windows.Forms.CheckBox m_SearchUpCheckBox;
		private System.Windows.Forms.CheckBox m_SearchCaseCheckBox;
		private System.Windows.Forms.TextBox m_SearchAfterTextBox;
		private System.Windows.Forms.Label m_SearchAfterLabel;
		private System.Windows.Forms.Label m_ReplaceWithLabel;
		private System.Windows.Forms.TextBox m_ReplaceWithTextBox;
		private System.Windows.Forms.CheckBox m_SelectedRangeOnlyCheckBox;
		private System.Windows.Forms.Button m_ReplaceAllButton;
		private System.Windows.Forms.Button m_ReplaceButton;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Key under which the replacement text is saved and restored.
		/// </summary>
		public const string REPLACE_STRING = "REPLACE_STRING";

		/// <summary>
		/// Search text of the last search. A change restarts the cycle and makes the next search
		/// begin at the selection start instead of its end.
		/// </summary>
		string m_PrevSearchString = "";
		/// <summary>
		/// True when the next Replace press must first select a match. It becomes false once a
		/// match is selected, so the next Replace substitutes that match.
		/// </summary>
		bool mb_Search = true;

		/// <summary>
		/// The text box wins when it is non-null, so the editor control must be non-null whenever
		/// the text box is null.
		/// </summary>
		public C_ReplaceForm(TextBoxBase pTextBox_, C_TextEditorControl pTextEditorControl_)
		{
			// 
			// Erforderlich für die Windows Forms-Designerunterstützung.
			//
			mp_TextBox = pTextBox_;
			mp_TextEditorControl = pTextEditorControl_;
			InitializeComponent();

			// Suchoptionen wieder herstellen

			m_ReplaceWithTextBox.Text = C_Registry.GetProfileString(REPLACE_STRING, "");

			// Setting these fires SearchOption_CheckedChanged, which resets the search state; this
			// does no harm because mn_Start is set again below.
			m_SearchCaseCheckBox.Checked = C_Registry.GetProfileBool("SERACH_CASE", false);
			m_SearchUpCheckBox.Checked = C_Registry.GetProfileBool("SEARCH_UP", false);
			m_SearchWholeWordsCheckBox.Checked = C_Registry.GetProfileBool("SEARCH_WHOLE_WORDS", false);
			
			mb_InSearchFromBegin = false;

			// Captures the current selection as offsets; with an editor and no selection, both
			// ends equal the caret offset.
			if (mp_TextBox != null)
			{
				mn_Start = mp_TextBox.SelectionStart;
				mn_End = mn_Start + mp_TextBox.SelectionLength;
			}
			else
			{
				C_Selection selection = mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if (selection != null)
				{
					mn_Start = selection.Offset;
					mn_End = mn_Start + selection.Length;
				}
				else
				{
					mn_Start = mp_TextEditorControl.Caret.Offset;
					mn_End = mn_Start;
				}
			}

			// A selection becomes the search text only if it is one line of word characters. A
			// multi-line selection restores the saved search text and turns on range-only mode,
			// and any other selection falls back to the saved text.
			if (mn_Start != mn_End)
			{
				if (mp_TextBox != null)
					m_SearchAfterTextBox.Text = mp_TextBox.Text.Substring(mn_Start, mn_End-mn_Start);
				else
					m_SearchAfterTextBox.Text = mp_TextEditorControl.Document.GetText(mn_Start, mn_End-mn_Start);
				// Bei mehr als einer Zeile wird der gespeicherte String genommen
				if (m_SearchAfterTextBox.Text.IndexOf("\n") >= 0)
				{
					m_SearchAfterTextBox.Text = C_Registry.GetProfileString("SEARCH_STRING", "");
					m_SelectedRangeOnlyCheckBox.Checked = true;
				}
				else
				{
					for (int i=0;i<m_SearchAfterTextBox.Text.Length;i++)
					{
						if (!C_SearchForm.IsWordChar(m_SearchAfterTextBox.Text[i]))
						{
							m_SearchAfterTextBox.Text = C_Registry.GetProfileString("SEARCH_STRING", "");
							break;
						}
					}
				}
			}
			else
				// Wenn kein Text selektiert ist, das aktuelle Wort im Suchfeld gegebenenfalls
				// erweitern!
				if (mp_TextBox != null)
				{
					// With no selection, the word around the caret is grown. The left scan
					// includes the character at the caret, clamped to the last index; in "foo bar"
					// with the caret at 5 it collects "ba" and stops at the space.
					for (int i=Math.Min(mn_Start, mp_TextBox.Text.Length - 1); i >= 0; i--)
					{
						if (!C_SearchForm.IsWordChar(mp_TextBox.Text[i]))
							break;
						m_SearchAfterTextBox.Text = mp_TextBox.Text[i] + m_SearchAfterTextBox.Text;
					}
					// The right scan runs only if the left scan found a word character, and it
					// continues from the caret plus one; in the example it appends "r" to give
					// "bar".
					if (m_SearchAfterTextBox.Text.Length > 0)
						for (int i=mn_Start+1; i < mp_TextBox.Text.Length;i++)
						{
							if (!C_SearchForm.IsWordChar(mp_TextBox.Text[i]))
								break;
							m_SearchAfterTextBox.Text += mp_TextBox.Text[i];
						}
				}
				else
				{
					// Same word expansion against the editor document, with the same clamp.
					for (int i=Math.Min(mn_Start, mp_TextEditorControl.Document.TextLength - 1); i >= 0; i--)
					{
						char c = mp_TextEditorControl.Document.GetCharAt(i);
						if (!C_SearchForm.IsWordChar(c))
							break;
						m_SearchAfterTextBox.Text = c + m_SearchAfterTextBox.Text;
					}
					if (m_SearchAfterTextBox.Text.Length > 0)
						for (int i=mn_Start+1; i < mp_TextEditorControl.Document.TextLength;i++)
						{
							char c = mp_TextEditorControl.Document.GetCharAt(i);
							if (!C_SearchForm.IsWordChar(c))
								break;
							m_SearchAfterTextBox.Text += c;
						}
				}

			// From here on mn_Start marks the first match of a search cycle; -1 means none yet.
			mn_Start = -1;
			
			// Applies the range-only state to the buttons now that the search field is filled; the
			// handler ignores its arguments.
			m_SelectedRangeOnlyCheckBox_CheckedChanged(null, null);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Options are saved only on explicit disposal, under the same keys the constructor
			// reads, and the search text is stored as the fallback for the next prefill.
			if( disposing )
			{
				// Suchoptionen in Registry speichern
				C_Registry.SetProfileBool("SERACH_CASE", m_SearchCaseCheckBox.Checked);
				C_Registry.SetProfileBool("SEARCH_UP", m_SearchUpCheckBox.Checked);
				C_Registry.SetProfileBool("SEARCH_WHOLE_WORDS", m_SearchWholeWordsCheckBox.Checked);
				C_Registry.SetProfileString("SEARCH_STRING", m_SearchAfterTextBox.Text);

				C_Registry.SetProfileString(REPLACE_STRING, m_ReplaceWithTextBox.Text);


				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_AbortButton = new System.Windows.Forms.Button();
			this.m_SearchButton = new System.Windows.Forms.Button();
			this.m_SearchWholeWordsCheckBox = new System.Windows.Forms.CheckBox();
			this.m_SearchUpCheckBox = new System.Windows.Forms.CheckBox();
			this.m_SearchCaseCheckBox = new System.Windows.Forms.CheckBox();
			this.m_SearchAfterTextBox = new System.Windows.Forms.TextBox();
			this.m_SearchAfterLabel = new System.Windows.Forms.Label();
			this.m_ReplaceWithLabel = new System.Windows.Forms.Label();
			this.m_ReplaceWithTextBox = new System.Windows.Forms.TextBox();
			this.m_SelectedRangeOnlyCheckBox = new System.Windows.Forms.CheckBox();
			this.m_ReplaceAllButton = new System.Windows.Forms.Button();
			this.m_ReplaceButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_AbortButton
			// 
			this.m_AbortButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_AbortButton.Location = new System.Drawing.Point(288, 176);
			this.m_AbortButton.Name = "m_AbortButton";
			this.m_AbortButton.TabIndex = 12;
			this.m_AbortButton.Text = "Schliessen";
			// 
			// m_SearchButton
			// 
			this.m_SearchButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_SearchButton.Location = new System.Drawing.Point(8, 176);
			this.m_SearchButton.Name = "m_SearchButton";
			this.m_SearchButton.Size = new System.Drawing.Size(82, 23);
			this.m_SearchButton.TabIndex = 9;
			this.m_SearchButton.Text = "Weitersuchen";
			this.m_SearchButton.Click += new System.EventHandler(this.m_SearchButton_Click);
			// 
			// m_SearchWholeWordsCheckBox
			// 
			this.m_SearchWholeWordsCheckBox.Location = new System.Drawing.Point(8, 120);
			this.m_SearchWholeWordsCheckBox.Name = "m_SearchWholeWordsCheckBox";
			this.m_SearchWholeWordsCheckBox.Size = new System.Drawing.Size(128, 24);
			this.m_SearchWholeWordsCheckBox.TabIndex = 7;
			this.m_SearchWholeWordsCheckBox.Text = "Nur ganze Wörter";
			this.m_SearchWholeWordsCheckBox.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);
			// 
			// m_SearchUpCheckBox
			// 
			this.m_SearchUpCheckBox.Location = new System.Drawing.Point(8, 96);
			this.m_SearchUpCheckBox.Name = "m_SearchUpCheckBox";
			this.m_SearchUpCheckBox.Size = new System.Drawing.Size(120, 24);
			this.m_SearchUpCheckBox.TabIndex = 6;
			this.m_SearchUpCheckBox.Text = "Nach oben suchen";
			this.m_SearchUpCheckBox.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);
			// 
			// m_SearchCaseCheckBox
			// 
			this.m_SearchCaseCheckBox.Location = new System.Drawing.Point(8, 72);
			this.m_SearchCaseCheckBox.Name = "m_SearchCaseCheckBox";
			this.m_SearchCaseCheckBox.Size = new System.Drawing.Size(136, 24);
			this.m_SearchCaseCheckBox.TabIndex = 5;
			this.m_SearchCaseCheckBox.Text = "Groß/Kleinschreibung";
			this.m_SearchCaseCheckBox.CheckedChanged += new System.EventHandler(this.SearchOption_CheckedChanged);
			// 
			// m_SearchAfterTextBox
			// 
			this.m_SearchAfterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_SearchAfterTextBox.Location = new System.Drawing.Point(88, 8);
			this.m_SearchAfterTextBox.Name = "m_SearchAfterTextBox";
			this.m_SearchAfterTextBox.Size = new System.Drawing.Size(272, 20);
			this.m_SearchAfterTextBox.TabIndex = 2;
			this.m_SearchAfterTextBox.Text = "";
			this.m_SearchAfterTextBox.TextChanged += new System.EventHandler(this.m_SearchAfterTextBox_TextChanged);
			// 
			// m_SearchAfterLabel
			// 
			this.m_SearchAfterLabel.Location = new System.Drawing.Point(8, 8);
			this.m_SearchAfterLabel.Name = "m_SearchAfterLabel";
			this.m_SearchAfterLabel.Size = new System.Drawing.Size(74, 16);
			this.m_SearchAfterLabel.TabIndex = 1;
			this.m_SearchAfterLabel.Text = "Suchen nach:";
			// 
			// m_ReplaceWithLabel
			// 
			this.m_ReplaceWithLabel.Location = new System.Drawing.Point(8, 32);
			this.m_ReplaceWithLabel.Name = "m_ReplaceWithLabel";
			this.m_ReplaceWithLabel.Size = new System.Drawing.Size(83, 16);
			this.m_ReplaceWithLabel.TabIndex = 3;
			this.m_ReplaceWithLabel.Text = "Ersetzen durch:";
			// 
			// m_ReplaceWithTextBox
			// 
			this.m_ReplaceWithTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_ReplaceWithTextBox.Location = new System.Drawing.Point(88, 32);
			this.m_ReplaceWithTextBox.Name = "m_ReplaceWithTextBox";
			this.m_ReplaceWithTextBox.Size = new System.Drawing.Size(272, 20);
			this.m_ReplaceWithTextBox.TabIndex = 4;
			this.m_ReplaceWithTextBox.Text = "";
			// 
			// m_SelectedRangeOnlyCheckBox
			// 
			this.m_SelectedRangeOnlyCheckBox.Location = new System.Drawing.Point(8, 144);
			this.m_SelectedRangeOnlyCheckBox.Name = "m_SelectedRangeOnlyCheckBox";
			this.m_SelectedRangeOnlyCheckBox.Size = new System.Drawing.Size(168, 24);
			this.m_SelectedRangeOnlyCheckBox.TabIndex = 8;
			this.m_SelectedRangeOnlyCheckBox.Text = "Nur im selektierten Bereich";
			this.m_SelectedRangeOnlyCheckBox.CheckedChanged += new System.EventHandler(this.m_SelectedRangeOnlyCheckBox_CheckedChanged);
			// 
			// m_ReplaceAllButton
			// 
			this.m_ReplaceAllButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_ReplaceAllButton.Location = new System.Drawing.Point(192, 176);
			this.m_ReplaceAllButton.Name = "m_ReplaceAllButton";
			this.m_ReplaceAllButton.Size = new System.Drawing.Size(88, 23);
			this.m_ReplaceAllButton.TabIndex = 11;
			this.m_ReplaceAllButton.Text = "Alles ersetzen";
			this.m_ReplaceAllButton.Click += new System.EventHandler(this.m_ReplaceAllButton_Click);
			// 
			// m_ReplaceButton
			// 
			this.m_ReplaceButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_ReplaceButton.Location = new System.Drawing.Point(96, 176);
			this.m_ReplaceButton.Name = "m_ReplaceButton";
			this.m_ReplaceButton.Size = new System.Drawing.Size(88, 23);
			this.m_ReplaceButton.TabIndex = 10;
			this.m_ReplaceButton.Text = "Ersetzen";
			this.m_ReplaceButton.Click += new System.EventHandler(this.m_ReplaceButton_Click);
			// 
			// C_ReplaceForm
			// 
			this.AcceptButton = this.m_ReplaceButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_AbortButton;
			this.ClientSize = new System.Drawing.Size(368, 205);
			this.Controls.Add(this.m_ReplaceButton);
			this.Controls.Add(this.m_ReplaceAllButton);
			this.Controls.Add(this.m_SelectedRangeOnlyCheckBox);
			this.Controls.Add(this.m_ReplaceWithTextBox);
			this.Controls.Add(this.m_SearchAfterTextBox);
			this.Controls.Add(this.m_ReplaceWithLabel);
			this.Controls.Add(this.m_AbortButton);
			this.Controls.Add(this.m_SearchButton);
			this.Controls.Add(this.m_SearchWholeWordsCheckBox);
			this.Controls.Add(this.m_SearchUpCheckBox);
			this.Controls.Add(this.m_SearchCaseCheckBox);
			this.Controls.Add(this.m_SearchAfterLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_ReplaceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ersetzen";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Any change of case, direction or whole-word option starts a fresh cycle and makes
		/// Replace search again before replacing.
		/// </summary>
		private void SearchOption_CheckedChanged(object sender, System.EventArgs e)
		{
			mn_Start = -1;
			mb_InSearchFromBegin = false;
			mb_Search = true;
		}

		private void m_SelectedRangeOnlyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// With empty search text nothing can run, whatever the range-only setting.
			if (m_SearchAfterTextBox.Text.Length == 0)
			{
				m_SearchButton.Enabled = false;
				m_ReplaceButton.Enabled = false;
				m_ReplaceAllButton.Enabled = false;
				return;
			}

			m_ReplaceAllButton.Enabled = true; // Immer eal, ob kompletter Text oder Auschnitt!

			// Range-only mode supports only Replace All, because stepwise search and replace act
			// on the selection itself.
			m_SearchButton.Enabled = !m_SelectedRangeOnlyCheckBox.Checked;
			m_ReplaceButton.Enabled = !m_SelectedRangeOnlyCheckBox.Checked;
		}

		private void m_ReplaceButton_Click(object sender, System.EventArgs e)
		{
			// The first press, or any press after the state was reset, only finds and selects a
			// match; the next press replaces that selection.
			if (mb_Search)
			{
				m_SearchButton_Click(sender, e);
				return;
			}

			int nStart;

			// Splices the replacement over the selection and leaves the caret after it. For
			// example, "abcdef" with selection 2..4 and replacement "XYZ" becomes "abXYZef" with
			// the caret at 5.
			if (mp_TextBox != null)
			{
				nStart = mp_TextBox.SelectionStart;
				int nEnd = nStart + mp_TextBox.SelectionLength;
				// String zusammensetzen
				string s = mp_TextBox.Text.Remove(nStart, mp_TextBox.SelectionLength);
				s = s.Insert(nStart, m_ReplaceWithTextBox.Text);

				// Replace auf Textbox übertragen
				mp_TextBox.Text = s;

				// TextBox Selektion setzen
				mp_TextBox.SelectionStart = nStart + m_ReplaceWithTextBox.Text.Length;
				mp_TextBox.SelectionLength = 0;
			}
			else
			{
				// Deletes the selection and inserts the replacement inside one
				// BeginUpdate/EndUpdate pair, then puts the caret after the inserted text.
				C_Selection selection = mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if (selection != null)
				{
					nStart = selection.Offset;
					// 02.01.2006: Achtung! m_ReplaceWithTextBox.Text kann auch \r\n enthalten! Dies ist bei SourceCodeEditor eig. unzulässig!
					string s = m_ReplaceWithTextBox.Text.Replace("\r\n", "\n");
					mp_TextEditorControl.TextArea.BeginUpdate();
					mp_TextEditorControl.TextArea.Caret.Position = mp_TextEditorControl.Document.OffsetToPosition(nStart);
					mp_TextEditorControl.TextArea.SelectionManager.RemoveSelectedText();
					mp_TextEditorControl.TextArea.InsertString(s);
					mp_TextEditorControl.TextArea.Caret.Position = mp_TextEditorControl.Document.OffsetToPosition(nStart + s.Length);
					mp_TextEditorControl.TextArea.ScrollToCaret();
					mp_TextEditorControl.TextArea.EndUpdate();
					// Achtung! 2x Undo, weil wir 2 Aktionen gemacht haben (Löschen & Einfügen).
					// Somit ist im Undopuffer auch 2x etwas eingetragen!
					mp_TextEditorControl.Document.Undo.UndoLast(2);
				}
				else
				{
					// Without a selection, the replacement is only inserted at the caret.
					nStart = mp_TextEditorControl.Caret.Offset;
					// 02.01.2006: Achtung! m_ReplaceWithTextBox.Text kann auch \r\n enthalten! Dies ist bei SourceCodeEditor eig. unzulässig!
					string s = m_ReplaceWithTextBox.Text.Replace("\r\n", "\n");
					mp_TextEditorControl.TextArea.BeginUpdate();
					mp_TextEditorControl.TextArea.InsertString(s);
					mp_TextEditorControl.TextArea.Caret.Position = mp_TextEditorControl.Document.OffsetToPosition(nStart + s.Length);
					mp_TextEditorControl.TextArea.ScrollToCaret();
					mp_TextEditorControl.TextArea.EndUpdate();
				}
			}

			// Moves on to select the next match, so repeated presses replace match by match.
			m_SearchButton_Click(sender, e);
		}

		private void m_SearchButton_Click(object sender, System.EventArgs e)
		{
			// Empty search text only puts Replace back into search mode.
			if (m_SearchAfterTextBox.Text.Length == 0)
			{
				mb_Search = true; // Wechsel zum Suchen/Ersetzen-Modus
				return;
			}
			// The same text as before continues from the selection end. New text starts at the
			// selection start, so the current selection itself can match.
			bool bIsSameSearchStr = (m_SearchAfterTextBox.Text == m_PrevSearchString);
			if (!bIsSameSearchStr)
			{
				mn_Start = -1;
				mb_InSearchFromBegin = false;
				m_PrevSearchString = m_SearchAfterTextBox.Text;
			}

			int nStart, nEnd;
			string szText;
			if (mp_TextBox != null)
			{
				nStart = mp_TextBox.SelectionStart;
				nEnd = nStart + mp_TextBox.SelectionLength;
				szText = mp_TextBox.Text;
			}
			else
			{
				C_Selection selection = mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if (selection != null)
				{
					nStart = selection.Offset;
					nEnd = nStart + selection.Length;
				}
				else
				{
					nStart = mp_TextEditorControl.Caret.Offset;
					nEnd = nStart;
				}
				// The editor's text is searched with CRLF collapsed to LF, so each line break
				// counts as one position.
				szText = ((Control)mp_TextEditorControl).Text.Replace("\r\n", "\n");
			}

			string SearchFor = m_SearchAfterTextBox.Text;

			int nTextLength = szText.Length;

			// Case-insensitive search compares upper-cased copies of both strings.
			if (!m_SearchCaseCheckBox.Checked)
			{
				szText = szText.ToUpper();
				SearchFor = SearchFor.ToUpper();
			}

			// Upward search reverses the text and the pattern and mirrors the offsets, so a
			// forward Find serves both directions. With length 10, offsets 3 and 5 become 5 and 7.
			if (m_SearchUpCheckBox.Checked)
			{
				szText = C_SearchForm.MakeReverse(szText);
				SearchFor = C_SearchForm.MakeReverse(SearchFor);
				int nOldStart = nStart;
				nStart = nTextLength - nEnd;
				nEnd = nTextLength - nOldStart;
			}

			int nFoundIndex = C_SearchForm.Find(szText, SearchFor, (bIsSameSearchStr ? nEnd : nStart), m_SearchWholeWordsCheckBox.Checked);
			// If nothing is found after the start point, the search wraps to the beginning and
			// marks the wrap if a cycle is running.
			if (nFoundIndex < 0)
			{
				nFoundIndex = C_SearchForm.Find(szText, SearchFor, 0, m_SearchWholeWordsCheckBox.Checked);
				if (mn_Start >= 0)
					mb_InSearchFromBegin = true;
			}
			if (nFoundIndex >= 0)
			{
				// The first match of a cycle is recorded. A match after wrapping that reaches or
				// passes it means every match has been visited.
				if (mn_Start == -1)
					mn_Start = nFoundIndex;
				else if (nFoundIndex >= mn_Start && mb_InSearchFromBegin)
				{
					mn_Start = -1;
					mb_InSearchFromBegin = false;
					mb_Search = true; // Wechsel zum Suchen/Ersetzen-Modus

					MessageBox.Show(Resources.C_RM.GetString("IDS_SEARCH_COMPLETE"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (mp_TextBox != null)
				{
					// Maps a reversed index back to a forward start: with length 10, a match of
					// length 3 at reversed index 2 starts at 5.
					if (m_SearchUpCheckBox.Checked)
						mp_TextBox.SelectionStart = nTextLength - nFoundIndex - SearchFor.Length;
					else
						mp_TextBox.SelectionStart = nFoundIndex;
					mp_TextBox.SelectionLength = SearchFor.Length;
				}
				else
				{
					int nPos;
					if (m_SearchUpCheckBox.Checked)
						nPos = nTextLength - nFoundIndex - SearchFor.Length;
					else
						nPos = nFoundIndex;
					// Converts the offsets to editor positions before setting the selection and
					// caret.
					Point ptPosStart = mp_TextEditorControl.Document.OffsetToPosition(nPos);
					Point ptPosEnd = mp_TextEditorControl.Document.OffsetToPosition(nPos + SearchFor.Length);
					mp_TextEditorControl.TextArea.SelectionManager.SetSelection(ptPosStart, ptPosEnd);
					mp_TextEditorControl.TextArea.Caret.Position = ptPosStart;
					mp_TextEditorControl.TextArea.ScrollToCaret();
				}
			}
			else
			{
				// No match anywhere. If the same text had been searched before, the cycle is
				// reported complete; otherwise the text was never found.
				mb_InSearchFromBegin = false;
				mb_Search = true; // Wechsel zum Suchen/Ersetzen-Modus
				if (bIsSameSearchStr)
				{
					mn_Start = -1;
					mb_InSearchFromBegin = false;
					MessageBox.Show(Resources.C_RM.GetString("IDS_SEARCH_COMPLETE"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				MessageBox.Show(this, Resources.C_RM.GetString( "IDS_TEXT_NOT_FOUND" ), Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			// A match is now selected, so the next Replace press replaces it.
			mb_Search = false; // Wechsel zum Suchen/Ersetzen-Modus
		}

		private void m_ReplaceAllButton_Click(object sender, System.EventArgs e)
		{
			string szText;
			int nStart, nEnd;
			// Picks the text to rewrite: the selection alone in range-only mode, otherwise the
			// whole text. The selection bounds are kept to restore later.
			if (mp_TextBox != null)
			{
				nStart = mp_TextBox.SelectionStart;
				nEnd = nStart + mp_TextBox.SelectionLength;

				if (m_SelectedRangeOnlyCheckBox.Checked)
					szText = mp_TextBox.Text.Substring(nStart, nEnd - nStart);
				else
					szText = mp_TextBox.Text;
			}
			else
			{
				C_Selection selection = mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if (selection != null)
				{
					nStart = selection.Offset;
					nEnd = nStart + selection.Length;

					if (m_SelectedRangeOnlyCheckBox.Checked)
						szText = mp_TextEditorControl.Document.GetText(nStart, nEnd - nStart);
					else
						szText = mp_TextEditorControl.Document.GetText(0, mp_TextEditorControl.Document.TextLength);
				}
				else
				{
					// Range-only mode with no editor selection does nothing.
					if (m_SelectedRangeOnlyCheckBox.Checked)
						return;

					szText = mp_TextEditorControl.Document.GetText(0, mp_TextEditorControl.Document.TextLength);

					nStart = mp_TextEditorControl.Caret.Offset;
					nEnd = nStart;
				}
			}

			string sSearchPattern = m_SearchAfterTextBox.Text;

			// Edits go into replstr, the original-case copy, while matching runs on szText, which
			// may be upper-cased; the found positions are applied to replstr.
			string replstr = szText;
			if(!m_SearchCaseCheckBox.Checked)
			{
				szText = szText.ToUpper();
				sSearchPattern = sSearchPattern.ToUpper();
			}


			ArrayList arrIndexes = new ArrayList();
			// Collects all match positions. Each search resumes at the end of the previous match,
			// so matches never overlap; "a a a" with pattern "a" gives 0, 2 and 4.
			int nFoundIndex = C_SearchForm.Find(szText, sSearchPattern, 0, m_SearchWholeWordsCheckBox.Checked);
			while (nFoundIndex >= 0)
			{
				arrIndexes.Add(nFoundIndex);
				nFoundIndex = C_SearchForm.Find(szText, sSearchPattern, nFoundIndex + m_SearchAfterTextBox.Text.Length, m_SearchWholeWordsCheckBox.Checked);
			}

			// Replacing from the last match backwards keeps the earlier indexes valid despite
			// length changes.
			for(int i= arrIndexes.Count - 1; i >= 0; i--)
			{
				replstr = replstr.Remove((int)arrIndexes[i],m_SearchAfterTextBox.Text.Length);
				replstr = replstr.Insert((int)arrIndexes[i],m_ReplaceWithTextBox.Text);

				// Start- und Endposition mitziehen, wenn im gesamten Text ersetzt werden soll
				if (!m_SelectedRangeOnlyCheckBox.Checked && mp_TextBox != null)
				{
					// Each match before a selection edge shifts that edge by the length
					// difference. Replacing "ab" with "xyz" in selection 5..9 with matches at 0
					// and 6 moves the end to 11 and the start to 6.
					if ((int)arrIndexes[i] < nEnd)
						nEnd += m_ReplaceWithTextBox.Text.Length - m_SearchAfterTextBox.Text.Length;

					if ((int)arrIndexes[i] < nStart)
						nStart += m_ReplaceWithTextBox.Text.Length - m_SearchAfterTextBox.Text.Length;
				}
			}

			// With no matches replstr is unchanged and nothing is written back.
			if (arrIndexes.Count == 0)
			{
				MessageBox.Show(this, Resources.C_RM.GetString("IDS_TEXT_NOT_FOUND"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			// Wenn dann wieder in den Text eingefügt wird, dann bei der Pos. vom 1. Ersetzen
			// anfangen
			if (m_SelectedRangeOnlyCheckBox.Checked)
			{
				// The rewritten range is spliced back at the old selection start and selected.
				if (mp_TextBox != null)
				{
					szText = mp_TextBox.Text;
					szText = szText.Remove(nStart, nEnd - nStart);
					szText = szText.Insert(nStart, replstr);
					mp_TextBox.Text = szText;

					mp_TextBox.SelectionStart = nStart;
					mp_TextBox.SelectionLength = replstr.Length;
				}
				else
				{
					mp_TextEditorControl.TextArea.BeginUpdate();
					mp_TextEditorControl.TextArea.InsertString(replstr);
					mp_TextEditorControl.TextArea.SelectionManager.SetSelection(nStart, replstr.Length);
					mp_TextEditorControl.TextArea.EndUpdate();
				}
			}
			else
			{
				// The whole text is replaced in one assignment and the adjusted selection is
				// restored.
				if (mp_TextBox != null)
				{
					mp_TextBox.Text = replstr;
					mp_TextBox.SelectionStart = nStart;
					mp_TextBox.SelectionLength = nEnd - nStart;
				}
				else
				{
					int nPos = nStart;
					foreach (int nCurPos in arrIndexes)
					{
						if (nCurPos < nStart)
							nPos += (m_ReplaceWithTextBox.Text.Length - m_SearchAfterTextBox.Text.Length);
					}

					mp_TextEditorControl.TextArea.BeginUpdate();
					// The editor document is replaced by a single Replace call spanning its full
					// length, and the caret is placed at nPos.
					mp_TextEditorControl.Document.Replace(0, mp_TextEditorControl.Document.TextLength, replstr);
					mp_TextEditorControl.Caret.Position = mp_TextEditorControl.Document.OffsetToPosition(nPos);
					mp_TextEditorControl.TextArea.EndUpdate();
				}
			}

			// Reports how many matches were replaced.
			string szMsg = String.Format( Resources.C_RM.GetString( "IDS_REPLACE_COUNT" ), arrIndexes.Count);
			C_InfoMessageBox.Show(szMsg, null, MessageBoxButtons.OK, "DisplayReplaceCount");
		}

		private void m_SearchAfterTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Enables all three buttons whenever there is search text, without consulting the
			// range-only box.
			if (m_SearchAfterTextBox.Text.Length > 0)
			{
				m_SearchButton.Enabled = true;
				m_ReplaceButton.Enabled = true;
				m_ReplaceAllButton.Enabled = true;
			}
			else
			{
				m_SearchButton.Enabled = false;
				m_ReplaceButton.Enabled = false;
				m_ReplaceAllButton.Enabled = false;
			}
		}
	}
}
