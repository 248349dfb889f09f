/*
 * A filter that is true on a day when its first value is at most its second, both taken at that
 * day index; a NaN on either side yields false.
 */
namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeFilterLittlerEqualCompare.
	/// </summary>
	internal sealed class C_RuntimeFilterLittlerEqualCompare : C_RuntimeFilterValueValueCompare
	{
		public C_RuntimeFilterLittlerEqualCompare( I_SerializeRead rBuffer_ )
			: base( rBuffer_, E_TradingSystemType.Filter_LittlerEqual )
		{
		}

		public override bool GetBoolValue( C_IndicatorSource rIndicatorSource_, int iDayIndex_ )
		{
			return GetFirstValue().GetDoubleValue( rIndicatorSource_, iDayIndex_ )
				 <= GetSecondValue().GetDoubleValue( rIndicatorSource_, iDayIndex_ );
		}
	}
}
