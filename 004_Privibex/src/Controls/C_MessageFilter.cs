/*
 * Closes the drop-down list when a left mouse button press targets any window other than its inner
 * list box; every message still goes on unchanged.
 */
namespace Privibex.Controls
{
/// <summary>
///  IMessage filter for mouse messages outside from the combobox' popup listbox.
/// </summary>
public class C_MessageFilter : System.Windows.Forms.IMessageFilter
{
	private C_DragComboListBox	mr_ListBox;

	public C_MessageFilter(C_DragComboListBox rListBox_)
	{
		mr_ListBox = rListBox_;
	}

	public bool PreFilterMessage(ref System.Windows.Forms.Message msg_)
	{
		if (msg_.Msg == 0x0201) //513	//0x0201 = WM_LBUTTONDOWN
		{
			// A click inside the list box itself leaves the list open.
			if (msg_.HWnd != mr_ListBox.m_ListBox.Handle)
			{
				mr_ListBox.Close();
				return false;
			}
			else
			{
				return false;
                        }
		}
                else
		{
			return false;
		}
        }
}
}
