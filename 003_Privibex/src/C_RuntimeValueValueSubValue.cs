/*
 * A value node returning its first operand minus its second, both evaluated at the same index; for
 * example 10 and 4 give 6.
 */
namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeValueValueSubValue.
	/// </summary>
	internal sealed class C_RuntimeValueValueSubValue : C_RuntimeValueTwoValues
	{
		public C_RuntimeValueValueSubValue( I_SerializeRead rBuffer_ )
			: base( rBuffer_, E_TradingSystemType.ValueSubValue_Value )
		{
		}

		public override double GetDoubleValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return GetFirstValue().GetDoubleValue( rIndicatorSource_, iIndex_ )
				- GetSecondValue().GetDoubleValue( rIndicatorSource_, iIndex_ );
		}
	}
}
