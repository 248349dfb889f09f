/*
 * Exposes, as the script function SecurityProfit(), the profit series of the current security
 * within the depot given at construction. The values come from the indicator source's
 * GetSecurityProfit for that depot.
 */
using System;

namespace Privibex
{
  /// <summary>
  /// This Indicator gives back theprofit of the related security depot
  /// </summary>
  public sealed class C_IndicatorSecurityProfit : C_RuntimeIndicator
  {
    C_Depot mr_Depot;
    #region Construction
    public C_IndicatorSecurityProfit(C_Depot rDepot_)
      : base("SecurityProfit")
    {
      mr_Depot = rDepot_;
      CalcName();
    }
    #endregion

    #region Public Interface Function
    /// <summary>
    /// implements the Eusdoni Interpreter Function SecurityProfit()
    /// </summary>
    /// <param name="rIndicatorSource_">Security and Interpreter Identifier</param>
    /// <param name="iDayIndex_">Dayindex</param>
    /// <param name="rProcedureCall_">Contains the Parameters and Result Value of the Function call</param>
    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      // Outside a chart calculation, the call is refused with an error naming the function
      // whenever IndicatorCalcLevel is above zero; chart calculations always pass.
      if ( (!rIndicatorSource_.ChartCalc) && (rIndicatorSource_.IndicatorCalcLevel > 0) )
      {
        throw new Exception(Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
      }

      rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, 
        rIndicatorSource_.GetSecurityProfit(mr_Depot));
    }
    #endregion
  }
}
