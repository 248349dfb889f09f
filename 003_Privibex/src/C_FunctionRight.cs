/*
 * Implements the script function Right(String, Start), which returns the last characters of a
 * string. The parameter named Start is used as the number of characters kept.
 */
using System;

namespace Privibex
{
  /// <summary>
  /// gives back the right part of a string
  /// </summary>
  internal sealed class C_FunctionRight : C_RuntimeFunction
  {
    #region Construction
    public C_FunctionRight() : base("Right", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
    {
      Parameter.Add(new C_RuntimeVariableChar("String"));
      Parameter.Add(new C_RuntimeVariableInt("Start"));
    }

    #endregion

    #region Public Interface Function
    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

      string Source = Parameter[0].GetStringValue();
      int LengthDest = Parameter[1].GetIntValue();

      // A count above the length is clamped: "ABCDEF" with 2 gives Substring(4, 2) = "EF", and
      // with 10 gives the whole string. A negative count makes Substring throw
      // ArgumentOutOfRangeException.
      if (LengthDest > Source.Length)
        LengthDest = Source.Length;

      rProcedureCall_.GetResult().SetStringValue(Source.Substring(Source.Length - LengthDest, LengthDest));
    }
    #endregion
  }
}
