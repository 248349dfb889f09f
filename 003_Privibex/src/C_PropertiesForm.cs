/*
 * Shows the current settings read from C_Properties.GetProperties() when the dialog is built, lets
 * the user edit them, and writes them back only when OK is clicked, while Cancel closes the dialog
 * without touching them. Each of the four warning check boxes is tied to a string key, and the
 * constructor and the OK handler must spell each key the same way. A change to the crosshair
 * setting is pushed to every chart window open as an MDI child of the main form.
 */
using System;
using System.Windows.Forms;

using Privibex.Resources;

namespace Privibex
{
	public class C_PropertiesForm : Form
	{
		private Button m_CancelButton;
		private Button m_OK_Button;
		private GroupBox m_DirectoryGroupBox;
		private Button m_DirectoryButton;
		private CheckBox m_DisplayReplaceCountCheckBox;
		private FolderBrowserDialog m_FolderBrowserDialog;
		private TextBox m_DirectoryTextBox;
		private CheckBox m_DisplayOpenLayoutErrorsCheckBox;
		private CheckBox m_DisplaySyntaxWarningCheckBox;
		private CheckBox m_DisplayGCE_ReadOnlyCheckBox;
        private CheckBox m_CrosshairCursorCheckBox;
		private System.ComponentModel.Container components;

		public C_PropertiesForm()
		{
			InitializeComponent();
			C_Properties l_Properties = C_Properties.GetProperties();
			// Replaces the designer's placeholder text, so the box always starts with the stored
			// directory.
			m_DirectoryTextBox.Text = l_Properties.GetGlobalItemsDirectory();
			m_DisplayReplaceCountCheckBox.Checked = l_Properties.GetDisplayMessageAgain("DisplayReplaceCount");
			m_DisplayOpenLayoutErrorsCheckBox.Checked = l_Properties.GetDisplayMessageAgain("LayoutOpenError");
			m_DisplaySyntaxWarningCheckBox.Checked = l_Properties.GetDisplayMessageAgain("DisplaySyntaxWarning");
			m_DisplayGCE_ReadOnlyCheckBox.Checked = l_Properties.GetDisplayMessageAgain("DisplayGCE_ReadOnly");
            m_CrosshairCursorCheckBox.Checked = l_Properties.CorsshairCursor;
            C_HelpProvider.SetHelpKeyword(this, "hidd_properties.htm");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OK_Button = new System.Windows.Forms.Button();
            this.m_DirectoryGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DirectoryButton = new System.Windows.Forms.Button();
            this.m_DirectoryTextBox = new System.Windows.Forms.TextBox();
            this.m_DisplayReplaceCountCheckBox = new System.Windows.Forms.CheckBox();
            this.m_FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.m_DisplayOpenLayoutErrorsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DisplaySyntaxWarningCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DisplayGCE_ReadOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CrosshairCursorCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DirectoryGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(271, 206);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 3;
            this.m_CancelButton.Text = "Abbrechen";
            // 
            // m_OK_Button
            // 
            this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OK_Button.Location = new System.Drawing.Point(190, 206);
            this.m_OK_Button.Name = "m_OK_Button";
            this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
            this.m_OK_Button.TabIndex = 4;
            this.m_OK_Button.Text = "OK";
            this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
            // 
            // m_DirectoryGroupBox
            // 
            this.m_DirectoryGroupBox.Controls.Add(this.m_DirectoryButton);
            this.m_DirectoryGroupBox.Controls.Add(this.m_DirectoryTextBox);
            this.m_DirectoryGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_DirectoryGroupBox.Location = new System.Drawing.Point(8, 0);
            this.m_DirectoryGroupBox.Name = "m_DirectoryGroupBox";
            this.m_DirectoryGroupBox.Size = new System.Drawing.Size(338, 47);
            this.m_DirectoryGroupBox.TabIndex = 5;
            this.m_DirectoryGroupBox.TabStop = false;
            this.m_DirectoryGroupBox.Text = "Verzeichnis für globale Elemente";
            // 
            // m_DirectoryButton
            // 
            this.m_DirectoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DirectoryButton.Location = new System.Drawing.Point(310, 16);
            this.m_DirectoryButton.Name = "m_DirectoryButton";
            this.m_DirectoryButton.Size = new System.Drawing.Size(20, 20);
            this.m_DirectoryButton.TabIndex = 1;
            this.m_DirectoryButton.Text = "...";
            this.m_DirectoryButton.Click += new System.EventHandler(this.m_DirectoryButton_Click);
            // 
            // m_DirectoryTextBox
            // 
            this.m_DirectoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DirectoryTextBox.Location = new System.Drawing.Point(6, 16);
            this.m_DirectoryTextBox.Name = "m_DirectoryTextBox";
            this.m_DirectoryTextBox.Size = new System.Drawing.Size(302, 20);
            this.m_DirectoryTextBox.TabIndex = 0;
            this.m_DirectoryTextBox.Text = "textBox1";
            // 
            // m_DisplayReplaceCountCheckBox
            // 
            this.m_DisplayReplaceCountCheckBox.Location = new System.Drawing.Point(8, 83);
            this.m_DisplayReplaceCountCheckBox.Name = "m_DisplayReplaceCountCheckBox";
            this.m_DisplayReplaceCountCheckBox.Size = new System.Drawing.Size(200, 24);
            this.m_DisplayReplaceCountCheckBox.TabIndex = 6;
            this.m_DisplayReplaceCountCheckBox.Text = "Anzahl Ersetzungen anzeigen";
            // 
            // m_DisplayOpenLayoutErrorsCheckBox
            // 
            this.m_DisplayOpenLayoutErrorsCheckBox.Location = new System.Drawing.Point(8, 113);
            this.m_DisplayOpenLayoutErrorsCheckBox.Name = "m_DisplayOpenLayoutErrorsCheckBox";
            this.m_DisplayOpenLayoutErrorsCheckBox.Size = new System.Drawing.Size(248, 24);
            this.m_DisplayOpenLayoutErrorsCheckBox.TabIndex = 7;
            this.m_DisplayOpenLayoutErrorsCheckBox.Text = "Fehler beim Öffnen einer Gruppe anzeigen.";
            // 
            // m_DisplaySyntaxWarningCheckBox
            // 
            this.m_DisplaySyntaxWarningCheckBox.Location = new System.Drawing.Point(8, 143);
            this.m_DisplaySyntaxWarningCheckBox.Name = "m_DisplaySyntaxWarningCheckBox";
            this.m_DisplaySyntaxWarningCheckBox.Size = new System.Drawing.Size(288, 24);
            this.m_DisplaySyntaxWarningCheckBox.TabIndex = 8;
            this.m_DisplaySyntaxWarningCheckBox.Text = "Syntax Warnungen anzeigen.";
            // 
            // m_DisplayGCE_ReadOnlyCheckBox
            // 
            this.m_DisplayGCE_ReadOnlyCheckBox.Location = new System.Drawing.Point(8, 173);
            this.m_DisplayGCE_ReadOnlyCheckBox.Name = "m_DisplayGCE_ReadOnlyCheckBox";
            this.m_DisplayGCE_ReadOnlyCheckBox.Size = new System.Drawing.Size(320, 24);
            this.m_DisplayGCE_ReadOnlyCheckBox.TabIndex = 9;
            this.m_DisplayGCE_ReadOnlyCheckBox.Text = "Globale Elementdatei kann nur gelesen werden anzeigen.";
            // 
            // m_CrosshairCursorCheckBox
            // 
            this.m_CrosshairCursorCheckBox.Location = new System.Drawing.Point(8, 53);
            this.m_CrosshairCursorCheckBox.Name = "m_CrosshairCursorCheckBox";
            this.m_CrosshairCursorCheckBox.Size = new System.Drawing.Size(200, 24);
            this.m_CrosshairCursorCheckBox.TabIndex = 10;
            this.m_CrosshairCursorCheckBox.Text = "Fadenkreuz im Chart";
            // 
            // C_PropertiesForm
            // 
            this.AcceptButton = this.m_OK_Button;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(354, 236);
            this.Controls.Add(this.m_CrosshairCursorCheckBox);
            this.Controls.Add(this.m_DisplayGCE_ReadOnlyCheckBox);
            this.Controls.Add(this.m_DisplaySyntaxWarningCheckBox);
            this.Controls.Add(this.m_DisplayOpenLayoutErrorsCheckBox);
            this.Controls.Add(this.m_DisplayReplaceCountCheckBox);
            this.Controls.Add(this.m_DirectoryGroupBox);
            this.Controls.Add(this.m_OK_Button);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C_PropertiesForm";
            this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.ShowInTaskbar = false;
            this.Text = "Einstellungen";
            this.m_DirectoryGroupBox.ResumeLayout(false);
            this.m_DirectoryGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private void m_DirectoryButton_Click(object sender, EventArgs e)
		{
			// Opens the folder browser at the typed path; if the user cancels, the text box keeps
			// its value.
			m_FolderBrowserDialog.SelectedPath = m_DirectoryTextBox.Text;
			if (m_FolderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				m_DirectoryTextBox.Text = m_FolderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Runs before the form closes, because the OK button's DialogResult ends the dialog only
		/// after this handler returns.
		/// </summary>
		private void m_OK_Button_Click(object sender, EventArgs e)
		{
			C_Properties l_Properties = C_Properties.GetProperties();
			l_Properties.SetDisplayMessageAgain("DisplayReplaceCount", m_DisplayReplaceCountCheckBox.Checked);
			l_Properties.SetDisplayMessageAgain("LayoutOpenError", m_DisplayOpenLayoutErrorsCheckBox.Checked);
			l_Properties.SetDisplayMessageAgain("DisplaySyntaxWarning", m_DisplaySyntaxWarningCheckBox.Checked);
			l_Properties.SetDisplayMessageAgain("DisplayGCE_ReadOnly", m_DisplayGCE_ReadOnlyCheckBox.Checked);
			l_Properties.SetGlobalItemsDirectory(m_DirectoryTextBox.Text);
            // Comparing before storing means chart cursors are refreshed only when the setting
            // actually changes; leaving the box as it was does nothing here.
            if (m_CrosshairCursorCheckBox.Checked != l_Properties.CorsshairCursor)
            {
                l_Properties.CorsshairCursor = m_CrosshairCursorCheckBox.Checked;
                foreach (Form l_Form in C_MainForm.m_MainForm.MdiChildren)
                {
                    // MDI children that are not C_ChartForm are skipped.
                    C_ChartForm l_ChartForm = l_Form as C_ChartForm;
                    if (l_ChartForm != null)
                    {
                        l_ChartForm.UpdateCursor();
                    }
                }
            }
		}
	}
}
