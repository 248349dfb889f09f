/*
 * Watches the message loop while a drag combo list is open and closes it when a left button press
 * goes to any other window; it never consumes a message.
 */
using System.Windows.Forms;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_MessageFilter.
	/// </summary>
	public class C_MessageFilter : IMessageFilter
	{
		private C_DragComboListBox mr_ListBox;

		public C_MessageFilter( C_DragComboListBox rListBox_ )
		{
			mr_ListBox = rListBox_;
		}

		public bool PreFilterMessage( ref Message msg_ )
		{
			switch( msg_.Msg )
			{
				case 0x0201:   // WM_LBUTTONDOWN
				{
					if( msg_.HWnd != mr_ListBox.m_ListBox.Handle )
					{
						mr_ListBox.Close();
					}
					break;
				}
			}

			return false;
		}
	}
}
