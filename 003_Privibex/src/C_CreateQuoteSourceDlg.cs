using System;
using System.Drawing;
using System.Windows.Forms;

namespace Privibex
{
    /// <summary>
    ///		Shown while the quotes source of the provider chosen in the settings is created (its markets
    ///		and securities are read); closes itself when done. A source that cannot be initialised
    ///		stays without markets, after its own message.
    /// </summary>
    internal sealed class C_CreateQuoteSourceDlg : Form
    {
        private Label m_MessageLabel;

        public C_CreateQuoteSourceDlg()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_MessageLabel = new Label();
            this.SuspendLayout();
            this.m_MessageLabel.Dock = DockStyle.Fill;
            this.m_MessageLabel.Name = "m_MessageLabel";
            this.m_MessageLabel.Text = "Die Kursdaten werden eingelesen ...";
            this.m_MessageLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(260, 60);
            this.ControlBox = false;
            this.Controls.Add(this.m_MessageLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "C_CreateQuoteSourceDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Kursdatenquelle";
            this.Shown += new EventHandler(this.On_Shown);
            this.ResumeLayout(false);
        }

        private void On_Shown(object sender, EventArgs e)
        {
            Refresh();
            Cursor = Cursors.WaitCursor;
            C_QuotesSourceFactory.CreateQuoteSource();
            Cursor = Cursors.Default;
            Close();
        }
    }
}
