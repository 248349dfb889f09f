/*
 * Wraps a procedure call as a value expression whose return type is taken from the call at link
 * time. When the call is constant, double and boolean queries are answered from a series computed
 * once per security and then cached. Otherwise every query executes the call again for the
 * requested day.
 */
namespace Privibex
{
  using Privibex.Resources;

  internal sealed class C_RuntimeValueFunctionCall : C_RuntimeValue
  {
    private C_RuntimeProcedureCall m_FunctionCall;
    /// <summary>
    /// Set from the call's IsConstant on each successful Link; false before that.
    /// </summary>
    private bool mb_ConstParameter;

    /// <summary>
    /// Per-security caches indexed by SecurityNumber, created on the first constant query. Their
    /// length is fixed by the SecurityCount seen at that moment.
    /// </summary>
    private C_IndicatorValues[] mp_IndicatorValues;
    private C_IndexArray[] mp_SignalIndices;

    public C_RuntimeValueFunctionCall( I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.FunctionCall_Value)
    {
      m_FunctionCall= new C_RuntimeProcedureCall(rBuffer_);
      m_Childs.Add(m_FunctionCall);
    }

    public override bool IsConstant()
    {
      return mb_ConstParameter;
    }

    public override bool GetBoolValue( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      if (mb_ConstParameter)
      {
        if (mp_SignalIndices==null)
        {
          mp_SignalIndices= new C_IndexArray[rIndicatorSource_.SecurityCount];
        }
        if (mp_SignalIndices[rIndicatorSource_.SecurityNumber]==null)
        {
          mp_SignalIndices[rIndicatorSource_.SecurityNumber]= m_FunctionCall.GetSignalIndices(rIndicatorSource_);
        }

        // The day counts as a signal only when the found position lies inside the array and the
        // entry there equals the day index. Example: if the found entry is 7, day 7 gives true and
        // day 8 gives false.
        int iFind= mp_SignalIndices[rIndicatorSource_.SecurityNumber].FindEqualOrLittler( iDayIndex_);
        return ((0<=iFind) && (iFind<mp_SignalIndices[rIndicatorSource_.SecurityNumber].Length) && (mp_SignalIndices[rIndicatorSource_.SecurityNumber][iFind]==iDayIndex_));
      }

      return m_FunctionCall.GetBoolValue(rIndicatorSource_,iDayIndex_);
    }

    public override int GetIntValue( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      return m_FunctionCall.GetIntValue(rIndicatorSource_, iDayIndex_);
    }

    public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      if (mb_ConstParameter)
      {
        if (mp_IndicatorValues==null)
        {
          mp_IndicatorValues= new C_IndicatorValues[rIndicatorSource_.SecurityCount];
        }
        if (mp_IndicatorValues[rIndicatorSource_.SecurityNumber]==null)
        {
          mp_IndicatorValues[rIndicatorSource_.SecurityNumber]= m_FunctionCall.GetIndicatorValues(rIndicatorSource_);
        }

        // A constant call computes its series once per security, and each day is then read from
        // that series at the day index.
        return mp_IndicatorValues[rIndicatorSource_.SecurityNumber][iDayIndex_];
      }

      return m_FunctionCall.GetDoubleValue(rIndicatorSource_, iDayIndex_);
    }

    public override string GetStringValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      return m_FunctionCall.GetStringValue(rIndicatorSource_, iDayIndex_);
    }

    public override C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
    {
      if (mb_ConstParameter)
      {
        if (mp_IndicatorValues==null)
        {
          mp_IndicatorValues= new C_IndicatorValues[rIndicatorSource_.SecurityCount];
        }
        if (mp_IndicatorValues[rIndicatorSource_.SecurityNumber]==null)
        {
          mp_IndicatorValues[rIndicatorSource_.SecurityNumber]= m_FunctionCall.GetIndicatorValues(rIndicatorSource_);
        }

        return mp_IndicatorValues[rIndicatorSource_.SecurityNumber];
      }

      return m_FunctionCall.GetIndicatorValues(rIndicatorSource_);
    }

    public override C_IndexArray GetSignalIndices(C_IndicatorSource rIndicatorSource_)
    {
      return m_FunctionCall.GetSignalIndices(rIndicatorSource_);
    }

    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      // This runs on every Link call, so constancy and return type are refreshed after each
      // successful link.
      mb_LinkOK= base.Link(rFunctionAndVariableList_);

      if (mb_LinkOK)
      {
        mb_ConstParameter= m_FunctionCall.IsConstant();
        me_ReturnType= m_FunctionCall.GetVarTyp();
      }

      return mb_LinkOK;
    }
  }
}
