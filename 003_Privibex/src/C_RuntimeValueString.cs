/*
 * Holds a string constant of an interpreted script, read from the buffer after the base part, and
 * returns it whatever the indicator source or index.
 */
namespace Privibex
{
  sealed class C_RuntimeValueString : C_RuntimeValue
  {
    private string m_Value;

    public C_RuntimeValueString(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.String_Value)
    {
      me_ReturnType = E_VariableTyp.StringTyp;
      m_Value = rBuffer_.ReadString();
    } // constructor

    /// <summary>
    /// Reported as constant because the value does not depend on the day.
    /// </summary>
    public override bool IsConstant()
    {
      return true;
    }
    public override string GetStringValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
    {
      return m_Value;
    } // GetStringValue

    public void SetValue(string pValue_)
    {
      m_Value = pValue_;
    }

    public string GetValue()
    {
      return m_Value;
    }


  } // class

} // namespace
