/*
 * A constant integer literal read from the buffer, with its return type set to IntegerTyp.
 * GetIntValue returns that one value for any source and day index.
 */
namespace Privibex
{
sealed class C_RuntimeValueInteger:C_RuntimeValue
{
    #region members

    int mi_Value;
    #endregion members
    #region constructors

    public C_RuntimeValueInteger(I_SerializeRead rBuffer_):base(rBuffer_,E_TradingSystemType.Integer_Value)
    {
        mi_Value = rBuffer_.ReadInt();
        me_ReturnType = E_VariableTyp.IntegerTyp;
    }

    #endregion constructors
    #region virtual functions

    public override bool IsConstant()
    {
        return true;
    }
    public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
    {
        return mi_Value;
    }

    #endregion virtual functions
}
}//namespace eu
