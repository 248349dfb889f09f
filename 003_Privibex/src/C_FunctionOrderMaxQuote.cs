/*
 * Exposes to interpreted scripts a real-valued function that returns the maximum limit of one
 * order held in a depot, with the order chosen by a one-based integer argument. ExecuteFunction
 * first evaluates the call's arguments into Parameter, then passes the integer to GetValue and
 * stores the resulting double in the call's result.
 */
using System;
using System.Text;

namespace Privibex
{
    public sealed class C_FunctionOrderMaxQuote : C_RuntimeFunction
    {
        private C_Depot mp_Depot;

        public C_FunctionOrderMaxQuote(C_Depot pDepot_)
            : base("OrderMaxQuote",
                   E_TradingSystemType.Interpreter_Function,
                   E_VariableTyp.RealTyp)
        {
            mp_Depot = pDepot_;
            Parameter.Add(new C_RuntimeVariableInt("OrderNumber"));
        }

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_,
                                                                Parameter[0].GetIntValue()));
        }

        // get the maximum limit of an order.
        // iOrderNumber_ - number of the order, starting at 1
        public double GetValue(C_IndicatorSource rIndicatorSource_, int iOrderNumber_)
        {
            // Stays NaN when no depot was given, so a null depot yields NaN rather than an error.
            double md_MaxQuote = double.NaN;

            if (mp_Depot != null)
            {
                // Order numbers are one-based: with 3 orders, 1 to 3 are valid, while 0 or 4
                // throw.
                if (iOrderNumber_ < 1 || iOrderNumber_ > mp_Depot.Orders.Count)
                    throw new Exception(Resources.C_RM.GetString("IDS_INVALID_ORDER_NUMBER"));

                md_MaxQuote = mp_Depot.Orders[iOrderNumber_ - 1].MaxLimit;
            }
            return (md_MaxQuote);
        }
    }

}
