/*
 * Modal dialog whose list starts on its first entry. OK, Enter or a double-click on the list
 * closes it with DialogResult.OK, and the caller then reads SelectedIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Privibex
{
    /// <summary>
    ///		Datei > Neu: the choice between a trading system (0) and a trading-system group (1).
    /// </summary>
    internal sealed class C_FileNewForm : Form
    {
        private ListBox m_TypeListBox;
        private Button m_OK_Button;
        private Button m_CancelButton;

        public C_FileNewForm()
        {
            InitializeComponent();
            // Preselected, so OK without a click returns 0.
            m_TypeListBox.SelectedIndex = 0;
        }

        /// <summary> 0 for a trading system, 1 for a group </summary>
        public int SelectedIndex
        {
            get { return m_TypeListBox.SelectedIndex; }
        }

        private void InitializeComponent()
        {
            this.m_TypeListBox = new ListBox();
            this.m_OK_Button = new Button();
            this.m_CancelButton = new Button();
            this.SuspendLayout();
            // 
            // m_TypeListBox
            // 
            this.m_TypeListBox.Items.AddRange(new object[] { "Handelssystem", "Handelssystemgruppe" });
            this.m_TypeListBox.Location = new Point(8, 8);
            this.m_TypeListBox.Name = "m_TypeListBox";
            this.m_TypeListBox.Size = new Size(200, 56);
            this.m_TypeListBox.DoubleClick += new EventHandler(this.m_TypeListBox_DoubleClick);
            // 
            // m_OK_Button
            // 
            this.m_OK_Button.DialogResult = DialogResult.OK;
            this.m_OK_Button.Location = new Point(216, 8);
            this.m_OK_Button.Name = "m_OK_Button";
            this.m_OK_Button.Size = new Size(75, 23);
            this.m_OK_Button.Text = "OK";
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Location = new Point(216, 40);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new Size(75, 23);
            this.m_CancelButton.Text = "Abbrechen";
            // 
            // C_FileNewForm
            // 
            this.AcceptButton = this.m_OK_Button;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new Size(300, 74);
            this.Controls.Add(this.m_TypeListBox);
            this.Controls.Add(this.m_OK_Button);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "C_FileNewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Neu";
            this.ResumeLayout(false);
        }

        private void m_TypeListBox_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, just as the OK button would.
            DialogResult = DialogResult.OK;
        }
    }
}
