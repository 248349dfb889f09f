/*
 * Shows a fixed-size modal info dialog laid out in InitializeComponent, with its version text
 * taken from C_Version. The site and mail buttons pass a web address or mailto link to
 * C_Win32Shell.ShellExecute. The Ja button runs Register, which waits for the external
 * registration program to exit and then calls C_Shareware.Destroy. Nein closes the dialog with
 * DialogResult.No and is also the Escape button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace Privibex
{
    class C_AboutForm : Form
    {
        private PictureBox      m_PictureBox;
        private Label label2;
        private GroupBox groupBox1;
        private Label label3;
        private Label label4;
        private Button m_YES_Button;
        private Button m_NO_Button;
        private Button m_E_MailButton;
        private Button m_WebButton;
        private Button m_RegisterOnlineButton;
        private Label                m_VersionLabel;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null, and Dispose checks for that
        /// before disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public C_AboutForm ()
            : base ()
        {
            InitializeComponent ();

            var version = Assembly.GetExecutingAssembly().GetName().Version;
            m_VersionLabel.Text = C_Version.EusdoniVersion;

            C_HelpProvider.SetHelpKeyword(this, @"hidd_aboutbox.htm");
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose ();
                }
            }
            base.Dispose (disposing);
        }

        public static void EusdoniWeb ()
        {
            C_Win32Shell.ShellExecute (0, "open", "http://www.eusdoni.example", null, null, 1);
        }

        public static void EusdoniMail ()
        {
            C_Win32Shell.ShellExecute (0, "open", "mailto:info@eusdoni.example", null, null, 1);
        }

        public static void Register ()
        {
            // WaitForExit blocks the calling UI thread, so Destroy runs only after the
            // registration program ends. If Process.Start throws Win32Exception, for instance
            // because the file is not found, the error is swallowed and Destroy still runs.
            try
            {
                var startInfo = Process.Start(@"RegisterEusdoni.exe");
                startInfo.WaitForExit ();
            }

            catch (Win32Exception)
            {
            }

            C_Shareware.Destroy ();
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(C_AboutForm));
            this.m_PictureBox = new System.Windows.Forms.PictureBox();
            this.m_VersionLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_E_MailButton = new System.Windows.Forms.Button();
            this.m_WebButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_NO_Button = new System.Windows.Forms.Button();
            this.m_YES_Button = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.m_RegisterOnlineButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PictureBox
            // 
            this.m_PictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_PictureBox.Image")));
            this.m_PictureBox.Location = new System.Drawing.Point(8, 8);
            this.m_PictureBox.Name = "m_PictureBox";
            this.m_PictureBox.Size = new System.Drawing.Size(32, 32);
            this.m_PictureBox.TabIndex = 0;
            this.m_PictureBox.TabStop = false;
            // 
            // m_VersionLabel
            // 
            this.m_VersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_VersionLabel.Location = new System.Drawing.Point(48, 8);
            this.m_VersionLabel.Name = "m_VersionLabel";
            this.m_VersionLabel.Size = new System.Drawing.Size(232, 20); // a line of its bold font is taller than 16 pixels
            this.m_VersionLabel.TabIndex = 1;
            this.m_VersionLabel.Text = "Eusdoni Version";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(216, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Copyright (C) 2003-2013, Max Mustermann";
            // 
            // m_E_MailButton
            // 
            this.m_E_MailButton.Location = new System.Drawing.Point(40, 72);
            this.m_E_MailButton.Name = "m_E_MailButton";
            this.m_E_MailButton.Size = new System.Drawing.Size(216, 40);
            this.m_E_MailButton.TabIndex = 3;
            this.m_E_MailButton.Text = "Lob, Kritik, Verbesserungsvorschläge ... E-Mail an den Autor";
            this.m_E_MailButton.Click += new System.EventHandler(this.m_E_MailButton_Click);
            // 
            // m_WebButton
            // 
            this.m_WebButton.Location = new System.Drawing.Point(72, 120);
            this.m_WebButton.Name = "m_WebButton";
            this.m_WebButton.Size = new System.Drawing.Size(152, 23);
            this.m_WebButton.TabIndex = 4;
            this.m_WebButton.Text = "www.eusdoni.example";
            this.m_WebButton.Click += new System.EventHandler(this.m_WebButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_NO_Button);
            this.groupBox1.Controls.Add(this.m_YES_Button);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.m_RegisterOnlineButton);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(8, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(272, 152);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // m_NO_Button
            // 
            this.m_NO_Button.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_NO_Button.Location = new System.Drawing.Point(152, 120);
            this.m_NO_Button.Name = "m_NO_Button";
            this.m_NO_Button.Size = new System.Drawing.Size(75, 23);
            this.m_NO_Button.TabIndex = 8;
            this.m_NO_Button.Text = "Nein";
            // 
            // m_YES_Button
            // 
            this.m_YES_Button.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_YES_Button.Location = new System.Drawing.Point(48, 120);
            this.m_YES_Button.Name = "m_YES_Button";
            this.m_YES_Button.Size = new System.Drawing.Size(75, 23);
            this.m_YES_Button.TabIndex = 7;
            this.m_YES_Button.Text = "Ja";
            this.m_YES_Button.Click += new System.EventHandler(this.m_YES_Button_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(48, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(184, 32);
            this.label4.TabIndex = 6;
            this.label4.Text = "Wollen Sie jetzt Ihren Registrierungsschlüssel eingeben?";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // m_RegisterOnlineButton
            // 
            this.m_RegisterOnlineButton.Location = new System.Drawing.Point(56, 40);
            this.m_RegisterOnlineButton.Name = "m_RegisterOnlineButton";
            this.m_RegisterOnlineButton.Size = new System.Drawing.Size(152, 23);
            this.m_RegisterOnlineButton.TabIndex = 5;
            this.m_RegisterOnlineButton.Text = "Eusdoni bestellen ...";
            this.m_RegisterOnlineButton.Click += new System.EventHandler(this.m_RegisterOnlineButton_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(56, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Nicht registrierte Demoversion";
            // 
            // C_AboutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_NO_Button;
            this.ClientSize = new System.Drawing.Size(290, 309);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_WebButton);
            this.Controls.Add(this.m_E_MailButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_VersionLabel);
            this.Controls.Add(this.m_PictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C_AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info über Eusdoni";
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void m_YES_Button_Click(object sender, System.EventArgs e)
        {
            // Because this button's DialogResult is Yes, the dialog closes with Yes once Register
            // returns.
            Register ();
        }

        private void m_RegisterOnlineButton_Click(object sender, System.EventArgs e)
        {
            C_Win32Shell.ShellExecute (0, "open", "http://www.eusdoni.example/index.php?option=com_content&task=view&id=45&Itemid=44", null, null, 1);
        }

        private void m_WebButton_Click(object sender, System.EventArgs e)
        {
            EusdoniWeb ();
        }

        private void m_E_MailButton_Click(object sender, System.EventArgs e)
        {
            EusdoniMail ();
        }
    }
}
