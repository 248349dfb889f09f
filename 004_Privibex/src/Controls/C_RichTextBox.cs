/*
 * A rich text box with the standard double-click control style turned on.
 */
using System.Windows.Forms;

namespace Privibex.Controls
{
	public class C_RichTextBox : System.Windows.Forms.RichTextBox
	{
		public C_RichTextBox (  )
		{
			SetStyle(ControlStyles.StandardDoubleClick, true);
		}
	}
}
