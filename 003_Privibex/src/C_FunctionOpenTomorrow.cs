/*
 * Interpreter function OpenTomorrow, which returns the open price of the first day after
 * iDayIndex_ that has data.
 */
using System;											   

namespace Privibex
{
	public sealed class C_FunctionOpenTomorrow : C_RuntimeFunction
	{
		#region Konstruktion
		public C_FunctionOpenTomorrow() : base("OpenTomorrow", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, iDayIndex_));
		}
		#endregion Konstruktion

		public static double GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_) 
		{
			C_IndicatorValues opens = rIndicatorSource_.GetOpenArray();
			C_IndicatorValues closes = rIndicatorSource_.GetCloseArray();

			if(iDayIndex_ < 0) 
			{
				return  Double.NaN;
			}

			// Skips days whose open and close are both NaN. For example, asking at day 5 with day
			// 6 empty and day 7 opening at 101.5 gives 101.5. A day with only a close returns its
			// NaN open, and running past the last day gives NaN.
			for(long loop = (long)(iDayIndex_+1); loop < opens.Length; loop++) 
			{
				if(!Double.IsNaN(opens[(int)loop]) || !Double.IsNaN(closes[(int)loop])) 
				{
					return opens[(int)loop];
				}
			}

			return Double.NaN;
		}
	}
}
