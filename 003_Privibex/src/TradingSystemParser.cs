namespace Privibex
{
	/// <summary>
	/// The node types of expression trees under the names the value factory (C_ValueFactory) switches on;
	/// the values are those IndicatorParser emits
	/// </summary>
	internal static class TradingSystemParser
	{
		public const int FUNCTIONCALL = IndicatorLexer.NFunctionCall;
		public const int VARIABLE = IndicatorLexer.ID;
		public const int FLOATINGPOINT = IndicatorLexer.NFloat;
		public const int INTEGER = IndicatorLexer.NUMBER;
		public const int STRING = IndicatorLexer.STRING_LITERAL;
		public const int TERM_ADD = IndicatorLexer.PLUS;
		public const int TERM_SUBSTRACT = IndicatorLexer.MINUS;
		public const int FACTOR_MUL = IndicatorLexer.STAR;
		public const int FACTOR_DIV = IndicatorLexer.DIV;
		public const int UNARY_TERM = IndicatorLexer.NUnary;
		public const int NOT = IndicatorLexer.NOT;
		public const int PARAM_TRUE = IndicatorLexer.PTRUE;
		public const int PARAM_FALSE = IndicatorLexer.PFALSE;
		public const int FILTER_AND = IndicatorLexer.AND;
		public const int FILTER_OR = IndicatorLexer.OR;
		public const int LOGICTERM = IndicatorLexer.RELOP;
	}
}
