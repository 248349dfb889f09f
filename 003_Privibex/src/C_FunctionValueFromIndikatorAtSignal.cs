/*
 * Implements the script function "IndicatorAtSignal", which reads an indicator's value a chosen
 * number of days before one of the latest occurrences of a signal. ExecuteFunction fills the four
 * parameters and passes them to the static GetValue, which does the search and returns NaN when no
 * such signal or day exists.
 */
using System;
using System.Text;

namespace Privibex
{
/// <summary>
/// Zusammenfassung für FunctionValueFromIndikatorAtSignal.
/// </summary>
public sealed class C_FunctionValueFromIndikatorAtSignal : C_RuntimeFunction
{
	public	C_FunctionValueFromIndikatorAtSignal()
		:	base("IndicatorAtSignal", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
	{
		Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
		Parameter.Add(new C_RuntimeVariableSignal("aSignal"));
		Parameter.Add(new C_RuntimeVariableInt("SignalIndex"));
		Parameter.Add(new C_RuntimeVariableInt("PastPeriods"));
	}

	public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	{
		rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

		rProcedureCall_.GetResult().SetDoubleValue
			(GetValue(iDayIndex_,
						Parameter[0].GetIndicatorValues(), Parameter[1].GetSignalIndices(),
						Parameter[2].GetIntValue(),		   Parameter[3].GetIntValue()));
	}

	public static double GetValue(int iDayIndex_, C_IndicatorValues rIndicator_, C_IndexArray rSignal_, int iSignalIndex_, int iPastPeriods_)
	{
		if(iSignalIndex_ < 0)
			throw new Exception(global::Privibex.Resources.C_RM.GetString("IDS_SIGNAL_INDEX_LITTLER_0"));

		if(iPastPeriods_ < 0)
			throw new Exception(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_0"));

		int iSignalPosition = 0;
		
		// The scan stops at the first signal whose day lies after iDayIndex_, so the position
		// before it is the latest signal up to the current day.
		for( ; iSignalPosition < rSignal_.Length; iSignalPosition++)
			if(rSignal_[iSignalPosition] > iDayIndex_)
				break;
		
		// SignalIndex counts backwards from that latest signal. Example: signals on days 3, 8 and
		// 12 with day 10 stop the scan at position 2; SignalIndex 0 gives signal 1 (day 8), and
		// PastPeriods 2 then reads the indicator at day 6.
		int iSignalNumber = iSignalPosition - 1 - iSignalIndex_;
		
		if(iSignalNumber >= 0 && iSignalNumber < rSignal_.Length)
		{
			int iDayNumber = rSignal_[iSignalNumber] - iPastPeriods_;
			if(iDayNumber >= 0)
				return rIndicator_[iDayNumber];

			return double.NaN;
		}
		
		return double.NaN;
	}
}
}
