using System;
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_FunctionOrderCount : C_RuntimeFunction
	{ C_Depot mr_Depot;

		public C_FunctionOrderCount(C_Depot rDepot_)
		: base("OrderCount", E_TradingSystemType.Interpreter_Function, E_VariableTyp.IntegerTyp)
		{	mr_Depot = rDepot_;
		}
		// internal functions -----------------------------------------------------------------------------------
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{	rProcedureCall_.GetResult().SetIntValue(GetValue(rIndicatorSource_)) ;
		}
		// class functions --------------------------------------------------------------------------------------
		public int GetValue(C_IndicatorSource rIndicatorSource_)
		{ if(rIndicatorSource_.ChartCalc == false && rIndicatorSource_.IndicatorCalcLevel > 0)		// Indikatoren zaehlen nicht (ist sehr schlecht, da die verkaufte und gekaufte Menge falsch wird bzw. auch der durchschnt. EK falsch ist)
			{ throw new Exception(C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName())) ;
			}
			return mr_Depot.Orders.Count;
		}
		// ------------------------------------------------------------------------------------------------------
	}
}
