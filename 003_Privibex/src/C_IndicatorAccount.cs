/*
 * Defines the Account indicator, which returns indicator values taken from the C_Account supplied
 * at construction. ExecuteFunction stores GetValues' result in the call's result without
 * evaluating any parameters.
 */
using System;

namespace Privibex
{
    public sealed class C_IndicatorAccount : C_RuntimeIndicator
    {
        // datamembers   
        private C_Account mr_Account;

        // construction
        public C_IndicatorAccount(C_Account rAccount_)
            : base("Account")
        {
            mr_Account = rAccount_;
            CalcName();
        }

        // methods

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, 
                                                           GetValues(rIndicatorSource_));
        }

        // get the account values for an indicator
        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
        {
            // Outside chart calculation, the indicator is usable only at calculation level 0;
            // during chart calculation, any level is allowed.
            if (rIndicatorSource_.ChartCalc == false && rIndicatorSource_.IndicatorCalcLevel > 0)
                throw new Exception(Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));

            return (mr_Account.GetIndicator(rIndicatorSource_));
        }
    }

}
