/*
 * Runtime indicator "TrueLow" that returns the source's real-low array unchanged, with no
 * parameters and no caching.
 */
namespace Privibex
{
    public sealed class C_IndicatorRealLow : C_RuntimeIndicator
    {
        public C_IndicatorRealLow() : base("TrueLow")
        {
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, GetValues(rIndicatorSource_));
        }

        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
        {
            return rIndicatorSource_.GetRealLowArray();
        }
    }
}
