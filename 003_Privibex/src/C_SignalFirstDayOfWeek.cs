/*
 * Defines a built-in signal with no parameters. It marks the first valid trading bar of each week.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
	/// <summary>
	/// erzeugt signal FirstDayOfWeek
	/// </summary>
	public class C_SignalFirstDayOfWeek : C_RuntimeSignal
	{
		public C_SignalFirstDayOfWeek() : base("FirstDayOfWeek")
		{
			this.CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			// The indices come from the source's FirstDayOfWeek property, not from a direct call
			// to the static method below.
			rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_, GetIndexArray(rIndicatorSource_));
		}
		public C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{
			return rIndicatorSource_.FirstDayOfWeek;
		}

		/// <summary>
		/// Bars whose close is NaN are skipped, and the first valid bar is always marked. A later
		/// bar starts a new week when its weekday is not after the previous valid bar's weekday or
		/// when at least 7 days have passed. For example, Friday then Monday gives 1 &lt;= 5, a new
		/// week, and Monday then Thursday ten days later also counts as a new week.
		/// </summary>
		internal static C_IndexArray FirstDayOfWeek(C_IndicatorSource rIndicatorSource_)
		{
			List<int> IndicatorIndizes = new List<int>();

			C_IndicatorValues CloseArray = rIndicatorSource_.GetCloseArray();
			C_DateArray DateArray = rIndicatorSource_.GetDateArray();

			// This starting value is never compared, because the first valid bar takes the
			// Count==0 branch.
			DateTime PreviousDate = DateTime.Now;
			for(int i=0;i<DateArray.Length;i++)
			{
				if (double.IsNaN(CloseArray[i])) continue;
				DateTime ActualDate = C_Date.Int2DateTime(DateArray[i]);
				if (IndicatorIndizes.Count==0) IndicatorIndizes.Add(i);
				else if((ActualDate.DayOfWeek<=PreviousDate.DayOfWeek)||(PreviousDate.AddDays(7)<=ActualDate))
					IndicatorIndizes.Add(i);
				PreviousDate = ActualDate;
			}
			return new C_IndexArray (IndicatorIndizes);
		}
	}
}
