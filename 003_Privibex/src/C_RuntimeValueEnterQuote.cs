/*
 * Runtime value that returns the indicator source's enter quote at an index. It throws when
 * IndicatorCalcLevel is above zero, so it works only at level zero.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	internal sealed class C_RuntimeValueEnterQuote : C_RuntimeValue
	{
		public C_RuntimeValueEnterQuote(I_SerializeRead rBuffer_)
			: base(rBuffer_, E_TradingSystemType.EnterQuote_Value)
		{}

		public override Double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			if (rIndicatorSource_.IndicatorCalcLevel > 0) throw new Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL"));

			return rIndicatorSource_.GetEnterQuote(iIndex_);
		}
	}
}
