/*
 * A runtime value that yields the leave quote at a given index from the indicator source, and
 * throws when it is read inside an indicator calculation (calc level above 0).
 */
namespace Privibex
{
  using global::Privibex.Resources;

  internal sealed class C_RuntimeValueLeaveQuote : C_RuntimeValue
  {
    public C_RuntimeValueLeaveQuote(I_SerializeRead rBuffer_)
      :
      base(rBuffer_, E_TradingSystemType.LeaveQuote_Value)
    {
    }

    public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
    {
      if (rIndicatorSource_.IndicatorCalcLevel > 0)
        throw new System.Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL"));

      return rIndicatorSource_.GetLeaveQuote(iIndex_);
    }
  }
}
