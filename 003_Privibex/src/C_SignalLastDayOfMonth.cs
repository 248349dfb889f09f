/*
 * Provides the LastDayOfMonth signal. ExecuteFunction returns the source's precomputed array, and
 * the static LastDayOfMonth builds one from the days with a non-NaN close.
 */
namespace Privibex
{
	public class C_SignalLastDayOfMonth : C_RuntimeSignal
	{
		public C_SignalLastDayOfMonth() : base("LastDayOfMonth")
		{
			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,int iDayIndex_,C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_,GetIndexArray(rIndicatorSource_));
		}

		public C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{
			return rIndicatorSource_.LastDayOfMonth;
		}

		public static C_IndexArray LastDayOfMonth(C_IndicatorSource rIndicatorSource_)
		{
			System.Collections.Generic.List<int>		pSignalList=new System.Collections.Generic.List<int>();
			int						iLastDay=-1;
			C_IndicatorValues		pDoubles=rIndicatorSource_.GetCloseArray();
			C_DateArray				pDates=rIndicatorSource_.GetDateArray();
			int						i;

			// find first day with ohlc data
			for(i=0;i<pDates.Length;i++)
			{
				if(!double.IsNaN(pDoubles[i]))
				{
					iLastDay=i;
					break;
				}
			}
				
			// If no valid day was found, i already equals Length and this loop does not run.
			for(i=i+1;i<pDates.Length;i++)
			{	
				if(!double.IsNaN(pDoubles[i]))
				{
					// A month or year change marks the previous valid day as the last day of its
					// month, e.g. 31 Jan is marked when 3 Feb is reached.
					if(C_Date.GetMonth(pDates[i])!=C_Date.GetMonth(pDates[iLastDay])
						|| C_Date.GetYear(pDates[i])!=C_Date.GetYear(pDates[iLastDay]))
					{
						pSignalList.Add(iLastDay);
					}
					iLastDay=i;
				}
			}

			// The final valid day always ends the list, because no later change records it; with
			// no valid day the list stays empty.
			if(iLastDay>=0)
			{
				pSignalList.Add(iLastDay);
			}

			return new C_IndexArray(pSignalList);
		}
	}
}
