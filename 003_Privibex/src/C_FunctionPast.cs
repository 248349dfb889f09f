/*
 * ExecuteFunction fills the indicator and Periods parameters and stores the result of the static
 * GetValue. GetValue walks back from the current day, counting only non-NaN values, and returns
 * the value at which the count reaches Periods.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
  /// <summary>
  /// The value of the indicator Periods values back; NaN values are not counted
  /// </summary>
  public sealed class C_FunctionPast : C_RuntimeFunction
  {
    public C_FunctionPast() : base("Past", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
    {
      Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
      Parameter.Add(new C_RuntimeVariableInt("Periods"));
    }

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                         int iDayIndex_,
                                         C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

      rProcedureCall_.GetResult().SetDoubleValue(GetValue(iDayIndex_,
                                                          Parameter[0].GetIndicatorValues(),
                                                          Parameter[1].GetIntValue()));
    }

    public static double GetValue(int iDayIndex_,
                           C_IndicatorValues rIndicatorValues_,
                           int iPeriods_)
    {
      // Only negative Periods are rejected; 0 is valid and returns the newest non-NaN value at or
      // before the day.
      if (iPeriods_ < 0)
      {
        throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
      }

      while (iDayIndex_ >= 0)
      {
        if (!double.IsNaN(rIndicatorValues_[iDayIndex_]))
        {
          // With values 2, 7, NaN, 9 at days 0 to 3 and Periods 1: 9 brings Periods to 0, NaN is
          // skipped, and 7 is returned.
          if (iPeriods_ == 0)
          {
            return rIndicatorValues_[iDayIndex_];
          }
          --iPeriods_;
        }
        --iDayIndex_;
      }
      // Reached when the walk passes day 0 with too few non-NaN values.
      return double.NaN;
    }
  };
}
