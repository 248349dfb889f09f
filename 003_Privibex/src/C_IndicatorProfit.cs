/*
 * Runtime indicator "Profit" whose series is the sum of the account and depot indicator values for
 * each day. UpdateValue fills one day at a time, and GetValues hands out that same array. Both
 * methods create the array lazily, sized to the date array.
 */
using Privibex.Resources;

namespace Privibex
{
    public sealed class C_IndicatorProfit : C_RuntimeIndicator
    {
        C_Depot mr_Depot;
        C_Account mr_Account;
        /// <summary>
        /// Shared result array. It is filled by UpdateValue and returned by reference from both
        /// GetValues overloads.
        /// </summary>
        C_IndicatorValues mp_ProfitIndicator;
        
        public C_IndicatorProfit(C_Depot rDepot_, C_Account rAccount_) : base("Profit")
        {
            mr_Depot = rDepot_;
            mr_Account = rAccount_;
            CalcName();
        }

        /// <summary>
        /// A NaN input counts as missing rather than spreading. With account 100 and depot NaN the
        /// day gets 100. With 100 and 50 it gets 150. Only when both are NaN does it stay NaN.
        /// </summary>
        internal void UpdateValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
        {
            double[] rDepotArray = mr_Depot.GetIndicator(rIndicatorSource_).ValuesArray;
            double[] rAccountArray = mr_Account.GetIndicator(rIndicatorSource_).ValuesArray;
            if (mp_ProfitIndicator == null)
            {
                mp_ProfitIndicator = new C_IndicatorValues(rIndicatorSource_.GetDateArray().Length);
            }
            double dTemp = double.NaN;
            if (!double.IsNaN(rAccountArray[iDayIndex_])) { dTemp = rAccountArray[iDayIndex_]; }
            if (!double.IsNaN(rDepotArray[iDayIndex_]))
            {
                if (double.IsNaN(dTemp)) { dTemp = rDepotArray[iDayIndex_]; }
                else { dTemp = dTemp + rDepotArray[iDayIndex_]; }
            }
            mp_ProfitIndicator[iDayIndex_] = dTemp;
        }

        #region ExecuteFunction
        
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, GetValues(rIndicatorSource_));
        }
        #endregion
        
        #region GetValues

        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
        {
            // Outside chart calculation, a call at a nested indicator level greater than 0 is
            // rejected with the function's name in the message.
            if (!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
            {
                throw new System.Exception(C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
            }
            if (mp_ProfitIndicator == null)
            {
                mp_ProfitIndicator = new C_IndicatorValues(rIndicatorSource_.GetDateArray().Length);
            }
            return mp_ProfitIndicator;
        }

        /// <summary>
        /// Returns the array as it is, null if neither UpdateValue nor the public GetValues has run
        /// yet.
        /// </summary>
        internal C_IndicatorValues GetValues()
        {
            return mp_ProfitIndicator;
        }
        #endregion
    }
}
