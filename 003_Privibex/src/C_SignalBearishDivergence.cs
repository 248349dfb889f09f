/*
 * Defines a built-in signal that takes a main indicator, a divergence indicator and a period
 * count. It gets the relative highs of the divergence indicator over the periods, searches where
 * the main indicator deviates from them, then moves each hit forward past iPeriods_ further
 * non-NaN values of the main indicator. Results are cached by both indicators' hashes and the
 * period count.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_SignalBearishDivergence.
	/// </summary>
	public class C_SignalBearishDivergence : C_RuntimeSignal
	{
		public C_SignalBearishDivergence() : base("BearishDivergence")
		{
			// ExecuteFunction reads the parameters by position (0, 1, 2), so this order must not
			// change.
			this.Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
			this.Parameter.Add(new C_RuntimeVariableIndicator("DivergenceIndicator"));
			this.Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));
			this.CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_,iDayIndex_);
			rProcedureCall_.GetResult().SetSignalIndices(this.GetIndexArray(rIndicatorSource_,
				Parameter[0].GetIndicatorValues(),Parameter[1].GetIndicatorValues(),Parameter[2].GetIntValue()));
		}

		public C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rIndicator_, C_IndicatorValues rDivergenceIndicator_, int iPeriods_)
		{
			// A period count below 1 is rejected before any cache lookup.
			if (iPeriods_<1)
				throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));			// Fehlermeldung

			C_MemorySerialisator MemorySerialisator = new C_MemorySerialisator();
			MemorySerialisator.Write(rIndicator_.HashCode);
			MemorySerialisator.Write(rDivergenceIndicator_.HashCode);
			MemorySerialisator.Write(iPeriods_);
			// This lookup also creates the cache dictionary that the Add below needs.
			C_IndexArray HighIndicesArray = this.GetIndexArray(MemorySerialisator);
			if (HighIndicesArray != null)
				return HighIndicesArray;

			C_RelHighLows RelHighLows = rIndicatorSource_.GetRelHighLows(true,iPeriods_,rDivergenceIndicator_);
			C_SearchDeviation HighIndices = new C_SearchDeviation(RelHighLows,rIndicator_);
			
			C_IndexArray Indizes = HighIndices.DeviationIndizes;
			// Each hit is shifted in place. Take a hit at 10 with periods 2: if the main indicator
			// is NaN at 11 and valid at 12 and 13, the hit moves to 13. If too few valid bars
			// follow, the index stays unchanged.
			for(int j=0;j<Indizes.Length;j++)
			{
				int k = 1;
				int iCorrectPeakCount=0;
				int i=Indizes[j]+1;
				for(;i<rIndicator_.Length;i++,k++)
				{
					if(double.IsNaN(rIndicator_[i])) continue;
					if((++iCorrectPeakCount)==iPeriods_) 
					{
						Indizes[j] += k;
						break;
					}
				}
			}
			mp_IndexArrayAndParameter.Add(MemorySerialisator,Indizes);
			return Indizes;
		}
	}
}
