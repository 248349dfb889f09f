/*
 * Runtime filter whose two operands are read by its base class; for each day it returns true when
 * the first operand's double value is below the second's.
 */
namespace Privibex
{
internal sealed class C_RuntimeFilterLittlerCompare : C_RuntimeFilterValueValueCompare
{
	public C_RuntimeFilterLittlerCompare(I_SerializeRead rBuffer_)
		: base(rBuffer_,E_TradingSystemType.Filter_Littler)
	{}

	public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
	{
		return GetFirstValue().GetDoubleValue(rIndicatorSource_,iDayIndex_) < GetSecondValue().GetDoubleValue(rIndicatorSource_,iDayIndex_);
	}
}
}
