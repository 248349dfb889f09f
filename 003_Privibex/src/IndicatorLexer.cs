/*
 * Turns the character stream into tokens for IndicatorParser. Each call of mTokens recognises one
 * token from the next one or two characters and sets state.type, or calls Skip for white space and
 * comments. Keywords are case-insensitive, numbers are digit runs only, and string literals keep
 * their quotes. ReportError turns errors into an invalid token for the sink that the parser
 * installs.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using static Privibex.IndicatorTokenTypes;

namespace Privibex
{
	/// <summary>
	/// Lexer of the program's language. Token numbers are those of IndicatorTokenTypes; white space and
	/// comments ({ ... }, (* ... *) and /* ... */) are skipped. Errors go to the parser that reads the tokens.
	/// </summary>
	public class IndicatorLexer : Lexer
	{
		#region Token types
		// Statement node types the statement factory switches on; the other token types are those of
		// IndicatorTokenTypes
		public const int IF = IndicatorTokenTypes.IF;
		/// <summary>
		/// These aliases let the parser and the statement factory use one set of names; some map to
		/// numbers named differently, such as EMPTY_STATEMENT, which is NUnary, and PROCEDURE_CALL,
		/// which is ID.
		/// </summary>
		public const int WHILE = IndicatorTokenTypes.WHILE;
		public const int BEGIN = IndicatorTokenTypes.BEGIN;
		public const int FOR = IndicatorTokenTypes.FOR;
		public const int STATEMENT_LIST = IndicatorTokenTypes.NAssignment_Statement;
		public const int ASSIGNMENT = IndicatorTokenTypes.ASSIGNOP;
		public const int PROCEDURE_CALL = IndicatorTokenTypes.ID;
		public const int EMPTY_STATEMENT = IndicatorTokenTypes.NUnary;
		#endregion

		/// <summary>
		/// Looked up with the upper-cased word, so begin, Begin and BEGIN all give BEGIN; TRUE and
		/// FALSE map to PTRUE and PFALSE.
		/// </summary>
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
				// The word is upper-cased only for the lookup, and the token text keeps its case:
				// MyVar_2 becomes ID and Then becomes THEN.
				string text = input.Substring(state.tokenStartCharIndex, input.Index - state.tokenStartCharIndex).ToUpperInvariant();
				state.type = m_Keywords.TryGetValue(text, out iKeyword) ? iKeyword : ID;
			}
			else if (c >= '0' && c <= '9')
			{
				// No decimal point is read here; 3.5 arrives as NUMBER DOT NUMBER and the parser
				// joins them.
				while (input.LA(1) >= '0' && input.LA(1) <= '9')
					input.Consume();
				state.type = NUMBER;
			}
			else if (c == '\'')
			{
				input.Consume();
				// Runs until a single quote that is not doubled; a doubled quote is consumed as a
				// pair, so 'a''b' ends at its last quote. End of input inside the literal throws.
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
					// Any other character ends in NoViableAltException, which reaches ReportError.
					default: throw new NoViableAltException("", 0, 0, input);
				}
			}
		}

		/// <summary> A lexer error gets the offending character as its token and goes to the parser </summary>
		public override void ReportError(RecognitionException e_)
		{
			// The invalid token covers only the current input index and takes the exception's line
			// and column, so the parser can report the position; without a sink nothing further
			// happens.
			CommonToken token = new CommonToken(input, TokenTypes.Invalid, TokenChannels.Default, input.Index, input.Index);
			token.Line = e_.Line;
			token.CharPositionInLine = e_.CharPositionInLine;
			e_.Token = token;
			if (m_ErrorSink != null)
				m_ErrorSink(e_);
		}

		/// <summary>
		/// Consumes iLength_ characters and sets the type; it gets 2 for :=, &lt;=, &lt;&gt; and
		/// &gt;=, and 1 otherwise, so a lone : is COLON.
		/// </summary>
		private void Operator(int iLength_, int iType_)
		{
			for (int i = 0; i < iLength_; i++)
				input.Consume();
			state.type = iType_;
		}

		private void SkipComment(string rEnd_)
		{
			// Only the opener's first character is consumed here; the scan stops at the first
			// closing marker, so comments do not nest, and an unterminated one throws at end of
			// input.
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
