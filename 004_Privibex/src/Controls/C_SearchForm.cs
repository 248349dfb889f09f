/*
 * Find dialog that searches either a TextBoxBase or a C_TextEditorControl; when both are passed,
 * the text box is used. The constructor restores the option check boxes from C_Registry and
 * prefills the search text from the selection or from the word at the caret, and Dispose writes
 * options and text back. Each search-button click reads the live selection and handles case and
 * direction by uppercasing or reversing text and pattern. It then calls Find from the selection
 * end, wraps to the start once, and selects the hit. mn_Start and mb_InSearchFromBegin carry state
 * between clicks so the dialog can report when a cycle has come back round to its first hit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Privibex.Resources;
using RalvoZa.SourceCodeEdit;
using RalvoZa.SourceCodeEdit.Document;

namespace Privibex.Controls
{
    public class C_SearchForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Profile keys under which C_Registry keeps the option check boxes and the last search
        /// text between dialog instances.
        /// </summary>
        public const string SEARCH_CASE = "SERACH_CASE";
        public const string SEARCH_UP = "SEARCH_UP";
        public const string SEARCH_WHOLE_WORDS = "SEARCH_WHOLE_WORDS";
        public const string SEARCH_STRING = "SEARCH_STRING";
        /// <summary>
        /// Search target; whenever mp_TextBox is non-null it is used and mp_TextEditorControl is
        /// ignored.
        /// </summary>
        private TextBoxBase mp_TextBox = null;
        private C_TextEditorControl mp_TextEditorControl = null;
        /// <summary>
        /// Position of the first hit of the current search cycle, in the coordinates of the
        /// possibly reversed and uppercased text, or -1 when no cycle is running; the constructor
        /// borrows it and mn_End for the selection bounds, then resets it.
        /// </summary>
        private int mn_Start = -1;
        private int mn_End = -1;
        /// <summary>
        /// Search text of the previous click; a different text starts a new cycle.
        /// </summary>
        private string m_PrevSearchString = "";
        /// <summary>
        /// Set once a search has wrapped from the end back to offset 0 after a first hit was
        /// recorded.
        /// </summary>
        private bool mb_InSearchFromBegin = false;
        private System.Windows.Forms.Label m_SearchAfterLabel;
        private System.Windows.Forms.TextBox m_SearchAfterTextBox;
        private System.Windows.Forms.CheckBox m_SearchCaseCheckBox;
        private System.Windows.Forms.CheckBox m_SearchUpCheckBox;
        private System.Windows.Forms.CheckBox m_SearchWholeWordsCheckBox;
        private System.Windows.Forms.Button m_SearchButton;
        private System.Windows.Forms.Button m_AbortButton;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Captures the selection bounds first (the caret offset twice when nothing is selected),
        /// because they decide what is prefilled.
        /// </summary>
        public C_SearchForm( TextBoxBase pTextBox_, C_TextEditorControl pTextEditorControl_ )
        {
            mp_TextBox = pTextBox_;
            mp_TextEditorControl = pTextEditorControl_;
            InitializeComponent();
            m_SearchCaseCheckBox.Checked = C_Registry.GetProfileBool( SEARCH_CASE, false );
            m_SearchUpCheckBox.Checked = C_Registry.GetProfileBool( SEARCH_UP, false );
            m_SearchWholeWordsCheckBox.Checked = C_Registry.GetProfileBool( SEARCH_WHOLE_WORDS, false );

            mb_InSearchFromBegin = false;
            if ( mp_TextBox != null )
            {
                mn_Start = mp_TextBox.SelectionStart;
                mn_End = mn_Start + mp_TextBox.SelectionLength;
            }
            else
            {
                System.Diagnostics.Debug.Assert( mp_TextEditorControl != null );
                C_Selection Selection = mp_TextEditorControl.TextArea.SelectionManager.Selection;
                if ( Selection != null )
                {
                    mn_Start = Selection.Offset;
                    mn_End = mn_Start + Selection.Length;
                }
                else
                {
                    mn_Start = mp_TextEditorControl.Caret.Offset;
                    mn_End = mn_Start;
                }
            }

            // A selection becomes the search text only if it has no line break and every character
            // passes IsWordChar; otherwise the saved search string is shown instead.
            if ( mn_Start != mn_End )
            {
                if ( mp_TextBox != null )
                    m_SearchAfterTextBox.Text = mp_TextBox.Text.Substring( mn_Start, mn_End - mn_Start );
                else
                    m_SearchAfterTextBox.Text = mp_TextEditorControl.Document.GetText( mn_Start, mn_End - mn_Start );

                if ( m_SearchAfterTextBox.Text.IndexOf( "\n" ) >= 0 )
                    m_SearchAfterTextBox.Text = C_Registry.GetProfileString( SEARCH_STRING, "" );
                else
                {
                 	for ( int nText = 0; nText < m_SearchAfterTextBox.Text.Length; nText++ )
                   	{
						if ( !IsWordChar( m_SearchAfterTextBox.Text[ nText ]) )
						{
                       	 	m_SearchAfterTextBox.Text = C_Registry.GetProfileString( SEARCH_STRING, "" );
                        	break;
						}
                   	}
                }
            }
            else
            {
                // Without a selection, the word containing the character at the caret offset is
                // taken. The code walks left from that character, prepending, and then, if
                // anything was found, appends rightwards from the next one. Example: in "foo bar"
                // with caret 5 the left walk gives "ba" and stops at the space, and the right walk
                // adds "r" for "bar". If the caret character is not a word character, or the caret
                // is at the end, the box stays empty.
                if ( mp_TextBox != null )
                {
                    for ( int nText = mn_Start; nText >= 0 && nText < mp_TextBox.Text.Length; )
                    {
                        if ( IsWordChar( mp_TextBox.Text[ nText ]) )
                            m_SearchAfterTextBox.Text = mp_TextBox.Text[ nText ] + m_SearchAfterTextBox.Text;
                        else
                            break;
                        nText--;
                    }
                    if ( m_SearchAfterTextBox.Text.Length > 0 )
                    {
                        for ( int nText = mn_Start + 1; nText < mp_TextBox.Text.Length; nText++ )
                        {
                            if ( IsWordChar( mp_TextBox.Text[ nText ]) )
                                m_SearchAfterTextBox.Text += mp_TextBox.Text[ nText ];
                            else
                                break;
                        }
                    }
                }
                else
                {
                    // Same word pick as above, read character by character from the editor
                    // document.
                    for ( int nText = mn_Start; nText >= 0 && nText < mp_TextEditorControl.Document.TextLength; )
                    {
                        if ( IsWordChar( mp_TextEditorControl.Document.GetCharAt( nText ) ) )
                            m_SearchAfterTextBox.Text = mp_TextEditorControl.Document.GetCharAt( nText ) + m_SearchAfterTextBox.Text;
                        else
                            break;
                        nText--;
                    }
                    if ( m_SearchAfterTextBox.Text.Length > 0 )
                    {
                        for ( int nText = mn_Start + 1; nText < mp_TextEditorControl.Document.TextLength; nText++ )
                        {
                            if ( IsWordChar( mp_TextEditorControl.Document.GetCharAt( nText ) ) )
                                m_SearchAfterTextBox.Text += mp_TextEditorControl.Document.GetCharAt( nText );
                            else
                                break;
                        }
                    }
                }
            }
            // Clears the borrowed start so that the first click records its hit as the start of a
            // new cycle.
            mn_Start = -1;
        }

		/// <summary>
		/// The option states and search text are written to the profile before the base disposal,
		/// so the next dialog's constructor can restore them.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				C_Registry.SetProfileBool( SEARCH_CASE, m_SearchCaseCheckBox.Checked );
				C_Registry.SetProfileBool( SEARCH_UP, m_SearchUpCheckBox.Checked );
				C_Registry.SetProfileBool( SEARCH_WHOLE_WORDS, m_SearchWholeWordsCheckBox.Checked );
				C_Registry.SetProfileString( SEARCH_STRING, m_SearchAfterTextBox.Text );
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
            this.m_SearchAfterLabel = new System.Windows.Forms.Label();
            this.m_SearchAfterTextBox = new System.Windows.Forms.TextBox();
            this.m_SearchCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SearchUpCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SearchWholeWordsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SearchButton = new System.Windows.Forms.Button();
            this.m_AbortButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_SearchAfterLabel
            // 
            this.m_SearchAfterLabel.Location = new System.Drawing.Point(8, 9);
            this.m_SearchAfterLabel.Name = "m_SearchAfterLabel";
            this.m_SearchAfterLabel.Size = new System.Drawing.Size(74, 16);
            this.m_SearchAfterLabel.TabIndex = 0;
            this.m_SearchAfterLabel.Text = "Suchen nach:";
            // 
            // m_SearchAfterTextBox
            // 
            this.m_SearchAfterTextBox.Location = new System.Drawing.Point(88, 5);
            this.m_SearchAfterTextBox.Name = "m_SearchAfterTextBox";
            this.m_SearchAfterTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_SearchAfterTextBox.TabIndex = 1;
            // 
            // m_SearchCaseCheckBox
            // 
            this.m_SearchCaseCheckBox.Location = new System.Drawing.Point(8, 31);
            this.m_SearchCaseCheckBox.Name = "m_SearchCaseCheckBox";
            this.m_SearchCaseCheckBox.Size = new System.Drawing.Size(136, 24);
            this.m_SearchCaseCheckBox.TabIndex = 2;
            this.m_SearchCaseCheckBox.Text = "Groß/Kleinschreibung";
            this.m_SearchCaseCheckBox.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // m_SearchUpCheckBox
            // 
            this.m_SearchUpCheckBox.Location = new System.Drawing.Point(8, 61);
            this.m_SearchUpCheckBox.Name = "m_SearchUpCheckBox";
            this.m_SearchUpCheckBox.Size = new System.Drawing.Size(120, 24);
            this.m_SearchUpCheckBox.TabIndex = 3;
            this.m_SearchUpCheckBox.Text = "Nach oben suchen";
            this.m_SearchUpCheckBox.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // m_SearchWholeWordsCheckBox
            // 
            this.m_SearchWholeWordsCheckBox.Location = new System.Drawing.Point(8, 91);
            this.m_SearchWholeWordsCheckBox.Name = "m_SearchWholeWordsCheckBox";
            this.m_SearchWholeWordsCheckBox.Size = new System.Drawing.Size(128, 24);
            this.m_SearchWholeWordsCheckBox.TabIndex = 4;
            this.m_SearchWholeWordsCheckBox.Text = "Nur ganze Wörter";
            this.m_SearchWholeWordsCheckBox.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // m_SearchButton
            // 
            this.m_SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SearchButton.Location = new System.Drawing.Point(123, 121);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(82, 23);
            this.m_SearchButton.TabIndex = 5;
            this.m_SearchButton.Text = "Weitersuchen";
            this.m_SearchButton.Click += new System.EventHandler(this.m_SearchButton_Click);
            // 
            // m_AbortButton
            // 
            this.m_AbortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AbortButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_AbortButton.Location = new System.Drawing.Point(211, 121);
            this.m_AbortButton.Name = "m_AbortButton";
            this.m_AbortButton.Size = new System.Drawing.Size(75, 23);
            this.m_AbortButton.TabIndex = 6;
            this.m_AbortButton.Text = "Schliessen";
            // 
            // C_SearchForm
            // 
            this.AcceptButton = this.m_SearchButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_AbortButton;
            this.ClientSize = new System.Drawing.Size(290, 148);
            this.Controls.Add(this.m_AbortButton);
            this.Controls.Add(this.m_SearchButton);
            this.Controls.Add(this.m_SearchWholeWordsCheckBox);
            this.Controls.Add(this.m_SearchUpCheckBox);
            this.Controls.Add(this.m_SearchCaseCheckBox);
            this.Controls.Add(this.m_SearchAfterTextBox);
            this.Controls.Add(this.m_SearchAfterLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C_SearchForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suchen";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Returns the characters in reverse order; upward search is run as a forward search over
        /// the reversed text and pattern.
        /// </summary>
        public static string MakeReverse( string rText_ )
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder( rText_.Length );

            for ( int nText = rText_.Length - 1; nText >= 0; nText-- )
                stringBuilder.Append( rText_[ nText ] );
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Letters and digits as judged by char.IsLetterOrDigit, plus underscore; the listed
        /// umlauts and ß also return true.
        /// </summary>
        public static bool IsWordChar( char cChar_ )
        {
            if ( char.IsLetterOrDigit( cChar_ ) )
                return true;
            switch ( cChar_ )
            {
                case '_':
                case 'Ä':
                case 'Ö':
                case 'Ü':
                case 'ß':
                case 'ä':
                case 'ö':
                case 'ü':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the match at iIndex_ has a boundary at both ends. A start boundary exists at
        /// offset 0, or where the first matched character or the one before it is not a word
        /// character. An end boundary exists at the text end, or where the character after the
        /// match or the last matched one is not a word character. Example: in "a foo_b" the match
        /// of "foo" at 2 fails, because '_' at 5 follows 'o'. The test treats both ends alike, so
        /// it also holds on reversed text.
        /// </summary>
        public static bool IsWholeWord( string rText_, int iIndex_, string rSearchString_ )
        {
            bool        bOk = false;
            bool        bOk2 = false;

            if ( iIndex_ <= 0 || !IsWordChar( rText_[ iIndex_ ] ) || !IsWordChar( rText_[ iIndex_ - 1 ] ) )
                bOk = true;
            int         iNextPos = iIndex_ + rSearchString_.Length;
            if ( iNextPos >= rText_.Length || !IsWordChar( rText_[ iNextPos ] ) || iNextPos <= 0 || !IsWordChar( rText_[ iNextPos - 1 ] ) )
                bOk2 = true;
            return bOk & bOk2;
        }

        /// <summary>
        /// Returns the first index at or after iIndex_ where rSearchString_ occurs, or -1. With
        /// whole-word matching, hits that fail IsWholeWord are skipped by retrying one character
        /// further, so overlapping candidates are still tested.
        /// </summary>
        public static int Find( string rText_, string rSearchString_, int iIndex_, bool bSearchWholeWords_ )
        {
            int iPos = rText_.IndexOf( rSearchString_, iIndex_ );

            while ( iPos >= 0 && bSearchWholeWords_ && !IsWholeWord( rText_, iPos, rSearchString_ ) )
            {
                iPos = rText_.IndexOf( rSearchString_, iPos + 1 );
            }
            return iPos;
        }

        /// <summary>
        /// Any option change ends the current cycle, because mn_Start was recorded under the old
        /// case and direction settings.
        /// </summary>
        private void CheckBox_Click( object sender, EventArgs e )
        {
            mn_Start = -1;
            mb_InSearchFromBegin = false;
        }

        /// <summary>
        /// Selects the next occurrence after the current selection, wrapping once to the start; an
        /// empty search box does nothing.
        /// </summary>
        private void m_SearchButton_Click( object sender, EventArgs e )
        {
            int     nSelectionStart;
            int     nSelectionEnd;
            string  rText;
            
            if ( m_SearchAfterTextBox.Text.Length == 0 )
                return;

            {
                // A changed search text starts a new cycle.
                if ( m_SearchAfterTextBox.Text != m_PrevSearchString )
                {
                    mn_Start = -1;
                    mb_InSearchFromBegin = false;
                    m_PrevSearchString = m_SearchAfterTextBox.Text;
                }
            }

            if ( mp_TextBox != null )
            {
                nSelectionStart = mp_TextBox.SelectionStart;
                nSelectionEnd = nSelectionStart + mp_TextBox.SelectionLength;
                rText = mp_TextBox.Text;
            }
            else
            {
                System.Diagnostics.Debug.Assert( mp_TextEditorControl != null );
                C_Selection Selection = mp_TextEditorControl.TextArea.SelectionManager.Selection;
                if ( Selection != null )
                {
                    nSelectionStart = Selection.Offset;
                    nSelectionEnd = nSelectionStart + Selection.Length;
                }
                else
                {
                    nSelectionStart = mp_TextEditorControl.Caret.Offset;
                    nSelectionEnd = nSelectionStart;
                }
                // For the editor, the search runs over the control's Text with "\r\n" reduced to
                // "\n", and the resulting offsets go to OffsetToPosition below.
                rText = ((Control)mp_TextEditorControl).Text.Replace( "\r\n", "\n" );
            }

            string  rSearchString = m_SearchAfterTextBox.Text;
            // Length of the unreversed text, used to map positions between reversed and original
            // coordinates.
            int     nLength = rText.Length;

            // Case-insensitive search uppercases both text and pattern.
            if ( !m_SearchCaseCheckBox.Checked )
            {
                rText = rText.ToUpper();
                rSearchString = rSearchString.ToUpper();
            }
            // For upward search, text and pattern are reversed and the selection is mirrored: the
            // original range [s, e) becomes [n - e, n - s). Example: with n = 10, selection 3..5
            // becomes 5..7, so searching from 7 skips the selected characters.
            if ( m_SearchUpCheckBox.Checked )
            {
                int         nNewStart;

                rText = MakeReverse( rText );
                rSearchString = MakeReverse( rSearchString );
                nNewStart = nLength - nSelectionStart;
                nSelectionStart = nLength - nSelectionEnd;
                nSelectionEnd = nNewStart;
            }
            // The search starts at the selection end, so a hit that is already selected is not
            // found again.
            int         nFoundPos = Find( rText, rSearchString, nSelectionEnd, m_SearchWholeWordsCheckBox.Checked );

            // With no hit after the selection, the search retries from offset 0 and, if the cycle
            // already has a first hit, marks that it wrapped.
            if ( nFoundPos < 0 )
            {
                nFoundPos = Find( rText, rSearchString, 0, m_SearchWholeWordsCheckBox.Checked );
                System.Diagnostics.Debug.Assert( !mb_InSearchFromBegin );
                if ( mn_Start >= 0 )
                    mb_InSearchFromBegin = true;
            }
            if ( nFoundPos >= 0 )
            {
                if ( mn_Start == -1 )
                    mn_Start = nFoundPos;
                else
                {
                    // After a wrap, reaching or passing the first hit means every occurrence has
                    // been visited, so the cycle is reset and a completion message is shown
                    // instead of a selection.
                    if ( nFoundPos >= mn_Start && mb_InSearchFromBegin )
                    {
                        mn_Start = -1;
                        mb_InSearchFromBegin = false;
                        global::System.Windows.Forms.MessageBox.Show( C_RM.GetString( "IDS_SEARCH_COMPLETE" ), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
                        return;
                    }
                }

                if ( mp_TextBox != null )
                {
                    // A hit at p in the reversed text covers original [n - p - len, n - p); for
                    // example, n = 10, p = 7, len = 2 gives start 1.
                    if ( m_SearchUpCheckBox.Checked )
                        mp_TextBox.SelectionStart = nLength - nFoundPos - rSearchString.Length;
                    else
                        mp_TextBox.SelectionStart = nFoundPos;
                    mp_TextBox.SelectionLength = rSearchString.Length;
                }
                else
                {
                    int     nOffset;
                    if ( m_SearchUpCheckBox.Checked )
                        nOffset = nLength - nFoundPos - rSearchString.Length;
                    else
                        nOffset = nFoundPos;
					// Editor offsets are turned into line/column points for SetSelection.
					Point       StartPoint = mp_TextEditorControl.Document.OffsetToPosition( nOffset );
                    Point       EndPoint = mp_TextEditorControl.Document.OffsetToPosition( nOffset + rSearchString.Length );
                    mp_TextEditorControl.TextArea.SelectionManager.SetSelection( StartPoint, EndPoint );
                }
            }
            else
                global::System.Windows.Forms.MessageBox.Show( this, C_RM.GetString( "IDS_TEXT_NOT_FOUND" ), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
        }
    }
}
