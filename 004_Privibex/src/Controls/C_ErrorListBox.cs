/*
 * A user control filled by a list box of error items. On double-click it passes the selected item
 * to the I_LineColReceiver set through SetLineColReciver, which receives its line and column.
 * SetErrors replaces the whole list, while AddError appends any object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Privibex;

namespace Privibex.Controls
{
	public class C_ErrorListBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox m_ListBox;
		protected I_LineColReceiver mp_LineColReciever;

		private System.ComponentModel.Container components = null;

		public C_ErrorListBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public void SetLineColReciver(I_LineColReceiver pLineColReciever_)
		{
			mp_LineColReciever = pLineColReciever_;
		}
		public void SetErrors(C_Error [] rErrors_)
		{
			m_ListBox.Items.Clear();
			m_ListBox.Items.AddRange(rErrors_);
		}

		public void AddError(object pError_)
		{
			m_ListBox.Items.Add(pError_);
		}
		
		public void ResetContent()
		{
			m_ListBox.Items.Clear();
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
			this.m_ListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_ListBox
			// 
			this.m_ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ListBox.Location = new System.Drawing.Point(0, 0);
			this.m_ListBox.Name = "m_ListBox";
			this.m_ListBox.Size = new System.Drawing.Size(168, 69);
			this.m_ListBox.TabIndex = 0;
			this.m_ListBox.DoubleClick += new System.EventHandler(this.m_ListBox_DoubleClick);

			// 
			// C_ErrorListBox
			// 
			this.Controls.Add(this.m_ListBox);
			this.Name = "C_ErrorListBox";
			this.Size = new System.Drawing.Size(168, 72);
			this.ResumeLayout(false);

		}

		private void m_ListBox_DoubleClick(object sender, System.EventArgs e)
		{
			// Nothing happens without a selection or a receiver, and items that do not implement
			// I_LineCol are ignored.
			if((0 <= m_ListBox.SelectedIndex) && (mp_LineColReciever != null))
			{
				if(m_ListBox.SelectedItem is I_LineCol)
					mp_LineColReciever.ReceiveLineCol((I_LineCol)m_ListBox.SelectedItem);
			}
		}

	}
}
