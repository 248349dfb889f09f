/*
 * Security whose quotes come from the TaiPan quote source. Each quote kind (open, high, low, close
 * and volume) arrives as one double array of alternating date and value entries. GetQuotes finds
 * the overall date range of the five arrays and moves its start up to the security's configured
 * first quote date when that is later. It then spreads every entry into a per-day buffer indexed
 * by date offset and copies only days that hold at least one value into a new C_Quotes.
 * FindEqualOrGreater finds the first pair to copy by a binary search over the date slots.
 */
using System;

namespace Privibex
{
	/////////////////////////////////////////////////////////////////////////////
	// C_SecurityTaiPan3-Klasse
	/////////////////////////////////////////////////////////////////////////////
	internal sealed class C_SecurityTaiPan3 : C_Security
	{
		#region C_SecurityTaiPan3
		/// <summary>
		/// Leading white space is removed from the symbol before it reaches the base class.
		/// </summary>
		public C_SecurityTaiPan3(C_Market rMarket_, string Symbol_, string Name_) : base (rMarket_, Symbol_.TrimStart(), Name_){}

		/// <summary>
		/// Binary search over the pair index mid, reading the date at 2*mid. It returns the
		/// matching pair index; otherwise it returns the index of the first pair with a later date,
		/// which is the pair count when all dates are earlier. For dates 10, 12 and 15, a search
		/// for 13 ends with lo = 2. A null array gives 0, and the dates must be ascending.
		/// </summary>
		public static int FindEqualOrGreater(double[] dTaiPanQuotes_, int iDate_)
		{	// dTaiPanQuotes_ has alternative a double with the date and a double with the quote
			if (dTaiPanQuotes_ == null)
			{
				return 0;
			}
			int lo = 0;
			// Halving the length with integer division ignores an odd trailing element.
			int hi = dTaiPanQuotes_.Length / 2 - 1;
			while (lo <= hi) 
			{
				int mid = (lo + hi)/2;
				int cmp = iDate_ - (int) dTaiPanQuotes_[mid * 2];

				if (cmp == 0)
				{
					return mid;
				}
				else if(cmp < 0)
				{
					hi = mid - 1;
				}
				else
				{
					lo = mid + 1;
				}
			}

			return lo;
		}

		internal override C_Quotes	GetQuotes()
		{
			// The quote-values for open, high, low, close, volume alternative store the date and the quote and
			//	might have different dates, we determine the interval where the date of each Quote IsValid.

			int iMinDate = System.Int32.MaxValue;
			int iMaxDate = System.Int32.MinValue;
			// The cast requires the active quote source to be a C_QuotesSourceTaiPan3; any other
			// source causes an InvalidCastException.
			C_QuotesSourceTaiPan3	pSource = (C_QuotesSourceTaiPan3) C_QuotesSource.GetQuotesSource();

			// Find the min and max-dates of all quotes:
			double[]	dTaiPanOpen = pSource.GetKurse(m_Symbol, TPAccessLib.Kurstyp.kuOpen);
			int			iTaiPanOpenCount = (null == dTaiPanOpen) ? 0 : dTaiPanOpen.Length / 2;
			if (iTaiPanOpenCount > 0)
			{
				// Only each array's first and last dates are read, which gives its true range only
				// when the dates are ascending.
				if(dTaiPanOpen[0] < iMinDate)
				{
					iMinDate = (int)dTaiPanOpen[0];
				}
				if(dTaiPanOpen[(iTaiPanOpenCount - 1) * 2] > iMaxDate)
				{
					iMaxDate = (int)dTaiPanOpen[(iTaiPanOpenCount - 1) * 2];
				}
			}

			double[]	dTaiPanHigh = pSource.GetKurse(m_Symbol, TPAccessLib.Kurstyp.kuHigh);
			int			iTaiPanHighCount = (null == dTaiPanHigh) ? 0 : dTaiPanHigh.Length / 2;
			if (iTaiPanHighCount > 0)
			{
				if(dTaiPanHigh[0] < iMinDate)
				{
					iMinDate = (int)dTaiPanHigh[0];
				}
				if(dTaiPanHigh[(iTaiPanHighCount - 1) * 2] > iMaxDate)
				{
					iMaxDate = (int)dTaiPanHigh[(iTaiPanHighCount - 1) * 2];
				}
			}

			double[]	dTaiPanLow = pSource.GetKurse(m_Symbol, TPAccessLib.Kurstyp.kuLow);
			int			iTaiPanLowCount = (null == dTaiPanLow) ? 0 : dTaiPanLow.Length / 2;
			if (iTaiPanLowCount > 0)
			{
				if(dTaiPanLow[0] < iMinDate)
				{
					iMinDate = (int)dTaiPanLow[0];
				}
				if(dTaiPanLow[(iTaiPanLowCount - 1) * 2] > iMaxDate)
				{
					iMaxDate = (int)dTaiPanLow[(iTaiPanLowCount - 1) * 2];
				}
			}

			double[]	dTaiPanVolume = pSource.GetKurse(m_Symbol, TPAccessLib.Kurstyp.kuVolume);
			int			iTaiPanVolumeCount = (null == dTaiPanVolume) ? 0 : dTaiPanVolume.Length / 2;
			if (iTaiPanVolumeCount > 0)
			{
				if(dTaiPanVolume[0] < iMinDate)
				{
					iMinDate = (int)dTaiPanVolume[0];
				}
				if(dTaiPanVolume[(iTaiPanVolumeCount - 1) * 2] > iMaxDate)
				{
					iMaxDate = (int)dTaiPanVolume[(iTaiPanVolumeCount - 1) * 2];
				}
			}

			double[]	dTaiPanClose = pSource.GetKurse(m_Symbol, TPAccessLib.Kurstyp.kuClose);
			int			iTaiPanCloseCount = (null == dTaiPanClose) ? 0 : dTaiPanClose.Length / 2;
			if (iTaiPanCloseCount > 0)
			{
				if(dTaiPanClose[0] < iMinDate)
				{
					iMinDate = (int)dTaiPanClose[0];
				}
				if(dTaiPanClose[(iTaiPanCloseCount - 1) * 2] > iMaxDate)
				{
					iMaxDate = (int)dTaiPanClose[(iTaiPanCloseCount - 1) * 2];
				}
			}

			// Only allocate the part of the historical data the user wants to display:
			int iMinDate2 = (int)C_Date.Int2DateTime(this.GetQuotesFrom()).ToOADate();
			// The start becomes the later of the configured first quote date (as an OLE Automation
			// day number) and the earliest date found, so no slots are allocated for days before
			// either of them.
			if(iMinDate > iMinDate2)
			{
				iMinDate2 = iMinDate;
			}
			// There is one slot per calendar day from the start through the latest date: start
			// 45000 and latest 45009 give 10 slots, including weekends without data.
			int iQuoteCount = iMaxDate - iMinDate2 + 1;
			if(iQuoteCount <= 0)
			{
				iQuoteCount = 0;
			}
			S_Quote[] pQuotes = new S_Quote[iQuoteCount];
			// Every slot starts invalid with NaN in all fields, so a day covered by only some
			// quote kinds keeps NaN for the others.
			for(int i = 0; i < iQuoteCount; i++)
			{
				pQuotes[i].mb_Valid = false;
				pQuotes[i].md_Open = pQuotes[i].md_High = pQuotes[i].md_Low = pQuotes[i].md_Volume = 
					pQuotes[i].md_Close = System.Double.NaN;
			}

			// Assign the S_Quote-array:
			for (int i = FindEqualOrGreater(dTaiPanOpen, iMinDate2); i < iTaiPanOpenCount; i++)
			{
				// The loop starts at FindEqualOrGreater, so pairs dated before the start are
				// skipped and the offset below is never negative.
				int iDate = (int)dTaiPanOpen[i * 2];
				// The date offset picks the slot: a quote dated 45003 with start 45000 lands in
				// slot 3. Every quote kind with that date writes into the same slot and marks it
				// valid.
				int iIndex = iDate - iMinDate2;
				pQuotes[iIndex].mb_Valid = true;
				pQuotes[iIndex].md_Open = dTaiPanOpen[i * 2 + 1];
			}
			for (int i = FindEqualOrGreater(dTaiPanHigh, iMinDate2); i < iTaiPanHighCount; i++)
			{
				int iDate = (int)dTaiPanHigh[i * 2];
				int iIndex = iDate - iMinDate2;
				pQuotes[iIndex].mb_Valid = true;
				pQuotes[iIndex].md_High = dTaiPanHigh[i * 2 + 1];
			}
			for (int i = FindEqualOrGreater(dTaiPanLow, iMinDate2); i < iTaiPanLowCount; i++)
			{
				int iDate = (int)dTaiPanLow[i * 2];
				int iIndex = iDate - iMinDate2;
				pQuotes[iIndex].mb_Valid = true;
				pQuotes[iIndex].md_Low = dTaiPanLow[i * 2 + 1];
			}
			for (int i = FindEqualOrGreater(dTaiPanClose, iMinDate2); i < iTaiPanCloseCount; i++)
			{
				int iDate = (int)dTaiPanClose[i * 2];
				int iIndex = iDate - iMinDate2;
				pQuotes[iIndex].mb_Valid = true;
				pQuotes[iIndex].md_Close = dTaiPanClose[i * 2 + 1];
			}
			for (int i = FindEqualOrGreater(dTaiPanVolume, iMinDate2); i < iTaiPanVolumeCount; i++)
			{
				int iDate = (int)dTaiPanVolume[i * 2];
				int iIndex = iDate - iMinDate2;
				pQuotes[iIndex].mb_Valid = true;
				pQuotes[iIndex].md_Volume = dTaiPanVolume[i * 2 + 1];
			}

			// Count the valid entries:
			int iValidCount = 0;
			if(pQuotes.Length >= 1)
			{
				// The first slot is counted before the loop, which covers the rest; the total
				// sizes the C_Quotes arrays exactly.
				iValidCount = pQuotes[0].mb_Valid ? 1 : 0;
				for(int i = 1; i < pQuotes.Length; i++)
				{
					if (pQuotes[i].mb_Valid)
					{
						iValidCount++;
					}
				}
			}

			// Copy the entries:
			C_Quotes		pSecurityQuotes		= new C_Quotes(iValidCount);
			C_DateArray		pDateArray			= pSecurityQuotes.DateArray;
			C_IndicatorValues pOpenArray		= pSecurityQuotes.OpenArray;
			C_IndicatorValues pLowArray			= pSecurityQuotes.LowArray;
			C_IndicatorValues pHighArray		= pSecurityQuotes.HighArray;
			C_IndicatorValues pCloseArray		= pSecurityQuotes.CloseArray;
			C_IndicatorValues pVolumeArray		= pSecurityQuotes.VolumeArray;

			// j advances only on valid slots, which packs the days densely in date order. Each
			// date is rebuilt as the start day plus the slot offset and converted back with
			// C_Date.OADate2int.
			int	j = 0;
			for(int i = 0; i < pQuotes.Length; i++)
			{
				if (pQuotes[i].mb_Valid)
				{
					pDateArray[j] = C_Date.OADate2int(iMinDate2 + i);
					pOpenArray[j] = pQuotes[i].md_Open;
					pHighArray[j] = pQuotes[i].md_High;
					pLowArray[j] = pQuotes[i].md_Low;
					pVolumeArray[j] = pQuotes[i].md_Volume;
					pCloseArray[j] = pQuotes[i].md_Close;
					j++;
				}
			}

			// Return:
			return pSecurityQuotes;
		}
		#endregion
	}
}
