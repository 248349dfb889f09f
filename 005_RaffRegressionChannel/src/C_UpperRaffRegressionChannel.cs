/*
 * Draws the upper line of a regression channel on a chart. A least-squares line is fitted through
 * Periods values of an input indicator at the chosen date, then shifted up by the largest absolute
 * deviation of any value from it, so every fitted value lies on or below the result.
 * ExecuteFunction fills the parameters and calls GetValues, which reuses a cached result for
 * repeated arguments or runs CalcValues and caches its output. The line is also projected
 * PeriodsForward bars ahead.
 */
using System;
using System.Drawing.Drawing2D;
using Privibex;

namespace RaffRegressionChannel
{
	internal class C_UpperRaffRegressionChannel : C_RuntimeIndicator
	{
		
		/// <summary>
		/// Parameter[0] to Parameter[3] in ExecuteFunction depend on the order of these Add calls.
		/// </summary>
		public C_UpperRaffRegressionChannel() : base("UpperRaffRegressionChannel")
		{
			Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
			Parameter.Add(new C_RuntimeVariableInt("Date"));
			Parameter.Add(new C_RuntimeVariableInt("Periods"));					
			Parameter.Add(new C_RuntimeVariableInt("PeriodsForward"));			
			CalcName();														// Namen berechnen
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetIndicatorValues(GetValues(rIndicatorSource_, Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue(), Parameter[2].GetIntValue(), Parameter[3].GetIntValue()));
		}

		/// <summary>
		/// The key is the input's hash code, date, periods and forward count in this order. Equal
		/// arguments return the stored result, and a failed CalcValues leaves no entry.
		/// </summary>
		public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rIndicatorValues_, int iDate_, int iPeriods_, int iPeriodsForeward_)
		{
			C_MemorySerialisator pPara = new C_MemorySerialisator();
			pPara.Write(rIndicatorValues_.HashCode); 
			pPara.Write(iDate_);				
			pPara.Write(iPeriods_);				
			pPara.Write(iPeriodsForeward_);						
			C_IndicatorValues pValues = GetIndicatorValues(pPara);
			if (pValues != null)
				return pValues;						
			pValues = CalcValues(rIndicatorSource_, rIndicatorValues_, iDate_, iPeriods_, iPeriodsForeward_);
			mp_ValuesAndParameter.Add(pPara, pValues);
		
			return pValues;
		}	
	
		private C_IndicatorValues CalcValues(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rIndicatorValues_, int iDate_, int iPeriods_, int iPeriodsForeward_)
		{
			if (rIndicatorSource_.SystemTest) // there exist no priceindex because running system
				throw (new Exception("UpperRaffRegressionChannel darf nur im Chart benutzt werden."));
				
			// With one period every x equals its mean, so dSumXQuad would be 0 and the slope a
			// division by zero.
			if (iPeriods_ < 2)
				throw (new Exception("UpperRaffRegressionChannel: Periods < 2"));	// Fehler

			if (iPeriodsForeward_ < 0)
				throw(new Exception("UpperRaffRegressionChannel: PeriodsForeward ist kleiner als 0."));

			C_DateArray pDateArray = rIndicatorSource_.GetDateArray();
			C_IndicatorValues pValues = new C_IndicatorValues(rIndicatorValues_.Length);
			int iIndex = pDateArray.FindEqual(iDate_);
			if (iIndex - iPeriods_ < 0)	// Welle paest nicht ins Chart
				return pValues;			// Wellenergebnis auf der rechten Seite ist dann = 0
			else {						// Chart muss existieren damit gerechnet wird, bzw. gegen Fehler gecheckt
				double dSumX=0.0, dSumY=0.0;
				double dSumXQuad=0.0, dSumXmeanYmean=0.0;
				double dSlope = 0.0, dIntercept = 0.0;
				double dTemp, dMaxDifference = 0.0;
				
				// Indikatorwerte auf der linken Seite sind = 0.
				for (int i=0; i < iPeriods_; i++)
				{
					// x is the offset handed to Past; dSumX and dSumY become means after the
					// divisions below.
					dSumX += i;
					dSumY += rIndicatorSource_.Past(iIndex, rIndicatorValues_, i);
				}
				dSumX /= iPeriods_;
				dSumY /= iPeriods_;

				for (int i=0; i < iPeriods_; i++)
				{
					dSumXmeanYmean += ((i-dSumX) * (rIndicatorSource_.Past(iIndex, rIndicatorValues_, i) - dSumY));
					dSumXQuad += ((i-dSumX) * (i-dSumX));
				}
				// This is the least-squares slope. For values 10, 13, 14 at offsets 0, 1, 2: means
				// 1 and 12.33, slope 4/2 = 2, intercept 12.33 − 2 = 10.33.
				dSlope = (dSumXmeanYmean / dSumXQuad);
				dIntercept = (dSumY - (dSlope * dSumX));
				dMaxDifference = 0.0;
				// In that example the fitted line gives 10.33, 12.33, 14.33, so the largest
				// deviation is 0.67, at offset 1.
				for (int j=0; j < iPeriods_; j++)
				{
					dTemp = Math.Abs(rIndicatorSource_.Past(iIndex, rIndicatorValues_, j) - (dIntercept + dSlope*j));
					if (dTemp > dMaxDifference)
						dMaxDifference = dTemp;
				}
                
				// Window values then run 11, 13, 15, so no input value lies above the upper line.
				for (int j=0; j < iPeriods_; j++)
					rIndicatorSource_.SetPast(iIndex, pValues, j, (dIntercept + dSlope*j+dMaxDifference )); // position up from the line, so add the maximum deviation
				// Offset j ahead uses x = −j; the example's j = 1 gives 10.33 − 2 + 0.67 = 9.
				for (int j=1; j <= iPeriodsForeward_; j++)
					rIndicatorSource_.SetFuture(iIndex, pValues, j, (dIntercept - dSlope*j+dMaxDifference ));

				return pValues;
			}
		}
	}
}
