/*
 * Provides the FirstDayOfMonth signal. ExecuteFunction returns the source's precomputed array, and
 * the static FirstDayOfMonth builds such an array by scanning the days that have a close value.
 */
namespace Privibex
{
	public class C_SignalFirstDayOfMonth : C_RuntimeSignal
	{
		public C_SignalFirstDayOfMonth() : base("FirstDayOfMonth")
		{
			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,int iDayIndex_,C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_,GetIndexArray(rIndicatorSource_));
		}

		public C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{
			return rIndicatorSource_.FirstDayOfMonth;
		}

		internal static C_IndexArray FirstDayOfMonth(C_IndicatorSource rIndicatorSource_)
		{
			System.Collections.Generic.List<int>		pSignalList=new System.Collections.Generic.List<int>();
			int						iLastDay=-1;
			C_IndicatorValues		pDoubles=rIndicatorSource_.GetCloseArray();
			C_DateArray				pDates=rIndicatorSource_.GetDateArray();
				
			for(int i=0;i<pDates.Length;i++)
			{	
				// Days with a NaN close are skipped. The first valid day always qualifies, and
				// each later one qualifies when its month or year differs from the previous valid
				// day. Example: valid days 30 Jan, 31 Jan and 3 Feb give 30 Jan and 3 Feb.
				if(!double.IsNaN(pDoubles[i]))
				{
					if(iLastDay==-1)
					{
						pSignalList.Add(i);
					}
					else if(C_Date.GetMonth(pDates[i])!=C_Date.GetMonth(pDates[iLastDay])
						|| C_Date.GetYear(pDates[i])!=C_Date.GetYear(pDates[iLastDay]))
					{
						pSignalList.Add(i);
					}
					iLastDay=i;
				}
			}

			return new C_IndexArray(pSignalList);
		}
	}
}
