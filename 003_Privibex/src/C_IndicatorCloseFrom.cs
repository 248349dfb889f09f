/*
 * Returns the close series of another security in the same depot, chosen by its symbol, so a
 * script running on one security can read another's closes. ExecuteFunction reads the Symbol
 * argument and passes it to GetValues. GetValues asks the depot for that test security and returns
 * its close array without caching.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// calculates values of Indicator closefrom
	/// </summary>
  public sealed class C_IndicatorCloseFrom : C_RuntimeIndicator
  {
    #region Construction
    public C_IndicatorCloseFrom()
      : base("CloseFrom")
    {
      Parameter.Add(new C_RuntimeVariableChar("Symbol"));
      CalcName();
    }
    #endregion

		#region Public Interface Function
	  /// <summary>
	  /// implements the Eusdoni Interpreter Function CloseFrom(Symbol)
	  /// </summary>
	  /// <param name="rIndicatorSource_">Security and Interpreter Identifier</param>
	  /// <param name="iDayIndex_">Dayindex</param>
	  /// <param name="rProcedureCall_">Contains the Parameters and Result Value of the Function call</param>
	  public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	  {
	    rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

	    rProcedureCall_.GetResult().SetIndicatorValues(
	      GetValues(rIndicatorSource_, Parameter[0].GetStringValue()));
	  }

		/// <summary>
		/// Gets the Close Values of the Security with the Symbol rSymbol_
		/// </summary>
		/// <param name="rIndicatorSource_">Identifies the Security used by Interpreter</param>
		/// <param name="rSymbol_">Symbol of the Security in the Depot</param>
		/// <returns>Values</returns>
    public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, string rSymbol_)
    {
      // The depot comes from the calling source's interpreter context, so only securities held in
      // that depot can be found.
      C_Depot Depot = rIndicatorSource_.Interpreter_Context.Depot;
      C_TestSecurity TestSecurity = Depot.GetTestSecurity(rSymbol_);

      // An unknown symbol ends the call with a formatted error. The symbol in the message is read
      // from Parameter[0], which ExecuteFunction filled with the same value.
      if ( TestSecurity == null )
      {
        string Message = string.Format(Resources.C_RM.GetString("IDS_SECURITY_SYMBOL_NOT_FOUND"), Parameter[0].GetStringValue());
        throw new Exception(Message);
      }

      return TestSecurity.IndicatorSource.GetCloseArray();
    }
    #endregion
  }
}
