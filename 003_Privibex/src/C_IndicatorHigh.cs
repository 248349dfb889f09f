
/*
 * Built-in High indicator: both the interpreter call and the static GetValues return the indicator
 * source's high-price array as is, with no computation.
 */
namespace Privibex
{
  public sealed class C_IndicatorHigh : C_RuntimeIndicator
	{
    public C_IndicatorHigh() : base("High")
    {
      CalcName();
    } // constructor

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_.GetHighArray());
    } // ExecuteFunction
    public static C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
    {
      return rIndicatorSource_.GetHighArray();
    } // GetValues
  } // class
} // namespace
