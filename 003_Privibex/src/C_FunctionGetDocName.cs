/*
 * Interpreter function GetDocName, which takes no parameters and writes the document name of the
 * current indicator source into the call's string result.
 */
namespace Privibex
{
	public sealed class C_FunctionGetDocName : C_RuntimeFunction
	{
		public C_FunctionGetDocName() :
			base("GetDocName", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
		{
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetStringValue(GetValue(rIndicatorSource_));
		}
		public string GetValue(C_IndicatorSource rIndicatorSource_)
		{
			return rIndicatorSource_.GetDocName();
		}
	}
}
