/*
 * Token-type numbers of the interpreter's grammar, kept as named constants so code can compare a
 * token's type against a name instead of a bare number.
 */
namespace Privibex
{
	/// <summary>
	/// Token numbers under the names C_Interpreter_Error.TokenName shows in error messages
	/// </summary>
	internal static class AmiBrokerSyntaxParser
	{
		/// <summary>
		/// Numbering starts at 4 and skips 10. Any value here has to stay equal to the number the
		/// lexer gives that token, or keywords get the wrong name.
		/// </summary>
		public const int VAR = 4;
		public const int INTEGER = 5;
		public const int BOOLEAN = 6;
		public const int REAL = 7;
		public const int INDICATOR = 8;
		public const int SIGNAL = 9;
		public const int FUNCTION = 11;
		public const int BEGIN = 12;
		public const int END = 13;
		public const int IF = 14;
		public const int THEN = 15;
		public const int ELSE = 16;
		public const int WHILE = 17;
		public const int DO = 18;
		public const int NOT = 19;
		public const int TRUE = 20;
		public const int FALSE = 21;
		public const int AND = 22;
		public const int OR = 23;
		public const int TO = 24;
		public const int FOR = 25;
		public const int DOWNTO = 26;
		/// <summary>
		/// The T__ constants keep their numbers as they stand; 34 and 36 have no constant in this
		/// class.
		/// </summary>
		public const int T__27 = 27;
		public const int T__28 = 28;
		public const int T__29 = 29;
		public const int T__30 = 30;
		public const int T__31 = 31;
		public const int T__32 = 32;
		public const int T__33 = 33;
		public const int T__35 = 35;
		public const int T__37 = 37;
		public const int T__38 = 38;
		public const int T__39 = 39;
		public const int T__40 = 40;
		public const int T__41 = 41;
		public const int T__42 = 42;
		public const int T__43 = 43;
		public const int T__44 = 44;
		public const int T__45 = 45;
		public const int T__46 = 46;
		public const int T__47 = 47;
		public const int T__48 = 48;
		public const int T__49 = 49;
		/// <summary>
		/// ASSIGNMENT and the character classes continue the sequence after T__49, from 50 up to
		/// NUMBER at 54.
		/// </summary>
		public const int ASSIGNMENT = 50;
		public const int DIGIT = 51;
		public const int ALPHA = 52;
		public const int ID = 53;
		public const int NUMBER = 54;
	}
}
