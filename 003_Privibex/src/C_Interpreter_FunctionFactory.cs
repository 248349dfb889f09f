/*
 * A single factory for interpreter functions, indicators and signals. Its private constructor and
 * the lazily created instance from GetFactory make it the only instance. It creates a new function
 * item from a text template and opens its editor. From a serialized buffer it rebuilds either the
 * editable item or its runtime counterpart, chosen by an integer type tag at the front of the
 * buffer.
 */
using System;

namespace Privibex
{
  using global::Privibex.Resources;

  internal sealed class C_Interpreter_FunctionFactory : C_TradingSystemItemFactory
  {
    private C_Interpreter_FunctionFactory()
    {
    }

    public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_)
    {
      return GetNewInterpreter_Function(rBuffer_);
    }
    
    public override void GetNewTradingSystemItem(C_TradingSystemItem pParent_)
    {
      // A new item starts from a minimal function template. Properties is called with
      // CreateNewItem to open the editor under pParent_.
      C_Interpreter_Function pNewTradingSystemItem = new C_Interpreter_Function(E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp);
      pNewTradingSystemItem.SetInterpreterText(
        "function x (b:boolean; i:integer) : real;" + System.Environment.NewLine +
        "var" + System.Environment.NewLine +
        "  v : real;" + System.Environment.NewLine +
        "begin" + System.Environment.NewLine +
        "  x := 0.0;" + System.Environment.NewLine +
        "end;");
      pNewTradingSystemItem.Properties(pParent_, E_TradingSystemItemEditorFunction.CreateNewItem);
    }

		public override string GetNewMenuName()
		{
      return C_RM.GetString("IDS_NEW_INTERPRETER_FUNCTION");
		}
  
    public override Type GetDropType()
    {
      return typeof(C_Interpreter_Function);
    }

    public static C_Interpreter_Function GetNewInterpreter_Function(I_SerializeRead rBuffer_)
    {
      C_Interpreter_Function rNew = null;
      // The first int in the buffer is the type tag. The item is constructed first and then reads
      // the rest of the buffer itself through DataFromBuffer. Only these three tags are handled.
      E_TradingSystemType eTradingSystemType = (E_TradingSystemType)rBuffer_.ReadInt();
      switch (eTradingSystemType)
      {
        case E_TradingSystemType.Interpreter_Function:
          rNew = new C_Interpreter_Function(E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp);
          break;

        case E_TradingSystemType.Interpreter_Indicator:
          rNew = new C_Interpreter_Indicator();
          break;

        case E_TradingSystemType.Interpreter_Signal:
          rNew = new C_Interpreter_Signal();
          break;
      }
      rNew.DataFromBuffer(rBuffer_);
      return rNew;
    }

    public static C_RuntimeFunction GetNewInterpreter_FunctionRuntime(I_SerializeRead rBuffer_)
    {
      C_RuntimeFunction rNew = null;
      // The same tag layout as GetNewInterpreter_Function, but here each runtime constructor takes
      // the buffer and reads the remaining data. For a tag outside the three cases the result is
      // null.
      E_TradingSystemType eTradingSystemType = (E_TradingSystemType)rBuffer_.ReadInt();
      switch (eTradingSystemType)
      {
        case E_TradingSystemType.Interpreter_Function:
          rNew = new C_RuntimeFunction(rBuffer_, E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp);
          break;

        case E_TradingSystemType.Interpreter_Indicator:
          rNew = new C_RuntimeIndicator(rBuffer_);
          break;

        case E_TradingSystemType.Interpreter_Signal:
          rNew = new C_RuntimeSignal(rBuffer_);
          break;
      }
      return rNew;
    }

    public static C_Interpreter_FunctionFactory GetFactory()
    {
      // The instance is created on the first call and reused after that.
      if (mp_Factory == null)
        mp_Factory = new C_Interpreter_FunctionFactory();
      return mp_Factory;
    }

    private static C_Interpreter_FunctionFactory mp_Factory;
  }
}
