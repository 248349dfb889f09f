/*
 * Runtime signal named EnterShort. When it is executed, it stores the source's enter-short signal
 * indices in the procedure call's result.
 */
using System;

using Privibex.Resources;
using Antlr.Runtime.Tree;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_SignalEnterShort.
	/// </summary>
	public class C_SignalEnterShort : C_RuntimeSignal
	{
		public C_SignalEnterShort() : base("EnterShort")
		{
			CalcName();
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_, GetIndexArray(rIndicatorSource_));
		}
		/// <summary>
		/// Throws if IndicatorCalcLevel is above zero, so the indices are returned only at
		/// calculation level zero or below.
		/// </summary>
		public static C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{
			if (rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw (new Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL")));
			}
			return rIndicatorSource_.GetRuntimeSignalIndizes(E_RuntimeSignalType.EnterShort_Signal);
		}
	}
}
