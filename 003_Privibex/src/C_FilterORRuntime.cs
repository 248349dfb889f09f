/*
 * OR of two runtime filters for one day. Because || stops early, the second filter is not
 * evaluated when the first one is true.
 */
namespace Privibex
{
	sealed class C_FilterORRuntime : C_RuntimeFilterTwoFilter
	{
		public C_FilterORRuntime(I_SerializeRead rBuffer_)
		: base(rBuffer_, E_TradingSystemType.Filter_OR)
		{
		}
		
		public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{	return GetFirstFilter().GetBoolValue(rIndicatorSource_, iDayIndex_) || GetSecondFilter().GetBoolValue(rIndicatorSource_, iDayIndex_) ;
		}
	}
}
