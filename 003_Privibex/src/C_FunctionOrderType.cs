/*
 * Provides a built-in integer function OrderType that reports a depot order's trading signal,
 * looked up by a 1-based order number. ExecuteFunction fills the order-number parameter for the
 * day and stores the code from GetValue in the call's result. GetValue maps EnterLong, CloseLong,
 * EnterShort and CloseShort to 1 through 4.
 */
using System;

namespace Privibex
{

	public sealed class C_FunctionOrderType: C_RuntimeFunction
	{
		C_Depot mp_Depot;
		public C_FunctionOrderType(C_Depot pDepot_) : base("OrderType", E_TradingSystemType.Interpreter_Function, E_VariableTyp.IntegerTyp)
		{
			mp_Depot= pDepot_;

			Parameter.Add(new C_RuntimeVariableInt("OrderNumber"));
		}

		public override void ExecuteFunction ( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

			rProcedureCall_.GetResult().SetIntValue(GetValue(rIndicatorSource_, Parameter[0].GetIntValue()));
		}

		public int GetValue(C_IndicatorSource rIndicatorSource_, int iOrderNumber_)
		{
			// The call is rejected whenever IndicatorCalcLevel is above zero, unless ChartCalc is
			// set.
			if(!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel>0)
				throw new Exception(Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));

			int iResult= 0;

			// Without a depot, no lookup happens and the result stays 0.
			if(mp_Depot!=null) 
			{
				if(iOrderNumber_<1 || iOrderNumber_>mp_Depot.Orders.Count)
				{
					throw new Exception(Resources.C_RM.GetString("IDS_INVALID_ORDER_NUMBER"));
				}					

				// Order numbers are 1-based, so order number 1 reads Orders[0].
				switch(mp_Depot.Orders[iOrderNumber_-1].TradingSignal)
				{
					case E_TradingSignal.EnterLong:
						iResult= 1;
					  break;

					case E_TradingSignal.CloseLong:
						iResult= 2;
						break;

					case E_TradingSignal.EnterShort:
						iResult= 3;
					  break;

					case E_TradingSignal.CloseShort:
						iResult= 4;
						break;

					default:
					  throw new Exception(string.Format(Resources.C_RM.GetString("IDS_INTERNAL_ERROR"), 25));
				}
			}

			return iResult;
		}
	}
}
