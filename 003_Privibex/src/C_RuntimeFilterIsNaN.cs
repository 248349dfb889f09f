/*
 * Boolean filter that is true on a day when the wrapped numeric value is NaN. It counts as
 * constant when that value is constant. Linking fails when the value is not numeric.
 */
namespace Privibex
{
  using System;
  using Privibex.Resources;

  internal sealed class C_RuntimeFilterIsNaN : C_RuntimeFilter
  {
    private C_RuntimeExpression m_Value;

    public C_RuntimeFilterIsNaN( I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.Filter_IsNan)
    {
      m_Value= C_ValueFactory.GetNewValueRuntime(rBuffer_);

      m_Childs.Add(m_Value);            // VerknÃ¼pfen
    }

    public override bool IsConstant()
    {
      return GetValue().IsConstant();	//#v5.5
    }

    public override bool GetBoolValue( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      // Example: a value of 3.5 gives false, while Double.NaN gives true; a non-NaN value never
      // makes the filter true.
      return Double.IsNaN(GetValue().GetDoubleValue( rIndicatorSource_,iDayIndex_));
    }

    public C_RuntimeExpression GetValue() 
    {
      return m_Value;
    }

    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      if (mb_IsLinked) return mb_LinkOK;

      bool b_Input= base.Link(rFunctionAndVariableList_);

      mb_LinkOK= false;
      // Parameter auf Typ prÃ¼fen
      if (b_Input && !C_Interpreter_Expression.IsNumericTyp(GetValue().ReturnType))
      {
        S_LineCol LineCol= GetValue().GetLineCol();
        // The filter has exactly one operand, so the message always names operand 1, and the error
        // is placed at the operand's position.
        string s= string.Format(C_RM.GetString("IDS_FIRST_OPERAND_NOT_NUMERIC"), 1);
        new C_Interpreter_Error(LineCol, s, rFunctionAndVariableList_);
        b_Input= false;
      }
      
      mb_LinkOK= b_Input;
      return mb_LinkOK;
    }
  }
}
