/*
 * Lets scripts count the trend channels of an indicator at a given day. ExecuteFunction fills the
 * three parameters (indicator, periods, width in percent) and stores the integer count from
 * GetValue as the real-typed result.
 */
using System;

namespace Privibex
{
  public sealed class C_FunctionTrendChannelCount : C_RuntimeFunction
  {
    public C_FunctionTrendChannelCount() : base("TrendChannelCount", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
    {
      Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
      Parameter.Add(new C_RuntimeVariableInt("Periods"));
      Parameter.Add(new C_RuntimeVariableReal("Width"));
    } // constructor

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
      rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, iDayIndex_, Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue(), Parameter[2].GetDoubleValue()));
    } // ExecuteFunction

    public int GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_IndicatorValues rIndicator_, int iPeriods_, double dWidth_)
    {
      // Periods below 1 and widths of zero or less are rejected with an exception before any
      // channel is computed.
      if (iPeriods_ <= 0)
      {
        throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
      } // if
      if (dWidth_ <= 0.0)
      {
        throw new Exception(Resources.C_RM.GetString("IDS_WIDTH_LITTLER_OR_EQUAL_0"));
      } // if
      // The width percentage becomes a multiplier: a width of 5 gives 1.0 + 5/100 = 1.05.
      C_QuoteLines cTrends = rIndicatorSource_.GetTrendChannels(rIndicator_, iDayIndex_, iPeriods_, 1.0 + (dWidth_ / 100.0));
      return cTrends.Count;
    } // GetValue
  } // class
} // namespace
