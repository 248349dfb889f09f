/*
 * Runtime value that wraps one deserialized expression, together with a tree prefix and an
 * interpreter text read before it. Constancy and value queries are passed straight to the wrapped
 * expression. During Link the prefix becomes the environment string of the function and variable
 * list. Link then requires the wrapped expression to be numeric, takes over its return type and
 * resets the environment string to empty.
 */
namespace Privibex
{
  using System;
  using Privibex.Resources;

  /// <summary>
  /// Laufzeitgegenstück zu C_ValueInterpreterExpression: ein Wert, der als Interpreter-Ausdruck geschrieben ist
  /// </summary>
  internal sealed class C_RuntimeValueExpression : C_RuntimeValue
  {
    private string m_TreePrefix;
    private string m_InterpreterText;

    private C_RuntimeExpression m_Expression;

    public C_RuntimeValueExpression(I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.InterpreterExpression_Value)
    {
      // The two strings come before the expression in the buffer, so this read order must match
      // the order used when the data was written.
      m_TreePrefix= rBuffer_.ReadString();
      m_InterpreterText= rBuffer_.ReadString();

      m_Expression= C_ValueFactory.GetNewValueRuntime(rBuffer_);

      m_Childs.Add(m_Expression);                       // Verknüpfen
    }

    public override bool IsConstant()
    {
      return m_Expression.IsConstant();
    }

    public override double GetDoubleValue( C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      return m_Expression.GetDoubleValue(rIndicatorSource_, iDayIndex_);
    }

    public override int GetIntValue( C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      return m_Expression.GetIntValue(rIndicatorSource_, iDayIndex_);
    }

    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      if (mb_IsLinked) return mb_LinkOK;

      // The prefix is set before base.Link, so the children are linked while it is in effect.
      rFunctionAndVariableList_.SetEnvironmentString(m_TreePrefix);

      bool b_Input= base.Link(rFunctionAndVariableList_);

      mb_LinkOK= false;
      // Parameter auf Typ prüfen
      if (b_Input && (!C_RuntimeExpression.IsNumericTyp( m_Expression.ReturnType)))
      {
        new C_Interpreter_Error(m_Expression.GetLineCol(), C_RM.GetString("IDS_NUMERIC_EXPRESSION_EXPECTED"), rFunctionAndVariableList_);
        b_Input= false;
      }
      // The return type is copied even when the numeric check failed, so callers must rely on the
      // link result rather than on the type.
      me_ReturnType= m_Expression.ReturnType;

      // Setting the environment string back to empty keeps the prefix from reaching links made
      // outside this value.
      rFunctionAndVariableList_.SetEnvironmentString("");
      mb_LinkOK= b_Input;
      return mb_LinkOK;
    }
  }
}
