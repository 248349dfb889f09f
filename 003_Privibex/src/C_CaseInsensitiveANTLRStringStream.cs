using Antlr.Runtime;

namespace Privibex
{
	/// <summary>
	/// The program's text as the lexer reads it: the look-ahead is folded to upper case, so keywords are
	/// recognised in any case, while the token texts keep the case the user wrote
	/// </summary>
	public class C_CaseInsensitiveANTLRStringStream : ANTLRStringStream
	{
		public C_CaseInsensitiveANTLRStringStream(string rInput_)
			: base(rInput_)
		{
		}

		public override int LA(int i_)
		{
			int c = base.LA(i_);
			return c == CharStreamConstants.EndOfFile ? c : char.ToUpperInvariant((char)c);
		}
	}
}
