/*
 * Lazily computes trend channels per day for one indicator series, period count and maximum quote
 * difference, keeping each day's result so it is calculated at most once. Instances are ordered by
 * those three settings.
 */
using System;

namespace Privibex
{
	class C_TrendChannelCalculation : IComparable
	{
		C_IndicatorValues mr_IndicatorValues ;
		int mi_PeriodsBack ;
		double md_QuoteMaxDiff ;
		C_QuoteLines[] m_TrendChannels;

		// Ctor ----------------------------------------------------------------------------------------------
		public C_TrendChannelCalculation(C_IndicatorValues rIndicatorValues_, int iPeriodsBack_, double dQuoteMaxDiff_)
		{ mr_IndicatorValues = rIndicatorValues_ ;
			mi_PeriodsBack = iPeriodsBack_;
			md_QuoteMaxDiff = dQuoteMaxDiff_;

			// One slot per value in the series, null until that day is first requested.
			m_TrendChannels = new C_QuoteLines[rIndicatorValues_.Length];
			for(int i=0; i<rIndicatorValues_.Length; i++)
			{ m_TrendChannels[i] = null;
			}
		}
		// List functions --------------------------------------------------------------------------------------
		public C_QuoteLines GetTrendChannels(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{ if(m_TrendChannels[iDayIndex_] == null)
			{	m_TrendChannels[iDayIndex_] = new C_QuoteLines();
				// The empty C_QuoteLines is stored in its slot before CalcTrend fills it.
				C_TrendCalculation.CalcTrend(mr_IndicatorValues, iDayIndex_, mi_PeriodsBack, md_QuoteMaxDiff, m_TrendChannels[iDayIndex_]);
			}
			return m_TrendChannels[iDayIndex_];
		}

		public static int Compare(C_TrendChannelCalculation rObj1_, C_TrendChannelCalculation rObj2_)
		{ return rObj1_.CompareTo(rObj2_) ;
		}
		// IComparable interface
		public int CompareTo(object obj_)
		{ C_TrendChannelCalculation rObj = (C_TrendChannelCalculation) obj_ ;
			// Ordered first by the series' hash code, then by periods back, then by the sign of
			// the difference in maximum quote difference; for example, 0.5 against 0.2 gives 1.
			int ret = mr_IndicatorValues.GetHashCode() - rObj.mr_IndicatorValues.GetHashCode() ;
			if(ret != 0) return ret ;
			ret = mi_PeriodsBack - rObj.mi_PeriodsBack ;
			if(ret != 0) return ret ;
			return Math.Sign(md_QuoteMaxDiff - rObj.md_QuoteMaxDiff) ;
		}
		// -----------------------------------------------------------------------------------------------------
	}
}
