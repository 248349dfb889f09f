/*
 * Runtime filter that is true when the first value is greater than or equal to the second on the
 * given day, with both read as doubles. If either value is NaN, the comparison is false.
 */
namespace Privibex
{
  sealed class C_RuntimeFilterGreaterEqualCompare : C_RuntimeFilterValueValueCompare
  {
    public C_RuntimeFilterGreaterEqualCompare(I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.Filter_GreaterEqual)
    {
    }
    public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      return GetFirstValue().GetDoubleValue(rIndicatorSource_, iDayIndex_) >= GetSecondValue().GetDoubleValue(rIndicatorSource_, iDayIndex_);
    } // GetBoolValue
  } // class
} // namespace
