/*
 * Defines the string function __Test, whose body is a compound statement holding a single call to
 * __Test1, built directly in the constructor.
 */
using System;

namespace Privibex
{
    internal sealed class C_Function__Test : C_RuntimeFunction
    {
        public C_Function__Test() : 
            base("__Test",
                 E_TradingSystemType.Interpreter_Function, 
                 E_VariableTyp.StringTyp)
        {
            C_RuntimeProcedureCall mp_Test1
                = new C_RuntimeProcedureCall("__Test1", new S_LineCol(1, 1));

            m_Statements = new C_RuntimeCompoundStatement();
            m_Statements.Add(mp_Test1);
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            try
            {
                base.ExecuteFunction(rIndicatorSource_, iDayIndex_, rProcedureCall_);
            }

            catch (Exception e)
            {
                // Any exception from running the body becomes the function's string result, so its
                // message is returned instead of propagating.
                rProcedureCall_.GetResult().SetStringValue(rIndicatorSource_, e.Message);
            }
        }
    }

}
