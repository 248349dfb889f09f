namespace Privibex
{
	/// <summary>
	/// The node types of expression trees under the names the value factory (C_ValueFactory) switches on;
	/// the values are those IndicatorParser emits
	/// </summary>
	internal static class TradingSystemParser
	{
		public const int FUNCTIONCALL = IndicatorTokenTypes.NFunctionCall;
		public const int VARIABLE = IndicatorTokenTypes.ID;
		public const int FLOATINGPOINT = IndicatorTokenTypes.NFloat;
		public const int INTEGER = IndicatorTokenTypes.NUMBER;
		public const int STRING = IndicatorTokenTypes.STRING_LITERAL;
		public const int TERM_ADD = IndicatorTokenTypes.PLUS;
		public const int TERM_SUBSTRACT = IndicatorTokenTypes.MINUS;
		public const int FACTOR_MUL = IndicatorTokenTypes.STAR;
		public const int FACTOR_DIV = IndicatorTokenTypes.DIV;
		public const int UNARY_TERM = IndicatorTokenTypes.NUnary;
		public const int NOT = IndicatorTokenTypes.NOT;
		public const int PARAM_TRUE = IndicatorTokenTypes.PTRUE;
		public const int PARAM_FALSE = IndicatorTokenTypes.PFALSE;
		public const int FILTER_AND = IndicatorTokenTypes.AND;
		public const int FILTER_OR = IndicatorTokenTypes.OR;
		public const int LOGICTERM = IndicatorTokenTypes.RELOP;
	}
}
