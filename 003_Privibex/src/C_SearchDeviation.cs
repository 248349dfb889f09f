using System;
using System.Collections.Generic;


namespace Privibex
{
	class C_SearchDeviation
	{
		private C_RelHighLows mr_RelHighLows;									// Referenz auf die RelHighLow-Liste
		private C_IndicatorValues mr_IndicatorArray;			// Referenz auf den Indikator
		private C_IndexArray m_DeviationIndices;									// Arry mir die Indizes der RelHigh/RelLow's mit Abweichung

		public C_SearchDeviation(C_RelHighLows rRelHighLows_, C_IndicatorValues rIndikatorArray_)
		{
			mr_RelHighLows = rRelHighLows_;
			mr_IndicatorArray = rIndikatorArray_;

			List<int> aList = new List<int>();

			// relevante Indizes füllen
			C_IndexArray aPrimRelHighLowIndizes = mr_RelHighLows.GetRelHighLowIndizes();
			C_IndicatorValues aPrimData = mr_RelHighLows.GetDataArray();

			for (int i = 1; i < aPrimRelHighLowIndizes.Length; i++)
			{
				int aOldIndikIndex = CalculateRelHighLowIndikatorIndex(aPrimRelHighLowIndizes[i - 1]);

				if (aOldIndikIndex >= 0)
				{
					int aNewIndikIndex = CalculateRelHighLowIndikatorIndex(aPrimRelHighLowIndizes[i]);

					if (aNewIndikIndex >= 0)
					{
						if (mr_RelHighLows.GetIsRelHighs())
						{
							if (mr_IndicatorArray[aOldIndikIndex] > mr_IndicatorArray[aNewIndikIndex] &&
                                aPrimData[aPrimRelHighLowIndizes[i - 1]] < aPrimData[aPrimRelHighLowIndizes[i]])
								aList.Add(aPrimRelHighLowIndizes[i]);
						}
						else
						{
							if (mr_IndicatorArray[aOldIndikIndex] < mr_IndicatorArray[aNewIndikIndex] &&
                                aPrimData[aPrimRelHighLowIndizes[i - 1]] > aPrimData[aPrimRelHighLowIndizes[i]])
								aList.Add(aPrimRelHighLowIndizes[i]);
						}
					}
				}
			}
			m_DeviationIndices = new C_IndexArray(aList);
		}

		public C_IndexArray DeviationIndizes
		{
			get { return m_DeviationIndices; }
		}

		private int GetRelHighLowIndikatorIndex(int iIndex_)
		{
			Boolean aIsRelHighs = mr_RelHighLows.GetIsRelHighs();

			int iStartIndex = iIndex_ - 5;
			int iStopIndex = iIndex_ + 5;

			if ((iStartIndex < 0) || (iStopIndex >= mr_IndicatorArray.Length))
				return -1;

			if (double.IsNaN(mr_IndicatorArray[iStartIndex]))
				return -1;

			for (int i = iStartIndex + 1; i <= iStopIndex; ++i)
			{
				if (aIsRelHighs)
				{
					if (mr_IndicatorArray[i] > mr_IndicatorArray[iStartIndex])
						iStartIndex = i;
				}
				else
				{
					if (mr_IndicatorArray[i] < mr_IndicatorArray[iStartIndex])
						iStartIndex = i;
				}
			}
			return iStartIndex;
		}

		private int CalculateRelHighLowIndikatorIndex(int iIndex_)
		{
			Boolean aIsRelHighs = mr_RelHighLows.GetIsRelHighs();

			int aResultIndex = iIndex_;

			// Beginsuche
			int aIndicatorCount = 0;
			// searches for "the next five NOT NaN points"
			for (int i = iIndex_ + 1; i < mr_IndicatorArray.Length; ++i)
			{
				if (!double.IsNaN(mr_IndicatorArray[i]))
				{
					if (double.IsNaN(mr_IndicatorArray[aResultIndex]))
					{
						// in this case there is no "extrem" value available. Therefore take the first valuable one
						aResultIndex = i;
					}
					else
					{
						// what is the case, when the start point is valuable 
						if (aIsRelHighs)
						{
                           // Note: the NaN values are skipped, but this is still valid, because of the initialization with
                           // the first valule
							if (mr_IndicatorArray[i] > mr_IndicatorArray[aResultIndex])
								aResultIndex = i;
						}
						else
						{
							if (mr_IndicatorArray[i] < mr_IndicatorArray[aResultIndex])
								aResultIndex = i;
						}
					}

					if (++aIndicatorCount == 5)
						break;
				}
			}

			if (aIndicatorCount != 5)
				return -1;

			// Endsuche
			aIndicatorCount = 0;
			// searches for "the previous five NOT NaN points"
			for (int i = iIndex_ - 1; i >= 0; --i)
			{
				if (!double.IsNaN(mr_IndicatorArray[i]))
				{
					if (double.IsNaN(mr_IndicatorArray[aResultIndex]))
					{
						// in this case there is no "extrem" value available. Therefore take the first valuable one
						aResultIndex = i;
					}
					else
					{
						// what is the case, when the end point is valuable 
						if (aIsRelHighs)
						{
                           // Note: the NaN values are skipped, but this is still valid, because of the initialization with
                           // the first valule
							if (mr_IndicatorArray[i] > mr_IndicatorArray[aResultIndex])
								aResultIndex = i;
						}
						else
						{
							if (mr_IndicatorArray[i] < mr_IndicatorArray[aResultIndex])
								aResultIndex = i;
						}
					}

					if (++aIndicatorCount == 5)
						break;
				}
			}

			if (aIndicatorCount != 5)
				return -1;

			return aResultIndex;
		}
	}
}
