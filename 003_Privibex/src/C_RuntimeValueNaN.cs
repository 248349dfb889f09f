/*
 * A constant literal whose GetDoubleValue returns NaN for any source and index.
 */
using System;

namespace Privibex
{
sealed class C_RuntimeValueNaN:C_RuntimeValue
{
    public C_RuntimeValueNaN(I_SerializeRead rBuffer_):base(rBuffer_,E_TradingSystemType.NAN_Value)
    {
    }

    public override bool IsConstant()
    {
        return true;
    }
    public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
    {
        return Double.NaN;
    }
}
}//namespace eu
