/*
 * A find-and-replace dialog that works either on a plain Windows Forms text box or on a source
 * code editor control: a non-null text box wins, and otherwise the editor is used. The constructor
 * fills the search field from the current selection or from the word at the caret, and restores
 * the options from the profile, which Dispose writes back. Searching runs on a copy of the text,
 * upper-cased for case-insensitive search and reversed for upward search, and the match offset is
 * mapped back to a selection. Replace changes the selection only after a successful search, then
 * searches again. Replace All collects every match first and rewrites them from last to first.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using PC_SourceCodeEdit = RalvoZa.SourceCodeEdit.C_TextEditorControl;

using System.Drawing;
using Privibex.Resources;
using Privibex.Controls;
using PC_Registry = Privibex.Controls.C_Registry;
using PC_Selection = RalvoZa.SourceCodeEdit.Document.C_Selection;

namespace Privibex
{
	public class C_ReplaceForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Text box target; when non-null every handler uses it and never touches
		/// mp_TextEditorControl.
		/// </summary>
		private System.Windows.Forms.TextBoxBase  mp_TextBox;
		/// <summary>
		/// Editor target, used only when mp_TextBox is null.
		/// </summary>
		private PC_SourceCodeEdit mp_TextEditorControl;
		/// <summary>
		/// Offset of the first match of the current search cycle, or -1 when no cycle is running;
		/// the constructor briefly reuses it for the selection start.
		/// </summary>
		private int  mn_Start=0;
		private int  mn_End=0;
		/// <summary>
		/// Set once a running cycle has wrapped around to offset 0, so that reaching mn_Start again
		/// means the whole text was visited.
		/// </summary>
		private bool mb_InSearchFromBegin=false;
		
		public const string REPLACE_STRING="REPLACE_STRING";
		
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
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components=null;
		/// <summary>
		/// Search text of the previous search; if it is unchanged, the next search starts after the
		/// current selection instead of at its start.
		/// </summary>
		private string  m_PrevSearchString="";
		/// <summary>
		/// True while the Replace button must first search; false only right after a match was
		/// selected.
		/// </summary>
		private bool mb_Search=true;
		
		public C_ReplaceForm(System.Windows.Forms.TextBoxBase  pTextBox_,PC_SourceCodeEdit pTextEditorControl_)
		{
			mp_TextBox=pTextBox_;
			mp_TextEditorControl=pTextEditorControl_;
			
			InitializeComponent();
			
			this.m_ReplaceWithTextBox.Text=PC_Registry.GetProfileString(C_ReplaceForm.REPLACE_STRING, "");
			// The key is read here and written in Dispose with the same spelling, so both must
			// change together.
			m_SearchCaseCheckBox.Checked=PC_Registry.GetProfileBool("SERACH_CASE",false);
			m_SearchUpCheckBox.Checked=PC_Registry.GetProfileBool("SEARCH_UP",false);
			m_SearchWholeWordsCheckBox.Checked=PC_Registry.GetProfileBool("SEARCH_WHOLE_WORDS",false);
			mb_InSearchFromBegin=false;
		
			
			if(mp_TextBox!=null)
			{
				mn_Start=mp_TextBox.SelectionStart;
				mn_End=mn_Start+mp_TextBox.SelectionLength;
			}else{
				// The selection may be null; then the caret gives an empty range.
				PC_Selection oSelction=mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if(oSelction!=null)
				{
					mn_Start=oSelction.Offset;
					mn_End=mn_Start+oSelction.Length;
				}else{
					mn_Start=mp_TextEditorControl.Caret.Offset;
					mn_End=mn_Start;
				}
			}
			
			if(mn_Start!=mn_End)
			{
				//Text ist selektiert
				if(mp_TextBox!=null)
				{
					m_SearchAfterTextBox.Text=mp_TextBox.Text.Substring(mn_Start,mn_End-mn_Start);
				}
				else{
					m_SearchAfterTextBox.Text=mp_TextEditorControl.Document.GetText(mn_Start,mn_End-mn_Start);
				}
					
				// A multi-line selection is not used as the search text; it restores the last
				// search string and limits replacing to the selected range instead.
				if(m_SearchAfterTextBox.Text.IndexOf('\n')>=0)
				{
					m_SearchAfterTextBox.Text=PC_Registry.GetProfileString("SEARCH_STRING","");
					m_SelectedRangeOnlyCheckBox.Checked=true;
				}
				else{
					//prüfe ob es sich vielleicht um ein Wort handelt
					for(int n=0;n<m_SearchAfterTextBox.Text.Length;++n)
					{
						if(!C_SearchForm.IsWordChar(m_SearchAfterTextBox.Text[n]))
						{
							m_SearchAfterTextBox.Text=PC_Registry.GetProfileString("SEARCH_STRING","");
							break;
						}
					}
				}
			}else
			{
				if(mp_TextBox!=null)
				{
					// With no selection, collects the word around the caret: it walks back from
					// the caret (clamped to the last index) prepending word characters, then
					// forward appending. For "foo bar" with the caret at 5, it goes back over
					// 'a','b' to "ba" and forward over 'r' to "bar". If the character at the caret
					// is not a word character, nothing is collected. Empty text gives a start of
					// -1, so neither loop runs.
					for(int n=Math.Min(mn_Start,mp_TextBox.Text.Length-1);n>=0;--n)
					{
						if(!C_SearchForm.IsWordChar(mp_TextBox.Text[n]))
							break;
						m_SearchAfterTextBox.Text=mp_TextBox.Text[n]+m_SearchAfterTextBox.Text;
					}
					if(m_SearchAfterTextBox.Text.Length>0)
					{
						for(int n=mn_Start+1;n<mp_TextBox.Text.Length;++n)
						{
							if(!C_SearchForm.IsWordChar(mp_TextBox.Text[n]))
								break;
							m_SearchAfterTextBox.Text+=mp_TextBox.Text[n];
						}
					}
				}else{
					// Same word collection as above, read from the editor document.
					for(int n=Math.Min(mn_Start,mp_TextEditorControl.Document.TextLength-1);n>=0;--n)
					{
						if(!C_SearchForm.IsWordChar(mp_TextEditorControl.Document.GetCharAt(n)))
							break;
						m_SearchAfterTextBox.Text=mp_TextEditorControl.Document.GetCharAt(n)+m_SearchAfterTextBox.Text;
					}
					if(m_SearchAfterTextBox.Text.Length>0)
					{
						for(int n=mn_Start+1;n<mp_TextEditorControl.Document.TextLength;++n)
						{
							if(!C_SearchForm.IsWordChar(mp_TextEditorControl.Document.GetCharAt(n)))
								break;
							m_SearchAfterTextBox.Text+=mp_TextEditorControl.Document.GetCharAt(n);
						}
					}
				}
				
			}
			// Starts with no search cycle, and runs the checkbox handler to set the initial button
			// states.
			mn_Start=-1;
			m_SelectedRangeOnlyCheckBox_CheckedChanged(null,null);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Persists options and both texts only on an explicit dispose.
			if(disposing)
			{
				PC_Registry.SetProfileBool("SERACH_CASE",m_SearchCaseCheckBox.Checked);
				PC_Registry.SetProfileBool("SEARCH_UP",m_SearchUpCheckBox.Checked);
				PC_Registry.SetProfileBool("SEARCH_WHOLE_WORDS",m_SearchWholeWordsCheckBox.Checked);
				PC_Registry.SetProfileString("SEARCH_STRING",m_SearchAfterTextBox.Text);
				PC_Registry.SetProfileString(REPLACE_STRING,m_ReplaceWithTextBox.Text);
				
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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
			this.m_SearchAfterTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.m_ReplaceWithTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_ReplaceButton,
																		  this.m_ReplaceAllButton,
																		  this.m_SelectedRangeOnlyCheckBox,
																		  this.m_ReplaceWithTextBox,
																		  this.m_SearchAfterTextBox,
																		  this.m_ReplaceWithLabel,
																		  this.m_AbortButton,
																		  this.m_SearchButton,
																		  this.m_SearchWholeWordsCheckBox,
																		  this.m_SearchUpCheckBox,
																		  this.m_SearchCaseCheckBox,
																		  this.m_SearchAfterLabel});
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
		/// Any option change ends the running cycle and makes the next Replace search first.
		/// </summary>
		private void SearchOption_CheckedChanged(object sender, System.EventArgs e)
		{
			mn_Start=-1;
			mb_InSearchFromBegin=false;
			mb_Search=true;
		}

		/// <summary>
		/// An empty search text disables all three buttons. Otherwise Replace All stays enabled,
		/// while Search and Replace are enabled only when not limited to the selected range.
		/// </summary>
		private void m_SelectedRangeOnlyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			
			if(m_SearchAfterTextBox.Text.Length==0)
			{
				m_SearchButton.Enabled=false;
				m_ReplaceButton.Enabled=false;
				m_ReplaceAllButton.Enabled=false;
				return;
			}
			else
				m_ReplaceAllButton.Enabled=true;
			m_SearchButton.Enabled=!m_SelectedRangeOnlyCheckBox.Checked;
			m_ReplaceButton.Enabled=!m_SelectedRangeOnlyCheckBox.Checked;
		}

		/// <summary>
		/// Acts as Search when no match is pending; otherwise replaces the current selection and
		/// moves on to the next match.
		/// </summary>
		private void m_ReplaceButton_Click(object sender, System.EventArgs e)
		{
			if(mb_Search)
			{
				m_SearchButton_Click(sender, e);
				return;
			}
			int  n;
			if(mp_TextBox!=null)
			{
				n=mp_TextBox.SelectionStart;
				string szText=mp_TextBox.Text;
				// Rebuilds the whole text; for "abc def" with "def" selected and "xy" as the
				// replacement, the result is "abc xy" with the caret at 6.
				szText=szText.Remove(n,mp_TextBox.SelectionLength);
				szText=szText.Insert(n,this.m_ReplaceWithTextBox.Text);
				mp_TextBox.Text=szText;
				mp_TextBox.SelectionStart=n+this.m_ReplaceWithTextBox.Text.Length;
				mp_TextBox.SelectionLength=0;

			}else{
				PC_Selection oSelction=mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if(oSelction!=null)
				{
					n=oSelction.Offset;
					// Line breaks in the replacement are converted to "\n" before insertion.
					string szText=this.m_ReplaceWithTextBox.Text.Replace("\r\n","\n");
					mp_TextEditorControl.TextArea.BeginUpdate();
					// Caret goes to the selection start, then the selection is removed and the
					// text inserted there.
					mp_TextEditorControl.TextArea.Caret.Position=mp_TextEditorControl.Document.OffsetToPosition(n);
					mp_TextEditorControl.TextArea.SelectionManager.RemoveSelectedText();
					mp_TextEditorControl.TextArea.InsertString(szText);
					mp_TextEditorControl.TextArea.Caret.Position=mp_TextEditorControl.Document.OffsetToPosition(n+szText.Length);
					mp_TextEditorControl.TextArea.ScrollToCaret();
					mp_TextEditorControl.TextArea.EndUpdate();
					mp_TextEditorControl.Document.Undo.UndoLast(2);
				}else{
					// With no selection, the replacement is inserted at the caret without removing
					// anything.
					n=mp_TextEditorControl.Caret.Offset;
					string szText=m_ReplaceWithTextBox.Text.Replace("\r\n","\n");
					mp_TextEditorControl.TextArea.BeginUpdate();
					mp_TextEditorControl.TextArea.InsertString(szText);
					mp_TextEditorControl.TextArea.Caret.Position=mp_TextEditorControl.Document.OffsetToPosition(n+szText.Length);
					mp_TextEditorControl.TextArea.ScrollToCaret();
					mp_TextEditorControl.TextArea.EndUpdate();
				}
			}
			// mb_Search stays false only if this search selects another match.
			m_SearchButton_Click(sender, e);
		}
		
		private void m_SearchButton_Click(object sender, System.EventArgs e)
		{
			if(m_SearchAfterTextBox.Text.Length==0)
			{
				mb_Search=true;
				return;
			}
			
			//maybe a problem, because search in a replace tool should have the opportunity to search 
			//the same text a second time, so that the user can check if the replacement is good or the case of
			//a "not wanted" replacement.
			bool bGoToAfter = (this.m_SearchAfterTextBox.Text==m_PrevSearchString);
			if(!bGoToAfter)
			{
				mn_Start=-1;
				mb_InSearchFromBegin=false;
				m_PrevSearchString=this.m_SearchAfterTextBox.Text;
			}
			int  nStart;
			int  nEnd;
			string szText;
			PC_Selection oSelction;
			if(mp_TextBox!=null)
			{
				nStart=mp_TextBox.SelectionStart;
				nEnd=nStart+mp_TextBox.SelectionLength;
				szText=mp_TextBox.Text;
			}else{
				oSelction=mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if(oSelction!=null)
				{
					nStart=oSelction.Offset;
					nEnd=nStart+oSelction.Length;
				}else{
					nStart=mp_TextEditorControl.Caret.Offset;
					nEnd=nStart;
				}
				szText=((Control)mp_TextEditorControl).Text.Replace("\r\n","\n");
			}
			
			string szSearch=this.m_SearchAfterTextBox.Text;
			int nTextEnd=szText.Length;
			// Case-insensitive search compares upper-cased copies; the target text itself is not
			// changed.
			if(!m_SearchCaseCheckBox.Checked)
			{
				szText=szText.ToUpper();
				szSearch=szSearch.ToUpper();
			}
			// Upward search reverses text and pattern and mirrors the selection: with length 20,
			// the range 5..8 becomes 12..15. A forward Find then scans toward the start of the
			// original.
			if(m_SearchUpCheckBox.Checked)
			{
				szText=C_SearchForm.MakeReverse(szText);
				szSearch=C_SearchForm.MakeReverse(szSearch);
				int nTmpStart=nStart;
				nStart=nTextEnd-nEnd;
				nEnd=nTextEnd-nTmpStart;
			}
			
			
			// Finding nothing ahead wraps to offset 0; only a cycle that already has a first match
			// is marked as wrapped.
			int  n=C_SearchForm.Find(szText,szSearch,(bGoToAfter?nEnd:nStart),m_SearchWholeWordsCheckBox.Checked);
			if(n<0)
			{
				n=C_SearchForm.Find(szText,szSearch,0,m_SearchWholeWordsCheckBox.Checked);
				if(mn_Start>=0)
					mb_InSearchFromBegin=true;
			}
			if(n>=0)
			{
				// The first match of a cycle is recorded. After wrapping, a match at or beyond it
				// means the text has been fully visited, so the cycle ends with the completion
				// message.
				if(mn_Start==-1)
				{
					mn_Start=n;
				}else if(n>=mn_Start && mb_InSearchFromBegin==true )
				{
					mn_Start=-1;
					mb_InSearchFromBegin=false;
					mb_Search=true;
					MessageBox.Show(C_RM.GetString("IDS_SEARCH_COMPLETE"),Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
				if(mp_TextBox!=null)
				{
					if(m_SearchUpCheckBox.Checked)
					{
						// Maps a reversed offset back: with length 20, n=3 and a search length of
						// 4, the selection starts at 13 and covers 13..17.
						mp_TextBox.SelectionStart=nTextEnd-n-szSearch.Length;
					}
					else{
						mp_TextBox.SelectionStart=n;
					}
					mp_TextBox.SelectionLength=szSearch.Length;
				}
				else{
					int nOffset=0;
					if(m_SearchUpCheckBox.Checked)
					{
						nOffset=nTextEnd-n-szSearch.Length;
					}
					else{
						nOffset=n;
					}
					// Selects the match in the editor, puts the caret at its start and scrolls it
					// into view.
					Point ptStart=mp_TextEditorControl.Document.OffsetToPosition(nOffset);
					Point ptEnd=mp_TextEditorControl.Document.OffsetToPosition(nOffset+szSearch.Length);
					mp_TextEditorControl.TextArea.SelectionManager.SetSelection(ptStart,ptEnd);
					mp_TextEditorControl.TextArea.Caret.Position=ptStart;
					mp_TextEditorControl.TextArea.ScrollToCaret();
				}
			}else{
				// No match: a repeated search reports completion, and a new search reports not
				// found; both end the cycle.
				mb_InSearchFromBegin=false;
				mb_Search=true;
				if(bGoToAfter)
				{
					mn_Start=-1;
					mb_InSearchFromBegin=false;
					MessageBox.Show(C_RM.GetString("IDS_SEARCH_COMPLETE"),this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}else
					MessageBox.Show(this,C_RM.GetString("IDS_TEXT_NOT_FOUND"),Text,MessageBoxButtons.OK,MessageBoxIcon.Information);	return;
			}
			// A match is selected, so the next Replace click replaces it.
			mb_Search=false;
		}

		/// <summary>
		/// Replaces every occurrence, either in the selected range or in the whole text, as one
		/// rewrite of the target.
		/// </summary>
		private void m_ReplaceAllButton_Click(object sender, System.EventArgs e)
		{
			string szText;
			int  nStart;
			int  nEnd;
			
			PC_Selection oSelction;
			if(mp_TextBox!=null)
			{
				nStart=mp_TextBox.SelectionStart;
				nEnd=nStart+mp_TextBox.SelectionLength;
				if(m_SelectedRangeOnlyCheckBox.Checked)
				{
					szText=mp_TextBox.Text.Substring(nStart,nEnd-nStart);
				}else{
					szText=mp_TextBox.Text;
				}
			}else{
				oSelction=mp_TextEditorControl.TextArea.SelectionManager.Selection;
				if(oSelction!=null)
				{
					nStart=oSelction.Offset;
					nEnd=nStart+oSelction.Length;
					if(m_SelectedRangeOnlyCheckBox.Checked)
					{
						szText=mp_TextEditorControl.Document.GetText(nStart,nEnd-nStart);
					}else{
						szText=mp_TextEditorControl.Document.GetText(0,mp_TextEditorControl.Document.TextLength);
					}
				}else{
					// In the editor, range-only mode without a selection does nothing.
					if(m_SelectedRangeOnlyCheckBox.Checked)
						return;
					szText=mp_TextEditorControl.Document.GetText(0,mp_TextEditorControl.Document.TextLength);
					nStart=mp_TextEditorControl.Caret.Offset;
					nEnd=nStart;
				}
			}
			int nOrgStart=nStart;
			string szSearch=this.m_SearchAfterTextBox.Text;
			string szOrgText=szText;
			if(!m_SearchCaseCheckBox.Checked)
			{
				szText=szText.ToUpper();
				szSearch=szSearch.ToUpper();
			}
			ArrayList oReplaceList=new ArrayList();
			// Steps past each match, so matches never overlap: "aaaa" searched for "aa" yields 0
			// and 2.
			int  n=C_SearchForm.Find(szText,szSearch,0,m_SearchWholeWordsCheckBox.Checked);
			while(n>=0)
			{
				oReplaceList.Add(n);
				n=C_SearchForm.Find(szText,szSearch,n+this.m_SearchAfterTextBox.Text	.Length,m_SearchWholeWordsCheckBox.Checked);
			}
			// Working from the last match backward keeps earlier offsets valid. In whole-text
			// mode, each match before a selection bound shifts it by the length difference.
			// Replacing "ab" with "xyz" and a selection of 10..12 with matches at 2 and 20 gives
			// 11..13.
			for(n=oReplaceList.Count-1;n>=0;--n)
			{
				szOrgText=szOrgText.Remove((int)oReplaceList[n],this.m_SearchAfterTextBox.Text.Length);
				szOrgText=szOrgText.Insert((int)oReplaceList[n],this.m_ReplaceWithTextBox.Text);
				if(!m_SelectedRangeOnlyCheckBox.Checked)
				{
					if((int)oReplaceList[n]<nEnd)
					{
						nEnd+=m_ReplaceWithTextBox.Text.Length-this.m_SearchAfterTextBox.Text.Length;
					}
					if((int)oReplaceList[n]<nStart)
					{
						nStart+=m_ReplaceWithTextBox.Text.Length-this.m_SearchAfterTextBox.Text.Length;
					}
				}
			}
			// With no matches, a not-found message is shown and nothing is written.
			if(oReplaceList.Count==0)
			{
				MessageBox.Show(this,C_RM.GetString("IDS_TEXT_NOT_FOUND"),Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if(m_SelectedRangeOnlyCheckBox.Checked)
			{
				if(mp_TextBox!=null)
				{
					// Splices the rewritten range back into the text box and selects it with its
					// new length.
					szText=mp_TextBox.Text;
					szText=szText.Remove(nStart,nEnd-nStart);
					szText=szText.Insert(nStart,szOrgText);
					mp_TextBox.Text=szText;
					mp_TextBox.SelectionStart=nStart;
					mp_TextBox.SelectionLength=szOrgText.Length;
				}else{					
					// Inserts the rewritten range into the editor and selects it from nStart with
					// the new length.
					mp_TextEditorControl.TextArea.BeginUpdate();
					mp_TextEditorControl.TextArea.InsertString(szOrgText);
					mp_TextEditorControl.TextArea.SelectionManager.SetSelection(nStart,szOrgText.Length);
					mp_TextEditorControl.TextArea.EndUpdate();
				}
			}else{
				if(mp_TextBox!=null)
				{
					mp_TextBox.Text=szOrgText;
					mp_TextBox.SelectionStart=nStart;
					mp_TextBox.SelectionLength=nEnd-nStart;
				}else
				{
					// The caret offset is the original selection start, shifted by the length
					// difference for each match before it.
					int nNewCaretOffset=nOrgStart;
					foreach(int nItem in oReplaceList)
					{
						if(nItem<nOrgStart)
						{
							nNewCaretOffset+=m_ReplaceWithTextBox.Text.Length-this.m_SearchAfterTextBox.Text.Length;
						}
					}
					mp_TextEditorControl.TextArea.BeginUpdate();
					mp_TextEditorControl.Document.Replace(0,mp_TextEditorControl.Document.TextLength,szOrgText);
					mp_TextEditorControl.Caret.Position=mp_TextEditorControl.Document.OffsetToPosition(nNewCaretOffset);
					mp_TextEditorControl.TextArea.EndUpdate();
				}
			}
			// Reports the number of replacements through the formatted resource string.
			string szMessage=String.Format(C_RM.GetString("IDS_REPLACE_COUNT"),oReplaceList.Count);
			C_InfoMessageBox.Show(szMessage,null,MessageBoxButtons.OK,"DisplayReplaceCount");
		}

		/// <summary>
		/// Enables or disables all three buttons from the text length alone, without consulting the
		/// selected-range checkbox.
		/// </summary>
		private void m_SearchAfterTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(m_SearchAfterTextBox.Text.Length>0)
			{
				m_SearchButton.Enabled=true;
				m_ReplaceButton.Enabled=true;
				m_ReplaceAllButton.Enabled=true;
			}
			else{
				m_SearchButton.Enabled=false;
				m_ReplaceButton.Enabled=false;
				m_ReplaceAllButton.Enabled=false;
			}
		}
	}
}
