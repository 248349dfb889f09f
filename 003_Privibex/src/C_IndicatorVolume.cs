/*
 * Exposes the security's volume series as the parameterless script function Volume(), passing the
 * source's volume array through with no cache entry. ExecuteFunction hands the result the
 * indicator source together with the values. The static GetValues gives other code the same array
 * without needing an instance.
 */
namespace Privibex
{
  /// <summary>
  /// calculates values of Indicator Volume
  /// </summary>
  public sealed class C_IndicatorVolume : C_RuntimeIndicator
  {
    #region Construction
    public C_IndicatorVolume()
      : base("Volume")
    {
      CalcName();
    }

    #endregion

    #region Public Interface Function
    /// <summary>
    /// implements the Eusdoni Interpreter Function Volume()
    /// </summary>
    /// <param name="rIndicatorSource_">Security and Interpreter Identifier</param>
    /// <param name="iDayIndex_">Dayindex</param>
    /// <param name="rProcedureCall_">Contains the Parameters and Result Value of the Function call</param>
    public override void ExecuteFunction( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
    {
      rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, 
                                                     rIndicatorSource_.GetVolumeArray());
    }
    public static C_IndicatorValues GetValues( C_IndicatorSource rIndicatorSource_ )
    {
      return rIndicatorSource_.GetVolumeArray();
    }
    #endregion
  }
}
