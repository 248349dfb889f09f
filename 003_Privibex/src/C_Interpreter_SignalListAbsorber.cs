/*
 * Owns a signal list on behalf of a trading-system item. It either creates an empty list or reads
 * one from serialization info under a key the caller supplies. GetObjectData writes the list under
 * a key passed in the same way. GetTradingSystemItem hands out the list.
 */
namespace Privibex
{
  internal sealed class C_Interpreter_SignalListAbsorber : C_TradingSystemItemAbsorber
  {
    public C_Interpreter_SignalListAbsorber(C_TradingSystemItem rTradingSystemItem_)
      : base(rTradingSystemItem_)
    {
      m_Interpreter_SignalList = new C_Interpreter_SignalList();
    }
    
    public C_Interpreter_SignalListAbsorber(C_TradingSystemItem rTradingSystemItem_, string name_, System.Runtime.Serialization.SerializationInfo info_)
      : base(rTradingSystemItem_)
    {
      // name_ must be the same key that was passed to GetObjectData when the owner was serialized.
      m_Interpreter_SignalList = (C_Interpreter_SignalList)info_.GetValue(name_, typeof(C_Interpreter_SignalList));
    }
    
    public void GetObjectData(string name_, System.Runtime.Serialization.SerializationInfo info_)
    {
      info_.AddValue(name_, m_Interpreter_SignalList);
    }
    
    public override C_TradingSystemItem GetTradingSystemItem()
    {
      return GetInterpreter_SignalList();
    }
    
    /// <summary>
    /// Does nothing, so the held list cannot be replaced through this call.
    /// </summary>
    public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
    {
    }
    
    public C_Interpreter_SignalList GetInterpreter_SignalList()
    {
      return m_Interpreter_SignalList;
    }
    
    private C_Interpreter_SignalList m_Interpreter_SignalList;
  }
}
