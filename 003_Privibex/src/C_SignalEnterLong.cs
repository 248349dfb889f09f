/*
 * Runtime signal "EnterLong" that marks, in a procedure call's result, the day indices where the
 * enter-long signal fired, taken from the indicator source.
 */
using System;
using Antlr.Runtime.Tree;
using Antlr.Runtime;
using Privibex.Resources;

namespace Privibex
{
	public class C_SignalEnterLong : C_RuntimeSignal
	{
		public C_SignalEnterLong() : base("EnterLong")
		{
			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, Int32 iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_, GetIndexArray(rIndicatorSource_));
		}

		public static C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{
			// A calculation level above zero means the call comes from inside an indicator, where
			// signals may not be used, so it is rejected.
			if (0 < rIndicatorSource_.IndicatorCalcLevel)
			{
                throw new Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL"));
			}
			return rIndicatorSource_.GetRuntimeSignalIndizes(E_RuntimeSignalType.EnterLong_Signal);
		}
	}
}
