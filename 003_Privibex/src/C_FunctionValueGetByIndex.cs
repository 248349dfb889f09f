/*
 * Implements the script function "ValueGetByIndex", which returns the Index-th entry of a named
 * value series held in the depot's value container. The depot is fixed at construction, and the
 * lookup is refused while an indicator calculation is running.
 */
using System;

namespace Privibex
{
/// <summary>
/// Zusammenfassung für FunctionValueGetByIndex.
/// </summary>
public sealed class C_FunctionValueGetByIndex : C_RuntimeFunction
{
	private C_Depot mr_Depot;

	public C_FunctionValueGetByIndex(C_Depot pDepot_)
		:	base("ValueGetByIndex", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
	{
		mr_Depot	= pDepot_;
		Parameter.Add(new C_RuntimeVariableChar("ValueName"));
		Parameter.Add(new C_RuntimeVariableInt("Index"));
	}

	public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	{
		rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

		rProcedureCall_.GetResult().SetDoubleValue
			(GetValue(rIndicatorSource_, Parameter[0].GetStringValue(), Parameter[1].GetIntValue()));
	}

	public double GetValue(C_IndicatorSource rIndicatorSource_, string rValueName_, int iIndex_)
	{
		// The level rises only during system tests (see IncIndicatorCalcLevel), so this error is
		// raised when the function is called from inside an indicator calculation there.
		if(rIndicatorSource_.IndicatorCalcLevel > 0)
			throw new Exception(global::Privibex.Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));

		// The name is upper-cased before lookup, and Index is 1-based in scripts, so Index 1 reads
		// entry 0.
		return mr_Depot.ValueContainer.GetValueByIndex(rValueName_.ToUpper(), iIndex_ - 1);
	}
}
}
