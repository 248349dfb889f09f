/*
 * Two enums, a choice of visual style and a choice of border style; Classic is the first, default
 * member of each.
 */
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace RalvoZa.Controls
{
	public enum E_Styles
	{
		Classic,
		Solid,
		SUN_VALLEY
	};

    public enum E_BorderStyles
    {
        Classic,
        None,
        FLAT
    };
}
