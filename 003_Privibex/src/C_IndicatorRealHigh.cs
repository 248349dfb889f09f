/*
 * Defines the parameterless TrueHigh indicator, which returns the indicator source's real-high
 * array both through a script call and through the static GetValues.
 */
namespace Privibex
{
    public sealed class C_IndicatorRealHigh : C_RuntimeIndicator
    {
        public C_IndicatorRealHigh()
            : base("TrueHigh")
        {
            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, GetValues(rIndicatorSource_));
        }

        public static C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
        {
            return (rIndicatorSource_.GetRealHighArray());
        }
    }
}
