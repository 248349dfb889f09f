/*
 * Builds a per-day index over a set of securities and hands it to a procedure call's result. For
 * each day it averages the closes, weighting each by close times volume, over the securities that
 * have both values. The series is computed on the first request and kept for every later call.
 */
using System.Collections.Generic;
using Privibex;
namespace SecuritiesIndex
{
internal class C_SecuritiesIndex : C_RuntimeIndicator
{
    private C_IndicatorValues mp_IndicatorValues;

    public C_SecuritiesIndex() : base("SI")
    {
        CalcName();
    }

    public override void ExecuteFunction(
        C_IndicatorSource rIndicatorSource_, int iDayIndex_,
        C_RuntimeProcedureCall rProcedureCall_)
    {
        rProcedureCall_.GetResult().SetIndicatorValues(GetValues(rIndicatorSource_));
    }

    public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
    {
        // Once the field is set, later calls ignore the source passed in.
        if (mp_IndicatorValues == null)
        {
            List<C_TestSecurity> vSecurities = GetSecurities(rIndicatorSource_);
            var vClose = new C_IndicatorValues[vSecurities.Count];
            var vVolume = new C_IndicatorValues[vSecurities.Count];
            for (int i = 0; i < vSecurities.Count; i++)
            {
                vClose[i] = vSecurities[i].CloseArray;
                vVolume[i] = vSecurities[i].IndicatorSource.GetVolumeArray();
            }
            // The day count comes from the first security, so at least one security is needed, and
            // every series must be at least that long.
            int iLength = vClose[0].Length;
            mp_IndicatorValues = new C_IndicatorValues(iLength);
            for (int j = 0; j < mp_IndicatorValues.Length; j++)
            {
                int iCount = 0;
                double dVolumeSum = 0;
                double dAmountSum = 0;
                for (int i = 0; i < vClose.Length; i++)
                {
                    double dClose = vClose[i][j];
                    double dVolume = vVolume[i][j];
                    if (!double.IsNaN(dClose) && !double.IsNaN(dVolume))
                    {
                        dVolumeSum += dClose * dVolume;
                        dAmountSum += dClose * dClose * dVolume;
                        iCount++;
                    }
                }
                // A day needs at least 90% of the securities to contribute; with 20 securities, 18
                // are required.
                if (dVolumeSum > 0 && iCount * 10 >= vClose.Length * 9)
                {
                    // Example with closes 10 and 20, each with volume 1: 500 / (30 * 2) ≈ 8.33.
                    mp_IndicatorValues[j] = dAmountSum / (dVolumeSum * iCount);
                }
            }
        }
        return mp_IndicatorValues;
    }
}
}
