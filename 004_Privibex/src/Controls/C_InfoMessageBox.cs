/*
 * Shows a message in a dialog sized to fit its text, with OK, OK/Cancel or Yes/No buttons and a
 * checkbox to suppress the message later. Show is the only entry point, since the constructor is
 * protected. It asks C_Properties whether the message named by rDisplayAgainOption_ may still
 * appear, then builds and sizes the dialog, runs it modally, stores the checkbox choice and maps
 * the result. When the message is suppressed, the default positive answer is returned and no
 * dialog is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Privibex.Resources;


namespace Privibex.Controls
{
/// <summary>
/// Summary description for InfoMessageBox.
/// </summary>
public class C_InfoMessageBox : System.Windows.Forms.Form
{
	public static DialogResult Show(string				Text_,
									string				pCaption_,
									MessageBoxButtons	Buttons_,
									string				rDisplayAgainOption_)
	{
		if (C_Properties.GetProperties().GetDisplayMessageAgain(rDisplayAgainOption_) == true)
		{
			C_InfoMessageBox MessageBox = new C_InfoMessageBox();
			MessageBox.m_MessageBoxButtons = Buttons_;

			MessageBox.m_MessageDragDropEdit.TextBox.ReadOnly = true;
			MessageBox.m_MessageDragDropEdit.TextBox.BorderStyle = BorderStyle.None;
			MessageBox.m_MessageDragDropEdit.SetText(Text_);

			if (pCaption_ != null)
			{
				MessageBox.Text = pCaption_;
			}
		
			switch (Buttons_)
			{
			case MessageBoxButtons.OK:
				MessageBox.m_CancelButton.Visible = false;
				// With only OK, the cancel slot is hidden and OK moves into its place at the right
				// edge.
				MessageBox.m_OK_Button.Bounds = MessageBox.m_CancelButton.Bounds;
				break;

			case MessageBoxButtons.YesNo:
				MessageBox.m_CancelButton.Text = C_RM.GetString("IDS_NO");
				MessageBox.m_OK_Button.Text = C_RM.GetString("IDS_YES");
				break;
			}


			// Turns \r\n into \n before splitting, so each text line is measured once.
			string[]	LineArray = Text_.Replace(System.Environment.NewLine, "\n").Split('\n');

			Graphics GraphicsInstance = Graphics.FromHwnd(MessageBox.m_MessageDragDropEdit.TextBox.Handle);
			SizeF LineSize = new SizeF(0, 0);
			int iMaxHeight = 0;
			int iMaxWidth = 0;

			for (int i = 0; i < LineArray.Length; ++i)
			{
				LineSize = GraphicsInstance.MeasureString(LineArray[i], MessageBox.m_MessageDragDropEdit.TextBox.Font);

				if (iMaxHeight == 0)
				{
					// The height comes from the first line only: every line is taken to be that
					// tall plus one pixel, so 3 lines of 13 pixels give 42.
					iMaxHeight = (int)((float)LineArray.Length * (LineSize.Height + 1.0F));
				}

				if (iMaxWidth <= LineSize.Width)
				{
					iMaxWidth = (int)(LineSize.Width + 1.0F);
				}
			}		

			GraphicsInstance.Dispose();

			// The form grows only by the amount the text exceeds the text box, which is anchored
			// on all sides and grows with the form. A 400-pixel line in a 313-pixel box widens the
			// form by 87.
			if (iMaxWidth > MessageBox.m_MessageDragDropEdit.TextBox.Size.Width)
			{
				iMaxWidth = MessageBox.Size.Width + iMaxWidth - MessageBox.m_MessageDragDropEdit.TextBox.Size.Width;
			}
			else
			{
				iMaxWidth = MessageBox.Size.Width;
			}

			if (iMaxHeight > MessageBox.m_MessageDragDropEdit.TextBox.Size.Height)
			{
				iMaxHeight = MessageBox.Size.Height + iMaxHeight - MessageBox.m_MessageDragDropEdit.TextBox.Size.Height;
			}
			else
			{
				iMaxHeight = MessageBox.Size.Height;
			}

			MessageBox.Size = new Size(iMaxWidth, iMaxHeight);


			DialogResult Result = MessageBox.ShowDialog();

			// A checked box turns this message off for later calls.
			if (MessageBox.m_DoNotDisplayThisMessageAgainCheckBox.Checked == true)
			{
				C_Properties.GetProperties().SetDisplayMessageAgain(rDisplayAgainOption_, false);
			}


			MessageBox.Dispose();


			switch (Buttons_)
			{
			case MessageBoxButtons.OK:
				return Result;
		
			case MessageBoxButtons.OKCancel:
				return Result;
		
			case MessageBoxButtons.YesNo:
				// The OK button, relabelled Yes, returns OK; any other way of closing counts as
				// No.
				if (Result == DialogResult.OK)
				{
					return DialogResult.Yes;
				}
				else
				{
					return DialogResult.No;
				}
		
			default:
				return DialogResult.OK;
			}
		}

		// A suppressed message answers as if OK or Yes had been chosen.
		switch (Buttons_)
		{
		case MessageBoxButtons.OK:
			return DialogResult.OK;
		
		case MessageBoxButtons.OKCancel:
			return DialogResult.OK;
		
		case MessageBoxButtons.YesNo:
			return DialogResult.Yes;
		
		default:
			return DialogResult.OK;
		}
	}
        

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

    private System.Windows.Forms.PictureBox m_IconPictureBox;
	private System.Windows.Forms.Button m_OK_Button;
	private System.Windows.Forms.Button m_CancelButton;
    private System.Windows.Forms.CheckBox m_DoNotDisplayThisMessageAgainCheckBox;
	private C_DragDropEdit m_MessageDragDropEdit;
	private System.Windows.Forms.MessageBoxButtons m_MessageBoxButtons;


    protected C_InfoMessageBox()
    {
        InitializeComponent();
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



	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(C_InfoMessageBox));
        this.m_IconPictureBox = new System.Windows.Forms.PictureBox();
        this.m_OK_Button = new System.Windows.Forms.Button();
        this.m_CancelButton = new System.Windows.Forms.Button();
        this.m_DoNotDisplayThisMessageAgainCheckBox = new System.Windows.Forms.CheckBox();
        this.m_MessageDragDropEdit = new C_DragDropEdit();
        this.SuspendLayout();
        // 
        // m_IconPictureBox
        // 
        this.m_IconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_IconPictureBox.Image")));
        this.m_IconPictureBox.Location = new System.Drawing.Point(8, 16);
        this.m_IconPictureBox.Name = "m_IconPictureBox";
        this.m_IconPictureBox.Size = new System.Drawing.Size(32, 32);
        this.m_IconPictureBox.TabIndex = 0;
        this.m_IconPictureBox.TabStop = false;
        // 
        // m_OK_Button
        // 
        this.m_OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_OK_Button.Location = new System.Drawing.Point(217, 50);
        this.m_OK_Button.Name = "m_OK_Button";
        this.m_OK_Button.TabIndex = 5;
        this.m_OK_Button.Text = "OK";
        // 
        // m_CancelButton
        // 
        this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_CancelButton.Location = new System.Drawing.Point(297, 50);
        this.m_CancelButton.Name = "m_CancelButton";
        this.m_CancelButton.TabIndex = 6;
        this.m_CancelButton.Text = "Abbrechen";
        // 
        // m_DoNotDisplayThisMessageAgainCheckBox
        // 
        this.m_DoNotDisplayThisMessageAgainCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.m_DoNotDisplayThisMessageAgainCheckBox.Location = new System.Drawing.Point(8, 50);
        this.m_DoNotDisplayThisMessageAgainCheckBox.Name = "m_DoNotDisplayThisMessageAgainCheckBox";
        this.m_DoNotDisplayThisMessageAgainCheckBox.Size = new System.Drawing.Size(207, 24);
        this.m_DoNotDisplayThisMessageAgainCheckBox.TabIndex = 7;
        this.m_DoNotDisplayThisMessageAgainCheckBox.Text = "Diese Meldung nicht mehr anzeigen";
        // 
        // m_MessageDragDropEdit
        // 
        this.m_MessageDragDropEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right));
        this.m_MessageDragDropEdit.Location = new System.Drawing.Point(56, 8);
        this.m_MessageDragDropEdit.Name = "m_MessageDragDropEdit";
        this.m_MessageDragDropEdit.Size = new System.Drawing.Size(313, 34);
        this.m_MessageDragDropEdit.TabIndex = 8;
        // 
        // C_InfoMessageBox
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(377, 79);
        this.Controls.Add(this.m_MessageDragDropEdit);
        this.Controls.Add(this.m_DoNotDisplayThisMessageAgainCheckBox);
        this.Controls.Add(this.m_CancelButton);
        this.Controls.Add(this.m_OK_Button);
        this.Controls.Add(this.m_IconPictureBox);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "C_InfoMessageBox";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Eusdoni";
        this.ResumeLayout(false);
	}
	#endregion
}
}
