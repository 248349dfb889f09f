/*
 * Runtime indicator "DX" that takes a period count and returns the DX series from the source's
 * PDI/MDI computation. It caches results per period count and close array.
 */
using Privibex.Resources;

namespace Privibex
{
    public sealed class C_IndicatorDX : C_RuntimeIndicator
    {
        public C_IndicatorDX() : base("DX")
        {
            Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            rProcedureCall_.GetResult().SetIndicatorValues(GetValues
                (rIndicatorSource_,
                Parameter[0].GetIntValue()));
        }

        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, int iPeriods_)
        {
            // Periods below 1 are rejected before any cache lookup.
            if (iPeriods_ < 1) throw new System.Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));

            // The cache key is the serialized period count followed by the close array's hash
            // code. A different security or period count, such as 14 versus 20, therefore gets its
            // own entry.
            C_MemorySerialisator hWriter = new C_MemorySerialisator();
            hWriter.Write(iPeriods_);
            hWriter.Write(rIndicatorSource_.GetCloseArray().HashCode);
            C_IndicatorValues hIndicatorValues = GetIndicatorValues(hWriter);
            if (hIndicatorValues == null)
            {
                hIndicatorValues = rIndicatorSource_.GetPDI_MDI(iPeriods_).GetDX_Array();
                mp_ValuesAndParameter.Add(hWriter, hIndicatorValues);
            }
            return hIndicatorValues;
        }
    }
}
