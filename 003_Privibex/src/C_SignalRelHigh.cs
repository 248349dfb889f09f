/*
 * Provides the RelHigh signal. From an indicator series and a period count it produces the bar
 * indices at which each relative high reported by the indicator source is signalled. Results are
 * cached per indicator hash and period count.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
    sealed public class C_SignalRelHigh : C_RuntimeSignal
    {
        public C_SignalRelHigh() : base("RelHigh")
        {
            Parameter.Add(new C_RuntimeVariableIndicator(C_RM.GetString("IDS_INDICATOR_VALUES")));
            Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));

            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetSignalIndices(GetIndexArray(rIndicatorSource_, Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue()));
        }

        /// <summary>
        /// Moves each high index to the position of the iPeriods-th later non-NaN value, with
        /// Offset also counting NaNs. E.g. a high at 10 with periods 3, a NaN at 11 and values at
        /// 12 to 14 gives 14. A high without enough later values keeps its index.
        /// </summary>
        public C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rIndicator_, int iPeriods_)
        {
            if (iPeriods_ < 1) throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));

            // The key combines the indicator's hash code and the period count. A hit returns the
            // cached array, which is already shifted.
            C_MemorySerialisator pHashKey = new C_MemorySerialisator();
            pHashKey.Write(rIndicator_.HashCode);
            pHashKey.Write(iPeriods_);

            C_IndexArray lIndexArrayOld = GetIndexArray(pHashKey);
            if (lIndexArrayOld != null) return lIndexArrayOld;
            
            C_IndexArray pIndexArray = new C_IndexArray(rIndicatorSource_.GetHighLowIndizes(true, iPeriods_, rIndicator_));

            for (int i = 0; i < pIndexArray.Length; i++)
            {
                int Offset = 1;
                int Count  = 0;
                for (int iIndex = pIndexArray[i] + 1; iIndex < rIndicator_.Length; iIndex++)
                {
                    if (!double.IsNaN(rIndicator_[iIndex]))
                    {
                        Count++;
                        if(Count == iPeriods_)
                        {
                            pIndexArray[i] += Offset;
                            break;
                        }
                    }
                    Offset++;
                }
            }

            mp_IndexArrayAndParameter.Add(pHashKey, pIndexArray);

            return pIndexArray;           
        }
    }
}
