/*
 * Builds a fixed-size dialog in code, then fills in the version text and the registered user name
 * at construction. The e-mail and web buttons forward to static helpers on C_AboutForm. The OK
 * button serves as both the accept and the cancel button, so Enter and Escape both close the
 * dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Privibex
{
    /// <summary>
    ///		The about box of a registered copy: version, author and the registered user; the
    ///		counterpart of C_AboutForm, which the licence check shows while the copy is not registered.
    /// </summary>
    internal sealed class C_RegisteredAboutForm : Form
    {
        private Label m_VersionLabel;
        private Label m_CopyrightLabel;
        private Label m_UserLabel;
        private Button m_E_MailButton;
        private Button m_WebButton;
        private Button m_OK_Button;

        public C_RegisteredAboutForm()
        {
            // Must run first, because the labels filled in below are created there.
            InitializeComponent();
            m_VersionLabel.Text = C_Version.EusdoniVersion;
            // The user name comes from the object returned by C_Shareware.GetShareware().
            m_UserLabel.Text = "Registriert für: " + C_Shareware.GetShareware().UserName;
        }

        private void InitializeComponent()
        {
            this.m_VersionLabel = new Label();
            this.m_CopyrightLabel = new Label();
            this.m_UserLabel = new Label();
            this.m_E_MailButton = new Button();
            this.m_WebButton = new Button();
            this.m_OK_Button = new Button();
            this.SuspendLayout();
            this.m_VersionLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.m_VersionLabel.Location = new Point(8, 8);
            this.m_VersionLabel.Name = "m_VersionLabel";
            this.m_VersionLabel.Size = new Size(272, 20);
            this.m_CopyrightLabel.Location = new Point(8, 32);
            this.m_CopyrightLabel.Name = "m_CopyrightLabel";
            this.m_CopyrightLabel.Size = new Size(272, 16);
            this.m_CopyrightLabel.Text = "Copyright (C) 2003-2013, Max Mustermann";
            this.m_UserLabel.Location = new Point(8, 56);
            this.m_UserLabel.Name = "m_UserLabel";
            this.m_UserLabel.Size = new Size(272, 16);
            this.m_E_MailButton.Location = new Point(40, 80);
            this.m_E_MailButton.Name = "m_E_MailButton";
            this.m_E_MailButton.Size = new Size(216, 40);
            this.m_E_MailButton.Text = "Lob, Kritik, Verbesserungsvorschläge ... E-Mail an den Autor";
            this.m_E_MailButton.Click += new EventHandler(this.m_E_MailButton_Click);
            this.m_WebButton.Location = new Point(72, 128);
            this.m_WebButton.Name = "m_WebButton";
            this.m_WebButton.Size = new Size(152, 23);
            this.m_WebButton.Text = "www.eusdoni.example";
            this.m_WebButton.Click += new EventHandler(this.m_WebButton_Click);
            this.m_OK_Button.DialogResult = DialogResult.OK;
            this.m_OK_Button.Location = new Point(108, 160);
            this.m_OK_Button.Name = "m_OK_Button";
            this.m_OK_Button.Size = new Size(75, 23);
            this.m_OK_Button.Text = "OK";
            this.AcceptButton = this.m_OK_Button;
            this.CancelButton = this.m_OK_Button;
            this.ClientSize = new Size(290, 192);
            this.Controls.AddRange(new Control[] { this.m_VersionLabel, this.m_CopyrightLabel, this.m_UserLabel, this.m_E_MailButton, this.m_WebButton, this.m_OK_Button });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C_RegisteredAboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Info über Eusdoni";
            this.ResumeLayout(false);
        }

        private void m_E_MailButton_Click(object sender, EventArgs e)
        {
            C_AboutForm.EusdoniMail();
        }

        private void m_WebButton_Click(object sender, EventArgs e)
        {
            C_AboutForm.EusdoniWeb();
        }
    }
}
