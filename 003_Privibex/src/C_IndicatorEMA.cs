/*
 * Runtime indicator "EMA" that smooths an indicator series over a real-valued period count. It
 * caches each result under the input series' hash code and the period count.
 */
using Privibex.Resources;

namespace Privibex
{
    public sealed class C_IndicatorEMA : C_RuntimeIndicator
    {
        public C_IndicatorEMA() : base("EMA")
        {
            Parameter.Add(new C_RuntimeVariableIndicator(C_RM.GetString("IDS_INDICATOR_VALUES")));
            Parameter.Add(new C_RuntimeVariableReal(C_RM.GetString("IDS_PERIODS")));
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetIndicatorValues(GetValues(Parameter[0].GetIndicatorValues(), Parameter[1].GetDoubleValue()));
        }

        public C_IndicatorValues GetValues(C_IndicatorValues rIndicatorValues_, double dPeriods_)
        {
            // Fractional periods are allowed, so 1.5 passes, but anything below 1.0, such as 0.5,
            // throws.
            if (dPeriods_ < 1.0) throw new System.Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));

            // Key order is input hash first and then periods. A repeat call with the same series
            // and periods returns the stored values without recomputing them.
            C_MemorySerialisator hWriter = new C_MemorySerialisator();
            hWriter.Write(rIndicatorValues_.HashCode);
            hWriter.Write(dPeriods_);
            C_IndicatorValues hIndicatorValues = GetIndicatorValues(hWriter);
            if (hIndicatorValues == null)
            {
                hIndicatorValues = C_MovingAverage.EMA(rIndicatorValues_, dPeriods_, true);
                mp_ValuesAndParameter.Add(hWriter, hIndicatorValues);
            }
            return hIndicatorValues;
        }
    }
}
