/*
 * Marks the last trading day of each week in a quote series. A valid day is one whose close is not
 * NaN.
 */
namespace Privibex
{
  using global::Privibex.Resources;

  /// <summary>
  /// Last day of a week.
  /// </summary>
  public class C_SignalLastDayOfWeek : C_RuntimeSignal
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public C_SignalLastDayOfWeek()
      : base("LastDayOfWeek")
    {
      CalcName();
    }

    /// <summary>
    /// The result takes its indices from the source's LastDayOfWeek property, not from a direct
    /// call to the static method below.
    /// </summary>
    public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
    {
      rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_, GetIndexArray(rIndicatorSource_));
    }

    /// <summary>
    /// Provides signals in Days.
    /// </summary>
    /// <param name="rIndicatorSource_">The security.</param>
    /// <returns>Indices of the days that are a last day of a week.</returns>
    public C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
    {
      return rIndicatorSource_.LastDayOfWeek;
    }

    public static C_IndexArray LastDayOfWeek(C_IndicatorSource rIndicatorSource_)
    {
      System.Collections.Generic.List<int> indexe = new System.Collections.Generic.List<int>();

      C_IndicatorValues closearray = rIndicatorSource_.GetCloseArray();
      C_DateArray datearray = rIndicatorSource_.GetDateArray();
      int olddayindex = -1;
      System.DateTime oldday = System.DateTime.Now;
      int day;
      // Leading days with a NaN close are skipped. The first valid day becomes the reference day.
      // If all closes are NaN, olddayindex stays -1.
      for (day = 0; day < datearray.Length; day++)
      {
        {
          if (!double.IsNaN(closearray[day]))
          {
            oldday = C_Date.Int2DateTime(datearray[day]);
            olddayindex = day;
            break;
          }
        }
      }
      for (day++; day < datearray.Length; day++)
      {
        {
          if (!double.IsNaN(closearray[day]))
          {
            System.DateTime dt = C_Date.Int2DateTime(datearray[day]);

            // A valid day closes the week of the previous valid day when its weekday number is not
            // higher or it lies at least 7 days later. For example, Thu, Fri, Mon marks Fri
            // because 1 <= 5. Tue followed eight days later by Wed marks Tue through the 7-day
            // test. Sunday (0) always starts a new week.
            if ((int)dt.DayOfWeek <= (int)oldday.DayOfWeek ||
                oldday.AddDays(7) <= dt)
            {
              indexe.Add(olddayindex);
            }
            olddayindex = day;
            oldday = dt;
          }
        }
      }
      // The last valid day always ends a week, because no later day can close it.
      if (olddayindex >= 0)
        indexe.Add(olddayindex);

      return new C_IndexArray(indexe);
    }

  }
}
