/*
 * Wraps a source-code editor control in a user control that fills its area, attaches a context
 * menu of edit commands and reports caret line and column to one registered receiver. Key down,
 * key up, mouse down, focus entry and caret moves all pass through SendLineColInformation, which
 * does nothing until SetLineColChangedReceiver has supplied a receiver. ReceiveLineCol works the
 * other way: it takes a one-based position from outside and moves the caret there. Just before the
 * context menu opens, its Popup handler reads each item's enabled state from the editor. After cut
 * and copy run, EditCutProcessed is raised so the host can refresh its own display.
 */
using System;

namespace Privibex.Controls
{
public class C_LineColRichTextBox:System.Windows.Forms.UserControl, I_LineColReceiver
{

  /// <summary>
  /// Raised after both the copy and the cut commands, once the clipboard action has run; with no
  /// subscriber it is skipped.
  /// </summary>
  public event MenuDelegate EditCutProcessed;


  private const string m_NewLine = "\n";

		// return with line from 1 to n and col from 1 for n
  public void ReceiveLineCol(I_LineCol LineCol_)
  {
  	// JumpTo has zero-based first line index.
	int l_n = LineCol_.GetLine() - 1;
  if ((l_n < 0) || (l_n >= m_RichTextBox.LineCount))
  {
  	return;
  }

    // The column is converted the same way, so position (3,5) becomes JumpTo(2,4); the editor is
    // then focused and scrolled so the caret is visible.
    m_RichTextBox.JumpTo(l_n, LineCol_.GetCol() - 1);
    m_RichTextBox.Focus();
    m_RichTextBox.ScrollToCaret();
  }

  public void SetLineColChangedReceiver(I_LineColChanged pLineColChangedReceiver_)
  {
	mp_LineColChangedReceiver = pLineColChangedReceiver_;
  }



  /// <summary>
  /// Holds only one receiver: a new call replaces the old one, and null stops all notifications.
  /// </summary>
  protected I_LineColChanged mp_LineColChangedReceiver = null;

private RalvoZa.SourceCodeEdit.C_TextEditorControl m_RichTextBox;

private System.ComponentModel.Container components = null;

public C_LineColRichTextBox()
{
  // Must run before the editor is configured, because it creates m_ContextMenu, which is assigned
  // to the editor below; in the other order the editor would get a null menu.
  this.InitializeComponent();
  this.m_RichTextBox = new RalvoZa.SourceCodeEdit.C_TextEditorControl();

  // disable mouse wheel zooming
  this.RichTextBox.Document.TextEditorProperties.MouseWheelTextZoom = false;

  this.m_RichTextBox.ContextMenu = this.m_ContextMenu;
  this.m_RichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
  this.m_RichTextBox.Font = new System.Drawing.Font("Courier New", 9.75F,
    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
    ((System.Byte)(0)));
  this.m_RichTextBox.Location = new System.Drawing.Point(0, 0);
  this.m_RichTextBox.Name = "m_RichTextBox";
  this.m_RichTextBox.Size = new System.Drawing.Size(150, 88);
  this.m_RichTextBox.TabIndex = 0;
  this.m_RichTextBox.Text = "";
  this.m_RichTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(
    this.m_RichTextBox_KeyDown);
  this.m_RichTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(
    this.m_RichTextBox_MouseDown);
  this.m_RichTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(
    this.m_RichTextBox_KeyUp);
  this.m_RichTextBox.Enter += new System.EventHandler(this.m_RichTextBox_Enter);

  // Caret moves are reported in addition to the key, mouse and focus events, so one keystroke can
  // reach the receiver more than once.
  this.m_RichTextBox.Caret.PositionChanged += 
    new System.EventHandler(Caret_PositionChanged);
    
  this.Controls.Add(this.m_RichTextBox);
    
}
/// <summary>
/// Reads and writes go straight to the inner editor, so this control keeps no text of its own.
/// </summary>
public override System.String Text
{
	get{	return m_RichTextBox.Text;
	}
	set{	m_RichTextBox.Text = value;
	}
}

/// <summary> Clean up any resources being used. </summary>
protected override void Dispose(bool disposing)
{
  if (disposing)
  {
    if (components!=null)
	components.Dispose();

  }
  base.Dispose(disposing);
}


/// <summary>Gets the rich text box. </summary>
public RalvoZa.SourceCodeEdit.C_TextEditorControl RichTextBox
{ 
  get { return this.m_RichTextBox; }
}



/// <summary>
/// Walks back from the caret while IsWordChar holds, then forward from the first word character,
/// and returns that run. Example: for "ab cd" with the caret at offset 4, the back scan accepts
/// offsets 4 and 3 and stops at the space at 2. The forward scan then counts offsets 3 and 4, so
/// the result is "cd". It returns "" when the caret is at or past the end, even just after a word,
/// or when the character at the caret is not a word character.
/// </summary>
public System.String GetWordUnderCursor()
{
  int   l_CharIndex = this.m_RichTextBox.Caret.Offset;

  if (l_CharIndex >= Text.Length)
    return "";
  // Counts the accepted characters; after the loop only whether it is above zero matters.
  int l_WordStartCharIndex = 0;
  for	(int i = l_CharIndex; i >= 0; i--)
  {
  	if (!C_SearchForm.IsWordChar(
		this.m_RichTextBox.Document.GetCharAt(i)))
  	{
  		break;
  	}
	l_WordStartCharIndex++;
	l_CharIndex = i;
  }
  if (0 < l_WordStartCharIndex)
  {
  	// Starts at 1 to count the character at l_CharIndex itself.
  	int l_WordEndCharIndex = 1;
  	for	(int i = l_CharIndex + 1; i < (Text.Length); i++)
  	{
	  	if (!C_SearchForm.IsWordChar(
			this.m_RichTextBox.Document.GetCharAt(i)))
	  	{
	  		break;
	  	}
		l_WordEndCharIndex++;
	  }
	return 	this.m_RichTextBox.Document.GetText(l_CharIndex, l_WordEndCharIndex);
  }
  return "";
}


protected void SendLineColInformation()
{
	if (null != mp_LineColChangedReceiver)
{
	// Passes the caret values exactly as the editor reports them, without the minus one that
	// ReceiveLineCol applies to incoming positions.
	mp_LineColChangedReceiver.LineColChanged(m_RichTextBox.Caret.Line, m_RichTextBox.Caret.Column);
	}
}

#region Component Designer generated code
/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
	m_ContextMenu = new System.Windows.Forms.ContextMenu();
	m_UndoMenuItem = new System.Windows.Forms.MenuItem();
	m_Sepaprator1MenuItem = new System.Windows.Forms.MenuItem();
	m_EditCutMenuItem = new System.Windows.Forms.MenuItem();
	m_EditCopyMenuItem = new System.Windows.Forms.MenuItem();
	m_EditPasteMenuItem = new System.Windows.Forms.MenuItem();
	m_EditDeleteMenuItem = new System.Windows.Forms.MenuItem();
	m_EditSelectAllMenuItem = new System.Windows.Forms.MenuItem();
	m_EditFindMenuItem = new System.Windows.Forms.MenuItem();
	m_EditReplaceMenuItem = new System.Windows.Forms.MenuItem();
	m_RedoMenuItem = new System.Windows.Forms.MenuItem();
	// 
	// m_ContextMenu
	// 
	this.m_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
	  this.m_UndoMenuItem,
	  this.m_RedoMenuItem,
	  this.m_Sepaprator1MenuItem,
	  this.m_EditCutMenuItem,
	  this.m_EditCopyMenuItem,
	  this.m_EditPasteMenuItem,
	  this.m_EditDeleteMenuItem,
	  this.m_EditSelectAllMenuItem,
	  this.m_EditFindMenuItem,
	  this.m_EditReplaceMenuItem});
	this.m_ContextMenu.Popup += new System.EventHandler(this.m_ContextMenu_Popup);
	

	// 
	// m_UndoMenuItem
	// 

	this.m_UndoMenuItem.Index = 0;
	this.m_UndoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
	this.m_UndoMenuItem.Text = "Rückgängig";
	this.m_UndoMenuItem.Click += new System.EventHandler(this.m_UndoMenuItem_Click);
	//
	// m_Sepaprator1MenuItem
	//

	this.m_Sepaprator1MenuItem.Index = 2;
	this.m_Sepaprator1MenuItem.Text = "-";
	// 
	// m_EditCutMenuItem
	// 
	this.m_EditCutMenuItem.Index = 3;
	this.m_EditCutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
	this.m_EditCutMenuItem.Text = "Ausschneiden";
	this.m_EditCutMenuItem.Click += new System.EventHandler(this.m_EditCutMenuItem_Click);
	// 
	// m_EditCopyMenuItem
	// 
	this.m_EditCopyMenuItem.Index = 4;
	this.m_EditCopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
	this.m_EditCopyMenuItem.Text = "Kopieren";
	this.m_EditCopyMenuItem.Click += new System.EventHandler(this.m_EditCopyMenuItem_Click);
	// 
	// m_EditPasteMenuItem
	// 
	this.m_EditPasteMenuItem.Index = 5;
	this.m_EditPasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
	this.m_EditPasteMenuItem.Text = "Einfügen";
	this.m_EditPasteMenuItem.Click += new System.EventHandler(this.m_EditPasteMenuItem_Click);
	// 
	// m_EditDeleteMenuItem
	// 
	this.m_EditDeleteMenuItem.Index = 6;
	this.m_EditDeleteMenuItem.Text = "Löschen";
	this.m_EditDeleteMenuItem.Click += new System.EventHandler(this.m_EditDeleteMenuItem_Click);
	// 
	// m_EditSelectAllMenuItem
	// 
	this.m_EditSelectAllMenuItem.Index = 7;
	this.m_EditSelectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
	this.m_EditSelectAllMenuItem.Text = "Alles selektieren";
	this.m_EditSelectAllMenuItem.Click += new System.EventHandler(this.m_EditSelectAllMenuItem_Click);
	// 
	// m_EditFindMenuItem
	// 
	this.m_EditFindMenuItem.Index = 8;
	this.m_EditFindMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
	this.m_EditFindMenuItem.Text = "Suchen";
	this.m_EditFindMenuItem.Click += new System.EventHandler(this.m_EditFindMenuItem_Click);
	// 
	// m_EditReplaceMenuItem
	// 
	this.m_EditReplaceMenuItem.Index = 9;
	this.m_EditReplaceMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
	this.m_EditReplaceMenuItem.Text = "Ersetzten";
	this.m_EditReplaceMenuItem.Click += new System.EventHandler(this.m_EditReplaceMenuItem_Click);
	// 
	// m_RedoMenuItem
	// 
	this.m_RedoMenuItem.Index = 1;
	this.m_RedoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
	this.m_RedoMenuItem.Text = "Widerherstellen";
	this.m_RedoMenuItem.Click += new System.EventHandler(this.m_RedoMenuItem_Click);
	// 
	// C_LineColRichTextBox
	// 
	this.Name = "C_LineColRichTextBox";
	this.Size = new System.Drawing.Size(150, 69);

}
#endregion
		
private System.Windows.Forms.ContextMenu m_ContextMenu;
private System.Windows.Forms.MenuItem m_EditCutMenuItem;
private System.Windows.Forms.MenuItem m_EditCopyMenuItem;
private System.Windows.Forms.MenuItem m_EditPasteMenuItem;
private System.Windows.Forms.MenuItem m_EditDeleteMenuItem;
private System.Windows.Forms.MenuItem m_EditSelectAllMenuItem;
private System.Windows.Forms.MenuItem m_EditFindMenuItem;
private System.Windows.Forms.MenuItem m_EditReplaceMenuItem;
private System.Windows.Forms.MenuItem m_UndoMenuItem;
private System.Windows.Forms.MenuItem m_Sepaprator1MenuItem;
private System.Windows.Forms.MenuItem m_RedoMenuItem;


private void m_ContextMenu_Popup(object sender, System.EventArgs e)
{
    // Recomputed on every popup, so the items follow the current undo state, selection and
    // clipboard; Find and Replace need a non-empty document.
    m_UndoMenuItem.Enabled = this.m_RichTextBox.EnableUndo;
    m_RedoMenuItem.Enabled = this.m_RichTextBox.EnableRedo;
    m_EditCutMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableCut;
    m_EditCopyMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableCopy;
    m_EditPasteMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnablePaste;
    m_EditDeleteMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableDelete;
    m_EditSelectAllMenuItem.Enabled = m_RichTextBox.TextArea.ClipboardHandler.EnableSelectAll;
    m_EditFindMenuItem.Enabled = this.m_RichTextBox.Document.TextLength > 0;
    m_EditReplaceMenuItem.Enabled = this.m_RichTextBox.Document.TextLength > 0;
}

// use MenuDelegates for cut and copy to send updates of line col button in the main window 
public void m_EditCopyMenuItem_Click(object sender, System.EventArgs e)
{
	m_RichTextBox.TextArea.ClipboardHandler.Copy();
	
	if (null != EditCutProcessed)
	{
		EditCutProcessed();
	}
}

public void m_EditCutMenuItem_Click(object sender, System.EventArgs e)
{
    m_RichTextBox.TextArea.ClipboardHandler.Cut();

	if (null != EditCutProcessed)
	{
		EditCutProcessed();
	}
}

public void m_EditPasteMenuItem_Click(object sender, System.EventArgs e)
{
    m_RichTextBox.TextArea.ClipboardHandler.Paste();
}
public void m_EditDeleteMenuItem_Click(object sender, System.EventArgs e)
{
    // Delete acts only while the text area has focus.
    if (this.m_RichTextBox.TextArea.Focused)
      m_RichTextBox.TextArea.ClipboardHandler.Delete();
}
private void m_EditSelectAllMenuItem_Click(object sender, System.EventArgs e)
{
    m_RichTextBox.TextArea.ClipboardHandler.SelectAll();
}
private void m_EditFindMenuItem_Click(object sender, System.EventArgs e)
  {
    C_SearchForm searchForm = new C_SearchForm(null,m_RichTextBox);
    // The dialog is modal, and a form shown with ShowDialog is not disposed when it closes, so it
    // is disposed as soon as the dialog returns.
    searchForm.ShowDialog();
    searchForm.Dispose();
  }

  private void m_EditReplaceMenuItem_Click(object sender, System.EventArgs e)
  {
      C_ReplaceForm replaceForm = new C_ReplaceForm(null,m_RichTextBox);
      replaceForm.ShowDialog();
      replaceForm.Dispose();
  }

private void  m_RichTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
{
		// Called on both key down and key up, so the receiver hears each keystroke twice.
		SendLineColInformation();
}



private void  m_RichTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
{
		SendLineColInformation();
}

private void Caret_PositionChanged(object sender, System.EventArgs e) 
{
		SendLineColInformation();
}

private void  m_RichTextBox_Enter(object sender, System.EventArgs e)
{
		SendLineColInformation();
}

private void  m_RichTextBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
{
		SendLineColInformation();
}

private void m_UndoMenuItem_Click(object sender, System.EventArgs e)
{
    m_RichTextBox.Undo();
}

private void m_RedoMenuItem_Click(object sender, System.EventArgs e)
{
    m_RichTextBox.Redo();
}

}
}
