/*
 * Stand-in for RalvoZa.Controls.C_ProgressBar (outside code that no registry serves), written
 * from its caller, the group window: a Windows Forms progress bar with the bar colour, style and
 * border settings the caller makes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalvoZa.Controls
{
	public class C_ProgressBar : ProgressBar
	{
		public E_BorderStyles BarBorderStyle { get; set; }

		public new E_Styles Style { get; set; }

		public Color Color
		{
			get { return ForeColor; }
			set { ForeColor = value; }
		}
	}
}
