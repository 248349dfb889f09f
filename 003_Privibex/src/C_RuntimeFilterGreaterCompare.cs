
/*
 * Boolean filter that compares two runtime values for one day.
 */
#pragma warning disable 1591

namespace Privibex
{
    //
    // ----------------------------- class C_RuntimeFilterGreaterCompare -----------------------------
    //
    sealed class C_RuntimeFilterGreaterCompare:
        C_RuntimeFilterValueValueCompare
    {
        /* public methods */

        public C_RuntimeFilterGreaterCompare(
            I_SerializeRead rBuffer_)
            : base(rBuffer_, E_TradingSystemType.Filter_Greater)
        {
        }

        public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
        {
            // True only when the first value is strictly greater; a comparison with NaN is false,
            // so a missing value on either side yields false.
            return GetFirstValue().GetDoubleValue(rIndicatorSource_,iDayIndex_)>GetSecondValue().GetDoubleValue(rIndicatorSource_,iDayIndex_);
        }
    }
}
