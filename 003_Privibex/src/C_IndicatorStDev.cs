/*
 * The script indicator StDev computes, for each day, the sample standard deviation of an indicator
 * series around its moving average over a given number of periods. Link resolves the MA indicator
 * from the function list. GetValues caches each result under a key made from the input series'
 * hash code and the period count, so repeated calls with the same inputs reuse one array.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_IndicatorStDev.
	/// </summary>
	public sealed class C_IndicatorStDev : C_RuntimeIndicator {
		C_IndicatorMA mp_IndicatorMA;

		public C_IndicatorStDev() : base("StDev") {
			Parameter.Add(new C_RuntimeVariableIndicator(global::Privibex.Resources.C_RM.GetString("IDS_INDICATOR_VALUES")));
			Parameter.Add(new C_RuntimeVariableInt(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS")));

			CalcName();
		}

		/// <summary>
		/// Actually this function initialises the function object.
		/// </summary>
		/// <param name="rFunctionAndVariableList_">
		/// Pointer to C_RuntimeFunctionAndVariableList object that contains all variables and functions.
		/// </param>
		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) {
			bool bResult = base.Link(rFunctionAndVariableList_);
			if (bResult == false) return bResult;

			// Linking fails if no function named MA exists or if it is not a C_IndicatorMA,
			// because GetValues needs it.
			mp_IndicatorMA = rFunctionAndVariableList_.GetFunction("MA") as C_IndicatorMA;
			return mp_IndicatorMA != null;
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_) {
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			
			rProcedureCall_.GetResult().SetIndicatorValues(GetValues(Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue()));
		}

		public C_IndicatorValues GetValues(C_IndicatorValues rIndicatorValues_, int iPeriods_) {
			if (iPeriods_ < 2) throw new Exception(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_2"));

			// calc hash code for the parameter
			C_MemorySerialisator rParameter = new C_MemorySerialisator();
			rParameter.Write(rIndicatorValues_.HashCode);
			rParameter.Write(iPeriods_);

			// does an indicator array with that parameter exists?
			C_IndicatorValues rResultIndicatorValues = GetIndicatorValues(rParameter);
			if (rResultIndicatorValues != null) return rResultIndicatorValues;
			
			C_IndicatorValues rMA = mp_IndicatorMA.GetValues(rIndicatorValues_, iPeriods_);
			rResultIndicatorValues = new C_IndicatorValues(rMA.Length);

			for (int iValueIndex = 0; iValueIndex < rIndicatorValues_.Length; iValueIndex++) {
				// Days where the moving average is NaN stay NaN in the result.
				if (double.IsNaN(rMA[iValueIndex])) {
					rResultIndicatorValues[iValueIndex] = double.NaN;
				} else {
					double dStDev = 0;

					// Each NaN input found inside the window raises iLast. This extends the window
					// one day further back, so the sum still covers iPeriods_ valid values.
					for (int iPeriodIndex = 0, iLast = 0; iPeriodIndex < iPeriods_+iLast; iPeriodIndex++) {
						if (double.IsNaN(rIndicatorValues_[iValueIndex - iPeriodIndex])) {
							iLast++;
							continue;
						}
						dStDev += (rMA[iValueIndex] - rIndicatorValues_[iValueIndex - iPeriodIndex])*(rMA[iValueIndex] - rIndicatorValues_[iValueIndex - iPeriodIndex]);
					}
					// The sum is divided by iPeriods_ - 1. For example, values 2, 4, 6 with
					// average 4 give squares 4 + 0 + 4 = 8, and 8 / 2 = 4, so the result is 2.
					rResultIndicatorValues[iValueIndex] = System.Math.Sqrt(dStDev / (iPeriods_ - 1));
				}
			}

			// cache indicator array
			mp_ValuesAndParameter.Add(rParameter, rResultIndicatorValues);
			
			return rResultIndicatorValues;
		}
	} // public sealed class C_IndicatorStDev : C_RuntimeIndicator
} // namespace Eusdoni
