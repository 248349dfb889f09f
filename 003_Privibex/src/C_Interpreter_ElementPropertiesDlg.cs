/*
 * Edits the interpreter source text of a drag element in a text box with a list of errors and
 * warnings below it. The constructor takes a working clone of the element and loads its text. It
 * then registers the dialog for update notifications: on the parent when creating a new item,
 * otherwise on the element itself. It also wires the main menu handlers. OK, Übernehmen and File
 * Save all go through TransferDataToClone, which parses the text, reports problems and, on
 * success, appends or replaces the element in its parent. The update callbacks keep the text in
 * sync with the element and close the dialog when the watched element goes away.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RalvoZa;
using RalvoZa.SourceCodeEdit;
using RalvoZa.SourceCodeEdit.Document;

using Privibex.Resources;
using Privibex.Controls;

namespace Privibex
{
    /// <summary>
    /// Summary description for C_Interpreter_ElementPropertiesDlg.
    /// </summary>
    ///
    internal class C_Interpreter_ElementPropertiesDlg : Form, I_LineColChanged, I_DragElementEditor
	{
        private System.ComponentModel.Container components;

        /// <summary>
        /// Each entry pairs one of this dialog's command methods with the main form's enable
        /// delegate for that menu item. The whole list is activated and deactivated from the form's
        /// Activated and Deactivate events, so the main menu drives this dialog only while it is
        /// the active window.
        /// </summary>
        private C_MenuHandlerList m_MenuHandlerList = new C_MenuHandlerList();

        //Schaltflächen
        private Button m_CancelButton;
        private Button m_OK_Button;
        /// <summary>
        /// Applies the text without closing the window; it is protected so derived dialogs can
        /// reach it.
        /// </summary>
        protected Button m_CommitButton;

        /// <summary>
        /// Both labels show the caret position 1-based, as set by LineColChanged.
        /// </summary>
        private Label m_LineLabel;
        private Label m_ColumnLabel;

        //Ptr auf übergebenes Objekt
        protected C_DragElement mr_DragElement;

        //Clone des übergebenen Objekts
        protected C_DragElement m_Clone;

        //Parent-Ptr, der im Fall "p_DragElement == NULL" gesetzt wird 
        //und bei "inst. osz.clone erforderlich ist
        protected C_DragElement mp_Parent;

        /// <summary>
        /// In CreateNewItem mode the dialog watches the parent and the Save item starts enabled.
        /// TransferDataToClone switches this to EditItem after the first successful append, so
        /// later transfers replace the element instead of appending it again.
        /// </summary>
        protected E_DragElementEditorFunction me_DragElementEditorFunction;

        //wenn diese Bool true ist, dann soll der OK-Button dieses Dialogs nicht das übergeordnete Fenster mit schließen (MainForm)
        protected bool mb_DoNotClose;

        // Navigationsereignisse des Editor Fensters
        private C_MenuHandler m_FileSaveMenuHandler;
        private C_MenuHandler m_FileCloseMenuHandler;

        private C_MenuHandler m_EditCutMenuHandler;
        private C_MenuHandler m_EditCopyMenuHandler;
        private C_MenuHandler m_EditPasteMenuHandler;
        private C_MenuHandler m_EditDeleteMenuHandler;
        private C_MenuHandler m_EditDeleteAllMenuHandler;
        private C_MenuHandler m_EditSelectAllMenuHandler;

        private Panel m_SplitterPanel;
        private Splitter splitter1;

        private Panel m_ErrorAndWarningsPanel;

        private GroupBox m_ErrorAndWarningsGroupBox;
        /// <summary>
        /// Holds the source text; its document change event enables Save, and its enter, leave and
        /// focus events drive the edit menu states.
        /// </summary>
        private C_LineColRichTextBox m_SourceTextBox;
        /// <summary>
        /// Filled from the parser's error array or from single errors added in TransferDataToClone;
        /// it can pass a line and column back to the source text box.
        /// </summary>
        private C_ErrorListBox m_ErrorsAndWarningsListBox;

        /// <summary>
        /// Only builds the controls and leaves mr_DragElement, m_Clone and the menu handlers unset,
        /// so methods that use them need the other constructor.
        /// </summary>
        public C_Interpreter_ElementPropertiesDlg()
		{
			InitializeComponent();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="rDragElement_">Ptr auf das zu bearbeitende Element</param>
        public C_Interpreter_ElementPropertiesDlg(C_DragElement rDragElement_, C_DragElement pParent_, bool bShowDialog_, E_DragElementEditorFunction eDragElementEditorFunction_)
        {
            // Without bShowDialog_ the window becomes an MDI child of the static main form;
            // otherwise it runs as a standalone window without maximize or minimize boxes.
            if (!bShowDialog_)
            {
                MdiParent = C_MainForm.m_MainForm;
            }
            else
            {
                this.MaximizeBox = false;
                this.MinimizeBox = false;
            }

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //Registrieren um über Änderungen informiert zu werden
            mr_DragElement = rDragElement_;
            // Parsing writes into this private copy, so the real element stays unchanged until a
            // transfer succeeds.
            m_Clone = mr_DragElement.CloneMe();

            mp_Parent = pParent_;
            me_DragElementEditorFunction = eDragElementEditorFunction_;

            // The DocumentChanged handler is attached only after the text is filled, so the
            // initial load does not go through m_SourceTextBox_TextChanged.
            m_SourceTextBox.Text = mr_DragElement.GetInterpreterText();
            m_SourceTextBox.SetLineColChangedReceiver(this);

            m_SourceTextBox.RichTextBox.Document.DocumentChanged += new D_DocumentEventHandler(this.m_SourceTextBox_TextChanged);

            // Lets the error list move the caret in the source text box to the position of an
            // error.
            m_ErrorsAndWarningsListBox.SetLineColReciver(m_SourceTextBox);

            //Titel einstellen
            SetTitle();

            // Navigationsereignisse zuweisen
            m_FileSaveMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_FileSave), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileSave));
            // Every Add returns its handler so the enable state can be switched later. The enable
            // delegates come from C_MainForm.m_MainForm, so the main form must exist before this
            // constructor runs.
            m_FileCloseMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_FileClose), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileClose));

            m_EditCutMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_EditCut), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditCut));
            m_EditCopyMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_EditCopy), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditCopy));
            m_EditPasteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_EditPaste), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditPaste));
            m_EditDeleteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_EditDelete), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditDelete));
            m_EditDeleteAllMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_EditDeleteAll), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditDeleteAll));
            m_EditSelectAllMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(this.On_EditSelectAll), new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableEditSelectAll));

            // A new item is not yet in its parent's list, so the dialog listens on the parent.
            // Save starts enabled so that even unchanged text can be committed.
            if (me_DragElementEditorFunction == E_DragElementEditorFunction.CreateNewItem)
            {
                //registrieren am Parent
                mp_Parent.RegisterForUpdate(this);
                m_FileSaveMenuHandler.Enable(true);
            }
            else
            {
                // In edit mode the element itself reports changes, deletion and replacement to
                // this dialog.
                mr_DragElement.RegisterForUpdate(this);
            }

            //memu item aktivieren
            m_FileCloseMenuHandler.Enable(true);
            // Close, Select All and Delete All stay enabled for the life of the window; cut, copy,
            // paste and delete follow the focus of the text box.
            m_EditSelectAllMenuHandler.Enable(true);
            m_EditDeleteAllMenuHandler.Enable(true);

            // Clicking into the inner editor and finishing a cut both recheck whether the
            // clipboard holds a string, which decides the Paste state.
            this.m_SourceTextBox.RichTextBox.GotFocus += new EventHandler(this.m_SourceTextBox_GotFocus);
            this.m_SourceTextBox.EditCutProcessed += new MenuDelegate(m_SourceTextBox_EditCutProcessed);
        }

        /// <summary>
        /// Die Form wird geschlossen
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // The unregistration mirrors the registration done in the constructor. A dialog still
            // in CreateNewItem mode owns an element that was never appended, so it disposes it at
            // level 1. After DragElementDeleted both references are null and neither branch runs.
            if (disposing)
            {
                // Ich bin offensichtlich noch Parent oder das Spiegelelement 
                // in einem Editorszenario: deregistrieren
                if ((mp_Parent != null) && (me_DragElementEditorFunction == E_DragElementEditorFunction.CreateNewItem))
                {
                    mp_Parent.UnRegisterForUpdate(this);
                    mr_DragElement.Dispose(1);
                }
                else if (mr_DragElement != null)
                {
                    mr_DragElement.UnRegisterForUpdate(this);
                }

                if(components != null)
                {
					components.Dispose();
                }
			}
			base.Dispose(disposing);
        }

        ///<summary> 
        ///Eigenschaft InterpreterText
        ///</summary> 
        public string InterpreterText
        {
            get { return m_SourceTextBox.Text; }
        }

        /// <summary>
        /// Wird vom SourceTextBox gerufen wenn sich die Cursorposition ändert
        /// </summary>
        /// <param name="iLine_"></param>
        /// <param name="iCol_"></param>
        public virtual void LineColChanged( int iLine_, int iCol_ )
        {
            m_LineLabel.Text = String.Format( C_RM.GetString("IDS_LINE_NUMBER"),iLine_+1 );     // 0 basiert sichtbar machen
            m_ColumnLabel.Text = String.Format( C_RM.GetString("IDS_COL_NUMBER"),iCol_+1 );     // 0 basiert sichtbar machen
        }

        public C_DragElement GetDragElementPtr()
        {
            return mr_DragElement;
        }

        public virtual void DragElementChanged( C_DragElement pDragElement_, I_DragElementEditor pSender_, int iChangedID_)
        {
            // Notifications this dialog raised itself are ignored. The text is only rewritten when
            // it differs from the element's interpreter text.
            if (!ReferenceEquals(this, pSender_))
            {
                if ( m_SourceTextBox.Text != mr_DragElement.GetInterpreterText() )
                {
                    m_SourceTextBox.Text = mr_DragElement.GetInterpreterText();
                }
            }
        }

        /// <summary>
        /// Räumt bei Löschen des Überwachten DragElements auf
        /// </summary> 
        public virtual void DragElementDeleted( C_DragElement rDragElement_ ,int iLevel_, int iChangedID_)
        {
            // The parent is only deleted in the create scenario. There the unsaved clone is
            // disposed and both registrations are dropped; any other deletion drops only the
            // element's registration. The nulled fields make Dispose skip unregistering again.
            if ( ReferenceEquals( rDragElement_, mp_Parent ) ) //only this case can happen during editor scenario
            {
                m_Clone.Dispose(1);
                m_Clone = null;

                rDragElement_.UnRegisterForUpdate(this);
                mp_Parent = null;

                mr_DragElement.UnRegisterForUpdate(this);
                mr_DragElement = null;
            }
            else
            {
                mr_DragElement.UnRegisterForUpdate(this);
                mr_DragElement = null;
            }

            Close();
        }

        //Wird nicht gebraucht und kann daher bei "inst. osz." vernachlässigt werden da Kind
        //nicht zu löschendem Parent Element hinzugefügt werden kann
        public virtual void ChildAdded(C_DragElement rParent_, C_DragElement rChild_, int iLevel_, int iChangedID_)
        {
        }

        /// <summary>
        /// Wird von den Parents gerufen wenn sich das zu überwachende Kind geändert hat (Kind ersetzt). Das Element wird von einem neuen Element ersetzt.
        /// </summary>
        ///<param name="rOldItem_">pointer auf das Kind</param>
        /// <param name="rNewItem_">pointer auf das neue Kind (Reparenting mit Clone!)</param>
        public void DragItemReplaced(  C_DragElement rOldItem_, C_DragElement rNewItem_, int iChangedID_)
        {
            // Moves the registration to the replacement, so later notifications and transfers use
            // the new element.
            mr_DragElement.UnRegisterForUpdate(this);
            mr_DragElement = rNewItem_;
            mr_DragElement.RegisterForUpdate(this);
        }

        /// <summary>
        /// Returns false because the dialog accepts no observers of its own.
        /// </summary>
        public bool RegisterForUpdate(C_DragElement rDragElement_)
        {
            return false; // not handled, because not necessary
        }

        public void UnRegisterForUpdate(C_DragElement rDragElement_)
        {
            // not necessary
        }

        /// <summary>
        /// Moves the caret of the source text box to the given position.
        /// </summary>
        internal void GotoLineCol( S_LineCol LineCol_ )
        {
            m_SourceTextBox.ReceiveLineCol( LineCol_ );
        }

        /// <summary>
        /// Holt Hauptfenster für MenüStates
        /// </summary>
        /// <returns></returns>
        private C_MainForm GetMainForm()
        {
            // The cast yields null when the window runs standalone, because MdiParent is then
            // unset.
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

        /// <summary>
        /// Titelzeile des Fensters setzen
        /// Titelzeile der Tabelle setzen
        /// 
        /// Titel für Editor Scenario: eindeutig aus Feld, Block und Element-Name zusammensetzen
        /// Titel für Block-Editor Scenario: Feld-Nr. + Element-Name
        /// Titel für Element-Editor Scenario: nur Element-Name
        /// 
        /// </summary>
        protected void SetTitle()
        {
            // With an absorber that has a non-empty TreePrefix, the title is the prefix, ": " and
            // the name; for example, prefix "F1" and name "X" give "F1: X". Otherwise the title is
            // just the name.
            if (mr_DragElement.GetDragElementAbsorber() != null && mr_DragElement.GetDragElementAbsorber().TreePrefix != "")
            {
                this.Text =  mr_DragElement.GetDragElementAbsorber().TreePrefix+": " +mr_DragElement.Name;
            }
            else
            {
                this.Text =  mr_DragElement.Name;
            }
       }


        /// <summary>
        /// kopiert Daten in Dialog-Element (Parser anhand des Textes) und informiert Parent dabei. 
        /// Das obj. Element wird dabei ersetzt, also disposed und neue erstellt
        /// false falls Fehler während des lexens auftraten
        /// </summary>
        protected bool TransferDataToClone(bool bDisplaySyntaxWarning_)
		{
            string strInterpreterText = InterpreterText;

            if (strInterpreterText.Length == 0)
            {
                m_ErrorsAndWarningsListBox.AddError(new C_Error(1, 1, String.Format(C_RM.GetString("IDS_PARSER_ERROR_FORMAT"), 1, 1, C_RM.GetString("IDS_NO_CODE_AVAILABLE"))));
                return false;
            }

            // The parser is handed to CreateFromAST, a virtual hook that is empty here. Its errors
            // and warnings are read only after that call.
            C_IndicatorParser rParser = C_IndicatorParser.CreateParser( strInterpreterText );

            try
            {
                CreateFromAST(rParser);

                // Check for warnings and errors
                m_ErrorsAndWarningsListBox.SetErrors(rParser.GetErrorArray());

                // Throw error if there are errors in the list
                if(rParser.ErrorCount > 0)
                {
                    // Any error stops the transfer; the list already shows the messages.
                    return false;
                }

                // Check for warnings
                if (rParser.WarningCount > 0)
                {
                    // Warnings block the transfer only when bDisplaySyntaxWarning_ is set and the
                    // user answers anything but Yes. With the flag clear, warnings are accepted
                    // silently.
                    if (bDisplaySyntaxWarning_)
                    {
                        if(C_InfoMessageBox.Show(C_RM.GetString( "IDS_WANINGS_PRESENT" ),this.Text, MessageBoxButtons.YesNo, "DisplaySyntaxWarning") != DialogResult.Yes)
                        {
                            return false;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // A recognition exception becomes one list entry built with the parser's token
                // names. Other exceptions show their message in a box, or fall back to the
                // parser's collected errors when the message is empty. Every exception path
                // returns false.
                if(e is Antlr.Runtime.RecognitionException)
                {
                    Antlr.Runtime.RecognitionException f = (Antlr.Runtime.RecognitionException) e;
                    m_ErrorsAndWarningsListBox.AddError((new C_Interpreter_Error(f,rParser.TokenNames)).ToError());
                }
                else
                {
                    if(e.Message.Length > 0)
                    {
                        MessageBox.Show(e.Message, "parser exception: ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        m_ErrorsAndWarningsListBox.SetErrors(rParser.GetErrorArray());
                    }
                }

                return false;
            }

            // Normal transfer data from richtext box to the clone.
            if(me_DragElementEditorFunction == E_DragElementEditorFunction.CreateNewItem)
            {
                // In create mode the placeholder element is disposed and a fresh copy of the clone
                // is appended to the parent's list at level 1. The registration then moves from
                // the parent to the new element. The clone itself stays private to the dialog for
                // further commits.
                mr_DragElement.Dispose(1);

                mr_DragElement = m_Clone.CloneMe();

                mp_Parent.UnRegisterForUpdate(this);
                mp_Parent.GetDragElementList().Append(mr_DragElement, 1);
                mr_DragElement.RegisterForUpdate(this);

                // From now on the dialog behaves as an editor of the appended element, and Dispose
                // no longer disposes it.
                me_DragElementEditorFunction = E_DragElementEditorFunction.EditItem;
            }
            else
            {
                // In edit mode the clone and the element are serialized to memory buffers and
                // compared. Only when the buffers differ is the element replaced by a copy of the
                // clone, through the parent's list when a parent is known, or else through the
                // absorber's parent element. Equal buffers change nothing, and the method still
                // returns true.
                C_MemorySerialisator rLeftDataBuffer = new C_MemorySerialisator();
                m_Clone.DataToBuffer(rLeftDataBuffer);

                C_MemorySerialisator rRightDataBuffer = new C_MemorySerialisator();
                mr_DragElement.DataToBuffer(rRightDataBuffer);

                // workaround, because deserialising looses indent informarion of memo text (no MemoryDataBuffer inherited from Antlr3)
                if (!rLeftDataBuffer.Equals(rRightDataBuffer))
                {
                    if (mp_Parent != null)
                    {
                        mp_Parent.GetDragElementList().ReplaceDragElement(mr_DragElement, m_Clone.CloneMe());
                    }
                    else if (mr_DragElement.GetDragElementAbsorber() != null)
                    {
                        mr_DragElement.GetDragElementAbsorber().GetParentDragElement().ReplaceDragElement(mr_DragElement, m_Clone.CloneMe());
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Override point that receives the parser created from the current text; the base class
        /// does nothing with it.
        /// </summary>
        virtual internal void CreateFromAST(C_IndicatorParser rParser_)
        {
        }

        private void InitializeComponent()
            {
                this.m_SplitterPanel = new System.Windows.Forms.Panel();
                this.m_SourceTextBox = new C_LineColRichTextBox();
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
                this.m_SplitterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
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
                this.m_ErrorsAndWarningsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.m_ErrorsAndWarningsListBox.Location = new System.Drawing.Point(4, 16);
                this.m_ErrorsAndWarningsListBox.Name = "m_ErrorsAndWarningsListBox";
                this.m_ErrorsAndWarningsListBox.Size = new System.Drawing.Size(516, 81);
                this.m_ErrorsAndWarningsListBox.TabIndex = 4;
                // 
                // m_CancelButton
                // 
                this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
                this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.m_OK_Button.Location = new System.Drawing.Point(348, 240);
                this.m_OK_Button.Name = "m_OK_Button";
                this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
                this.m_OK_Button.TabIndex = 8;
                this.m_OK_Button.Text = "OK";
                this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
                // 
                // m_CommitButton
                // 
                this.m_CommitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.m_CommitButton.Location = new System.Drawing.Point(264, 240);
                this.m_CommitButton.Name = "m_CommitButton";
                this.m_CommitButton.Size = new System.Drawing.Size(80, 23);
                this.m_CommitButton.TabIndex = 7;
                this.m_CommitButton.Text = "Übernehmen";
                this.m_CommitButton.Click += new System.EventHandler(this.m_CommitButton_Click);
                // 
                // m_LineLabel
                // 
                this.m_LineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.m_LineLabel.Location = new System.Drawing.Point(8, 244);
                this.m_LineLabel.Name = "m_LineLabel";
                this.m_LineLabel.Size = new System.Drawing.Size(56, 16);
                this.m_LineLabel.TabIndex = 5;
                this.m_LineLabel.Text = "label1";
                // 
                // m_ColumnLabel
                // 
                this.m_ColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.m_ColumnLabel.Location = new System.Drawing.Point(68, 244);
                this.m_ColumnLabel.Name = "m_ColumnLabel";
                this.m_ColumnLabel.Size = new System.Drawing.Size(56, 16);
                this.m_ColumnLabel.TabIndex = 6;
                this.m_ColumnLabel.Text = "label2";
                // 
                // C_Interpreter_ElementPropertiesDlg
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
                this.Name = "C_Interpreter_ElementPropertiesDlg";
                this.ShowInTaskbar = false;
                this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
                this.Text = "Interpreter Element";
                this.Deactivate += new System.EventHandler(this.On_Deactivate);
                this.Activated += new System.EventHandler(this.On_Activated);
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.C_Interpreter_ElementPropertiesDlg_FormClosing);
                this.m_SplitterPanel.ResumeLayout(false);
                this.m_ErrorAndWarningsPanel.ResumeLayout(false);
                this.m_ErrorAndWarningsGroupBox.ResumeLayout(false);
                this.ResumeLayout(false);
            }

        /// <summary>
        /// The button's DialogResult.OK closes a standalone window after the click. So on failure
        /// the flag makes FormClosing cancel that one close, while an MDI child simply stays open.
        /// </summary>
        private void m_OK_Button_Click( object sender, EventArgs e )
        {
            // If we could not copy the data due to an error, don't close the
            // form here.
            if (!TransferDataToClone(C_Properties.GetProperties().GetDisplayMessageAgain("DisplaySyntaxWarning")))
            {
                if (MdiParent == null)
                {
                    mb_DoNotClose = true;
                }
                return;
            }

            Close();
        }

        /// <summary>
        /// Transfers the text without closing and refreshes the title from the now current element.
        /// </summary>
        private void m_CommitButton_Click(object sender, EventArgs e)
        {
            if (!TransferDataToClone(C_Properties.GetProperties().GetDisplayMessageAgain("DisplaySyntaxWarning")))
            {
                return;
            }

            SetTitle();
        }

        private void m_CancelButton_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void On_FileClose()
        {
            Close();
        }

        private void On_FileSave()
        {
            // Save acts only while its menu item is enabled; success disables it until the next
            // document change enables it again.
            if (m_FileSaveMenuHandler.IsEnabled())
            {
                if (TransferDataToClone(C_Properties.GetProperties().GetDisplayMessageAgain("DisplaySyntaxWarning")))
                {
                    SetTitle();
                    m_FileSaveMenuHandler.Enable(false);
                }
            }
        }

        private void On_EditCut()
        {
            // The edit commands reuse the text box's own menu click handlers, passing null for
            // sender and arguments.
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
            // Clears the whole text regardless of the selection.
            m_SourceTextBox.RichTextBox.Text = "";
        }

        private void On_EditSelectAll()
        {
            m_SourceTextBox.RichTextBox.TextArea.ClipboardHandler.SelectAll();
        }

        /// <summary>
        /// The menu handlers are bound to the main menu only while this window is active.
        /// </summary>
        private void On_Activated(object sender, EventArgs e)
        {
            m_MenuHandlerList.Activate();
        }

        private void On_Deactivate(object sender, System.EventArgs e)
        {
            m_MenuHandlerList.Deactivate();
        }

        /// <summary>
        /// Eventhandler EnableMenuItem on enter
        /// </summary>
        private void m_SourceTextBox_Enter(object sender, System.EventArgs e)
        {
            // Entering the text box enables cut, copy and delete. Paste is enabled only when the
            // box is the active control and the clipboard holds a string.
            EnableEditCut(true);
            EnableEditCopy(true);
            if (ReferenceEquals(this.ActiveControl, m_SourceTextBox))
            {
                EnableEditPaste(C_Clipboard.GetDataObject().GetDataPresent(typeof(string)));
            }
            EnableEditDelete(true);
        }

        /// <summary>
        /// Eventhandler DisableMenuItem on leave
        /// </summary>
        private void m_SourceTextBox_Leave(object sender, System.EventArgs e)
        {
            // Leaving the text box disables all four edit commands, so the main menu no longer
            // acts on it.
            EnableEditCut(false);
            EnableEditCopy(false);
            EnableEditPaste(false);
            EnableEditDelete(false);
        }

        /// <summary>
        /// Eventhandler when gotfocus
        /// </summary>
        private void m_SourceTextBox_GotFocus(object sender, EventArgs e)
        {
            EnableEditPaste(C_Clipboard.GetDataObject().GetDataPresent(typeof(string)));
        }

        /// <summary>
        /// Eventhandler when richtextedit processed cut
        /// </summary>
        private void m_SourceTextBox_EditCutProcessed()
        {
            IDataObject dataInfo = C_Clipboard.GetDataObject();
            // A null clipboard data object disables Paste instead of being queried.
            EnableEditPaste(dataInfo != null ? dataInfo.GetDataPresent(typeof(string)) : false);
        }

        /// <summary>
        /// Eine Änderung im Text wurde getätigt, daher ist ein "save" möglich
        /// </summary>
        private void m_SourceTextBox_TextChanged()
        {
            // Any document change enables Save; the check avoids enabling it again while it is
            // already on.
            if (!m_FileSaveMenuHandler.IsEnabled())
            {
                m_FileSaveMenuHandler.Enable(true);
            }
        }

        /// <summary>
        /// Eventhandler for HelpRequested
        /// </summary>
        private void m_SourceTextBox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 opens the keyword index of the help file in the startup folder for the word under
            // the cursor. The event is marked handled only when a word was found, so default help
            // processing runs otherwise.
            string strWordUnderCursor = m_SourceTextBox.GetWordUnderCursor();
            if (strWordUnderCursor.Length > 0)
            {
                Help.ShowHelp(this, Application.StartupPath + "\\Eusdoni.chm", HelpNavigator.KeywordIndex, strWordUnderCursor);
                hlpevent.Handled = true;
            }
        }

        private void C_Interpreter_ElementPropertiesDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This is a one-shot cancel set by a failed OK. The flag is reset so the next close
            // goes through.
            if(mb_DoNotClose)
            {
                e.Cancel = true;
                mb_DoNotClose = false;
            }
        }
    }
}
