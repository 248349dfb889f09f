/*
 * Gives the interpreter an OrderDelete function. It takes a 1-based order number, removes that
 * order from its security's order list and from the depot's order list, and returns false when the
 * number is out of range.
 */
namespace Privibex
{
  public sealed class C_FunctionOrderDelete : C_RuntimeFunction
  {
    public C_FunctionOrderDelete(C_Depot rDepot_)
      : base("OrderDelete", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
    {
      mr_Depot = rDepot_;
      // This is the single integer parameter, read as Parameter[0] by ExecuteFunction after
      // FillParameter has filled it in.
      Parameter.Add(new C_RuntimeVariableInt("OrderNumber"));
    }

    private C_Depot mr_Depot;


    /// <summary>
    /// returns false if order info is no longer available
    /// </summary>
    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
      rProcedureCall_.GetResult().SetBoolValue(Delete(rIndicatorSource_, Parameter[0].GetIntValue()));
    }

    /// <summary>
    /// returns false if order info is no longer available
    /// </summary>
    public bool Delete(C_IndicatorSource rIndicatorSource_, int iOrderNumber_)
    {
      // The call is refused with an exception when it comes from within an indicator calculation,
      // that is, when the calc level is above 0 and the source is not a chart calculation.
      if (!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
        throw new System.Exception(global::Privibex.Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));

      // Order numbers are 1-based, so with 3 orders only 1 to 3 are valid. Any other number
      // returns false and changes nothing.
      if (iOrderNumber_ < 1 || iOrderNumber_ > mr_Depot.Orders.Count)
        return false;

      C_TradingSignal rOrder = mr_Depot.Orders[iOrderNumber_-1];
      C_TestSecurity rTestSecurity = mr_Depot.GetTestSecurity(rOrder.Symbol);
      // The order is found by reference identity, not by equality, so only this exact object is
      // removed from the security's list.
      for (int i = 0; i < rTestSecurity.Orders.Count; ++i)
      {
        if (System.Object.ReferenceEquals(rTestSecurity.Orders[i], rOrder))
        {
          rTestSecurity.Orders.RemoveAt(i);
          break;
        }
      }
      mr_Depot.Orders.RemoveAt(iOrderNumber_-1);
      return true;
    }
  }
}
