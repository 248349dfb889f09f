/*
 * Script function HighValue: the highest of the last Periods non-NaN indicator values, going back
 * from the current day. ExecuteFunction fills the parameters and stores the result of the static
 * GetValue.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
  public sealed class C_FunctionHighValue : C_RuntimeFunction
  {
    public C_FunctionHighValue() : base("HighValue", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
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

      // double.MinValue marks that no value was found; it becomes NaN at the end.
      double dHigh = double.MinValue;

      while (iPeriods_ > 0)
      {
        if (!double.IsNaN(rIndicatorValues_[iDayIndex_]))
        {
          if (rIndicatorValues_[iDayIndex_] > dHigh)
          {
            dHigh = rIndicatorValues_[iDayIndex_];
          }

          // Only non-NaN values use up a period. With values 3, NaN, 5 at days 0 to 2 and Periods
          // 2, the walk takes 5, skips NaN and takes 3, giving 5.
          --iPeriods_;
        }
        // Stops at day 0 even when fewer than Periods values were found, using what there is.
        if (--iDayIndex_ < 0)
        {
          break;
        }
      }
      if (dHigh == double.MinValue)
      {
        dHigh = double.NaN;
      }
      return dHigh;
    }
    
  };
}
