/*
 * Defines an indicator variable for the interpreter. It adds no fields of its own. Its
 * constructors only pass fixed item and variable types, plus an optional name, to the base
 * variable, which keeps all the data.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace Privibex
{
  /// <summary>
  /// Speichert die enstprechende Parameter die der Indikator für den Investmentalgorithmus
  /// benötigt. Es kann ein vorhandener Indikator verwendet werden.
  /// </summary>
  [Serializable]
  public sealed class C_Interpreter_VariableIndicator : C_Interpreter_Variable, ISerializable
  {
    /// <summary>
    /// This is the unnamed variant. Both ordinary constructors fix the item type to
    /// Variable_Indicator and the variable type to IndicatorTyp.
    /// </summary>
    public C_Interpreter_VariableIndicator() : base(E_TradingSystemType.Variable_Indicator, E_VariableTyp.IndicatorTyp) { }

    public C_Interpreter_VariableIndicator(string pVarName_) :
      base(pVarName_, E_TradingSystemType.Variable_Indicator, E_VariableTyp.IndicatorTyp) { }

    #region Serialize / Deserialize

    /// <summary>
    /// Dadurch wird auch das TradingsystemItem, das VarBaseItem und das InterpreterVariable individuell deserialisiert 
    /// </summary>
    public C_Interpreter_VariableIndicator(SerializationInfo info_, StreamingContext context_)
      : base(info_, context_) 
    {
    }

    #endregion
  }
}
