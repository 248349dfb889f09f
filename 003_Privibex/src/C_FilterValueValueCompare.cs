/*
 * Filter that compares two expressions with one of six operators. Each operand lives in a
 * C_ValueAbsorber child, and every constructor registers these children in m_Childs with the first
 * before the second. The operator can come from a parsed syntax tree, from .NET serialization or
 * from the program's own buffer format. The type tag is kept in step with the operator, so the
 * stored type names the comparison. Equal and NotEqual accept general expressions, while ordering
 * comparisons build numeric operands.
 */
using System;

using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex
{
  [Serializable]
  internal class C_FilterValueValueCompare : C_Filter, ISerializable
  {
    #region Attribute

    C_ValueAbsorber m_FirstValue;
    E_Compare me_Compare;
    C_ValueAbsorber m_SecondValue;

    #endregion

    #region construction and destruction

    public C_FilterValueValueCompare()
      : base(E_TradingSystemType.Filter_ValueValueCompare)
    {
      // Greater is the operator until a parser, loader or caller changes it.
      me_Compare = E_Compare.Greater;
      m_FirstValue = new C_ValueAbsorber(this);
      m_SecondValue = new C_ValueAbsorber(this);
      m_Childs.Add(m_FirstValue);
      m_Childs.Add(m_SecondValue);
    }

    internal C_FilterValueValueCompare(ITree ast_, C_IndicatorParser rParser_) : this()
    {
      // The node text is the operator symbol; child 0 is the left operand and child 1 the right.
      string strValue = ast_.Text;

      if (strValue == "<")
      {
        me_Compare = E_Compare.Littler;
        me_Type = E_TradingSystemType.Filter_Littler;
      }
      else if (strValue == "<=")
      {
        me_Compare = E_Compare.LittlerOrEqual;
        me_Type =  E_TradingSystemType.Filter_LittlerEqual;
      }
      else if (strValue == "=")
      {
        me_Compare = E_Compare.Equal;
        me_Type =  E_TradingSystemType.Filter_Equal;
      }
      else if (strValue == ">=")
      {
        me_Compare = E_Compare.GreaterOrEqual;
        me_Type =  E_TradingSystemType.Filter_GreaterEqual;
      }
      else if (strValue == ">")
      {
        me_Compare = E_Compare.Greater;
        me_Type =  E_TradingSystemType.Filter_Greater;
      }
      else if (strValue == "<>")
      {
        me_Compare = E_Compare.NotEqual;
        me_Type =  E_TradingSystemType.Filter_NotEqual;
      }
      else
      {
        // The column is reported one-based from ANTLR's zero-based CharPositionInLine; any other
        // symbol stops parsing with this exception.
        string strError = string.Format("Line: {0:D}, Col: {1:D}, Unknown operator '{2}'",
                                        ast_.Line, 
                                        ast_.CharPositionInLine+1,
                                        strValue);
        throw new Exception(strError);
      }

      #region first Value

      ITree pFirstValue = ast_.GetChild(0);
      if (me_Compare == E_Compare.Equal ||
          me_Compare == E_Compare.NotEqual)
      {
        SetFirstValue(C_ValueFactory.CreateExpressionFromAST(pFirstValue, rParser_), null);
      }
      else
      {
        SetFirstValue(C_ValueFactory.CreateNumericFromAST(pFirstValue, rParser_, true), null);
      }

      #endregion

      #region second Value

      ITree pSecondValue = ast_.GetChild(1);
      if (me_Compare == E_Compare.Equal ||
          me_Compare == E_Compare.NotEqual)
      {
        SetSecondValue(C_ValueFactory.CreateExpressionFromAST(pSecondValue, rParser_), null);
      }
      else
      {
        SetSecondValue(C_ValueFactory.CreateNumericFromAST(pSecondValue, rParser_, true), null);
      }
      #endregion
    }

    /// <summary>
    /// Lets a caller choose the type tag; the operator still starts as Greater and is not derived
    /// from that tag.
    /// </summary>
    public C_FilterValueValueCompare(E_TradingSystemType eKey_) : base(eKey_)
    {
      me_Compare = E_Compare.Greater;
      m_FirstValue = new C_ValueAbsorber(this);
      m_SecondValue = new C_ValueAbsorber(this);
      m_Childs.Add(m_FirstValue);
      m_Childs.Add(m_SecondValue);
    }

    public C_FilterValueValueCompare(SerializationInfo info_, StreamingContext context_)
      : base(info_, context_)
    {
      m_FirstValue = new C_ValueAbsorber(this);
      m_SecondValue = new C_ValueAbsorber(this);
      // The keys read here must match those written in GetObjectData.
      me_Compare = (E_Compare)info_.GetInt32("me_Compare");

      m_FirstValue.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_FirstValue", info_), null);
      m_SecondValue.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_SecondValue", info_), null);
      m_Childs.Add(m_FirstValue);
      m_Childs.Add(m_SecondValue);
    }

    public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
    {
      base.GetObjectData(info_, context_);

      info_.AddValue("me_Compare", (int)me_Compare);
      C_Type.AddValue("m_FirstValue", GetFirstValue(), info_);
      C_Type.AddValue("m_SecondValue", GetSecondValue(), info_);
    }

    #endregion


    #region Control datastorage



    internal override void DataToBuffer(I_SerializeWrite rBuffer_)
    {
      // Refreshes me_Type from the operator before the base class writes it, so the buffer carries
      // a tag that matches me_Compare even if the operator changed after construction. An operator
      // outside the six leaves me_Type as it was.
      switch (me_Compare)
      {
        case E_Compare.Littler: me_Type = E_TradingSystemType.Filter_Littler; break;
        case E_Compare.LittlerOrEqual: me_Type = E_TradingSystemType.Filter_LittlerEqual; break;
        case E_Compare.Equal: me_Type = E_TradingSystemType.Filter_Equal; break;
        case E_Compare.GreaterOrEqual: me_Type = E_TradingSystemType.Filter_GreaterEqual; break;
        case E_Compare.Greater: me_Type = E_TradingSystemType.Filter_Greater; break;
        case E_Compare.NotEqual: me_Type = E_TradingSystemType.Filter_NotEqual; break;
      }

      base.DataToBuffer(rBuffer_);

      // The write order must mirror DataFromBuffer: base data, the operator as an int, then each
      // operand together with its type.
      rBuffer_.Write((int)me_Compare);

      GetFirstValue().TypeAndDataToBuffer(rBuffer_);
      GetSecondValue().TypeAndDataToBuffer(rBuffer_);
    }

    internal override void DataFromBuffer(I_SerializeRead rBuffer_)
    {
      base.DataFromBuffer(rBuffer_);

      me_Compare = (E_Compare)rBuffer_.ReadInt();

      // GetNewValue reads the type written by TypeAndDataToBuffer and builds the matching
      // expression, so the first value must be read before the second.
      SetFirstValue(C_ValueFactory.GetNewValue(rBuffer_), null);
      SetSecondValue(C_ValueFactory.GetNewValue(rBuffer_), null);
    }

    #endregion

    #region Control Value

    public C_Interpreter_Expression GetFirstValue()
    {
      return m_FirstValue.GetValue();
    }

    /// <summary>
    /// The editor is passed through to the absorber; parsing and loading pass null.
    /// </summary>
    public void SetFirstValue(C_Interpreter_Expression pNewValue_, I_TradingSystemItemEditor pEditor_)
    {
      m_FirstValue.SetValue(pNewValue_, pEditor_);
    }

    public C_Interpreter_Expression GetSecondValue()
    {
      return m_SecondValue.GetValue();
    }

    public void SetSecondValue(C_Interpreter_Expression pNewValue_, I_TradingSystemItemEditor pEditor_)
    {
      m_SecondValue.SetValue(pNewValue_, pEditor_);
    }
    #endregion
 
  }
}
