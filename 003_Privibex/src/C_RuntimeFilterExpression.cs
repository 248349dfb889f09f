/*
 * Boolean filter that wraps a single value expression read from the buffer after a tree prefix and
 * a text. Evaluation simply forwards the day query to that expression. Linking runs with the
 * prefix as the environment string and fails when the expression does not return a boolean.
 */
namespace Privibex
{
  using System;
  using Microsoft.Win32;
  using Privibex.Resources;

  internal sealed class C_RuntimeFilterExpression : C_RuntimeFilter
  {
    private string m_TreePrefix;
    private string m_InterpreterText;

    private C_RuntimeExpression m_Expression;

    public C_RuntimeFilterExpression(I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.Filter_Expression)
    {
      m_TreePrefix= rBuffer_.ReadString();
      m_InterpreterText= rBuffer_.ReadString();

      m_Expression= C_ValueFactory.GetNewValueRuntime(rBuffer_);

      m_Childs.Add(m_Expression);                       // VerknÃ¼pfen
    }

    public override bool GetBoolValue( C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      return m_Expression.GetBoolValue(rIndicatorSource_, iDayIndex_);
    }

    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      if (mb_IsLinked) return mb_LinkOK;

      // The prefix is the environment string only for the duration of this link. It is reset to
      // empty at the end, whatever the outcome.
      rFunctionAndVariableList_.SetEnvironmentString(m_TreePrefix);

      bool b_Input= base.Link(rFunctionAndVariableList_);

      // The link result stays false until the base link and the type check have both passed.
      mb_LinkOK= false;
      // Parameter auf Typ prÃ¼fen
      if (b_Input && (!C_RuntimeExpression.IsBooleanTyp( m_Expression.ReturnType)))
      {
        string s= String.Format(C_RM.GetString("IDS_NO_BOOL_EXPRESSION"), Name);
        // The error is placed at the wrapped expression's position and formatted with this
        // filter's name.
        new C_Interpreter_Error(m_Expression.GetLineCol(), s, rFunctionAndVariableList_);
        b_Input= false;
      }
      
      rFunctionAndVariableList_.SetEnvironmentString("");
      mb_LinkOK= b_Input;
      return mb_LinkOK;
    }
  }
}
