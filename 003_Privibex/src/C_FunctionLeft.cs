using System;

namespace Privibex
{
    /// <summary>
    /// C_RuntimeFunction function for the left of a string.
    /// </summary>
    internal sealed class C_FunctionLeft : C_RuntimeFunction
    {
        #region CTOR

        /// <summary>
        /// CTOR C_FunctionLeft.
        /// </summary>
        public C_FunctionLeft()
            :
            base("Left", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
        {
            Parameter.Add(new C_RuntimeVariableChar("String"));
            Parameter.Add(new C_RuntimeVariableInt("Length"));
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

            //
            // Calculat the func.
            //
            String s = Parameter[0].GetStringValue();
            int length = Parameter[1].GetIntValue();
            rProcedureCall_.GetResult().SetStringValue(s.Substring(0, Math.Min(length, s.Length)));
        }

        #endregion
    }
}
