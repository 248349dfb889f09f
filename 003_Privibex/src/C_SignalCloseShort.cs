/*
 * Provides the CloseShort runtime signal, which sets the call result to the indicator source's
 * stored CloseShort signal indices.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public class C_SignalCloseShort : C_RuntimeSignal
	{
		public C_SignalCloseShort() : base("CloseShort")
		{
			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,int iDayIndex_,C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_,GetIndexArray(rIndicatorSource_));
		}

        public static C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{
			// Throws when it is reached at an indicator calculation level above zero.
			if (rIndicatorSource_.IndicatorCalcLevel>0)
				throw new Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL"));
			return rIndicatorSource_.GetRuntimeSignalIndizes(E_RuntimeSignalType.CloseShort_Signal);
		}
	}
}
