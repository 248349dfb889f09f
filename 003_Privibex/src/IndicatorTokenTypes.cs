/*
 * Fixed token-type numbers shared by the indicator grammar's lexer and parser, which compare token
 * types against these constants. Values 1 and 3 are ANTLR's reserved EOF and null-tree-lookahead
 * types, and the grammar's own types begin at 4. Renumbering an entry breaks recognition unless
 * the lexer and parser use the same values.
 */
namespace Privibex
{
	// OPTIONS
	// language=CSharp
	public class IndicatorTokenTypes
	{
		public const int EOF = 1;
		public const int NULL_TREE_LOOKAHEAD = 3;
		/// <summary>
		/// From VAR to DOWNTO, the entries are the language's reserved words, such as the type
		/// names and the control keywords.
		/// </summary>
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
		/// <summary>
		/// Entries 27 to 36 carry an N prefix and are used as node types rather than as words in
		/// the source text.
		/// </summary>
		public const int NV_Const = 27;
		public const int NFloat = 28;
		public const int NVar_Declaration = 29;
		public const int NParameter_Specification = 30;
		public const int NCompound_Statement = 31;
		public const int NIF_Statement = 32;
		public const int NFunction_Declaration = 33;
		public const int NFunctionCall = 34;
		public const int NAssignment_Statement = 35;
		public const int NUnary = 36;
		/// <summary>
		/// From here on, the entries cover white space, punctuation, operators, comments, and
		/// identifier, number and string literals.
		/// </summary>
		public const int WS_ = 37;
		public const int SEMI = 38;
		public const int COMMA = 39;
		public const int COLON = 40;
		public const int LPAREN = 41;
		public const int RPAREN = 42;
		public const int DOT = 43;
		public const int ML_COMMENT = 44;
		public const int RELOP = 45;
		public const int STAR = 46;
		public const int DIV = 47;
		public const int PLUS = 48;
		public const int MINUS = 49;
		public const int ASSIGNOP = 50;
		public const int DIGIT = 51;
		public const int LETTER = 52;
		public const int ID = 53;
		public const int NUMBER = 54;
		public const int STRING_LITERAL = 55;
	}
}
