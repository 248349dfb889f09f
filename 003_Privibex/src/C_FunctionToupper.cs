/*
 * Script function Toupper, which returns its single string parameter in upper case.
 * ExecuteFunction first fills the parameter for the current day, then writes the converted text
 * into the call's result.
 */
using System;

namespace Privibex
{
    /// <summary>
    /// C_RuntimeFunction function for the upper case of a string.
    /// </summary>
    internal sealed class C_FunctionToupper : C_RuntimeFunction
    {
        #region CTOR

        public C_FunctionToupper()
            :
            base("Toupper", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
        {
            Parameter.Add(new C_RuntimeVariableChar("String"));
        }

        #endregion

        #region	C_RuntimeFunction

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            // FillParameter must run first, so that Parameter[0] holds this call's argument rather
            // than a value left from an earlier call.
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            rProcedureCall_.GetResult().SetStringValue(Parameter[0].GetStringValue().ToUpper());
        }

        #endregion
    }
}
