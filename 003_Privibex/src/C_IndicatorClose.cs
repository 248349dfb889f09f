/*
 * Defines the parameterless Close indicator, which returns the indicator source's close values.
 */
namespace Privibex
{
    public sealed class C_IndicatorClose : C_RuntimeIndicator
    {
        // construction
        public C_IndicatorClose()
            : base("Close")
        {
            CalcName();
        }

        // methods

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            // Reads the close array directly, giving the same result as the static GetValues
            // below.
            rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, 
                                                           rIndicatorSource_.GetCloseArray());
        }

        // get the close values for an indicator
        public static C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
        {
            // Being static, this lets the close values be fetched without an indicator instance.
            return (rIndicatorSource_.GetCloseArray());
        }
    }

}
