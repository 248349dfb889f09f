/*
 * Shows a borderless pop-up list under a drag-object dialog bar, acting as the drop-down of its
 * text box and combo button. Pressing on an item selects it in the dialog bar. Moving more than 5
 * pixels closes the pop-up and starts a copy drag of that item from the dialog bar, while
 * releasing the button just closes the pop-up. A message filter is registered for the form's
 * lifetime and removed in Dispose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Privibex.Controls;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_DragComboListBox.
	/// </summary>
	public class C_DragComboListBox : System.Windows.Forms.Form
	{
    #region Member
    private C_DragObjectDlgBar mr_DragObjectDlgBar;
    /// <summary>
    /// An X of -1 means no drag is armed; MouseDown arms it, and MouseMove or MouseUp disarm it.
    /// </summary>
    private System.Drawing.Point m_DragStartPos = new Point(-1, -1);

    private C_MessageFilter m_MessageFilter = null;
    private object    mp_DoDragDropSelectedItem = null;

    public System.Windows.Forms.ListBox m_ListBox;
    #endregion

    #region Construction

    public C_DragComboListBox(C_DragObjectDlgBar rDragObjectDlgBar_)
		{
      mr_DragObjectDlgBar = rDragObjectDlgBar_;
      InitializeComponent();
      foreach(object i in mr_DragObjectDlgBar.Items)
        m_ListBox.Items.Add(i);

			m_MessageFilter = new C_MessageFilter(this);
			Application.AddMessageFilter(m_MessageFilter);

			Point Pos = mr_DragObjectDlgBar.m_TextBox.Bounds.Location;
			Pos.Y = mr_DragObjectDlgBar.m_TextBox.Bounds.Bottom + 1;

			int Width = mr_DragObjectDlgBar.m_ComboBoxButton.Bounds.Right - Pos.X;
			// The height fits all items but is capped to whole items within 300 pixels; e.g. item
			// height 13 and 40 items give 520, cut to 23 items or 299 pixels.
			int Height = (m_ListBox.ItemHeight * m_ListBox.Items.Count);

			if (Height > 300)
			{
				int Items = 300 / m_ListBox.ItemHeight;
				Height = m_ListBox.ItemHeight * Items;
			}

      Height += Bounds.Height - m_ListBox.ClientRectangle.Height;
			// The position is in dialog-bar coordinates up to here and is converted to screen
			// coordinates for the top-level form.
			Pos = mr_DragObjectDlgBar.PointToScreen(Pos);
			Rectangle Rect = new Rectangle(Pos.X, Pos.Y, Width, Height);

			Bounds = Rect;
		}
  
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_MessageFilter != null)
				{
					// Clears the dialog bar's reference to this pop-up and removes the filter. The
					// null test keeps a second Dispose from repeating this.
					mr_DragObjectDlgBar.mp_ListBox = null;
					Application.RemoveMessageFilter( m_MessageFilter );
					m_MessageFilter = null;
				}

				if ( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion
		#region ListBox Member
    private System.ComponentModel.Container components;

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
      this.m_ListBox.Size = new System.Drawing.Size(176, 368);
      this.m_ListBox.TabIndex = 0;
      this.m_ListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
      this.m_ListBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseUp);
      this.m_ListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseMove);
      this.m_ListBox.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ListBox_GiveFeedback);
      // 
      // C_DragComboListBox
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(176, 368);
      this.ControlBox = false;
      this.Controls.Add(this.m_ListBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "C_DragComboListBox";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.ResumeLayout(false);

    }
 
    private void ListBox_MouseDown(object sender, MouseEventArgs e)
    {
      if( e.Button == MouseButtons.Left && ( m_ListBox.SelectedItem != null ) )
      {
        mr_DragObjectDlgBar.SetSelectedIndex(m_ListBox.SelectedIndex);
        m_DragStartPos.X = e.X;
        m_DragStartPos.Y = e.Y;
        mp_DoDragDropSelectedItem = m_ListBox.SelectedItem;
      }
    }
 
    private void ListBox_MouseMove(object sender, MouseEventArgs e)
    {
      // Movement is measured as the sum of the X and Y distances; e.g. going from (10, 10) to (13,
      // 13) gives 6, which starts the drag.
      if( (mp_DoDragDropSelectedItem != null) && //	start dragging.
        ( m_DragStartPos.X != -1 ) && // ListeitemeAuswahl überstanden
        ( Math.Abs( m_DragStartPos.X - e.X ) + Math.Abs( m_DragStartPos.Y - e.Y ) > 5 )
        )
      {
        Close();
        m_DragStartPos.X = -1;
        C_DragAndDrop.mp_GiveFeedbackCursor = null;
        // DoDragDrop blocks until the drop ends. It runs on the dialog bar because this form has
        // just been closed, and the feedback cursor is cleared on both sides of the call.
        mr_DragObjectDlgBar.DoDragDrop(mp_DoDragDropSelectedItem, DragDropEffects.Copy );
        C_DragAndDrop.mp_GiveFeedbackCursor = null;
        mp_DoDragDropSelectedItem = null;
      }
    }
 
    private void ListBox_MouseUp(object sender, MouseEventArgs e)
    {
      if( e.Button == MouseButtons.Left )
      {
        mp_DoDragDropSelectedItem = null;
        m_DragStartPos.X = -1;
        Close();
      }
    }

    private void ListBox_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
    {
      e.UseDefaultCursors = false;
      Cursor.Current = Cursors.Hand;
    }

    private void m_ListBox_DragOver(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.Copy;
    }

    private void m_ListBox_DragDrop(object sender, DragEventArgs e)
    {

    }
    #endregion
  }
}
