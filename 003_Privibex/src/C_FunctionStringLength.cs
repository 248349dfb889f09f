/*
 * Defines the integer function StringLength, which evaluates its single string argument and
 * returns its character count.
 */
using System;

namespace Privibex
{
    internal sealed class C_FunctionStringLength : C_RuntimeFunction
    {
        public C_FunctionStringLength()
            : base("StringLength",
                   E_TradingSystemType.Interpreter_Function,
                   E_VariableTyp.IntegerTyp)
        {
            Parameter.Add(new C_RuntimeVariableChar("String"));
        }

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            // The string comes from the argument just evaluated; its Length counts UTF-16 code
            // units, so a surrogate pair counts as 2.
            string mp_String = Parameter[0].GetStringValue();

            rProcedureCall_.GetResult().SetIntValue(mp_String.Length);
        }
    }

}
