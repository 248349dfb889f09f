/*
 * Calculates, for an indicator series and a period count, a rolling ratio of upward minus downward
 * movement over total movement, times 100, from the series that C_IndicatorMomentum.CalcValues
 * returns with period 1. ExecuteFunction fills the call's parameters and passes the indicator and
 * period to GetValues. GetValues returns a result cached under the input's hash code and the
 * period, or computes it with CalcValues and stores it.
 */
using Privibex;

namespace CMO
{
   public class C_CMO : C_RuntimeIndicator
   {
      public C_CMO ()
       : base ("CMO")
      {
         // Parameter order matters: ExecuteFunction reads the indicator at index 0 and the period
         // at index 1.
         Parameter.Add (new C_RuntimeVariableIndicator ("aIndicator"));
         Parameter.Add (new C_RuntimeVariableInt ("Periods"));
         CalcName ();
      }

      public override void ExecuteFunction (C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
      {
         rProcedureCall_.FillParameter (rIndicatorSource_, iDayIndex_);
         rProcedureCall_.GetResult ().SetIndicatorValues (GetValues (Parameter [0].GetIndicatorValues (), Parameter [1].GetIntValue ()));
      }

      public C_IndicatorValues GetValues (C_IndicatorValues rIndicator_, int iPeriods_)
      {
         if (iPeriods_ < 1)
         {
            throw new System.Exception ("Die Zeiteinheit ist kleiner als 1");
         }
         // The cache key holds both the input's hash code and the period, so the same input with
         // another period is computed and cached separately.
         C_MemorySerialisator rMemorySerialisator = new C_MemorySerialisator ();
         rMemorySerialisator.Write (rIndicator_.HashCode);
         rMemorySerialisator.Write (iPeriods_);
         C_IndicatorValues rIndicatorValues = GetIndicatorValues (rMemorySerialisator);
         if (rIndicatorValues != null)
         {
            return rIndicatorValues;
         }
         rIndicatorValues = CalcValues (rIndicator_, iPeriods_);
         mp_ValuesAndParameter.Add (rMemorySerialisator, rIndicatorValues);
         return rIndicatorValues;
      }

      private C_IndicatorValues CalcValues (C_IndicatorValues rIndicator_, int iPeriods_)
      {
         C_IndicatorValues rIndicatorValues = new C_IndicatorValues (rIndicator_.Length);
         double dpSum_Up = 0; // Summe der aktuellen Aufw\u00e4rtsbewegungen
         double dpSum_Down = 0; // Summe der aktuellen Abw\u00e4rtsbewegungen
         // iCount counts only non-NaN momentum values, and dpValues_last is a ring buffer of the
         // last iPeriods_ of them, indexed by iCount modulo iPeriods_.
         int iCount = 0;
         C_IndicatorValues rIndicatorMomentum = Privibex.C_IndicatorMomentum.CalcValues (rIndicator_, 1);
         double [] dpValues_last = new double [iPeriods_];

         for (int i = 0; i < rIndicator_.Length; i++)
         {
            double dp_Value = rIndicatorMomentum [i];
            // NaN entries do not advance iCount, so the window spans the last iPeriods_ non-NaN
            // values.
            if (double.IsNaN (dp_Value))
            {
               rIndicatorValues [i] = double.NaN;
               continue;
            }
            if (dp_Value > 0)
            {
               dpSum_Up += dp_Value;
            }
            else
            {
               dpSum_Down -= dp_Value;
            }
            if (++iCount >= iPeriods_)
            {
               if (iCount > iPeriods_)
               {
                  // This slot still holds the value added iPeriods_ counts ago, which now leaves
                  // the window. With 2 periods and momentum +3, -1, +2 the outputs are NaN, then
                  // (3-1)/(3+1)*100 = 50, then 3 leaves and (2-1)/(2+1)*100 ≈ 33.3.
                  double dp_Value_last = dpValues_last [iCount % iPeriods_];
                  if (dp_Value_last > 0)
                  {
                     dpSum_Up -= dp_Value_last;
                  }
                  else
                  {
                     dpSum_Down += dp_Value_last;
                  }
               }
               // When both sums are zero, 0/0 gives NaN here.
               rIndicatorValues [i] = (dpSum_Up - dpSum_Down) / (dpSum_Up + dpSum_Down) * 100;
            }
            else
            {
               rIndicatorValues [i] = double.NaN;
            }
            dpValues_last [iCount % iPeriods_] = dp_Value;
         }
         return rIndicatorValues;
      }
   }
}
