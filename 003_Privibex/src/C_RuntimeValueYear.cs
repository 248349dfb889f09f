/*
 * Supplies the year part of the date stored for a given bar of the indicator source, as an integer
 * runtime value.
 */
namespace Privibex
{
    sealed internal class C_RuntimeValueYear : C_RuntimeValue
    {
        public C_RuntimeValueYear(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Year_Value)
        {
            me_ReturnType = E_VariableTyp.IntegerTyp;
		    }

        public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
        {
            // Integer division drops the last four decimal digits, e.g. 123456 / 10000 = 12.
            return rIndicatorSource_.GetDateArray()[iIndex_] / 10000;
        }
    }
}
