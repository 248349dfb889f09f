/*
 * Defines the parameterless string function SecuritySymbol, which returns the symbol of the
 * security the indicator source currently works on.
 */
namespace Privibex
{
    public sealed class C_FunctionSecuritySymbol : C_RuntimeFunction
    {
        // construction
        public C_FunctionSecuritySymbol()
            : base("SecuritySymbol",
                   E_TradingSystemType.Interpreter_Function,
                   E_VariableTyp.StringTyp)
        {
        }

        // methods

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            // No FillParameter call is made because the function declares no parameters.
            rProcedureCall_.GetResult().SetStringValue(GetValue(rIndicatorSource_));
        }

        // get the symbol of the security
        public static string GetValue(C_IndicatorSource rIndicatorSource_)
        {
            // Being static, this can be called without a function instance or call object.
            return (rIndicatorSource_.GetSecurity().Symbol);
        }
    }

}
