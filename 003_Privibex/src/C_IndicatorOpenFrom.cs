/*
 * Supplies the interpreter with another security's open-quote series. Its one Char parameter holds
 * a symbol, which is looked up in the depot of the interpreter context, and that security's open
 * array becomes the call's result.
 */
namespace Privibex
{
  /// <summary>
  ///   Create an indicator withe the open quotes from another trading symbol.
  /// </summary>
  public sealed class C_IndicatorOpenFrom : C_RuntimeIndicator
  {
    public C_IndicatorOpenFrom()
      : base("OpenFrom")
    {
      Parameter.Add(new C_RuntimeVariableChar("Symbol"));
      CalcName();
    }

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      // FillParameter runs first so that Parameter[0] holds this call's symbol before it is read
      // below.
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
      rProcedureCall_.GetResult().SetIndicatorValues(GetValues(rIndicatorSource_, Parameter[0].GetStringValue()));
    }

    public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, string rSymbol_)
    {
      C_Depot pDepot = rIndicatorSource_.Interpreter_Context.Depot;
      C_TestSecurity pTestSecurity = pDepot.GetTestSecurity(rSymbol_);
      // An unknown symbol aborts the call with a resource-formatted exception instead of returning
      // an empty series.
      if (pTestSecurity == null)
      {
        string rErrorMessage = string.Format(Resources.C_RM.GetString("IDS_SECURITY_SYMBOL_NOT_FOUND"), Parameter[0].GetStringValue());
        throw new System.Exception(rErrorMessage);
      }

      return pTestSecurity.IndicatorSource.GetOpenArray();
    }
  }
}
