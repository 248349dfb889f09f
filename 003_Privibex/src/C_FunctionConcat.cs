/*
 * Interpreter function Concat takes two string parameters and returns them joined, first then
 * second, so Concat("ab", "cd") yields "abcd".
 */
using Privibex.Resources;

namespace Privibex
{
	sealed class C_FunctionConcat : C_RuntimeFunction
	{
		public C_FunctionConcat()
		: base("Concat", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
		{ Parameter.Add(new C_RuntimeVariableChar("Str1")) ;
      Parameter.Add(new C_RuntimeVariableChar("Str2")) ;
		}
		// internal functions -----------------------------------------------------------------------------------
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{ rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_) ;
			// FillParameter runs first, for this day, so that Parameter[0] and Parameter[1] hold
			// the call's arguments.
			rProcedureCall_.GetResult().SetStringValue(Parameter[0].GetStringValue() + Parameter[1].GetStringValue()) ;
		}
	}
}
