/*
 * Signal TempRelHigh takes two parameters, an indicator series and a period count. ExecuteFunction
 * fills the parameters and stores as the call's result the day indices where the value is a
 * relative high. GetIndexArray caches each result under a key buffer made of the series hash code
 * and the period count, and computes TempRelHigh only when the key is not found. TempRelHigh marks
 * day x when none of the last nPeriods non-NaN values before it is greater than or equal to its
 * own value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
    public class C_SignalTempRelHigh : C_RuntimeSignal
    {
        public C_SignalTempRelHigh() : base("TempRelHigh") {
            Parameter.Add(new C_RuntimeVariableIndicator(C_RM.GetString("IDS_INDICATOR_VALUES")));
            Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_) {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetSignalIndices(GetIndexArray(Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue()));
        }

        public C_IndexArray GetIndexArray(C_IndicatorValues rIndicatorValues_, int iPeriods_) {
            // Periods below 1 are rejected before any lookup or caching.
            if (iPeriods_ < 1) {
                throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
            }

            // Datenbasis suchen
            C_MemorySerialisator Buffer = new C_MemorySerialisator();
            // The key is the series hash code followed by the period count.
            Buffer.Write(rIndicatorValues_.HashCode);
            Buffer.Write(iPeriods_);
            C_IndexArray mp_IndexArray = GetIndexArray(Buffer);

            // Indextabelle auf Vorhandensein pruefen.
            if (mp_IndexArray == null) {
                // Wenn nicht gefunden, neu berechnen
                mp_IndexArray = TempRelHigh(rIndicatorValues_, iPeriods_);
                // Stored after computation, so later calls with the same key return this same
                // C_IndexArray object.
                mp_IndexArrayAndParameter.Add(Buffer, mp_IndexArray);
            }
            return mp_IndexArray;
        }

        public static C_IndexArray TempRelHigh(C_IndicatorValues rIndicator_, int nPeriods_) {
            List<int> LongTempRelIndex = new List<int>();

            // Alle Tage betrachten
            for (int x = nPeriods_; x < rIndicator_.Length; x++) {
                // Signal vorhanden?
                double dQuote = rIndicator_[x];
                // Days before index nPeriods are never tested, and NaN days never produce a
                // signal.
                if (!double.IsNaN(dQuote)) {
                    // vorangegangene Tage betrachten auf eine hoehere 
                    // Quote hin.
                    // Diese darf vor max <nPeriods_> Tagen liegen.
                    int nInvalid = 0;
                    bool bHigherFound = false;
                    // Example with periods 2 and values 5, NaN, 3, 4: at x=3 the scan sees 3
                    // (lower, count 1), skips the NaN, then sees 5, which is at least 4, so there
                    // is no signal. With values 5, 2, 3, 4 the scan sees 3 and 2, both lower,
                    // reaches count 2 and stops, so day 3 signals.
                    for (int i = (int)x - 1; i >= 0; i--) {
                        double dOldQuote = rIndicator_[i];
                        if (!double.IsNaN(dOldQuote)) {
                            // An equal earlier value also blocks the signal, so only strictly
                            // higher values count as new highs.
                            if (dOldQuote >= dQuote) {
                                bHigherFound = true;
                                break;
                            }
                            nInvalid++;

                            // Only non-NaN days count toward the window, so NaN gaps lengthen the
                            // scan back in time; reaching index 0 with fewer values still yields a
                            // signal.
                            if (nInvalid == nPeriods_) {
                                break;
                            }
                        }
                    }
                    if (!bHigherFound) {
                        LongTempRelIndex.Add(x);
                    }
                }
            }

            return new C_IndexArray(LongTempRelIndex);
        }
    }
}
