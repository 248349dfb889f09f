/*
 * Makes Math.Pow callable from interpreted trading-system scripts as "Pow", with two real
 * parameters x and y and a real result.
 */
using System;

namespace Privibex
{
/// <summary>
/// Zusammenfassung für FunctionPow.
/// </summary>
internal sealed class C_FunctionPow : C_RuntimeFunction
{
	public	C_FunctionPow()
		:	base("Pow", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
	{
		Parameter.Add(new C_RuntimeVariableReal("x"));
		Parameter.Add(new C_RuntimeVariableReal("y"));
	}
	
	public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	{
		// Parameter is read only after FillParameter has run for this source and day.
		rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
		
		rProcedureCall_.GetResult().SetDoubleValue
			(Math.Pow(Parameter[0].GetDoubleValue(), Parameter[1].GetDoubleValue()));
	}
}
}
