/*
 * Shows a borderless pop-up list of the selector bar's items under the bar's text box. A left
 * press picks an item, and a short drag hands that item to the bar for drag and drop. The bar
 * creates the list and keeps it in mp_ListBox. Dispose clears that field and removes the message
 * filter added in the constructor, which lets the bar open a new list later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Privibex.Resources;


namespace Privibex.Controls
{
/// <summary>
/// Summary description for C_DragComboListBox.
/// </summary>
public class C_DragComboListBox : System.Windows.Forms.Form
{
	private C_DragObjectDlgBar mr_DragObjectDlgBar;
	private C_MessageFilter m_MessageFilter;
	private object mp_DoDragDropSelectedItem;

	/// <summary>
	/// Press position in list coordinates; an X of -1 means no drag is pending.
	/// </summary>
	private Point m_DragStartPos = new Point(-1, -1);

	public ListBox m_ListBox;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;


	public C_DragComboListBox(C_DragObjectDlgBar rDragObjectDlgBar_)
	{
		mr_DragObjectDlgBar = rDragObjectDlgBar_;

		InitializeComponent();

		// Copies the bar's items in their current order, so a list index is also a valid bar index
		// for SetSelectedIndex.
		foreach (object Item in mr_DragObjectDlgBar.Items)
		{
			m_ListBox.Items.Add(Item);
		}

		m_MessageFilter = new C_MessageFilter(this);
		Application.AddMessageFilter(m_MessageFilter);

		{
			Point ScreenPoint = mr_DragObjectDlgBar.m_TextBox.Bounds.Location;
			ScreenPoint.Offset(0, mr_DragObjectDlgBar.m_TextBox.Bounds.Height + 1);

			int iItemHeight = m_ListBox.ItemHeight;
			int iItemCount = m_ListBox.Items.Count;
		
			// The list spans from the text box's left edge to the drop button's right edge, which
			// is 148 - 24 = 124 pixels with the designer layout.
			int iWidth = mr_DragObjectDlgBar.m_ComboBoxButton.Bounds.Right - ScreenPoint.X;
			int iHeight = iItemHeight * iItemCount;

			// Caps the height to whole rows within 300 pixels: with 13-pixel rows and 40 items,
			// 520 becomes 23 rows, or 299 pixels.
			if (iHeight > 300)
			{
				int iCount = 300 / iItemHeight;

				iHeight = iItemHeight * iCount;
			}

			// Adds the gap between the form height and the list's client height, so the list's
			// border doesn't cut off the last row.
			iHeight += this.Bounds.Height - m_ListBox.ClientRectangle.Height;

			ScreenPoint = mr_DragObjectDlgBar.PointToScreen(ScreenPoint);

			Rectangle NewBounds = new Rectangle(ScreenPoint.X, ScreenPoint.Y, iWidth, iHeight);

			this.Bounds = NewBounds;
		}
	}


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (m_MessageFilter != null)
			{
				mr_DragObjectDlgBar.mp_ListBox = null;

				Application.RemoveMessageFilter(m_MessageFilter);
				m_MessageFilter = null;
			}

			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.m_ListBox = new ListBox();
		this.SuspendLayout();
		// 
		// m_ListBox
		// 
		this.m_ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_ListBox.Location = new System.Drawing.Point(0, 0);
		this.m_ListBox.Name = "m_ListBox";
		this.m_ListBox.Size = new System.Drawing.Size(176, 368);
		this.m_ListBox.TabIndex = 0;
		this.m_ListBox.MouseDown += new MouseEventHandler(this.ListBox_MouseDown);
		this.m_ListBox.MouseUp += new MouseEventHandler(this.ListBox_MouseUp);
		this.m_ListBox.MouseMove += new MouseEventHandler(this.ListBox_MouseMove);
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
	#endregion

	private void ListBox_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left
		&& m_ListBox.SelectedItem != null)
		{
			// The pick takes effect on press, before any drag, so a plain click already changes
			// the bar.
			mr_DragObjectDlgBar.SetSelectedIndex(m_ListBox.SelectedIndex);

			m_DragStartPos.X = e.X;
			m_DragStartPos.Y = e.Y;

			mp_DoDragDropSelectedItem = m_ListBox.SelectedItem;
		}
	}

	// Überprüfen, ob sich der Drag & Drop-Vorgang von der Stelle
	// der linken Mausklicktaste gelöst hat.
	private void ListBox_MouseMove(object sender, MouseEventArgs e)
	{	
		if (mp_DoDragDropSelectedItem != null)
		{
			// A drag starts only after the pointer moves more than 5 pixels in summed x and y
			// distance.
			if (m_DragStartPos.X != -1
			&& Math.Abs(m_DragStartPos.X - e.X) + Math.Abs(m_DragStartPos.Y - e.Y) > 5)
			{
				// Closing this shown form also disposes it and clears the bar's mp_ListBox. The
				// bar then runs the drag, and the shared cursor is cleared before and after it so
				// the bar keeps the default drag cursors.
				this.Close();

				m_DragStartPos.X = -1;

				C_DragAndDrop.mp_GiveFeedbackCursor = null;

				mr_DragObjectDlgBar.DoDragDrop(mp_DoDragDropSelectedItem, DragDropEffects.Copy);

				C_DragAndDrop.mp_GiveFeedbackCursor = null;

				mp_DoDragDropSelectedItem = null;
			}
		}
	}

	// Nach dem Loslassen der linken Mausklicktaste das Drag & Drop-Verfahren
	// beenden und die Verknüpfung aufheben.
	private void ListBox_MouseUp(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			mp_DoDragDropSelectedItem = null;
			m_DragStartPos.X = -1;

			this.Close();
		}
	}

	private void ListBox_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
	{
		e.UseDefaultCursors = false;
		Cursor.Current = Cursors.Hand;
	}

	private void m_ListBox_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
	{
		e.Effect = DragDropEffects.Copy;
	}

	private void m_ListBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
	{
	}
}
}
