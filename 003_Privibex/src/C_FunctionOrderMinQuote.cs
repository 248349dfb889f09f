/*
 * Implements the interpreter function OrderMinQuote, which returns the MinLimit of an order picked
 * by a 1-based number from the depot given to the constructor. ExecuteFunction fills the single
 * parameter and delegates to GetValue, which can also be called directly.
 */
using System;

namespace Privibex
{
    /// <summary>
    /// C_RuntimeFunction function for OrderMinQuote.
    /// </summary>
    public sealed class C_FunctionOrderMinQuote : C_RuntimeFunction
    {
        #region Member

        /// <summary>
        /// Depot whose order list is read on every call.
        /// </summary>
        private C_Depot mr_Depot;

        #endregion

        #region CTOR

        /// <summary>
        /// CTOR C_FunctionOrderMinQuote
        /// </summary>
        public C_FunctionOrderMinQuote(C_Depot rDepot_)
            : base("OrderMinQuote", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
        {
            mr_Depot = rDepot_;
            Parameter.Add(new C_RuntimeVariableInt("OrderNumber"));
        }

        #endregion

        #region	C_RuntimeFunction

        /// <summary>
        /// Fills the parameter values with the source code text value.
        /// </summary>
        /// <param name="rIndicatorSource_"></param>
        /// <param name="iDayIndex_"></param>
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, Parameter[0].GetIntValue()));
        }


        /// <summary>
        /// Outside chart calculation, a call at IndicatorCalcLevel above 0 throws. During chart
        /// calculation any level is accepted.
        /// </summary>
        public double GetValue(C_IndicatorSource rIndicatorSource_, int iOrderNumber_)
        {
            // chart only
            if (!rIndicatorSource_.ChartCalc)
            {
                if (rIndicatorSource_.IndicatorCalcLevel > 0)
                {
                    throw new Exception(Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
                }
            }
            // Order numbers are 1-based. With 3 orders, numbers 1 to 3 map to indexes 0 to 2, and
            // 0 or 4 throws.
            if (iOrderNumber_ < 1 || iOrderNumber_ > this.mr_Depot.Orders.Count)
            {
                throw new Exception(Resources.C_RM.GetString("IDS_INVALID_ORDER_NUMBER"));
            }
            // get value
            return mr_Depot.Orders[iOrderNumber_ - 1].MinLimit;
        }

        #endregion
    }
}
