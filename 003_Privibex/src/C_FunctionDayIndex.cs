/*
 * Returns the day index the interpreter is evaluating as an integer script result; it takes no
 * parameters, so no arguments are read first.
 */
namespace Privibex
{
	/// <summary>
	/// gives back the current day index
	/// </summary>
  public sealed class C_FunctionDayIndex : C_RuntimeFunction
  {
    #region Construction
    public C_FunctionDayIndex()
      : base("DayIndex", E_TradingSystemType.Interpreter_Function, E_VariableTyp.IntegerTyp)
    {
    }

    #endregion

    #region Public Interface Function
    public override void ExecuteFunction( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
    {
      rProcedureCall_.GetResult().SetIntValue(iDayIndex_);
    }
    #endregion
  }
}
