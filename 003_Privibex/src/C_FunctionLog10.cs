/*
 * Provides the interpreter's built-in Log10 function, which takes one real parameter and returns a
 * real result. ExecuteFunction fills the call's arguments for the given day and stores Math.Log10
 * of the first parameter as the result; for example, 100 gives 2, 0 gives negative infinity and a
 * negative input gives NaN.
 */
using System;

namespace Privibex
{
  //---------------------------------------------------------------
  //---------------------------------------------------------------
  //---------------------------------------------------------------
  internal sealed class C_FunctionLog10: C_RuntimeFunction
  {
    //---------------------------C_FunctionLog10----------------------------------
    public C_FunctionLog10() :
                     base("Log10", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
    {      
      // The single real parameter; ExecuteFunction reads it as Parameter[0].
      Parameter.Add(new C_RuntimeVariableReal("Value"));
    }//-----------------------------------------------------------------------------    


    //---------------------------ExecuteFunction----------------------------------
    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                         int               iDayIndex_,
                                         C_RuntimeProcedureCall rProcedureCall_)
    {
      // Arguments must be filled for the given day before Parameter[0] is read.
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
      rProcedureCall_.GetResult().SetDoubleValue(Math.Log10(Parameter[0].GetDoubleValue()));      
    }//-----------------------------------------------------------------------------

  }//----------------
}
