/*
 * Returns the length of one trend channel found in an indicator series as of the current day.
 * GetValue checks its arguments, then asks the indicator source for the channels over Periods
 * days. It passes a tolerance factor derived from Width and picks the channel at Index.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// calculates the length of a Trend Channel
	/// </summary>
	public sealed class C_FunctionTrendChannelLength : C_RuntimeFunction
	{
		#region Construction
		public C_FunctionTrendChannelLength() : base("TrendChannelLength", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
    {
      Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
			Parameter.Add(new C_RuntimeVariableInt("Periods"));
      Parameter.Add(new C_RuntimeVariableReal("Width"));
      Parameter.Add(new C_RuntimeVariableInt("Index"));
		}

		#endregion
		#region Public Interface Function
	  public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	  {
	    rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

			rProcedureCall_.GetResult().SetDoubleValue(
				GetValue( rIndicatorSource_, iDayIndex_, Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue(),Parameter[2].GetDoubleValue(),Parameter[3].GetIntValue()));
	  }

		public double GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_IndicatorValues rIndicator_, int iPeriods_, double dWidth_, int iIndex_)
		{
			if (iPeriods_ <= 0)
				throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
      if (dWidth_ <= 0)
        throw new Exception(Resources.C_RM.GetString("IDS_WIDTH_LITTLER_OR_EQUAL_0"));
      if (iIndex_ < 0)
        throw new Exception(Resources.C_RM.GetString("IDS_INDEX_LITTLER_0"));
      
      // Width is a percentage turned into a factor: Width 5 gives 1 + 5/100 = 1.05.
      C_QuoteLines TrendChannels = rIndicatorSource_.GetTrendChannels(rIndicator_, iDayIndex_, iPeriods_, 1 + dWidth_ / 100);

      // An Index past the last channel gives NaN instead of an error, so an absent channel reads
      // as NaN.
      if ( (0 > iIndex_) || (iIndex_ >= TrendChannels.Count) )
        return double.NaN;

      return TrendChannels[iIndex_].GetLength();
		}
		#endregion
	}
}
