/*
 * Supplies characters from a fixed string to the ANTLR lexer, one per requested position.
 */
using antlr;

namespace Privibex
{
	internal class IndicatorInputBuffer : antlr.InputBuffer
	{
		protected string m_Text;
		protected int	 mi_Pos;

		public IndicatorInputBuffer(string Text_)
		{
			m_Text = Text_;
			mi_Pos = 0;
		}

		// OvverideMethod: 
		public override void fill(int amount)
		{
			for (int i=0; i<amount; i++)
			{
				// Once the text is used up, each further request adds the end-of-file character instead of
				// failing, so fill can be asked for any amount.
				if (mi_Pos >= m_Text.Length)
					queue.Add(CharScanner.EOF_CHAR);
				else
					queue.Add(m_Text[mi_Pos++]);
			}
		}
	}
}
