/*
 * Builds a market-breadth series: for each day, the number of securities whose close makes a new
 * relative high over Periods days, minus the number making a new relative low. ExecuteFunction
 * reads Periods and calls GetValues, which caches the series by period count. Each security
 * contributes a list of signal day indexes. One pass over the days walks all these lists together,
 * with one cursor per list.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
  /// <summary>
  /// Summary description for C_IndicatorNewHighNewLowIndex.
  /// </summary>
  public sealed class C_IndicatorNewHighNewLowIndex : C_RuntimeIndicator
  {
    #region Construction
    public C_IndicatorNewHighNewLowIndex()
      : base("NewHighNewLowIndex")
    {
      Parameter.Add(new C_RuntimeVariableInt("Periods"));
      CalcName();
    }
    #endregion

    #region Public Interface Function
    /// <summary>
    /// implements the Eusdoni Interpreter Function NewHighNewLowIndex(Periods)
    /// </summary>
    /// <param name="rIndicatorSource_">Security and Interpreter Identifier</param>
    /// <param name="iDayIndex_">Dayindex</param>
    /// <param name="rProcedureCall_">Contains the Parameters and Result Value of the Function call</param>
    public override void ExecuteFunction( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
    {
      rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

      rProcedureCall_.GetResult().SetIndicatorValues( GetValues(
                                                      rIndicatorSource_, 
                                                      Parameter[0].GetIntValue() ) );
    }





    /// <summary>
    /// Gets the Values of the NewHighNewLow Index.
    /// Values are cached for one Indikator Source
    /// </summary>
    /// <param name="rIndicatorSource_">Identifies the Security used by Interpreter</param>
    /// <param name="iPeriods_">Number of Periods used for finding new highs and lows</param>
    /// <returns>Values</returns>		
    public C_IndicatorValues GetValues( C_IndicatorSource rIndicatorSource_, int iPeriods_)
    {
      if (iPeriods_ < 1)
        throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));

      // The key holds only the period count, not the source, so the same computed series is
      // returned to every source that asks for that period.
      C_MemorySerialisator SerialMem = new C_MemorySerialisator();
      SerialMem.Write(iPeriods_);
			
      C_IndicatorValues Result = GetIndicatorValues(SerialMem);

      if ( Result == null ) // if not in Cache
      {
        List<C_TestSecurity> SecurityList = GetSecurities(rIndicatorSource_);

        // GetSecurities must return at least one security. The first security's dates set the
        // length of the result, and the day indexes of all the others are read on that grid.
        C_DateArray TimeGrid   = SecurityList[0].DateArray;

        Result      = new C_IndicatorValues( TimeGrid.Length );
        C_IndexArray[] HighList = new C_IndexArray[ SecurityList.Count ];
        C_IndexArray[] LowList  = new C_IndexArray[ SecurityList.Count ];
        int[] nHigh      = new int[ SecurityList.Count ];
        int[] nLow       = new int[ SecurityList.Count ];

        for (int i = 0; i < SecurityList.Count; i++)
        {
          nHigh[i] = 0;
          nLow[i] = 0;
          // The high and low lists come from each security's own temp-relative-high and
          // temp-relative-low signals on its close array.
          HighList[i] = SecurityList[i].IndicatorSource.Interpreter_Context.SignalTempRelHigh.GetIndexArray(SecurityList[i].CloseArray, iPeriods_);
          LowList[i]  = SecurityList[i].IndicatorSource.Interpreter_Context.SignalTempRelLow.GetIndexArray(SecurityList[i].CloseArray, iPeriods_);
        }

        for (int j = 0; j < TimeGrid.Length; j++)
        {
          int NewHighNewLow = 0;

          for (int k = 0; k < SecurityList.Count; k++)
          {
            // A security adds one when its next high index equals today. Its cursor then moves
            // past any index up to today, so the walk relies on each list being ascending.
            if (nHigh[k] < HighList[k].Length)
              if (HighList[k][nHigh[k]] == j)
                ++NewHighNewLow;
       
            if (nHigh[k] < HighList[k].Length)
              if (HighList[k][nHigh[k]] <= j)
                ++nHigh[k];

            // Lows work the same way but subtract; e.g. on day 5, two securities with a new high
            // and one with a new low give 2 - 1 = 1.
            if (nLow[k] < LowList[k].Length)
              if (LowList[k][nLow[k]] == j)
                --NewHighNewLow;
          
            if (nLow[k] < LowList[k].Length)
              if (LowList[k][nLow[k]] <= j)
                ++nLow[k];
          }
        Result[j] = NewHighNewLow;
        }

        mp_ValuesAndParameter.Add(SerialMem, Result);
      }

      return Result;
    }
    #endregion
  }
}
