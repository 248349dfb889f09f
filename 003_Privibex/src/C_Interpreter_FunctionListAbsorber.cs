/*
 * Holds one C_Interpreter_FunctionList as the item of an absorber tied to a trading system item.
 * Normal construction starts with an empty list, and the serialization pair stores and restores
 * the list under a name the caller supplies. SetTradingSystemItem ignores its argument, so the
 * held list stays the one created or deserialized here.
 */
namespace Privibex
{
sealed class C_Interpreter_FunctionListAbsorber:C_TradingSystemItemAbsorber
{
    #region members

    C_Interpreter_FunctionList m_Interpreter_FunctionList;
    #endregion members

    #region constructors
    public C_Interpreter_FunctionListAbsorber(C_TradingSystemItem rTradingSystemItem_):base(rTradingSystemItem_)
    {
        m_Interpreter_FunctionList = new C_Interpreter_FunctionList();
    }

    #endregion constructors
    #region serialization members

    /// <summary>
    /// name_ must be the same key that GetObjectData was given when the data was written, or
    /// GetValue will not find the entry.
    /// </summary>
    public C_Interpreter_FunctionListAbsorber(C_TradingSystemItem rTradingSystemItem_, string name_, System.Runtime.Serialization.SerializationInfo info_):base(rTradingSystemItem_)
    {
        m_Interpreter_FunctionList = (C_Interpreter_FunctionList)info_.GetValue(name_,typeof(C_Interpreter_FunctionList ));
    }
    public void GetObjectData(string name_, System.Runtime.Serialization.SerializationInfo info_)
    {
        info_.AddValue(name_,m_Interpreter_FunctionList);
    }

    #endregion serialization members
    #region public functions

    public override C_TradingSystemItem GetTradingSystemItem()
    {
        return m_Interpreter_FunctionList;
    }
    public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
    {
    }
    public C_Interpreter_FunctionList GetInterpreter_FunctionList()
    {
        return m_Interpreter_FunctionList;
    }

    #endregion public functions
}
}//namespace eu
