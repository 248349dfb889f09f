/*
 * A value node returning the product of its two operand values, both evaluated at the same index;
 * a NaN in either operand gives NaN.
 */
namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeValueValueFactor.
	/// </summary>
	internal sealed class C_RuntimeValueValueFactor : C_RuntimeValueTwoValues
	{
		public C_RuntimeValueValueFactor( I_SerializeRead rBuffer_ )
			: base( rBuffer_, E_TradingSystemType.ValueFactor_Value )
		{
		}

		public override double GetDoubleValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return GetFirstValue().GetDoubleValue( rIndicatorSource_, iIndex_ )
				 * GetSecondValue().GetDoubleValue( rIndicatorSource_, iIndex_ );
		}
	}
}
