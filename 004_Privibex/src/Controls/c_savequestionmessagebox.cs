/*
 * Asks whether the given open forms should be saved by listing them in a fixed-size modal dialog
 * whose Ja, Nein and Abbrechen buttons close it with Yes, No or Cancel. Show builds the dialog,
 * runs it modally, disposes it and returns the choice; Enter picks Yes and Escape picks Cancel.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Privibex.Controls
{
	public class C_SaveQuestionMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_YesButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.Button m_NoButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox m_DocumentsListBox;

		public static DialogResult Show( ArrayList rForms_ )
		{
			C_SaveQuestionMessageBox dlg = new C_SaveQuestionMessageBox( rForms_ );
			DialogResult res = dlg.ShowDialog();
			dlg.Dispose();
			return res;
		}

		private System.ComponentModel.Container components = null;

		public C_SaveQuestionMessageBox( ArrayList rForms_ )
		{
			InitializeComponent();

			// Each form is listed by its ToString text, and every element must be a Form or the
			// cast throws.
			foreach( Form rForm in rForms_ )
				m_DocumentsListBox.Items.Add( rForm );
		}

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

		private void InitializeComponent()
		{
			this.m_YesButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_NoButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.m_DocumentsListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_YesButton
			// 
			this.m_YesButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.m_YesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.m_YesButton.Location = new System.Drawing.Point(104, 174);
			this.m_YesButton.Name = "m_YesButton";
			this.m_YesButton.TabIndex = 6;
			this.m_YesButton.Text = "Ja";
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(280, 174);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.TabIndex = 7;
			this.m_CancelButton.Text = "Abbrechen";
			// 
			// m_NoButton
			// 
			this.m_NoButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.m_NoButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.m_NoButton.Location = new System.Drawing.Point(192, 174);
			this.m_NoButton.Name = "m_NoButton";
			this.m_NoButton.TabIndex = 8;
			this.m_NoButton.Text = "Nein";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(432, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Sollen folgende Dokumente gespeichert werden?";
			// 
			// m_DocumentsListBox
			// 
			this.m_DocumentsListBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_DocumentsListBox.Location = new System.Drawing.Point(8, 32);
			this.m_DocumentsListBox.Name = "m_DocumentsListBox";
			this.m_DocumentsListBox.Size = new System.Drawing.Size(344, 134);
			this.m_DocumentsListBox.TabIndex = 11;
			// 
			// C_SaveQuestionMessageBox
			// 
			this.AcceptButton = this.m_YesButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(360, 199);
			this.Controls.Add(this.m_DocumentsListBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_NoButton);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_YesButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "C_SaveQuestionMessageBox";
			this.Text = "Eusdoni";
			this.ResumeLayout(false);
		}
	}
}
