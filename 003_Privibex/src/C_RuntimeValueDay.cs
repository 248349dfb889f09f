/*
 * Integer value equal to the date-array entry at the index modulo 100, i.e. its last two decimal
 * digits; 1234 gives 34.
 */
namespace Privibex
{
    internal sealed class C_RuntimeValueDay : C_RuntimeValue
    {
        public C_RuntimeValueDay(I_SerializeRead rBuffer_)
            : base(rBuffer_, E_TradingSystemType.Day_Value)
        {
            me_ReturnType = E_VariableTyp.IntegerTyp;
        }

        public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
        {
            return (rIndicatorSource_.GetDateArray()[iIndex_]%100);
        }
    }
}
