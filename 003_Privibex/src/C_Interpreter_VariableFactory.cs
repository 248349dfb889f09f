/*
 * Creates interpreter variables and their runtime counterparts from a type code. As a
 * trading-system item factory it is reached through the shared instance returned by GetFactory.
 * The static methods map a type code read from a buffer, or an E_VariableTyp, to the matching
 * boolean, integer, real, indicator, signal, string or var class. A code without a case falls to
 * the default branch, which creates a boolean variable instead of raising an error.
 */
using System.Text;

namespace Privibex
{
  class C_Interpreter_VariableFactory : C_TradingSystemItemFactory
  {
    /// <summary>
    /// The shared instance is created on the first GetFactory call and returned on every later
    /// call.
    /// </summary>
    protected static C_Interpreter_VariableFactory mp_Factory;

    protected C_Interpreter_VariableFactory()
    {
    } // constructor

    public static C_Interpreter_VariableFactory GetFactory()
    {
      if (mp_Factory == null)
      {
        mp_Factory = new C_Interpreter_VariableFactory();
      } // if
      return mp_Factory;
    } // GetFactory

    public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_)
    {
      return GetNewInterpreter_Variable(rBuffer_);
    } // GetNewFromBuffer

    public override void GetNewTradingSystemItem(C_TradingSystemItem pParent_)
    {
      // A new variable starts as boolean and is handed to its properties editor in create-new mode
      // with the given parent.
      C_Interpreter_Variable pNewInterpreterVariable = new C_Interpreter_VariableBool();
      
      pNewInterpreterVariable.Properties(pParent_, E_TradingSystemItemEditorFunction.CreateNewItem);
    } // GetNewTradingSystemItem
    public override string GetNewMenuName()
    {
      return Resources.C_RM.GetString("IDS_NEW_INTERPRETER_VARIABLE");
    } // GetNewMenuName
    public static C_Interpreter_Variable GetNewInterpreter_Variable(I_SerializeRead rBuffer_)
    {
      C_Interpreter_Variable pVariable = null;
      // The leading int is the type code; the rest of the buffer is read by the new variable's
      // DataFromBuffer after construction.
      E_TradingSystemType eVariableType = (E_TradingSystemType)rBuffer_.ReadInt();
      switch (eVariableType)
      {
        case E_TradingSystemType.Variable_Boolean:
          pVariable = new C_Interpreter_VariableBool();
          break;
        case E_TradingSystemType.Variable_Integer:
          pVariable = new C_Interpreter_VariableInt();
          break;
        case E_TradingSystemType.Variable_Real:
          pVariable = new C_Interpreter_VariableReal();
          break;
        case E_TradingSystemType.Variable_Indicator:
          pVariable = new C_Interpreter_VariableIndicator();
          break;
        case E_TradingSystemType.Variable_Signal:
          pVariable = new C_Interpreter_VariableSignal();
          break;
        case E_TradingSystemType.Variable_String:
          pVariable = new C_Interpreter_VariableChar();
          break;
        case E_TradingSystemType.Variable_Var:
          pVariable = new C_Interpreter_VariableVar();
          break;
        default:
          // sollte nie vorkommen
          pVariable = new C_Interpreter_VariableBool();
          break;
      } // switch
      // Reading happens after the switch, so every variable class consumes its data the same way.
      pVariable.DataFromBuffer(rBuffer_);
      return pVariable;
    } // GetNewInterpreter_Variable
    public static C_RuntimeVariable GetNewInterpreter_VariableRuntime(I_SerializeRead rBuffer_)
    {
      C_RuntimeVariable pVariable = null;
      // Here the runtime constructors read the remaining data themselves, so no separate
      // DataFromBuffer call follows.
      E_TradingSystemType eVariableType = (E_TradingSystemType)rBuffer_.ReadInt();
      switch (eVariableType)
      {
        case E_TradingSystemType.Variable_Boolean:
          pVariable = new C_RuntimeVariableBool(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Integer:
          pVariable = new C_RuntimeVariableInt(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Real:
          pVariable = new C_RuntimeVariableReal(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Indicator:
          pVariable = new C_RuntimeVariableIndicator(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Signal:
          pVariable = new C_RuntimeVariableSignal(rBuffer_);
          break;
        case E_TradingSystemType.Variable_String:
          pVariable = new C_RuntimeVariableChar(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Var:
          pVariable = new C_RuntimeVariableVar(rBuffer_);
          break;
        default:
          // sollte nie vorkommen
          pVariable = new C_RuntimeVariableBool(rBuffer_);
          break;
      } // switch
      return pVariable;
    } // GetNewInterpreter_VariableRuntime

    public static C_RuntimeVariable GetNewInterpreter_VariableGlobalRuntime(I_SerializeRead rBuffer_)
    {
      C_RuntimeVariable pVariable = null;
      // These are the global variants. Variable_Var has no case, so it takes the default branch
      // along with any unknown code and gets a non-global boolean runtime variable.
      E_TradingSystemType eVariableType = (E_TradingSystemType)rBuffer_.ReadInt();
      switch (eVariableType)
      {
        case E_TradingSystemType.Variable_Boolean:
          pVariable = new C_RuntimeVariableGlobalBool(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Integer:
          pVariable = new C_RuntimeVariableGlobalInt(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Real:
          pVariable = new C_RuntimeVariableGlobalReal(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Indicator:
          pVariable = new C_RuntimeVariableGlobalIndicator(rBuffer_);
          break;
        case E_TradingSystemType.Variable_Signal:
          pVariable = new C_RuntimeVariableGlobalSignal(rBuffer_);
          break;
        case E_TradingSystemType.Variable_String:
          pVariable = new C_RuntimeVariableGlobalChar(rBuffer_);
          break;
        default:
          // sollte nie vorkommen
          pVariable = new C_RuntimeVariableBool(rBuffer_);
          break;
      } // switch
      return pVariable;
    } // GetNewInterpreter_VariableGlobalRuntime

    public static C_Interpreter_Variable GetNewInterpreter_VariableFromVariableType(E_VariableTyp eVariableTyp_)
    {
      // The six listed types map directly, and any other value gives a boolean variable.
      switch (eVariableTyp_)
      {
        case E_VariableTyp.BooleanTyp:
          return new C_Interpreter_VariableBool();
        case E_VariableTyp.IntegerTyp:
          return new C_Interpreter_VariableInt();
        case E_VariableTyp.RealTyp:
          return new C_Interpreter_VariableReal();
        case E_VariableTyp.IndicatorTyp:
          return new C_Interpreter_VariableIndicator();
        case E_VariableTyp.SignalTyp:
          return new C_Interpreter_VariableSignal();
        case E_VariableTyp.StringTyp:
          return new C_Interpreter_VariableChar();
        default:
          // sollte nie vorkommen
          return new C_Interpreter_VariableBool();
      } // switch
    } // GetNewInterpreter_VariableFromVariableType

    public static C_RuntimeVariable GetNewInterpreter_VariableFromVariableTypeRuntime(string rName_, E_VariableTyp eVariableTyp_)
    {
      // Same mapping as above, but it creates runtime variables, each given the passed name.
      switch (eVariableTyp_)
      {
        case E_VariableTyp.BooleanTyp:
          return new C_RuntimeVariableBool(rName_);
        case E_VariableTyp.IntegerTyp:
          return new C_RuntimeVariableInt(rName_);
        case E_VariableTyp.RealTyp:
          return new C_RuntimeVariableReal(rName_);
        case E_VariableTyp.IndicatorTyp:
          return new C_RuntimeVariableIndicator(rName_);
        case E_VariableTyp.SignalTyp:
          return new C_RuntimeVariableSignal(rName_);
        case E_VariableTyp.StringTyp:
          return new C_RuntimeVariableChar(rName_);
        default:
          // sollte nie vorkommen
          return new C_RuntimeVariableBool(rName_);
      } // switch
    } // GetNewInterpreter_VariableFromVariableTypeRuntime
  } // class
} // namespace
