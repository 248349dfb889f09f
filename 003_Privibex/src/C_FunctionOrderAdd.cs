/*
 * Exposes OrderAdd, an interpreter function that returns a boolean and lets a trading-system
 * script place an order on a depot. ExecuteFunction evaluates the five declared parameters for the
 * current day and passes them by position to Add. Add rejects calls made during indicator
 * calculation, looks up the test security by symbol, and dispatches on a numeric order type.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_FunctionOrderAdd : C_RuntimeFunction
	{
        private C_Depot mp_Depot;

		public C_FunctionOrderAdd(C_Depot pDepot_) : base("OrderAdd",E_TradingSystemType.Interpreter_Function,E_VariableTyp.BooleanTyp)
		{
            mp_Depot=pDepot_;
			// Positions 0 to 4 set here are read by index in ExecuteFunction, so both places must
			// change together.
			Parameter.Add(new C_RuntimeVariableInt("OrderType"));
			Parameter.Add(new C_RuntimeVariableChar("Symbol"));
			Parameter.Add(new C_RuntimeVariableReal("MinQuote"));
			Parameter.Add(new C_RuntimeVariableReal("MaxQuote"));
            Parameter.Add(new C_RuntimeVariableReal("SecurityCount"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,int iDayIndex_,C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_,iDayIndex_);

			rProcedureCall_.GetResult().SetBoolValue(Add(rIndicatorSource_,
														 iDayIndex_,
														 Parameter[0].GetIntValue(),
														 Parameter[1].GetStringValue().ToUpper(),
														 Parameter[2].GetDoubleValue(),
                                                         Parameter[3].GetDoubleValue(),
														 Parameter[4].GetDoubleValue()));
		}

		public bool Add(C_IndicatorSource rIndicatorSource_,int iDayIndex_,int iOrderType_,string rSymbol_,double dMinQuote_,double dMaxQuote_,double dCount_)
		{
			// Stays false when there is no depot, the symbol is unknown, or the order type is
			// outside 1 to 4.
			bool bRes=false;

			if (mp_Depot!=null)
			{
				if (rIndicatorSource_.IndicatorCalcLevel>0)
					throw new Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL"));

				C_TestSecurity  pTestSecurity=mp_Depot.GetTestSecurity(rSymbol_);

				if (pTestSecurity!=null) 
				{
					// 1 is buy, 2 is sell, 3 is sell short and 4 is buy to cover.
					switch (iOrderType_)
					{
					case
					1:
						bRes=pTestSecurity.AddBuySignal(iDayIndex_,dMinQuote_,dMaxQuote_,dCount_,mp_Depot);
						break;
					case
					2:
                        bRes = pTestSecurity.AddSellSignal(iDayIndex_, dMinQuote_, dMaxQuote_, dCount_, mp_Depot);
						break;
					case
					3:
						bRes=pTestSecurity.AddSellShortSignal(iDayIndex_,dMinQuote_,dMaxQuote_,dCount_,mp_Depot);
						break;
					case
					4:
                        bRes = pTestSecurity.AddBuyToCoverSignal(iDayIndex_, dMinQuote_, dMaxQuote_, dCount_, mp_Depot);
						break;
					}
				}
			}
			return bRes;
		}
	}
}
