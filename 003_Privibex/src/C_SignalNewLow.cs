/*
 * Provides a "NewLow" runtime signal that takes a set of indicator values and a period count, and
 * sets the call result's signal indices to what C_SignalTempRelLow.TempRelLow returns for them.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public class C_SignalNewLow: C_RuntimeSignal
	{
		public C_SignalNewLow(): base("NewLow")
		{
			Parameter.Add(new C_RuntimeVariableIndicator(C_RM.GetString("IDS_INDICATOR_VALUES")));
			Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));
			CalcName();
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetSignalIndices(GetIndexArray(
				Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue()));
		}

		public C_IndexArray GetIndexArray(C_IndicatorValues rIndicatorValues_, int iPeriods_)
		{
			if (iPeriods_ < 1)
			{
				throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
			}
			// The lookup key is the serialized hash code of the values plus the period count. A
			// stored array is reused for that key; otherwise it is computed and stored. A period
			// count below 1 throws before any lookup.
			C_MemorySerialisator lMemorySerialisator = new C_MemorySerialisator();
			lMemorySerialisator.Write(rIndicatorValues_.HashCode);
			lMemorySerialisator.Write(iPeriods_);
			C_IndexArray lResult = GetIndexArray(lMemorySerialisator);
			if (lResult == null)
			{
				lResult = C_SignalTempRelLow.TempRelLow(rIndicatorValues_, iPeriods_);
				mp_IndexArrayAndParameter.Add(lMemorySerialisator, lResult);
			}
			return lResult;
		}
	}
}
