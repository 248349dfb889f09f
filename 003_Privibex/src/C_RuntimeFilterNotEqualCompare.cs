/*
 * Runtime inequality filter over two operands held by its base class. The first operand's return
 * type alone picks the comparison (boolean, string or double), and the second operand is read with
 * the same accessor.
 */
namespace Privibex
{
internal sealed class C_RuntimeFilterNotEqualCompare : C_RuntimeFilterValueValueCompare
{
	public C_RuntimeFilterNotEqualCompare(I_SerializeRead rBuffer_)
		: base(rBuffer_,E_TradingSystemType.Filter_NotEqual)
	{}

	public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
	{
		if (C_RuntimeExpression.IsBooleanTyp(GetFirstValue().ReturnType))
		{
			return !(GetFirstValue().GetBoolValue(rIndicatorSource_,iDayIndex_) == GetSecondValue().GetBoolValue(rIndicatorSource_,iDayIndex_));
		}
		if (GetFirstValue().ReturnType == E_VariableTyp.StringTyp)
		{
			return (GetFirstValue().GetStringValue(rIndicatorSource_, iDayIndex_) != GetSecondValue().GetStringValue(rIndicatorSource_, iDayIndex_));
		}
		// Any other type falls through to a double comparison. If either side is NaN, == is false,
		// so the filter reports the values as not equal.
		return !(GetFirstValue().GetDoubleValue(rIndicatorSource_,iDayIndex_) == GetSecondValue().GetDoubleValue(rIndicatorSource_,iDayIndex_));
	}
}

}
