/*
 * ExecuteFunction fills the indicator and Periods parameters and stores the result of the static
 * GetValue. GetValue walks back from the current day and gathers up to Periods non-NaN values,
 * using the day index itself as x. It then applies the least-squares slope formula to them.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
  /// <summary>
  /// The slope b of the least-squares line a + b * day through the last Periods values of the indicator; NaN values are not counted
  /// </summary>
  public sealed class C_FunctionLinearRegression_b : C_RuntimeFunction
  {
    public C_FunctionLinearRegression_b() : base("LinearRegression_b", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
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
      if (iPeriods_ < 1)
      {
        throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
      }

      // Sums of x (day index), y (value), x*y and x*x over the values used.
      double dSumX = 0, dSumY = 0, dSumXY = 0, dSumXX = 0;
      int iCount = 0;

      // Ends at day 0 or once Periods values are counted; skipped NaN days do not count.
      for (int i = iDayIndex_; i >= 0 && iCount < iPeriods_; --i)
      {
        double dY = rIndicatorValues_[i];
        if (double.IsNaN(dY))
        {
          continue;
        }
        dSumX += i;
        dSumY += dY;
        dSumXY += i * dY;
        // The cast keeps i * i from overflowing int once i passes 46340.
        dSumXX += (double)i * i;
        ++iCount;
      }

      // With values 1, 3, 5 at days 0, 1, 2: n=3, Σx=3, Σy=9, Σxy=13, Σxx=5, so the denominator is
      // 6, the numerator 12 and the slope 2.
      double dDenominator = iCount * dSumXX - dSumX * dSumX;
      // Fewer than two values have no slope and give NaN, as does a zero denominator.
      if (iCount < 2 || dDenominator == 0)
      {
        return double.NaN;
      }
      return (iCount * dSumXY - dSumX * dSumY) / dDenominator;
    }
  };
}
