/*
 * Script function LongCount, with no parameters: the depot's long count of the chart's security on
 * the date of the current day. It throws when called while an indicator is being computed outside
 * a chart calculation.
 */
using System;											   


namespace Privibex
{
	public sealed class C_FunctionLongCount : C_RuntimeFunction
	{
		/// <summary>
		/// The depot passed in at construction, queried on every call.
		/// </summary>
		private C_Depot mr_Depot;

		#region Konstruktion
		public C_FunctionLongCount(C_Depot rDepot_) : base("LongCount", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			mr_Depot = rDepot_;
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, iDayIndex_));
		}
		#endregion Konstruktion

		public double GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			// Rejects calls from indicator calculation (IndicatorCalcLevel above 0) unless a chart
			// is being computed; the message names the function through its return variable.
			if(!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw new Exception(Privibex.Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
			}

			// The depot is asked by the date stored for this day index, not by the index itself.
			int date = rIndicatorSource_.GetDateArray()[iDayIndex_];
			return mr_Depot.GetCurrentSecurityLongCount(date, rIndicatorSource_.GetSecurity().Symbol);
		}
		
	}
}
