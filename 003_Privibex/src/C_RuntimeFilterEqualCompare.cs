/*
 * An equality filter on two values at a day index. The first value's return type picks the
 * comparison: boolean, string, or otherwise double. With double, NaN never equals NaN, so two NaN
 * values give false.
 */
namespace Privibex
{
sealed class C_RuntimeFilterEqualCompare:C_RuntimeFilterValueValueCompare
{
    #region constructors

    public C_RuntimeFilterEqualCompare(I_SerializeRead rBuffer_):base(rBuffer_,E_TradingSystemType.Filter_Equal)
{
}

    #endregion constructors
    #region virtual functions

    public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
        if (C_Interpreter_Expression.IsBooleanTyp(GetFirstValue().ReturnType))
        {
            return  GetFirstValue().GetBoolValue(rIndicatorSource_,iDayIndex_)==GetSecondValue().GetBoolValue(rIndicatorSource_,iDayIndex_); 
        }
        if (GetFirstValue().ReturnType == E_VariableTyp.StringTyp)
        {
            return  GetFirstValue().GetStringValue(rIndicatorSource_,iDayIndex_)==GetSecondValue().GetStringValue(rIndicatorSource_,iDayIndex_); 
        }
        return GetFirstValue().GetDoubleValue(rIndicatorSource_,iDayIndex_)==GetSecondValue().GetDoubleValue(rIndicatorSource_,iDayIndex_); 
    }
    #endregion virtual functions

}
}//namespace eu
