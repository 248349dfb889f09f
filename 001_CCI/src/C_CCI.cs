/*
 * Computes an oscillator for each bar from the close, high and low arrays of an indicator source,
 * caching results per period count and close data. ExecuteFunction fills the runtime parameters,
 * then calls GetValues, which checks the cache before calling CalcValues. CalcValues averages the
 * three prices into a typical price and takes a moving average of it. It then scales each typical
 * price's distance from that average by the mean absolute deviation.
 */
using Privibex;
using System;

namespace CCI
{
    public class C_CCI : C_RuntimeIndicator
    {
        public C_CCI()
            : base("CCI")
        {
            // This is the only parameter, and ExecuteFunction reads it as Parameter[0].
            this.Parameter.Add(new C_RuntimeVariableInt("Periods"));
            CalcName();
        }

        #region "Laufzeitfunktionen (vom Eusdoni-Compiler generiert)"
        /// <summary>
        ///  Führt die Indikatorfunktion aus
        /// </summary>
        public override void ExecuteFunction(
            C_IndicatorSource rIndicatorSource_,
            int iDayIndex_,
            C_RuntimeProcedureCall rProcedureCall_)
        {
            // Parameter values must be filled for this call before Parameter[0] is read below.
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            rProcedureCall_.GetResult()
                .SetIndicatorValues(GetValues(rIndicatorSource_, this.Parameter[0].GetIntValue()));
        }
        #endregion

        #region "eigentlicher Indikator"
        public C_IndicatorValues GetValues(
            C_IndicatorSource rIndicatorSource_, int iPeriods_)
        {
            // A positive period count gives the deviation loop and its divisor a positive length.
            if (iPeriods_ < 1)
            {
                throw new Exception("Die Zeiteinheit ist kleiner als 1");
            }

            C_MemorySerialisator LocalMemorySerialisator = new C_MemorySerialisator();

            // The cache key holds only the period count and the close array's hash, so the high
            // and low arrays do not affect it.
            LocalMemorySerialisator.Write(iPeriods_);
            LocalMemorySerialisator.Write(rIndicatorSource_.GetCloseArray().HashCode);

            C_IndicatorValues LocalIndicatorValues = GetIndicatorValues(LocalMemorySerialisator);

            // On a cache hit, the stored values are returned without recalculation.
            if (LocalIndicatorValues != null)
            {
                return LocalIndicatorValues;
            }

            // eigentliche Berechnung
            LocalIndicatorValues = CalcValues(rIndicatorSource_, iPeriods_);

            this.mp_ValuesAndParameter.Add(LocalMemorySerialisator, LocalIndicatorValues);

            return LocalIndicatorValues;
        }

        /// <summary>
        /// Berechnet die Indikatorenwerte
        /// </summary>
        /// <returns>Die Werte des Indikators</returns>
        private C_IndicatorValues CalcValues(
            C_IndicatorSource rIndicatorSource_,
            int iPeriods_)
        {
            // Preise ermitteln
            C_IndicatorValues LocalPreis1 = rIndicatorSource_.GetCloseArray();
            C_IndicatorValues LocalPreis2 = rIndicatorSource_.GetHighArray();
            C_IndicatorValues LocalPreis3 = rIndicatorSource_.GetLowArray();

            int iSize = LocalPreis1.Length;

            // Rückgabearray berechnen
            C_IndicatorValues LocalResult = new C_IndicatorValues(iSize);

            // Caclulate typical price
            C_IndicatorValues TpPreis = new C_IndicatorValues(iSize);

            int i;

            for (i = 0; i < iSize; i++)
            {
                // For example, close 10, high 12 and low 8 give a typical price of 10.
                TpPreis[i] = (LocalPreis1[i] + LocalPreis2[i] + LocalPreis3[i]) / 3;
            }

            // calc moving average
            C_IndicatorValues EMA = C_MovingAverage.MA(TpPreis, iPeriods_);

            // calc CCI
            for (i = 0; i < iSize; i++)
            {
                // Bars where the average is NaN produce NaN here.
                if (Double.IsNaN(EMA[i]))
                {
                    LocalResult[i] = Double.NaN;
                    continue;
                }

                int count = 0;
                int j = i;
                double Deviation = 0;

                // This walks back from bar i and sums iPeriods_ non-NaN typical prices, skipping
                // NaN entries, so the window can reach past iPeriods_ bars.
                while (count < iPeriods_)
                {
                    if (!Double.IsNaN(TpPreis[j]))
                    {
                        count++;
                        Deviation += Math.Abs(EMA[i] - TpPreis[j]);
                    }
                    j--;
                }

                Deviation /= iPeriods_;

                // For example, a typical price of 12, an average of 10 and a mean deviation of 2
                // give 2 / 0.03 ≈ 66.67.
                LocalResult[i] = (TpPreis[i] - EMA[i]) / (0.015 * Deviation);
            }

            return LocalResult;
        }
        #endregion
    }
}
