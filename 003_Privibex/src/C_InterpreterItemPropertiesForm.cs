/*
 * Provides an editor window for the interpreter source text of a trading-system item. The text is
 * loaded from the item and edited in a text box that tracks line and column. On OK, Commit or File
 * Save it is parsed into a working clone through the overridable CreateFromAST.
 * TransferDataToClone reports errors and warnings in the error list, and it changes the item only
 * when parsing succeeds. On success a new item gets a copy of the clone appended to the parent,
 * and an existing item is replaced by a copy when the serialized data differ. The form registers
 * for update notifications with the parent or the item, and it routes the main form's File and
 * Edit menu commands to the text box while it is active.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Privibex.Resources;
using Privibex.Controls;
using RalvoZa.SourceCodeEdit;
using RalvoZa;
using System.Reflection;

using Antlr.Runtime;
using Antlr.Runtime.Tree;


namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_InterpreterItemPropertiesForm.
	/// </summary>
	internal class C_InterpreterItemPropertiesForm : Form, I_LineColChanged, I_TradingSystemItemEditor
	{
		private System.ComponentModel.Container components;
		private C_MenuHandler m_FileSaveMenuHandler;
		private C_MenuHandler m_FileCloseMenuHandler;
	
		private C_MenuHandler m_EditCutMenuHandler;
		private C_MenuHandler m_EditCopyMenuHandler;
		private C_MenuHandler m_EditPasteMenuHandler;
		private C_MenuHandler m_EditDeleteMenuHandler;
	
		private C_MenuHandler m_EditDeleteAllMenuHandler;
		private C_MenuHandler m_EditSelectAllMenuHandler;

		private Button m_CancelButton;
		private Button m_OK_Button;
		private Panel m_SplitterPanel;
		private Splitter splitter1;
		private Panel m_ErrorAndWarningsPanel;
		private GroupBox m_ErrorAndWarningsGroupBox;
		private C_LineColRichTextBox m_SourceTextBox;
		private C_ErrorListBox m_ErrorsAndWarningsListBox;
		private C_MenuHandlerList m_MenuHandlerList = new C_MenuHandlerList();

		/// <summary>
		/// The item being edited. For a new item it is a placeholder until the first successful
		/// transfer disposes it and puts the appended copy of the clone in its place.
		/// </summary>
		protected C_TradingSystemItem mr_TradingSystemItem;
		/// <summary>
		/// Working copy taken in the constructor, which CreateFromAST fills. The item tree only
		/// ever receives further copies of it, so the clone stays private to this form across
		/// repeated commits.
		/// </summary>
		protected C_TradingSystemItem m_Clone;
		protected Button m_CommitButton;
		private Label  m_LineLabel;
		private Label  m_ColumnLabel;
		/// <summary>
		/// May be null, as the signal dialog passes it. In CreateNewItem mode it is the item whose
		/// list receives the new item.
		/// </summary>
		protected C_TradingSystemItem mp_Parent;
		/// <summary>
		/// Starts as the caller's mode and becomes EditItem after the first successful transfer of
		/// a new item, so later commits take the replace path and Dispose no longer disposes the
		/// item.
		/// </summary>
		protected E_TradingSystemItemEditorFunction me_TradingSystemItemEditorFunction;

		/// <summary>
		/// Builds only the controls, and every item field stays null.
		/// </summary>
		public C_InterpreterItemPropertiesForm()
		{
			InitializeComponent();
		}
		public C_InterpreterItemPropertiesForm(C_TradingSystemItem rTradingSystemItem_, C_TradingSystemItem pParent_, bool bShowDialog_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{
			// When the form is not a dialog it becomes an MDI child of the main form; when it is a
			// dialog the maximize and minimize boxes are hidden.
			if (bShowDialog_ == false)
			{
				MdiParent = C_MainForm.m_MainForm;
			}
			else
			{
				this.MaximizeBox = false;
				this.MinimizeBox = false;
			}
			InitializeComponent();

			mr_TradingSystemItem = rTradingSystemItem_;
			m_Clone = mr_TradingSystemItem.CloneMe();
			mp_Parent = pParent_;
			me_TradingSystemItemEditorFunction = eTradingSystemItemEditorFunction_;
			m_SourceTextBox.Text = (mr_TradingSystemItem.GetInterpreterText());

			m_SourceTextBox.SetLineColChangedReceiver(this);
			// The handler is attached after the text is loaded, so loading the text does not by
			// itself enable File Save.
			m_SourceTextBox.RichTextBox.Document.DocumentChanged += new RalvoZa.SourceCodeEdit.Document.D_DocumentEventHandler(m_SourceTextBox_TextChanged);

			// Gives the error list the text box as the receiver for line and column positions.
			m_ErrorsAndWarningsListBox.SetLineColReciver(m_SourceTextBox);


			SetTitle();

			// Each handler pairs this form's action with the main form's enable callback. The list
			// activates and deactivates them all together in On_Activated and On_Deactivate.
			m_FileSaveMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_FileSave),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileSave));
			m_FileCloseMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_FileClose),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileClose));

			m_EditCutMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditCut),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditCut));
			m_EditCopyMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditCopy),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditCopy));
			m_EditPasteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditPaste),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditPaste));
			m_EditDeleteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditDelete),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditDelete));

			m_EditDeleteAllMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditDeleteAll),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditDeleteAll));
			m_EditSelectAllMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditSelectAll),
				new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditSelectAll));


			// A new item is not yet in the tree, so the form registers with the parent instead,
			// and Save is enabled at once so the new item can be stored without edits. An existing
			// item registers directly.
			if (me_TradingSystemItemEditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem)
			{
				mp_Parent.RegisterForUpdate(this);
				m_FileSaveMenuHandler.Enable(true);
			}
			else
			{
				mr_TradingSystemItem.RegisterForUpdate(this);
			}
			m_FileCloseMenuHandler.Enable(true);
			m_EditSelectAllMenuHandler.Enable(true);
			m_EditDeleteAllMenuHandler.Enable(true);

			m_SourceTextBox.RichTextBox.GotFocus += new EventHandler(m_SourceTextBox_GotFocus);
			m_SourceTextBox.EditCutProcessed += new MenuDelegate(m_SourceTextBox_EditCutProcessed);

		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Undoes the registration made in the constructor. In CreateNewItem mode this also
				// disposes the unsaved placeholder. After a deletion has nulled the fields,
				// neither branch runs.
				if (mp_Parent != null && me_TradingSystemItemEditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem)
				{
					mp_Parent.UnRegisterForUpdate(this);
					mr_TradingSystemItem.Dispose(1);
				}
				else if (mr_TradingSystemItem != null)
				{
					mr_TradingSystemItem.UnRegisterForUpdate(this);
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		public string InterpreterText
		{
			get 
			{
				return m_SourceTextBox.Text;
			}
		}
		public virtual void LineColChanged(int iLine_, int iCol_)
		{
			m_LineLabel.Text = string.Format(C_RM.GetString("IDS_LINE_NUMBER"), iLine_+1);
			m_ColumnLabel.Text = string.Format(C_RM.GetString("IDS_COL_NUMBER"), iCol_+1);
		}
		public C_TradingSystemItem GetTradingSystemItemPtr()
		{
			return mr_TradingSystemItem;
		}
		public virtual void TradingSystemItemChanged(C_TradingSystemItem pTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
		{
			// Ignores changes this editor itself sent. Otherwise it reloads the text only when it
			// differs from the item's text.
			if (object.ReferenceEquals(this, pSender_) == false)
			{
				if (m_SourceTextBox.Text != mr_TradingSystemItem.GetInterpreterText())
				{
					m_SourceTextBox.Text = mr_TradingSystemItem.GetInterpreterText();
				}
			}
		}
		public virtual void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_)
		{
			// When the parent is deleted, the clone is disposed and both registrations are
			// dropped. Otherwise only the item's registration is dropped. The nulled fields make
			// the Dispose that follows Close skip unregistering.
			if (object.ReferenceEquals(rTradingSystemItem_, mp_Parent))
			{
				m_Clone.Dispose(1);
				m_Clone = null;
				rTradingSystemItem_.UnRegisterForUpdate(this);
				mp_Parent = null;
				mr_TradingSystemItem.UnRegisterForUpdate(this);
				mr_TradingSystemItem = null;
			}
			else
			{
				mr_TradingSystemItem.UnRegisterForUpdate(this);
				mr_TradingSystemItem = null;
			}
			Close();
		}
		public virtual void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
		{
		}
		public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
		{
			// Moves the registration to the replacement item so later notifications come from it.
			mr_TradingSystemItem.UnRegisterForUpdate(this);
			mr_TradingSystemItem = rNewItem_;
			mr_TradingSystemItem.RegisterForUpdate(this);
		}
		public bool RegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
		{
			// The editor accepts no registrations of its own.
			return false;
		}
		public void UnRegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
		{
		}
		internal void GotoLineCol(S_LineCol LineCol_)
		{
			m_SourceTextBox.ReceiveLineCol(LineCol_);
		}
		private C_MainForm GetMainForm()
		{
			return (C_MainForm)MdiParent;
		}
		private void EnableEditCut(bool bEnable_)
		{
			m_EditCutMenuHandler.Enable(bEnable_);
		}
		private void EnableEditCopy(bool bEnable_)
		{
			m_EditCopyMenuHandler.Enable(bEnable_);
		}
		private void EnableEditPaste(bool bEnable_)
		{
			m_EditPasteMenuHandler.Enable(bEnable_);
		}
		private void EnableEditDelete(bool bEnable_)
		{
			m_EditDeleteMenuHandler.Enable(bEnable_);
		}
		protected void SetTitle()
		{
			// Adds the absorber's non-empty TreePrefix, so prefix X and name Y give the title "X:
			// Y".
			if (mr_TradingSystemItem.GetTradingSystemItemAbsorber() != null && mr_TradingSystemItem.GetTradingSystemItemAbsorber().TreePrefix != "") 
			{
				this.Text = mr_TradingSystemItem.GetTradingSystemItemAbsorber().TreePrefix + ": " + mr_TradingSystemItem.Name;
			}
			else
			{
				this.Text = mr_TradingSystemItem.Name;
			}
		}
		/// <summary>
		/// Returns true only when the text is non-empty, parsing produced no errors, and any
		/// warnings were accepted or were not prompted for. With bDisplaySyntaxWarning_ false,
		/// warnings pass without asking.
		/// </summary>
		protected bool TransferDataToClone(bool bDisplaySyntaxWarning_)
		{
			string strSource = this.InterpreterText;

			if (strSource.Length == 0)
			{
				m_ErrorsAndWarningsListBox.AddError(new C_Error(1, 1, String.Format(C_RM.GetString("IDS_PARSER_ERROR_FORMAT"), 1, 1, C_RM.GetString("IDS_NO_CODE_AVAILABLE"))));

				return false;
			}

			C_IndicatorParser rParser = C_IndicatorParser.CreateParser(strSource);

			try
			{
				CreateFromAST(rParser);

				// Replaces the list with everything the parser collected before the error and
				// warning counts are checked.
				m_ErrorsAndWarningsListBox.SetErrors(rParser.GetErrorArray());
				if (rParser.ErrorCount > 0)
				{
					return false;
				}
				if (rParser.WarningCount > 0)
				{
					// The message box is keyed by "DisplaySyntaxWarning", the same key the callers
					// pass to GetDisplayMessageAgain. Any answer other than Yes rejects the text.
					if (bDisplaySyntaxWarning_ &&
						C_InfoMessageBox.Show(C_RM.GetString("IDS_WANINGS_PRESENT"), this.Text, MessageBoxButtons.YesNo,"DisplaySyntaxWarning") != DialogResult.Yes)
					{
						return false;
					}
				}
			}
			catch (Exception rExc_)
			{
				// Every failure returns false. A RecognitionException becomes a list entry built
				// with the parser's token names. Any other exception with a message goes to a
				// message box, and one without a message falls back to the parser's own errors.
				RecognitionException rRecognitionException_ = rExc_ as RecognitionException;
				if (rRecognitionException_ != null)
				{	
					m_ErrorsAndWarningsListBox.AddError(new C_Interpreter_Error(rRecognitionException_, rParser.TokenNames).ToError());
				}
				else if (rExc_.Message.Length > 0)
				{
					MessageBox.Show(rExc_.Message, "parser exception: ", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					m_ErrorsAndWarningsListBox.SetErrors(rParser.GetErrorArray());
				}
				return false;
			}	
			if (me_TradingSystemItemEditorFunction == E_TradingSystemItemEditorFunction.CreateNewItem)
			{
				// Hier muss mir der Clone reichen
				mr_TradingSystemItem.Dispose(1);
				// aus dem clone kopieren
				mr_TradingSystemItem = m_Clone.CloneMe();
				// Moves the registration from the parent to the newly appended item, then switches
				// the mode so that later commits replace the item instead of appending again.
				mp_Parent.UnRegisterForUpdate(this);
				mp_Parent.GetTradingSystemItemList().Append(mr_TradingSystemItem, 1);
				mr_TradingSystemItem.RegisterForUpdate(this);
				me_TradingSystemItemEditorFunction = E_TradingSystemItemEditorFunction.EditItem;
			}
			else
			{
				// nur wenn sich die Daten nicht gleichen, dann ersetzen

				C_MemorySerialisator pOldBuffer = new C_MemorySerialisator();
				// Serializes the clone and the current item and replaces the item only when the
				// buffers differ. If there is neither a parent nor an absorber, nothing is
				// replaced and the method still returns true.
				m_Clone.DataToBuffer(pOldBuffer);
				C_MemorySerialisator pNewBuffer = new C_MemorySerialisator();
				mr_TradingSystemItem.DataToBuffer(pNewBuffer);
				if (pOldBuffer.Equals(pNewBuffer) == false)
				{
					if (mp_Parent != null)
					{
						// Inserts a fresh copy so that the clone never enters the tree.
						mp_Parent.GetTradingSystemItemList().ReplaceTradingSystemItem(mr_TradingSystemItem, m_Clone.CloneMe());
					}
					else if (mr_TradingSystemItem.GetTradingSystemItemAbsorber() != null)
					{
						mr_TradingSystemItem.GetTradingSystemItemAbsorber().GetParentTradingSystemItem().ReplaceTradingSystemItem(mr_TradingSystemItem, m_Clone.CloneMe());
					}
				}
			}
			return true;
		}
		/// <summary>
		/// The base does nothing. Subclasses parse the text and write the result into m_Clone.
		/// </summary>
		internal virtual void CreateFromAST(C_IndicatorParser rParser_)
		{
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_SplitterPanel = new System.Windows.Forms.Panel();
			this.m_SourceTextBox = new Privibex.C_LineColRichTextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_ErrorAndWarningsPanel = new System.Windows.Forms.Panel();
			this.m_ErrorAndWarningsGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ErrorsAndWarningsListBox = new Privibex.Controls.C_ErrorListBox();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_OK_Button = new System.Windows.Forms.Button();
			this.m_CommitButton = new System.Windows.Forms.Button();
			this.m_LineLabel = new System.Windows.Forms.Label();
			this.m_ColumnLabel = new System.Windows.Forms.Label();
			this.m_SplitterPanel.SuspendLayout();
			this.m_ErrorAndWarningsPanel.SuspendLayout();
			this.m_ErrorAndWarningsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_SplitterPanel
			// 
			this.m_SplitterPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_SplitterPanel.Controls.Add(this.m_SourceTextBox);
			this.m_SplitterPanel.Controls.Add(this.splitter1);
			this.m_SplitterPanel.Controls.Add(this.m_ErrorAndWarningsPanel);
			this.m_SplitterPanel.Location = new System.Drawing.Point(0, 0);
			this.m_SplitterPanel.Name = "m_SplitterPanel";
			this.m_SplitterPanel.Size = new System.Drawing.Size(524, 236);
			this.m_SplitterPanel.TabIndex = 2;
			// 
			// m_SourceTextBox
			// 
			this.m_SourceTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_SourceTextBox.Location = new System.Drawing.Point(0, 0);
			this.m_SourceTextBox.Name = "m_SourceTextBox";
			this.m_SourceTextBox.Size = new System.Drawing.Size(524, 133);
			this.m_SourceTextBox.TabIndex = 0;
			this.m_SourceTextBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.m_SourceTextBox_HelpRequested);
			this.m_SourceTextBox.Leave += new System.EventHandler(this.m_SourceTextBox_Leave);
			this.m_SourceTextBox.Enter += new System.EventHandler(this.m_SourceTextBox_Enter);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 133);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(524, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// m_ErrorAndWarningsPanel
			// 
			this.m_ErrorAndWarningsPanel.Controls.Add(this.m_ErrorAndWarningsGroupBox);
			this.m_ErrorAndWarningsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_ErrorAndWarningsPanel.Location = new System.Drawing.Point(0, 136);
			this.m_ErrorAndWarningsPanel.Name = "m_ErrorAndWarningsPanel";
			this.m_ErrorAndWarningsPanel.Size = new System.Drawing.Size(524, 100);
			this.m_ErrorAndWarningsPanel.TabIndex = 0;
			// 
			// m_ErrorAndWarningsGroupBox
			// 
			this.m_ErrorAndWarningsGroupBox.Controls.Add(this.m_ErrorsAndWarningsListBox);
			this.m_ErrorAndWarningsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ErrorAndWarningsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_ErrorAndWarningsGroupBox.Name = "m_ErrorAndWarningsGroupBox";
			this.m_ErrorAndWarningsGroupBox.Size = new System.Drawing.Size(524, 100);
			this.m_ErrorAndWarningsGroupBox.TabIndex = 3;
			this.m_ErrorAndWarningsGroupBox.TabStop = false;
			this.m_ErrorAndWarningsGroupBox.Text = "Fehler und Warnungen";
			// 
			// m_ErrorsAndWarningsListBox
			// 
			this.m_ErrorsAndWarningsListBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_ErrorsAndWarningsListBox.Location = new System.Drawing.Point(4, 16);
			this.m_ErrorsAndWarningsListBox.Name = "m_ErrorsAndWarningsListBox";
			this.m_ErrorsAndWarningsListBox.Size = new System.Drawing.Size(516, 81);
			this.m_ErrorsAndWarningsListBox.TabIndex = 4;
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(428, 240);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 9;
			this.m_CancelButton.Text = "Abbrechen";
			this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
			// 
			// m_OK_Button
			// 
			this.m_OK_Button.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			// no DialogResult: under Mono it closes a dialog before m_OK_Button_Click can refuse the text
			this.m_OK_Button.Location = new System.Drawing.Point(348, 240);
			this.m_OK_Button.Name = "m_OK_Button";
			this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
			this.m_OK_Button.TabIndex = 8;
			this.m_OK_Button.Text = "OK";
			this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
			// 
			// m_CommitButton
			// 
			this.m_CommitButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_CommitButton.Location = new System.Drawing.Point(264, 240);
			this.m_CommitButton.Name = "m_CommitButton";
			this.m_CommitButton.Size = new System.Drawing.Size(80, 23);
			this.m_CommitButton.TabIndex = 7;
			this.m_CommitButton.Text = "Übernehmen";
			this.m_CommitButton.Click += new System.EventHandler(this.m_CommitButton_Click);
			// 
			// m_LineLabel
			// 
			this.m_LineLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.m_LineLabel.Location = new System.Drawing.Point(8, 244);
			this.m_LineLabel.Name = "m_LineLabel";
			this.m_LineLabel.Size = new System.Drawing.Size(56, 16);
			this.m_LineLabel.TabIndex = 5;
			this.m_LineLabel.Text = "label1";
			// 
			// m_ColumnLabel
			// 
			this.m_ColumnLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.m_ColumnLabel.Location = new System.Drawing.Point(68, 244);
			this.m_ColumnLabel.Name = "m_ColumnLabel";
			this.m_ColumnLabel.Size = new System.Drawing.Size(56, 16);
			this.m_ColumnLabel.TabIndex = 6;
			this.m_ColumnLabel.Text = "label2";
			// 
			// C_InterpreterItemPropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(524, 265);
			this.Controls.Add(this.m_ColumnLabel);
			this.Controls.Add(this.m_LineLabel);
			this.Controls.Add(this.m_CommitButton);
			this.Controls.Add(this.m_OK_Button);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_SplitterPanel);
			this.MinimumSize = new System.Drawing.Size(400, 200);
			this.Name = "C_InterpreterItemPropertiesForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Interpreter Element";
			this.Deactivate += new System.EventHandler(this.On_Deactivate);
			this.Activated += new System.EventHandler(this.On_Activated);
			this.m_SplitterPanel.ResumeLayout(false);
			this.m_ErrorAndWarningsPanel.ResumeLayout(false);
			this.m_ErrorAndWarningsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Closes only after a successful transfer, so a rejected text keeps the form open with its
		/// errors listed.
		/// </summary>
		private void m_OK_Button_Click(object sender, EventArgs e)
		{
			if (TransferDataToClone(C_Properties.GetProperties().GetDisplayMessageAgain("DisplaySyntaxWarning")) == true)
			{
				Close();
			}
		}
		private void m_CommitButton_Click(object sender, EventArgs e)
		{
			// Keeps the form open and refreshes the title after a successful commit.
			if (TransferDataToClone(C_Properties.GetProperties().GetDisplayMessageAgain("DisplaySyntaxWarning")) == true)
			{
				SetTitle();
			}
		}
		private void m_CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void On_FileClose()
		{
			Close();
		}
		private void On_FileSave()
		{
			// After a successful save the Save command is disabled until the next document change
			// enables it again.
			if (m_FileSaveMenuHandler.IsEnabled() == true &&
				TransferDataToClone(C_Properties.GetProperties().GetDisplayMessageAgain("DisplaySyntaxWarning")) == true)
			{
				SetTitle();
				m_FileSaveMenuHandler.Enable(false);
			}
		}
		private void On_EditCut()
		{
			m_SourceTextBox.m_EditCutMenuItem_Click(null, null);
		}
		private void On_EditCopy()
		{
			m_SourceTextBox.m_EditCopyMenuItem_Click(null, null);
		}
		private void On_EditPaste()
		{
			m_SourceTextBox.m_EditPasteMenuItem_Click(null, null);
		}
		private void On_EditDelete()
		{
			m_SourceTextBox.m_EditDeleteMenuItem_Click(null, null);
		}
		private void On_EditDeleteAll()
		{
			m_SourceTextBox.RichTextBox.Text = "";
		}
		private void On_EditSelectAll()
		{
			m_SourceTextBox.RichTextBox.TextArea.ClipboardHandler.SelectAll();
		}

		private void On_Activated(object sender, EventArgs e)
		{
			m_MenuHandlerList.Activate();
		}
		private void On_Deactivate(object sender, EventArgs e)
		{
			m_MenuHandlerList.Deactivate();
		}

		/// <summary>
		/// Paste is enabled only if the text box is the active control and the clipboard holds a
		/// string. m_SourceTextBox_GotFocus rechecks paste whenever focus returns.
		/// </summary>
		private void m_SourceTextBox_Enter(object sender, EventArgs e)
		{
			EnableEditCut(true);
			EnableEditCopy(true);
			if (object.ReferenceEquals(ActiveControl, m_SourceTextBox) == true)
			{
				EnableEditPaste(C_Clipboard.GetDataObject().GetDataPresent(typeof(System.String)));
			}
			EnableEditDelete(true);
		}

		private void m_SourceTextBox_Leave(object sender, EventArgs e)
		{
			EnableEditCut(false);
			EnableEditCopy(false);
			EnableEditPaste(false);
			EnableEditDelete(false);
		}

		private void m_SourceTextBox_GotFocus(object sender, EventArgs e)
		{
			EnableEditPaste(C_Clipboard.GetDataObject().GetDataPresent(typeof(System.String)));
		}
		/// <summary>
		/// A cut changes the clipboard, so paste availability is rechecked. A null data object
		/// disables paste.
		/// </summary>
		private void m_SourceTextBox_EditCutProcessed()
		{
			System.Windows.Forms.IDataObject rData_ = C_Clipboard.GetDataObject();
			EnableEditPaste(rData_ != null ? rData_.GetDataPresent(typeof(System.String)) : false);
		}
		/// <summary>
		/// Every document change enables File Save.
		/// </summary>
		private void m_SourceTextBox_TextChanged()
		{
			if (m_FileSaveMenuHandler.IsEnabled() == false)
			{
				m_FileSaveMenuHandler.Enable(true);
			}
		}

		private void m_SourceTextBox_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Looks up the word under the cursor in the keyword index of a help file in the
			// startup directory. With no word, Handled stays false.
			String strWord = m_SourceTextBox.GetWordUnderCursor();
			if (strWord.Length > 0)
			{
				System.Windows.Forms.Help.ShowHelp(this,
					System.Windows.Forms.Application.StartupPath + "\\Eusdoni.chm",
					System.Windows.Forms.HelpNavigator.KeywordIndex, strWord);
				hlpevent.Handled = true;
			}
		}
	}
}
