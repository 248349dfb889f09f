/*
 * A parser error whose line and column are taken from a tree node, which must be a C_IndicatorAST;
 * ToString gives the message only.
 */
using antlr;
using antlr.collections;

namespace Privibex
{
	public class C_RecognitionException : RecognitionException
	{
		public			C_RecognitionException(string rMessage_, AST rAst_) : 
			base (rMessage_, "", ((C_IndicatorAST)rAst_).GetLine(), ((C_IndicatorAST)rAst_).GetCol())
		{

		}

		public override string ToString()
		{
			return Message;
		}
	}
}
