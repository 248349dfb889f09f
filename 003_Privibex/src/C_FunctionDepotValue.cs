/*
 * Interpreter function DepotValue, which returns the depot's indicator value for the requested day
 * as a real number.
 */
using System;

namespace Privibex
{
	internal sealed class C_FunctionDepotValue : C_RuntimeFunction
	{
		private C_Depot mr_Depot;

		#region Konstruktion
		public C_FunctionDepotValue(C_Depot rDepot_) : base("DepotValue", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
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
			// A call is allowed during chart calculation or at indicator level zero or below; a
			// nested indicator calculation outside a chart throws an error that names this
			// function.
			if(!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw new Exception(Privibex.Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
			}

			return mr_Depot.GetIndicator(rIndicatorSource_)[iDayIndex_];
		}
		
	}
}
