/*
 * Signal TempRelLow, which marks the indices where an indicator value is a relative low over a
 * given number of periods. Results are cached per indicator values and period count. The cache key
 * is serialized from the values' HashCode and the period count, and a miss computes TempRelLow and
 * stores the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
	public class C_SignalTempRelLow : C_RuntimeSignal
	{
		public C_SignalTempRelLow() :
			base("TempRelLow")
		{
			Parameter.Add(new C_RuntimeVariableIndicator(C_RM.GetString("IDS_INDICATOR_VALUES")));
			Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));
			CalcName();
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

			C_IndicatorValues rIndicatorValues = Parameter[0].GetIndicatorValues();
			int nPeriods = Parameter[1].GetIntValue(); ;
			rProcedureCall_.GetResult().SetSignalIndices(GetIndexArray(rIndicatorValues, nPeriods));
		}
		public C_IndexArray GetIndexArray(C_IndicatorValues rIndicatorValues_, int iPeriods_)
		{
			if (iPeriods_ < 1)
				throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
			C_MemorySerialisator rMemorySerialisator = new C_MemorySerialisator();
			rMemorySerialisator.Write(rIndicatorValues_.HashCode);
			rMemorySerialisator.Write(iPeriods_);
			// try to find index array for this valueProg and parameter in cache list
			C_IndexArray rIndexArray = GetIndexArray(rMemorySerialisator);
			if (rIndexArray == null)
			{
				rIndexArray = TempRelLow(rIndicatorValues_, iPeriods_);
				mp_IndexArrayAndParameter.Add(rMemorySerialisator, rIndexArray);
			}
			return rIndexArray;
		}
		public static C_IndexArray TempRelLow(C_IndicatorValues rIndicator_, int nPeriods_)
		{
			List<int> rLowList = new List<int>();
			// Starting at nPeriods_ skips indices that cannot have that many earlier values, and a
			// NaN value is never a low. Looking back over earlier non-NaN values, each strictly
			// higher value counts, and any equal or lower value rejects the index. The index is
			// accepted once nPeriods_ higher values are found or the start of the series is
			// reached. For example, [5, 4, 3, 2] with 2 periods gives indices 2 and 3.
			for (int nIndexJ = nPeriods_; nIndexJ < rIndicator_.Length; nIndexJ++)
			{
				double dValueJ = rIndicator_[nIndexJ];
				if (!double.IsNaN(dValueJ))
				{
					int nIntFRI = 0;
					bool bLow = true;
					for (int nIndexI = nIndexJ - 1; nIndexI >= 0; nIndexI--)
					{
						if (!double.IsNaN(rIndicator_[nIndexI]))
						{
							if (rIndicator_[nIndexI] > dValueJ)
							{
								if (++nIntFRI == nPeriods_)
									break;
							}
							else
							{
								bLow = false;
								break;
							}
						}
					}
					if (bLow)
						rLowList.Add(nIndexJ);
				}
			}
			return new C_IndexArray(rLowList);
		}
	}
}
