using System;

namespace Privibex
{
	/// <summary>
	/// Splits the course of an indicator into straight trend channels
	/// </summary>
	sealed internal class C_TrendCalculation
	{
		/// <summary>
		/// Fills rTrendChannels_ with the trend channels of the iPeriodsBack_ days up to iDayIndex_, the
		/// newest channel first. A channel joins two values of the indicator, and every value between them
		/// lies within the factor dQuoteMaxDiff_ of the line; each channel is made as long as it can be.
		/// The older end of a channel is the newer end of the next one. NaN values are passed over.
		/// </summary>
		public static void CalcTrend(C_IndicatorValues rValues_, int iDayIndex_, int iPeriodsBack_, double dQuoteMaxDiff_, C_QuoteLines rTrendChannels_)
		{
			int iFirst = Math.Max(0, iDayIndex_ - iPeriodsBack_ + 1);

			int iEnd = iDayIndex_;
			while (iEnd >= iFirst && double.IsNaN(rValues_[iEnd])) iEnd--;

			while (iEnd > iFirst)
			{
				int iStart = -1;
				for (int i = iEnd - 1; i >= iFirst; i--)
				{
					if (double.IsNaN(rValues_[i])) continue;
					if (iStart >= 0 && !IsChannel(rValues_, i, iEnd, dQuoteMaxDiff_)) break;
					iStart = i;
				}
				if (iStart < 0) break;

				rTrendChannels_.Add(new C_QuoteLine(iStart, rValues_[iStart], iEnd, rValues_[iEnd]));
				iEnd = iStart;
			}
		}

		private static bool IsChannel(C_IndicatorValues rValues_, int iStart_, int iEnd_, double dQuoteMaxDiff_)
		{
			C_QuoteLine Line = new C_QuoteLine(iStart_, rValues_[iStart_], iEnd_, rValues_[iEnd_]);
			for (int i = iStart_ + 1; i < iEnd_; i++)
			{
				double dValue = rValues_[i];
				if (double.IsNaN(dValue)) continue;

				double dLine = Line.GetQuote(i);
				double dLow = Math.Min(dLine / dQuoteMaxDiff_, dLine * dQuoteMaxDiff_);
				double dHigh = Math.Max(dLine / dQuoteMaxDiff_, dLine * dQuoteMaxDiff_);
				if (dValue < dLow || dValue > dHigh) return false;
			}
			return true;
		}
	}
}
