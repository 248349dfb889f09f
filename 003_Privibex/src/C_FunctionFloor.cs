/*
 * Provides the interpreter's built-in Floor function, which takes one real parameter and returns a
 * real result. ExecuteFunction fills the call's arguments for the given day and stores Math.Floor
 * of the first parameter as the call's result; for example, 2.7 gives 2.0 and -2.3 gives -3.0.
 */
using System;

namespace Privibex
{
  //---------------------------------------------------------------
  //---------------------------------------------------------------
  //---------------------------------------------------------------
  internal sealed class C_FunctionFloor: C_RuntimeFunction
  {   
    //---------------------------C_FunctionFloor----------------------------------
    public C_FunctionFloor() :
                     base("Floor", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
    {      
      // The single real parameter; ExecuteFunction reads it as Parameter[0].
      Parameter.Add(new C_RuntimeVariableReal("Value"));
    }//-----------------------------------------------------------------------------    


    //---------------------------ExecuteFunction----------------------------------
    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                         int               iDayIndex_,
                                         C_RuntimeProcedureCall rProcedureCall_)
    {
      // The arguments are filled for this day index before Parameter[0] is read, so the result
      // uses the current call's value.
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
      rProcedureCall_.GetResult().SetDoubleValue(Math.Floor(Parameter[0].GetDoubleValue()));      
    }//-----------------------------------------------------------------------------

  }//----------------
}
