/*
 * Dialog that loads the stored quote source settings into its controls when it is built, and on OK
 * compares the chosen provider, both folders and the zero-volume option with those settings. A
 * significant change, when C_MainForm.CloseWindowsWhoNeedSecurities returns true, writes every
 * value, rebuilds the quote source and reopens the securities window. Any other edit is written
 * without a reload. Both folder buttons share one FolderBrowserDialog, which each seeds with its
 * own text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Privibex.Resources;

namespace Privibex
{
	public class C_QuotesSourceForm : System.Windows.Forms.Form
	{
    private System.Windows.Forms.Button m_CancelButton;
    private System.Windows.Forms.Button m_OK_Button;
    private System.Windows.Forms.GroupBox m_QuotesSourceGroupBox;
    private System.Windows.Forms.Button m_DirectoryButton;
    private System.Windows.Forms.TextBox m_DirectoryTextBox;
    private System.Windows.Forms.RadioButton m_MetaStockRadioButton;
    private System.Windows.Forms.RadioButton m_TaiPanRadioButton;
    private System.Windows.Forms.FolderBrowserDialog m_FolderBrowserDialog;
    private System.Windows.Forms.RadioButton m_BiuTickerRadioButton;
    private System.Windows.Forms.Button m_BiuTickerDirectoryButton;
    private System.Windows.Forms.TextBox m_BiuTickerDirectoryTextBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox m_BiuTickerIgnoreNoVolumeDatesCheckBox;
    private System.ComponentModel.Container components;

		/// <summary>
		/// Konstruktor für Formular
		/// </summary>
		public C_QuotesSourceForm()
		{
			// Benötigt für Windows Form Designer-Unterstützung
			InitializeComponent();

      // get defaults
      C_Properties prop = C_Properties.GetProperties();

      m_DirectoryTextBox.Text = prop.GetDataDirectory();
      m_BiuTickerDirectoryTextBox.Text = prop.BiuTickerDataDirectory;
      m_BiuTickerIgnoreNoVolumeDatesCheckBox.Checked = prop.BiuTickerIgnoreNoVolumeDates;
      // If the stored source matches none of these cases, no radio button is checked, and OK will
      // then take the BiuTicker branch.
      switch(prop.GetQuotesImportFrom()) {
        case E_QuotesImportFrom.MetaStock:
          m_MetaStockRadioButton.Checked = true;
          break;
        case E_QuotesImportFrom.TaiPan:
          m_TaiPanRadioButton.Checked = true;
          break;
        case E_QuotesImportFrom.BiuTicker:
          m_BiuTickerRadioButton.Checked = true;
          break;
      }


      C_HelpProvider.SetHelpKeyword(this, "hidd_quotes_source_properties.htm");
    }

		/// <summary>
		/// Bereinigung aller verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose, not when called from a
			// finalizer.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
      this.m_CancelButton = new System.Windows.Forms.Button();
      this.m_OK_Button = new System.Windows.Forms.Button();
      this.m_QuotesSourceGroupBox = new System.Windows.Forms.GroupBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox = new System.Windows.Forms.CheckBox();
      this.label2 = new System.Windows.Forms.Label();
      this.m_BiuTickerDirectoryTextBox = new System.Windows.Forms.TextBox();
      this.m_BiuTickerDirectoryButton = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.m_DirectoryButton = new System.Windows.Forms.Button();
      this.m_DirectoryTextBox = new System.Windows.Forms.TextBox();
      this.m_BiuTickerRadioButton = new System.Windows.Forms.RadioButton();
      this.m_TaiPanRadioButton = new System.Windows.Forms.RadioButton();
      this.m_MetaStockRadioButton = new System.Windows.Forms.RadioButton();
      this.m_FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.m_QuotesSourceGroupBox.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_CancelButton
      // 
      this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_CancelButton.Location = new System.Drawing.Point(481, 188);
      this.m_CancelButton.Name = "m_CancelButton";
      this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
      this.m_CancelButton.TabIndex = 4;
      this.m_CancelButton.Text = "Abbrechen";
      // 
      // m_OK_Button
      // 
      this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_OK_Button.Location = new System.Drawing.Point(388, 188);
      this.m_OK_Button.Name = "m_OK_Button";
      this.m_OK_Button.Size = new System.Drawing.Size(75, 23);
      this.m_OK_Button.TabIndex = 5;
      this.m_OK_Button.Text = "OK";
      this.m_OK_Button.Click += new System.EventHandler(this.m_OK_Button_Click);
      // 
      // m_QuotesSourceGroupBox
      // 
      this.m_QuotesSourceGroupBox.Controls.Add(this.groupBox2);
      this.m_QuotesSourceGroupBox.Controls.Add(this.groupBox1);
      this.m_QuotesSourceGroupBox.Controls.Add(this.m_BiuTickerRadioButton);
      this.m_QuotesSourceGroupBox.Controls.Add(this.m_TaiPanRadioButton);
      this.m_QuotesSourceGroupBox.Controls.Add(this.m_MetaStockRadioButton);
      this.m_QuotesSourceGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_QuotesSourceGroupBox.Location = new System.Drawing.Point(8, 0);
      this.m_QuotesSourceGroupBox.Name = "m_QuotesSourceGroupBox";
      this.m_QuotesSourceGroupBox.Size = new System.Drawing.Size(548, 170);
      this.m_QuotesSourceGroupBox.TabIndex = 6;
      this.m_QuotesSourceGroupBox.TabStop = false;
      this.m_QuotesSourceGroupBox.Text = "Kurse von";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.m_BiuTickerIgnoreNoVolumeDatesCheckBox);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.m_BiuTickerDirectoryTextBox);
      this.groupBox2.Controls.Add(this.m_BiuTickerDirectoryButton);
      this.groupBox2.Location = new System.Drawing.Point(30, 93);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(510, 65);
      this.groupBox2.TabIndex = 7;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "BiuTicker";
      // 
      // m_BiuTickerIgnoreNoVolumeDatesCheckBox
      // 
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.AutoSize = true;
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.Location = new System.Drawing.Point(6, 39);
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.Name = "m_BiuTickerIgnoreNoVolumeDatesCheckBox";
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.Size = new System.Drawing.Size(451, 17);
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.TabIndex = 9;
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.Text = "Tage ohne Umsätzte und gleichem Höchst-, Tief-, Eröffnungs- und Schlusskurs ignori" +
          "eren.";
      this.m_BiuTickerIgnoreNoVolumeDatesCheckBox.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 16);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(120, 13);
      this.label2.TabIndex = 8;
      this.label2.Text = "Datenbank Verzeichnis:";
      // 
      // m_BiuTickerDirectoryTextBox
      // 
      this.m_BiuTickerDirectoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_BiuTickerDirectoryTextBox.Location = new System.Drawing.Point(132, 13);
      this.m_BiuTickerDirectoryTextBox.Name = "m_BiuTickerDirectoryTextBox";
      this.m_BiuTickerDirectoryTextBox.Size = new System.Drawing.Size(350, 20);
      this.m_BiuTickerDirectoryTextBox.TabIndex = 5;
      this.m_BiuTickerDirectoryTextBox.Text = "textBox1";
      // 
      // m_BiuTickerDirectoryButton
      // 
      this.m_BiuTickerDirectoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_BiuTickerDirectoryButton.Location = new System.Drawing.Point(488, 13);
      this.m_BiuTickerDirectoryButton.Name = "m_BiuTickerDirectoryButton";
      this.m_BiuTickerDirectoryButton.Size = new System.Drawing.Size(20, 20);
      this.m_BiuTickerDirectoryButton.TabIndex = 6;
      this.m_BiuTickerDirectoryButton.Text = "...";
      this.m_BiuTickerDirectoryButton.Click += new System.EventHandler(this.m_BiuTickerDirectoryButton_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.m_DirectoryButton);
      this.groupBox1.Controls.Add(this.m_DirectoryTextBox);
      this.groupBox1.Location = new System.Drawing.Point(30, 16);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(510, 41);
      this.groupBox1.TabIndex = 7;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Meta Stock";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(6, 18);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(64, 13);
      this.label1.TabIndex = 7;
      this.label1.Text = "Verzeichnis:";
      // 
      // m_DirectoryButton
      // 
      this.m_DirectoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_DirectoryButton.Location = new System.Drawing.Point(488, 15);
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
      this.m_DirectoryTextBox.Location = new System.Drawing.Point(76, 15);
      this.m_DirectoryTextBox.Name = "m_DirectoryTextBox";
      this.m_DirectoryTextBox.Size = new System.Drawing.Size(406, 20);
      this.m_DirectoryTextBox.TabIndex = 0;
      this.m_DirectoryTextBox.Text = "textBox1";
      // 
      // m_BiuTickerRadioButton
      // 
      this.m_BiuTickerRadioButton.Location = new System.Drawing.Point(8, 98);
      this.m_BiuTickerRadioButton.Name = "m_BiuTickerRadioButton";
      this.m_BiuTickerRadioButton.Size = new System.Drawing.Size(24, 24);
      this.m_BiuTickerRadioButton.TabIndex = 4;
      // 
      // m_TaiPanRadioButton
      // 
      this.m_TaiPanRadioButton.Location = new System.Drawing.Point(8, 63);
      this.m_TaiPanRadioButton.Name = "m_TaiPanRadioButton";
      this.m_TaiPanRadioButton.Size = new System.Drawing.Size(67, 24);
      this.m_TaiPanRadioButton.TabIndex = 3;
      this.m_TaiPanRadioButton.Text = "Tai-Pan";
      // 
      // m_MetaStockRadioButton
      // 
      this.m_MetaStockRadioButton.Location = new System.Drawing.Point(8, 19);
      this.m_MetaStockRadioButton.Name = "m_MetaStockRadioButton";
      this.m_MetaStockRadioButton.Size = new System.Drawing.Size(22, 24);
      this.m_MetaStockRadioButton.TabIndex = 2;
      // 
      // C_QuotesSourceForm
      // 
      this.AcceptButton = this.m_OK_Button;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.m_CancelButton;
      this.ClientSize = new System.Drawing.Size(564, 217);
      this.Controls.Add(this.m_QuotesSourceGroupBox);
      this.Controls.Add(this.m_OK_Button);
      this.Controls.Add(this.m_CancelButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "C_QuotesSourceForm";
      this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
      this.ShowInTaskbar = false;
      this.Text = "Kursdatenquelle";
      this.m_QuotesSourceGroupBox.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
		#endregion

    private void m_OK_Button_Click(object sender, System.EventArgs e) {
      C_Properties prop = C_Properties.GetProperties();

      E_QuotesImportFrom qsnew;
      // The else branch makes BiuTicker the fallback, also when no button is checked.
      if(m_MetaStockRadioButton.Checked) {
        qsnew = E_QuotesImportFrom.MetaStock;
      } else if(m_TaiPanRadioButton.Checked) {
        qsnew = E_QuotesImportFrom.TaiPan;
      } else {
        qsnew = E_QuotesImportFrom.BiuTicker;
      }

      // Trimming makes " C:\Data " compare equal to a stored "C:\Data".
      string dirnew = m_DirectoryTextBox.Text.Trim();
      string biudirnew = m_BiuTickerDirectoryTextBox.Text.Trim();

      // any changes ?
      bool changed = prop.GetQuotesImportFrom() != qsnew;
      // When the provider stays the same, only the active provider's settings count. TaiPan has
      // none here, so it never counts as changed. Example: MetaStock active and only the BiuTicker
      // folder edited gives changed == false.
      if(!changed) {
        switch(qsnew) {
          case E_QuotesImportFrom.BiuTicker:
            // ToUpper makes a case-only edit such as "c:\data" versus "C:\DATA" not significant.
            changed = prop.BiuTickerDataDirectory.ToUpper() != biudirnew.ToUpper()
              || prop.BiuTickerIgnoreNoVolumeDates != m_BiuTickerIgnoreNoVolumeDatesCheckBox.Checked;
            break;
          case E_QuotesImportFrom.MetaStock:
            changed = prop.GetDataDirectory().ToUpper() != dirnew.ToUpper();
            break;
          default:
            // other not used
            break;
        }
      }

      if(changed) {
        // When this returns false nothing is saved, yet the form still closes because the button's
        // DialogResult is OK.
        if(C_MainForm.CloseWindowsWhoNeedSecurities()) {
          prop.SetQuotesImportFrom(qsnew);
          // All four values are saved, not only the active provider's, so edits to an inactive
          // provider persist too.
          prop.SetDataDirectory(dirnew);
          prop.BiuTickerDataDirectory = biudirnew;
          prop.BiuTickerIgnoreNoVolumeDates = m_BiuTickerIgnoreNoVolumeDatesCheckBox.Checked;

          // Destroy comes before GetQuotesSource, so the next quote source is obtained only after
          // the new settings are stored.
          C_QuotesSource.Destroy();
          C_QuotesSource.GetQuotesSource();

          C_SecuritiesWnd.OpenForm(C_MainForm.m_MainForm);
        }
      } else {
        // As the new objects won't be switched in manualy (esp. not member equity)
        // one non significant change must be considered
        if(prop.BiuTickerDataDirectory != biudirnew) {
          // These comparisons are exact. An edit that did not count as a change, such as a
          // case-only one or one to an inactive provider, is still stored, but without a reload.
          prop.BiuTickerDataDirectory = biudirnew;
        }
        if(prop.BiuTickerIgnoreNoVolumeDates != m_BiuTickerIgnoreNoVolumeDatesCheckBox.Checked) {
          prop.BiuTickerIgnoreNoVolumeDates = m_BiuTickerIgnoreNoVolumeDatesCheckBox.Checked;
        }
        if(prop.GetDataDirectory() != dirnew) {
          prop.SetDataDirectory(dirnew);
        }
      }
    }

    private void m_DirectoryButton_Click(object sender, System.EventArgs e) {
      // The browser opens at the folder in the text box. Cancelling leaves the text unchanged.
      m_FolderBrowserDialog.SelectedPath = m_DirectoryTextBox.Text;
      if(m_FolderBrowserDialog.ShowDialog() == DialogResult.OK) {
        m_DirectoryTextBox.Text = m_FolderBrowserDialog.SelectedPath;
      }
    }

    private void m_BiuTickerDirectoryButton_Click(object sender, System.EventArgs e) {
      // This reuses the same dialog, so SelectedPath must be reset from this text box before
      // showing it.
      m_FolderBrowserDialog.SelectedPath = m_BiuTickerDirectoryTextBox.Text;
      if(m_FolderBrowserDialog.ShowDialog() == DialogResult.OK) {
        m_BiuTickerDirectoryTextBox.Text = m_FolderBrowserDialog.SelectedPath;
      }
    }

  }
}
