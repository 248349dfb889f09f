/*
 * Edits the name and type of one script variable in a modal dialog. The constructor loads the
 * current name and checks the radio button for the current type. OK_Button_Click then validates
 * the trimmed name: it must not be empty, must contain only letters, digits or underscores, and
 * must pass the parser's identifier rule. It builds a new variable of the checked type and either
 * appends it to the parent's item list or replaces the original, depending on the editor mode.
 * The OK button has no DialogResult: under Mono a button's DialogResult closes the form before its
 * Click handler runs, so OK_Button_Click closes the form itself once the checks pass, and a failed
 * check leaves it open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_Interpreter_VariablePropertiesDlg.
	/// </summary>
	sealed class C_Interpreter_VariablePropertiesDlg : System.Windows.Forms.Form, I_TradingSystemItemEditor
	{
		/// <summary>
		/// Blocks until the dialog is closed; the caller sees the outcome only as a change in the
		/// parent's item list.
		/// </summary>
		public static void PropertiesDlg( C_Interpreter_Variable rVariable_, C_TradingSystemItem pParent_,
			E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{
			C_Interpreter_VariablePropertiesDlg o_C_Interpreter_VariablePropertiesDlg =
				new C_Interpreter_VariablePropertiesDlg( rVariable_, pParent_, eTradingSystemItemEditorFunction_);
			
			o_C_Interpreter_VariablePropertiesDlg.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// explicitly.
			o_C_Interpreter_VariablePropertiesDlg.Dispose();
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private C_TradingSystemItem mr_Parent;
		private C_Interpreter_Variable mr_Variable;
		private E_TradingSystemItemEditorFunction me_TradingSystemItemEditorFunction;
		/// <summary>
		/// Starts as a copy of the edited variable. On OK it is disposed and replaced by a new
		/// variable of the chosen type, which is what gets appended or swapped in.
		/// </summary>
		private C_Interpreter_Variable m_Clone;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox m_NameTextBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.Button m_OK_Button;
		private System.Windows.Forms.RadioButton m_BoolRadioButton;
		private System.Windows.Forms.RadioButton m_IntegerRadioButton;
		private System.Windows.Forms.RadioButton m_RealRadioButton;
		private System.Windows.Forms.RadioButton m_IndicatorRadioButton;
		private System.Windows.Forms.RadioButton m_SignalRadioButton;
		private System.Windows.Forms.RadioButton m_CharRadioButton;

		private C_Interpreter_VariablePropertiesDlg( C_Interpreter_Variable rVariable_, C_TradingSystemItem pParent_,
			E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mr_Variable = rVariable_;
			mr_Parent = pParent_;
			me_TradingSystemItemEditorFunction = eTradingSystemItemEditorFunction_;
			m_Clone = (C_Interpreter_Variable)rVariable_.CloneMe();
			m_NameTextBox.Text = mr_Variable.VariableName;

			// StringTyp selects the button labelled char; a type not listed here leaves no button
			// checked.
			switch( mr_Variable.GetVarTyp() )
			{
				case E_VariableTyp.BooleanTyp :
				{
					m_BoolRadioButton.Checked = true;
					break;
				}
				case E_VariableTyp.IntegerTyp :
				{
					m_IntegerRadioButton.Checked = true;
					break;
				}
				case E_VariableTyp.RealTyp :
				{
					m_RealRadioButton.Checked = true;
					break;
				}
				case E_VariableTyp.IndicatorTyp :
				{
					m_IndicatorRadioButton.Checked = true;
					break;
				}
				case E_VariableTyp.SignalTyp :
				{
					m_SignalRadioButton.Checked = true;
					break;
				}
				case E_VariableTyp.StringTyp :
				{
					m_CharRadioButton.Checked = true;
					break;
				}
			}

			C_HelpProvider.SetHelpKeyword( this, "hidd_interpreter_variable.htm");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region I_TradingSystemItemEditor Members

		public void TradingSystemItemChanged( C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_,
			int iChangedID_)
		{
		}

		public void TradingSystemItemDeleted( C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_ )
		{
		}

		public void ChildAdded( C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_ )
		{
		}

		public void DragItemReplaced( C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_ )
		{
		}

		/// <summary>
		/// Always returns false, so this dialog reports that it does not register for item updates.
		/// </summary>
		public bool RegisterForUpdate( C_TradingSystemItem rTradingSystemItem_ )
		{
			return false;
		}

		public void UnRegisterForUpdate( C_TradingSystemItem rTradingSystemItem_ )
		{
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_NameTextBox = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_CharRadioButton = new System.Windows.Forms.RadioButton();
			this.m_SignalRadioButton = new System.Windows.Forms.RadioButton();
			this.m_IndicatorRadioButton = new System.Windows.Forms.RadioButton();
			this.m_RealRadioButton = new System.Windows.Forms.RadioButton();
			this.m_IntegerRadioButton = new System.Windows.Forms.RadioButton();
			this.m_BoolRadioButton = new System.Windows.Forms.RadioButton();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_NameTextBox);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point( 0, 0 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 282, 40 );
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Name";
			// 
			// m_NameTextBox
			// 
			this.m_NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.m_NameTextBox.Location = new System.Drawing.Point( 8, 16 );
			this.m_NameTextBox.Name = "m_NameTextBox";
			this.m_NameTextBox.Size = new System.Drawing.Size( 266, 20 );
			this.m_NameTextBox.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.m_CharRadioButton);
			this.groupBox2.Controls.Add(this.m_SignalRadioButton);
			this.groupBox2.Controls.Add(this.m_IndicatorRadioButton);
			this.groupBox2.Controls.Add(this.m_RealRadioButton);
			this.groupBox2.Controls.Add(this.m_IntegerRadioButton);
			this.groupBox2.Controls.Add(this.m_BoolRadioButton);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point( 0, 40 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 282, 140 );
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Typ";
			// 
			// m_CharRadioButton
			// 
			this.m_CharRadioButton.Location = new System.Drawing.Point( 8, 116 );
			this.m_CharRadioButton.Name = "m_CharRadioButton";
			this.m_CharRadioButton.Size = new System.Drawing.Size( 104, 20 );
			this.m_CharRadioButton.TabIndex = 5;
			this.m_CharRadioButton.Text = "char";
			// 
			// m_SignalRadioButton
			// 
			this.m_SignalRadioButton.Location = new System.Drawing.Point( 8, 96 );
			this.m_SignalRadioButton.Name = "m_SignalRadioButton";
			this.m_SignalRadioButton.Size = new System.Drawing.Size( 104, 20 );
			this.m_SignalRadioButton.TabIndex = 4;
			this.m_SignalRadioButton.Text = "signal";
			// 
			// m_IndicatorRadioButton
			// 
			this.m_IndicatorRadioButton.Location = new System.Drawing.Point( 8, 76 );
			this.m_IndicatorRadioButton.Name = "m_IndicatorRadioButton";
			this.m_IndicatorRadioButton.Size = new System.Drawing.Size( 104, 20 );
			this.m_IndicatorRadioButton.TabIndex = 3;
			this.m_IndicatorRadioButton.Text = "indicator";
			// 
			// m_RealRadioButton
			// 
			this.m_RealRadioButton.Location = new System.Drawing.Point( 8, 56 );
			this.m_RealRadioButton.Name = "m_RealRadioButton";
			this.m_RealRadioButton.Size = new System.Drawing.Size( 104, 20 );
			this.m_RealRadioButton.TabIndex = 2;
			this.m_RealRadioButton.Text = "real";
			// 
			// m_IntegerRadioButton
			// 
			this.m_IntegerRadioButton.Location = new System.Drawing.Point( 8, 36 );
			this.m_IntegerRadioButton.Name = "m_IntegerRadioButton";
			this.m_IntegerRadioButton.Size = new System.Drawing.Size( 104, 20 );
			this.m_IntegerRadioButton.TabIndex = 1;
			this.m_IntegerRadioButton.Text = "integer";
			// 
			// m_BoolRadioButton
			// 
			this.m_BoolRadioButton.Location = new System.Drawing.Point( 8, 16 );
			this.m_BoolRadioButton.Name = "m_BoolRadioButton";
			this.m_BoolRadioButton.Size = new System.Drawing.Size( 104, 20 );
			this.m_BoolRadioButton.TabIndex = 0;
			this.m_BoolRadioButton.Text = "boolean";
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point( 202, 186 );
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size( 75, 23 );
			this.m_CancelButton.TabIndex = 2;
			this.m_CancelButton.Text = "Abbrechen";
			this.m_CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_OK_Button.Location = new System.Drawing.Point( 114, 186 );
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size( 75, 23 );
			this.m_OK_Button.TabIndex = 3;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// C_Interpreter_VariablePropertiesDlg
			// 
			this.AcceptButton = this.m_OK_Button;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size( 282, 215 );
			this.Controls.Add(this.m_OK_Button);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_Interpreter_VariablePropertiesDlg";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Variable";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void OK_Button_Click( object sender, System.EventArgs e )
		{
			// Trimming drops outer blanks, so "  x1 " is checked and stored as "x1", while blanks
			// inside still fail below.
			string strVarName = m_NameTextBox.Text.Trim();

			if( strVarName.Length == 0 )
			{
				MessageBox.Show( C_RM.GetString("IDS_VAR_NAME_MISSING"), C_RM.GetString("IDS_EUSDONI"),
					MessageBoxButtons.OK, MessageBoxIcon.Error );
				m_NameTextBox.Focus();
				return;
			}

			// Whitespace is tested first so that "my var" gets the spaces message, whereas "a-b"
			// gets the special-character message; char.IsLetterOrDigit also accepts non-ASCII
			// letters.
			foreach( char ch in strVarName )
			{
				if( char.IsWhiteSpace( ch ) )
				{
					MessageBox.Show( C_RM.GetString("IDS_SPACES_FORBIDDEN_IN_VAR_NAME"), C_RM.GetString("IDS_EUSDONI"),
						MessageBoxButtons.OK, MessageBoxIcon.Error );
					m_NameTextBox.Focus();
					return;
				}
				else
				{
					if( !char.IsLetterOrDigit(ch) && ch != '_' )
					{
						MessageBox.Show( C_RM.GetString("IDS_SPECIAL_CHAR_FORBIDDEN_IN_VAR_NAME"), C_RM.GetString("IDS_EUSDONI"),
							MessageBoxButtons.OK, MessageBoxIcon.Error );
						m_NameTextBox.Focus();
						return;
					}
				}
			}

			// The parser's identifier rule is the last check and may reject names made only of
			// allowed characters.
			C_IndicatorParser o_C_IndicatorParser = C_IndicatorParser.CreateParser( strVarName );
			o_C_IndicatorParser.identifier();
			if ( o_C_IndicatorParser.ErrorCount > 0 )
			{
				// ErrorCount is above zero here, so Errors[0] exists and seeds the text; each
				// further error is appended on its own line.
				StringBuilder o_StringBuilder = new StringBuilder( o_C_IndicatorParser.Errors[0].ToString() );
				int i;
				
				for( i = 1; i < o_C_IndicatorParser.Errors.Count; i++ )
				{
					o_StringBuilder.Append( Environment.NewLine ).Append( o_C_IndicatorParser.Errors[i].ToString() );
				}

				MessageBox.Show( o_StringBuilder.ToString(), C_RM.GetString("IDS_EUSDONI"),
					MessageBoxButtons.OK, MessageBoxIcon.Error );
				m_NameTextBox.Focus();
				return;
			}

			// The copy made in the constructor is released before the field is overwritten with
			// the freshly built variable.
			m_Clone.Dispose(1);

			if( m_BoolRadioButton.Checked )
			{
				m_Clone = new C_Interpreter_VariableBool( strVarName );
			}
			else if( m_IntegerRadioButton.Checked )
			{
				m_Clone = new C_Interpreter_VariableInt( strVarName );
			}
			else if( m_RealRadioButton.Checked )
			{
				m_Clone = new C_Interpreter_VariableReal( strVarName );
			}
			else if( m_IndicatorRadioButton.Checked )
			{
				m_Clone = new C_Interpreter_VariableIndicator( strVarName );
			}
			else if( m_SignalRadioButton.Checked )
			{
				m_Clone = new C_Interpreter_VariableSignal( strVarName );
			}
			else if( m_CharRadioButton.Checked )
			{
				m_Clone = new C_Interpreter_VariableChar( strVarName );
			}

			switch( me_TradingSystemItemEditorFunction )
			{
				case E_TradingSystemItemEditorFunction.CreateNewItem :
				{
					// The new variable is appended to the parent's list, and the parent reference
					// is then cleared.
					mr_Parent.GetTradingSystemItemList().Append( m_Clone, 1 );
					mr_Parent = null;
					break;
				}
				case E_TradingSystemItemEditorFunction.EditItem :
				{
					// Both variables are serialized and compared byte-wise, so the list is only
					// changed when the name or type actually differs. For example, renaming "a" to
					// "b" changes the buffer and triggers the replace, while pressing OK unchanged
					// does nothing.
					C_MemorySerialisator o_NewMemorySerialisator = new C_MemorySerialisator();
					m_Clone.DataToBuffer( o_NewMemorySerialisator );
					C_MemorySerialisator o_OldMemorySerialisator = new C_MemorySerialisator();
					mr_Variable.DataToBuffer( o_OldMemorySerialisator );
					if( !o_NewMemorySerialisator.Equals( o_OldMemorySerialisator ) )
					{
						mr_Parent.GetTradingSystemItemList().ReplaceTradingSystemItem( mr_Variable, m_Clone );
					}
					break;
				}
			}

			this.Close();
		}

		private void CancelButton_Click( object sender, System.EventArgs e )
		{
			// Closes without touching the parent's list; the copy in m_Clone is never inserted.
			this.Close();
		}
	}
}
