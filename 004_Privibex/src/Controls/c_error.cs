/*
 * Holds an error message with its line and column, and ToString returns the message so a list
 * displays it.
 */
using System.Windows.Forms;

namespace Privibex.Controls
{
	public class C_Error : I_LineCol
	{
		int		mi_Line;
		int		mi_Col;
		string	m_ErrorText;

		public C_Error( int iLine_, int iCol_, string rErrorText_ )
		{
			m_ErrorText = rErrorText_;
			mi_Line = iLine_;
			mi_Col = iCol_;
		}

		public override string ToString()
		{
			return m_ErrorText;
		}


		// implement interface I_LineCol

		public int GetLine()
		{
			return mi_Line;
		}

		public int GetCol()
		{
			return mi_Col;
		}
	}
}
