/*
 * Implements the interpreter function ValueStore, which writes a real value under a name into the
 * depot's value container for the current security's symbol. ExecuteFunction fills the name and
 * value parameters and passes them to Store, whose result becomes the boolean result.
 */
using System;

namespace Privibex
{
    /// <summary>
    /// C_RuntimeFunction function for StoreValues.
    /// </summary>
    public sealed class C_FunctionValueStore : C_RuntimeFunction
    {
        #region Member

        /// <summary>
        /// Depot whose ValueContainer receives the stored values.
        /// </summary>
        private C_Depot mr_Depot;

        #endregion

        #region CTOR

        /// <summary>
        /// CTOR C_FunctionValueStore
        /// </summary>
        public C_FunctionValueStore(C_Depot rDepot_)
            : base("ValueStore", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
        {
            mr_Depot = rDepot_;
            Parameter.Add(new C_RuntimeVariableChar("ValueName"));
            Parameter.Add(new C_RuntimeVariableReal("Value"));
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

            rProcedureCall_.GetResult().SetBoolValue(Store(rIndicatorSource_, Parameter[0].GetStringValue(), Parameter[1].GetDoubleValue()));
        }


        public bool Store(C_IndicatorSource rIndicatorSource_,string rValueName_, double dValue_)
        {
            // chart only
            if (rIndicatorSource_.IndicatorCalcLevel > 0)
            {
                // Unlike OrderMinQuote, any IndicatorCalcLevel above 0 throws here, whether or not
                // a chart is being calculated.
                throw new Exception(Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
            }

            // set
            mr_Depot.ValueContainer.StoreValue(rValueName_.ToUpper(), rIndicatorSource_.GetSecurity().Symbol, dValue_);

            // True is returned on every call that does not throw. The name was upper-cased before
            // storing, so "Gain" and "gain" share one slot per symbol.
            return true;
        }

        #endregion
    }
}
