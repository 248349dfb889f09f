using System.Collections.Generic;
using Antlr.Runtime;

namespace Privibex
{
	/// <summary>
	/// Lexer of the program's language. Token numbers are those of IndicatorTokenTypes; white space and
	/// comments ({ ... }, (* ... *) and /* ... */) are skipped. Errors go to the parser that reads the tokens.
	/// </summary>
	public class IndicatorLexer : Lexer
	{
		#region Token types
		public const int VAR = 4;
		public const int INTEGER = 5;
		public const int BOOLEAN = 6;
		public const int REAL = 7;
		public const int INDICATOR = 8;
		public const int SIGNAL = 9;
		public const int CHAR = 10;
		public const int FUNCTION = 11;
		public const int BEGIN = 12;
		public const int END = 13;
		public const int IF = 14;
		public const int THEN = 15;
		public const int ELSE = 16;
		public const int WHILE = 17;
		public const int DO = 18;
		public const int NOT = 19;
		public const int PTRUE = 20;
		public const int PFALSE = 21;
		public const int AND = 22;
		public const int OR = 23;
		public const int TO = 24;
		public const int FOR = 25;
		public const int DOWNTO = 26;
		public const int NFloat = 28;
		public const int NVar_Declaration = 29;
		public const int NParameter_Specification = 30;
		public const int NFunction_Declaration = 33;
		public const int NFunctionCall = 34;
		public const int NUnary = 36;
		public const int SEMI = 38;
		public const int COMMA = 39;
		public const int COLON = 40;
		public const int LPAREN = 41;
		public const int RPAREN = 42;
		public const int DOT = 43;
		public const int RELOP = 45;
		public const int STAR = 46;
		public const int DIV = 47;
		public const int PLUS = 48;
		public const int MINUS = 49;
		public const int ASSIGNOP = 50;
		public const int ID = 53;
		public const int NUMBER = 54;
		public const int STRING_LITERAL = 55;

		// Statement node types the statement factory switches on
		public const int STATEMENT_LIST = 35;
		public const int ASSIGNMENT = ASSIGNOP;
		public const int PROCEDURE_CALL = ID;
		public const int EMPTY_STATEMENT = NUnary;
		#endregion

		private static readonly Dictionary<string, int> m_Keywords = new Dictionary<string, int>
		{
			{ "VAR", VAR }, { "INTEGER", INTEGER }, { "BOOLEAN", BOOLEAN }, { "REAL", REAL },
			{ "INDICATOR", INDICATOR }, { "SIGNAL", SIGNAL }, { "CHAR", CHAR }, { "FUNCTION", FUNCTION },
			{ "BEGIN", BEGIN }, { "END", END }, { "IF", IF }, { "THEN", THEN }, { "ELSE", ELSE },
			{ "WHILE", WHILE }, { "DO", DO }, { "NOT", NOT }, { "TRUE", PTRUE }, { "FALSE", PFALSE },
			{ "AND", AND }, { "OR", OR }, { "TO", TO }, { "FOR", FOR }, { "DOWNTO", DOWNTO }
		};

		/// <summary> Where lexer errors go; set by the parser </summary>
		internal System.Action<RecognitionException> m_ErrorSink;

		public IndicatorLexer(ICharStream input_)
			: base(input_)
		{
		}

		public override void mTokens()
		{
			int c = input.LA(1);
			if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
			{
				input.Consume();
				Skip();
			}
			else if (c == '{')
				SkipComment("}");
			else if (c == '(' && input.LA(2) == '*')
				SkipComment("*)");
			else if (c == '/' && input.LA(2) == '*')
				SkipComment("*/");
			else if (char.IsLetter((char)c))
			{
				while (char.IsLetterOrDigit((char)input.LA(1)) || input.LA(1) == '_')
					input.Consume();
				int iKeyword;
				string text = input.Substring(state.tokenStartCharIndex, input.Index - state.tokenStartCharIndex).ToUpperInvariant();
				state.type = m_Keywords.TryGetValue(text, out iKeyword) ? iKeyword : ID;
			}
			else if (c >= '0' && c <= '9')
			{
				while (input.LA(1) >= '0' && input.LA(1) <= '9')
					input.Consume();
				state.type = NUMBER;
			}
			else if (c == '\'')
			{
				input.Consume();
				while (input.LA(1) != '\'' || input.LA(2) == '\'')
				{
					if (input.LA(1) == CharStreamConstants.EndOfFile)
						throw new MismatchedTokenException('\'', input);
					if (input.LA(1) == '\'')
						input.Consume();
					input.Consume();
				}
				input.Consume();
				state.type = STRING_LITERAL;
			}
			else if (c == ':')
				Operator(input.LA(2) == '=' ? 2 : 1, input.LA(2) == '=' ? ASSIGNOP : COLON);
			else if (c == '<')
				Operator(input.LA(2) == '=' || input.LA(2) == '>' ? 2 : 1, RELOP);
			else if (c == '>')
				Operator(input.LA(2) == '=' ? 2 : 1, RELOP);
			else if (c == '=')
				Operator(1, RELOP);
			else
			{
				switch (c)
				{
					case ';': Operator(1, SEMI); break;
					case ',': Operator(1, COMMA); break;
					case '(': Operator(1, LPAREN); break;
					case ')': Operator(1, RPAREN); break;
					case '.': Operator(1, DOT); break;
					case '*': Operator(1, STAR); break;
					case '/': Operator(1, DIV); break;
					case '+': Operator(1, PLUS); break;
					case '-': Operator(1, MINUS); break;
					default: throw new NoViableAltException("", 0, 0, input);
				}
			}
		}

		/// <summary> A lexer error gets the offending character as its token and goes to the parser </summary>
		public override void ReportError(RecognitionException e_)
		{
			CommonToken token = new CommonToken(input, TokenTypes.Invalid, TokenChannels.Default, input.Index, input.Index);
			token.Line = e_.Line;
			token.CharPositionInLine = e_.CharPositionInLine;
			e_.Token = token;
			if (m_ErrorSink != null)
				m_ErrorSink(e_);
		}

		private void Operator(int iLength_, int iType_)
		{
			for (int i = 0; i < iLength_; i++)
				input.Consume();
			state.type = iType_;
		}

		private void SkipComment(string rEnd_)
		{
			input.Consume();
			while (true)
			{
				if (input.LA(1) == CharStreamConstants.EndOfFile)
					throw new MismatchedTokenException(rEnd_[0], input);
				if (input.LA(1) == rEnd_[0] && (rEnd_.Length == 1 || input.LA(2) == rEnd_[1]))
					break;
				input.Consume();
			}
			for (int i = 0; i < rEnd_.Length; i++)
				input.Consume();
			Skip();
		}
	}
}
