/*
 * Defines the script function r2c, which takes one real value and returns it as the string
 * produced by C_Math.f2s.
 */
namespace Privibex
{
    internal sealed class C_FunctionR2C : C_RuntimeFunction
    {
        public C_FunctionR2C()
            : base("r2c",
                   E_TradingSystemType.Interpreter_Function, 
                   E_VariableTyp.StringTyp)   
        {
            Parameter.Add(new C_RuntimeVariableReal("Value"));
        }

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            // Evaluates the argument expression into Parameter[0] before the next line reads it.
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetStringValue(C_Math.f2s(Parameter[0].GetDoubleValue()));
        }
    }
}
