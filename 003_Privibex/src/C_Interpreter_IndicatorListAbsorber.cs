/*
 * Holds one C_Interpreter_IndicatorList on behalf of a trading-system item and exposes it as that
 * item's contained element. The list is either created empty or read from SerializationInfo under
 * a name chosen by the caller.
 */
namespace Privibex
{
  internal sealed class C_Interpreter_IndicatorListAbsorber : C_TradingSystemItemAbsorber
  {
    public C_Interpreter_IndicatorListAbsorber(C_TradingSystemItem rTradingSystemItem_)
      : base(rTradingSystemItem_)
    {
      m_Interpreter_IndicatorList = new C_Interpreter_IndicatorList();
    }
    
    public C_Interpreter_IndicatorListAbsorber(C_TradingSystemItem rTradingSystemItem_, string name_, System.Runtime.Serialization.SerializationInfo info_)
      : base(rTradingSystemItem_)
    {
      // name_ must be the same key that GetObjectData used when writing, or the list cannot be
      // found.
      m_Interpreter_IndicatorList = (C_Interpreter_IndicatorList)info_.GetValue(name_, typeof(C_Interpreter_IndicatorList));
    }
    
    public void GetObjectData(string name_, System.Runtime.Serialization.SerializationInfo info_)
    {
      info_.AddValue(name_, m_Interpreter_IndicatorList);
    }
    
    public override C_TradingSystemItem GetTradingSystemItem()
    {
      return GetInterpreter_IndicatorList();
    }
    
    /// <summary>
    /// The argument is ignored, so the held list can only come from a constructor.
    /// </summary>
    public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
    {
    }
    
    public C_Interpreter_IndicatorList GetInterpreter_IndicatorList()
    {
      return m_Interpreter_IndicatorList;
    }
    
    private C_Interpreter_IndicatorList m_Interpreter_IndicatorList;
  }
}
