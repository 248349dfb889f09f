/*
 * Interpreter function GetDocPath takes no parameters and returns the DocPath of the current
 * indicator source as a string. The static GetValue lets other code read the same value without a
 * procedure call.
 */
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_FunctionGetDocPath : C_RuntimeFunction
	{
		public C_FunctionGetDocPath()
		: base("GetDocPath", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
		{
		}
		// internal functions -----------------------------------------------------------------------------------
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{	rProcedureCall_.GetResult().SetStringValue(GetValue(rIndicatorSource_)) ;
		}
		// class functions --------------------------------------------------------------------------------------
		public static string GetValue(C_IndicatorSource rIndicatorSource_)
		{	return rIndicatorSource_.DocPath ;
		}
		// ------------------------------------------------------------------------------------------------------
	}
}
