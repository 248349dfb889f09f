
/*
 * Built-in indicator Low, which takes no parameters and returns the source's low-price array.
 * ExecuteFunction sets that array as the call's result, and the static GetValues returns the same
 * array without needing a call.
 */
namespace Privibex
{
  public sealed class C_IndicatorLow : C_RuntimeIndicator
	{
    public C_IndicatorLow() : base("Low")
    {
      CalcName();
    } // constructor

    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_.GetLowArray());
    } // ExecuteFunction
    public static C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
    {
      return rIndicatorSource_.GetLowArray();
    } // GetValues
  } // class
} // namespace
