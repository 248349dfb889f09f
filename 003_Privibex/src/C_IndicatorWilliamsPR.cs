/*
 * Computes Williams %R for the interpreter's current security. For each day it measures how far
 * the close lies below the highest high of the last Periods days, as a percentage of that window's
 * high-low range. ExecuteFunction reads the Periods argument and calls GetValues. GetValues looks
 * up the result in the indicator cache by period count and close-array hash and computes it only
 * on a miss.
 */
using System;
using System.Text;

namespace Privibex
{
	/// <summary>
	/// calculates values of Indicator WilliamsPR
	/// </summary>
  public sealed class C_IndicatorWilliamsPR : C_RuntimeIndicator
  {
    #region Construction
    public C_IndicatorWilliamsPR()
      : base("WilliamsPR")
    {
      Parameter.Add( new C_RuntimeVariableInt( Resources.C_RM.GetString("IDS_PERIODS") ) );
      CalcName();
    }

    #endregion

		#region Public Interface Function
	  /// <summary>
	  /// implements the Eusdoni Interpreter Function WilliamsPR(Periods)
	  /// </summary>
	  /// <param name="rIndicatorSource_">Security and Interpreter Identifier</param>
	  /// <param name="iDayIndex_">Dayindex</param>
	  /// <param name="rProcedureCall_">Contains the Parameters and Result Value of the Function call</param>
	  public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	  {
	    rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

	    rProcedureCall_.GetResult().SetIndicatorValues(
	      GetValues(rIndicatorSource_, Parameter[0].GetIntValue()));
	  }

	  /// <summary>
	  /// Gets the Values of the Indicator with iPeriods_
	  /// Values are cached for one Indikator Source
	  /// </summary>
	  /// <param name="rIndicatorSource_">Identifies the Security used by Interpreter</param>
	  /// <param name="iPeriods_">Number of Periods used for calc the Indicator</param>
	  /// <returns>Values</returns>	
    public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, int iPeriods_)
    {
      if (iPeriods_ < 1)
        throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));

      // The cache key is the period count followed by the close array's hash, so another security
      // or another period count gets its own entry.
      C_MemorySerialisator SerialMem = new C_MemorySerialisator();
      SerialMem.Write(iPeriods_);
      SerialMem.Write(rIndicatorSource_.GetCloseArray().HashCode);

      C_IndicatorValues Result = GetIndicatorValues(SerialMem);

      if ( Result == null ) // if not in Cache
      {
        Result = GetValuesFromIndikatorSource(rIndicatorSource_, iPeriods_);
        mp_ValuesAndParameter.Add(SerialMem, Result);
      }

      return Result;
    }
    #endregion
    #region Private Function
    private C_IndicatorValues GetValuesFromIndikatorSource(C_IndicatorSource rIndicatorSource_, int nPeriods_)
    {
      C_IndicatorValues Close   = rIndicatorSource_.GetCloseArray();
      C_IndicatorValues High    = rIndicatorSource_.GetHighArray();
      C_IndicatorValues Low     = rIndicatorSource_.GetLowArray();
      C_IndicatorValues Result  = new C_IndicatorValues(Close.Length);

      // The first Periods days are set to NaN. The count is capped at the array length, so a short
      // history becomes all NaN without indexing past the end.
      int nLoop = nPeriods_;

      if (nLoop > Close.Length)
        nLoop = Close.Length;

      int i = 0;
      for (; i < nLoop; i++)
        Result[i] = double.NaN;

      for (int j = i; j < Close.Length; j++)
      {
        double Max = High[j];
        double Min = Low[j];

    
        // The window is day j plus the Periods-1 days before it. E.g. Periods 3 with highs 10, 12,
        // 11, lows 8, 9, 7 and close 9 gives Max 12, Min 7 and 100*(12-9)/(12-7) = 60.
        for (int k = j-1; k > j-nPeriods_; k--)
        {
          if (Max < High[k])
            Max = High[k];

          if (Min > Low[k])
            Min = Low[k];
        }
        // A window with no range would divide by zero, so that day is NaN.
        if (Max == Min)
          Result[j] = double.NaN;
        else
          Result[j] = 100 * (Max - Close[j]) / (Max - Min);  
      }

      return Result;
    }
    #endregion
  }
}
