/*
 * Runtime signal that marks bullish divergences: it finds relative lows of a divergence indicator,
 * searches deviations against the indicator values, and moves each hit forward by the given number
 * of periods. ExecuteFunction passes its three parameters, in constructor order, to GetIndexArray,
 * which caches its results per parameter combination.
 */
using System;
using System.Text;

#pragma warning disable 1591

namespace Privibex
{
    //
    // ----------------------------- class C_SignalBullishDivergence -----------------------------
    //
    public class C_SignalBullishDivergence:C_RuntimeSignal
    {
        /* public methods */

        public C_SignalBullishDivergence()
            :base("BullishDivergence")
        {
            Parameter.Add(new C_RuntimeVariableIndicator(Resources.C_RM.GetString("IDS_INDICATOR_VALUES")));
            Parameter.Add(new C_RuntimeVariableIndicator("DivergenceIndicator"));
            Parameter.Add(new C_RuntimeVariableInt(Resources.C_RM.GetString("IDS_PERIODS")));
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            // Evaluates the call's arguments for this day before the Parameter values are read.
            rProcedureCall_.FillParameter(rIndicatorSource_,iDayIndex_);

            rProcedureCall_.GetResult().SetSignalIndices(GetIndexArray(
                rIndicatorSource_,
                Parameter[0].GetIndicatorValues(),
                Parameter[1].GetIndicatorValues(),
                Parameter[2].GetIntValue()
                ));
        }

        public C_IndexArray GetIndexArray(
            C_IndicatorSource rIndicatorSource_,
            C_IndicatorValues rIndicator_,
            C_IndicatorValues rDivergenceIndicator_,
            int iPeriods_)
        {
            // Periods below 1 are rejected with an exception before any cache lookup.
            if(iPeriods_  < 1)
            {
                throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
            }

            // The cache key is both indicators' hash codes plus the period count; a hit returns
            // the stored array without recomputing.
            C_MemorySerialisator rParameterSerialisator = new C_MemorySerialisator();
            rParameterSerialisator.Write(rIndicator_.HashCode);
            rParameterSerialisator.Write(rDivergenceIndicator_.HashCode);
            rParameterSerialisator.Write(iPeriods_);
            C_IndexArray rArray = GetIndexArray(rParameterSerialisator);
            if(rArray!=null)
            {
                return rArray;
            }

            C_RelHighLows rRelLows= rIndicatorSource_.GetRelHighLows(false,iPeriods_,rDivergenceIndicator_);
            C_SearchDeviation rSearchDeviation = new C_SearchDeviation(rRelLows, rIndicator_);
            rArray = rSearchDeviation.DeviationIndizes;

            // Shifts each index to the bar holding the iPeriods_-th non-NaN value after it; for
            // example, index 10 with periods 2 and values NaN, 5, 6 at 11 to 13 becomes 13. If
            // fewer valid values follow, the index stays unchanged.
            for(int iIndex=0; iIndex<rArray.Length; iIndex++)
            {
                int iBarShift = 1;
                int iPerioden = 0;
                for(int iIndex2=(rArray[iIndex]+1); iIndex2<rIndicator_.Length;iIndex2++)
                {
                    if(!Double.IsNaN(rIndicator_[iIndex2]))
                    {
                        if(++iPerioden == iPeriods_)
                        {
                            rArray[iIndex] += iBarShift;
                            break;
                        }
                    }
                    ++iBarShift;
                }
            }

            mp_IndexArrayAndParameter.Add(rParameterSerialisator,rArray);
            return rArray;
        }
    }
}
