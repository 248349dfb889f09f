/*
 * Shows the selected entry of a sorted item list in a read-only text box, next to an icon and a
 * drop button. Pressing the text box or clicking the button opens a C_DragComboListBox below it. A
 * pick in that list calls SetSelectedIndex, and dragging from the text box or the list starts a
 * copy drag from this control. mp_ListBox holds the open list, or null once that list is disposed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using RalvoZa;


namespace Privibex.Controls
{
/// <summary>
/// Summary description for C_DragObjectDlgBar.
/// </summary>
public class C_DragObjectDlgBar : System.Windows.Forms.UserControl
{
	/// <summary>
	/// Index into m_Content of the shown item; it is -1 while the list is empty.
	/// </summary>
	private int mi_SelectedIndex;
	private ArrayList m_Content;

	/// <summary>
	/// Press position in text box coordinates; an X of -1 means no drag is pending.
	/// </summary>
	private Point m_DragStartPos = new Point(-1, -1);


	public System.Windows.Forms.Label m_IconLabel;
	public System.Windows.Forms.TextBox m_TextBox;
	public System.Windows.Forms.Button m_ComboBoxButton;
	public C_DragComboListBox mp_ListBox;

	private System.Windows.Forms.ContextMenu m_ContextMenu;
	private System.Windows.Forms.MenuItem m_CopyMenuItem;
	
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;


	public C_DragObjectDlgBar()
	{
		InitializeComponent();

		this.GiveFeedback += new GiveFeedbackEventHandler(this.DragObjectDlgBar_GiveFeedback);

		m_Content = new ArrayList();
		mi_SelectedIndex = -1;

		// Nicht unter Windows 98
		if (Environment.OSVersion.Version.Major != 4
		|| Environment.OSVersion.Version.Minor != 10)
		{
			// On every other version, uses a down-arrow glyph in place of the designer's "\/"
			// text.
			m_ComboBoxButton.Text = "▼";
		}
	}


	//
	//		P R O P E R T I E S
	//
	public ArrayList Items		{ get{ return m_Content; } }


	public void UpdateIndicators(System.Collections.ICollection rIndicatorList_)
	// Aktualisiert die Liste, die die Indikator-Namen enthält.
	{
		m_Content.Clear();
		foreach (object Indicator in rIndicatorList_) 
		{
			m_Content.Add(Indicator);
		}

		// Sorts with the default comparer, so the items must be comparable with one another.
		m_Content.Sort();

		if (m_Content.Count > 0)
		{
			// The old index is kept by position, not by item. If index 2 was selected and 3 items
			// arrive, 2 stays even if it now holds another item; with 2 items it falls back to 0.
			if (mi_SelectedIndex < 0 || mi_SelectedIndex >= m_Content.Count)
			{
				mi_SelectedIndex = 0;
			}

			m_TextBox.Text = m_Content[mi_SelectedIndex].ToString();
		}
		else
		{
			mi_SelectedIndex = -1;
			m_TextBox.Text = "";
		}
	}

	public void SetIcon(Icon rIcon_)
	{
		m_IconLabel.Image = rIcon_.ToBitmap();
	}

	
	public void SetSelectedIndex(int iIndex_)
	{
		mi_SelectedIndex = iIndex_;
		// No range check is made here; callers must pass an index that is valid for Items.
		m_TextBox.Text = m_Content[mi_SelectedIndex].ToString();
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
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(C_DragObjectDlgBar));
		this.m_IconLabel = new System.Windows.Forms.Label();
		this.m_TextBox = new System.Windows.Forms.TextBox();
		this.m_ContextMenu = new System.Windows.Forms.ContextMenu();
		this.m_CopyMenuItem = new System.Windows.Forms.MenuItem();
		this.m_ComboBoxButton = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// m_IconLabel
		// 
		this.m_IconLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_IconLabel.Image")));
		this.m_IconLabel.Location = new System.Drawing.Point(0, 0);
		this.m_IconLabel.Name = "m_IconLabel";
		this.m_IconLabel.Size = new System.Drawing.Size(20, 20);
		this.m_IconLabel.TabIndex = 2;
		// 
		// m_TextBox
		// 
		this.m_TextBox.BackColor = System.Drawing.Color.White;
		this.m_TextBox.ContextMenu = this.m_ContextMenu;
		this.m_TextBox.Location = new System.Drawing.Point(24, 0);
		this.m_TextBox.Name = "m_TextBox";
		this.m_TextBox.ReadOnly = true;
		this.m_TextBox.Size = new System.Drawing.Size(104, 20);
		this.m_TextBox.TabIndex = 1;
		this.m_TextBox.Text = "m_TextBox";
		this.m_TextBox.MouseDown += new MouseEventHandler(this.TextBox_MouseDown);
		this.m_TextBox.MouseUp += new MouseEventHandler(this.TextBox_MouseUp);
		this.m_TextBox.MouseMove += new MouseEventHandler(this.TextBox_MouseMove);
		// 
		// m_ContextMenu
		// 
		this.m_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_CopyMenuItem});
		// 
		// m_CopyMenuItem
		// 
		this.m_CopyMenuItem.Index = 0;
		this.m_CopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
		this.m_CopyMenuItem.Text = "Kopieren";
		this.m_CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
		// 
		// m_ComboBoxButton
		// 
		this.m_ComboBoxButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.m_ComboBoxButton.Location = new System.Drawing.Point(128, 0);
		this.m_ComboBoxButton.Name = "m_ComboBoxButton";
		this.m_ComboBoxButton.Size = new System.Drawing.Size(20, 20);
		this.m_ComboBoxButton.TabIndex = 0;
		this.m_ComboBoxButton.Text = "\\/";
		this.m_ComboBoxButton.Click += new System.EventHandler(this.ComboBoxButton_Click);
		// 
		// C_DragObjectDlgBar
		// 
		this.Controls.Add(this.m_ComboBoxButton);
		this.Controls.Add(this.m_TextBox);
		this.Controls.Add(this.m_IconLabel);
		this.Name = "C_DragObjectDlgBar";
		this.Size = new System.Drawing.Size(148, 21);
		this.ResumeLayout(false);

	}
	#endregion

	private void ComboBoxButton_Click(object sender, System.EventArgs e)
	{
		if (mp_ListBox == null)
		{
			// Opens a list only if none is open; the list's Dispose resets mp_ListBox.
			mp_ListBox = new C_DragComboListBox(this);
			mp_ListBox.Show();
		}
	}

	private void CopyMenuItem_Click(object sender, System.EventArgs e)
	{
		if (mi_SelectedIndex < 0)
		{
			return;
		}

		DataObject MyData = new DataObject();
		
		// Stores both the item text and the whole list, each under its own type, so a paste target
		// can take either one.
		MyData.SetData(m_Content[mi_SelectedIndex].ToString());
		MyData.SetData(m_Content);

		RalvoZa.C_Clipboard.SetDataObject(MyData);
	}

	private void DragObjectDlgBar_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
	{
		// Uses the shared cursor only when one has been set; otherwise the default drag cursors
		// show.
		if (C_DragAndDrop.mp_GiveFeedbackCursor != null)
		{
			e.UseDefaultCursors = false;
			Cursor.Current = C_DragAndDrop.mp_GiveFeedbackCursor;
		}
	}

	private void TextBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left
		&& mp_ListBox == null)
		{
			m_DragStartPos.X = e.X;
			m_DragStartPos.Y = e.Y;

			// A left press on the text box also opens the list, as a combo box would, and keeps
			// the press point for the drag test.
			mp_ListBox = new C_DragComboListBox(this);
			mp_ListBox.Show();
		}
	}

	// Überprüfen, ob sich der Drag & Drop-Vorgang von der Stelle
	// der linken Mausklicktaste gelöst hat.
	private void TextBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (m_DragStartPos.X != -1
		&& Math.Abs(m_DragStartPos.X - e.X) + Math.Abs(m_DragStartPos.Y - e.Y) > 5)
		{
			if (mp_ListBox != null)
			{
				mp_ListBox.Close();
			}

			if (mi_SelectedIndex >= 0)
			{
				this.DoDragDrop(m_Content[mi_SelectedIndex], DragDropEffects.Copy);
			}

			m_DragStartPos.X = -1;
		}
	}

	// Nach dem Loslassen der linken Mausklicktaste das Drag & Drop-Verfahren
	// beenden und die Verknüpfung aufheben.
	private void TextBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			m_DragStartPos.X = -1;
		}
	}
}
}
