/*
 * Exposes the security's Name as a string-typed interpreter function and writes it into the
 * procedure call's result.
 */
namespace Privibex
{
  /// <summary>
  ///   Returns the name of the security as string
  /// </summary>
  public sealed class C_FunctionSecurityName : C_RuntimeFunction
  {
    public C_FunctionSecurityName()
      : base("SecurityName", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
    {
    }

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      // The day index is ignored, so the same name comes back for every day.
      rProcedureCall_.GetResult().SetStringValue(GetValue(rIndicatorSource_));
    }

    public static string GetValue(C_IndicatorSource rIndicatorSource_)
    {
      return rIndicatorSource_.GetSecurity().Name;
    }
  }
}
