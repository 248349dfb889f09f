/*
 * Computes a rolling correlation between two indicator series over Periods valid days. GetValues
 * uses moving averages from the MA function that Link looks up, so Link must succeed before any
 * call. Results are cached by both input hashes and the period count.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// Indicator for Correlation
	/// </summary>
	public sealed class C_IndicatorCorrelation : C_RuntimeIndicator
	{
		#region Construction
		public C_IndicatorCorrelation()
      : base("Correlation")
		{
			Parameter.Add(new C_RuntimeVariableIndicator("FirstIndicator"));
			Parameter.Add(new C_RuntimeVariableIndicator("SecondIndicator"));
			Parameter.Add(new C_RuntimeVariableInt(Resources.C_RM.GetString("IDS_PERIODS")));
      CalcName();
		}

		#endregion

		#region Public Interface Function
		/// <summary>
		/// implements the Eusdoni Interpreter Function Correlation(FirstIndicator, SecondIndicator, Periods)
		/// </summary>
		/// <param name="rIndicatorSource_">Security and Interpreter Identifier</param>
		/// <param name="iDayIndex_">Dayindex</param>
		/// <param name="rProcedureCall_">Contains the Parameters and Result Value of the Function call</param>
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

			rProcedureCall_.GetResult().SetIndicatorValues(
				GetValues(rIndicatorSource_, Parameter[0].GetIndicatorValues(), Parameter[1].GetIndicatorValues(), Parameter[2].GetIntValue()));
		}

		public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rFirstIndicator_, C_IndicatorValues rSecondIndicator_, int iPeriods_)
		{
			if (iPeriods_ < 2)
				throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_2"));

			// The key order is first hash, second hash, periods, so swapping the two inputs
			// creates a separate cache entry.
			C_MemorySerialisator SerialMem = new C_MemorySerialisator();
			SerialMem.Write(rFirstIndicator_.HashCode);
			SerialMem.Write(rSecondIndicator_.HashCode);
			SerialMem.Write(iPeriods_);
			C_IndicatorValues Result = GetIndicatorValues(SerialMem);

			if (Result != null) // wenn im Cache
				return Result;

			C_IndicatorValues MAFirst = mp_IndicatorMA.GetValues(rFirstIndicator_, iPeriods_);
			C_IndicatorValues MASecond = mp_IndicatorMA.GetValues(rSecondIndicator_, iPeriods_);
			Result = new C_IndicatorValues(MAFirst.Length);

			for (int j = 0; j < MAFirst.Length; j++)
			{
				// A day gets a value only where both moving averages exist.
				if (double.IsNaN(MAFirst[j]) || double.IsNaN(MASecond[j]))
				{
					Result[j] = double.NaN;
					continue;
				}

				int i = 0;
				double sum = 0;
				double sum1_2 = 0;
				double sum2_2 = 0;
				double Diff1 = 0;
				double Diff2 = 0;

				// Walks back from day j over the days where both inputs are valid, measuring each
				// value against the moving average at day j, and stops after Periods pairs.
				for (int k = j; k >= 0; k--)
				{
					if (!double.IsNaN(rFirstIndicator_[k]) && !double.IsNaN(rSecondIndicator_[k]))
					{
						Diff1 = MAFirst[j] - rFirstIndicator_[k];
						Diff2 = MASecond[j] - rSecondIndicator_[k];
						sum1_2 += Diff1 * Diff1;
						sum2_2 += Diff2 * Diff2;
						sum += Diff1 * Diff2;
						if (++i == iPeriods_)
							break;
					}
				}

				// With fewer than Periods valid pairs the day is NaN. Example with Periods 2:
				// first inputs 1, 3 (average 2) and second inputs 2, 6 (average 4) give deviations
				// (1, 2) and (-1, -2). That yields sum 4 and squares 2 and 8, so the result is
				// (4/2) / (sqrt(8/2) * sqrt(2/2)) = 1.
				if (i == iPeriods_)
					Result[j] = sum / iPeriods_ / (Math.Sqrt(sum2_2 / iPeriods_) * Math.Sqrt(sum1_2 / iPeriods_));
				else
					Result[j] = double.NaN;   // not valid
			}

			mp_ValuesAndParameter.Add(SerialMem, Result);
			return Result;
		}
		#endregion
		#region Uberschriebene Funktionen
    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      // mb_IsLinked makes repeated Link calls return the outcome of the first one.
      if (mb_IsLinked)
        return mb_LinkOK;
      bool RetValue = base.Link(rFunctionAndVariableList_);
      if (!RetValue)
        return RetValue;

      mp_IndicatorMA = rFunctionAndVariableList_.GetFunction("MA") as C_IndicatorMA;

      // Linking fails if no function named MA exists or if it is not a C_IndicatorMA.
      return mp_IndicatorMA != null;
    }


		#endregion
		#region private Member
    private C_IndicatorMA mp_IndicatorMA = null;
		#endregion
	}
}
