/*
 * Holds one security's quotes for an interpreter run and serves indicators with prices, derived
 * series and trade data. The constructor loads quotes from the security; AdjustQuotes may replace
 * them with a series aligned to a given date list and build two index maps, which Past, SetPast,
 * SetFuture and IsDayInvalid then use to step over days without quotes. Derived series (real highs
 * and lows, true range and directional movement, PDI/MDI per period, relative highs and lows,
 * trend channels, calendar indices) are computed on first request from the quotes current at that
 * moment and cached for the object's life; AdjustQuotes does not clear them. Entry and exit quotes
 * and counts come from setters during a system test and from the signal runtime data otherwise,
 * and profit is tracked per day either incrementally (UpdateProfit) or rebuilt from the depot's
 * trading actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace Privibex
{
/// <summary>
/// Zusammenfassung für C_IndicatorSource.
/// </summary>
public sealed class C_IndicatorSource
{
	/// <summary>
	/// Directory and name of the trading system, copied at construction.
	/// </summary>
	private string							m_Path, m_Name;

	/// <summary>
	/// Makes the enter and leave getters return the values stored by their setters, and enables the
	/// indicator calculation level counting.
	/// </summary>
	private	bool							mb_SystemTest;
	private C_Quotes						m_Quotes;

	/// <summary>
	/// Maps a position among days that have quotes to its index in the aligned series; unused
	/// trailing entries are -1. Null when every day has quotes.
	/// </summary>
	private int[]							mp_RealIndex			= null;
	/// <summary>
	/// Maps an index in the aligned series to its position among days with quotes, or -1 for a day
	/// without quotes. Null together with mp_RealIndex.
	/// </summary>
	private int[]							mp_Index2RealIndex		= null;

	/// <summary>
	/// Lazy caches; TR, PDM and MDM are always filled together by GetTR_Array.
	/// </summary>
	private	C_IndicatorValues				mp_RealHighArray		= null;
	private	C_IndicatorValues				mp_RealLowArray			= null;
	private C_IndicatorValues				m_TR_Array				= null;
	private C_IndicatorValues				m_PDM_Array				= null;
	private C_IndicatorValues				m_MDM_Array				= null;

	/// <summary>
	/// Per-day profit series, created by UpdateProfit or GetSecurityProfit, whichever runs first.
	/// </summary>
	private	C_IndicatorValues				m_SecurityProfit;
	/// <summary>
	/// Cash part of the profit, changed by Deposit and Withdraw and read by UpdateProfit.
	/// </summary>
	private double							md_SecurityAccount		= 0;
	private double							md_SecurityProfit		= 0;

	private	C_IndexArray					mp_LastDayOfMonth		= null;
	private	C_IndexArray					mp_LastDayOfWeek		= null;
	private	C_IndexArray					mp_FirstDayOfMonth		= null;
	private	C_IndexArray					mp_FirstDayOfWeek		= null;

	private C_SignalRuntimeContainer		mr_SignalRuntimeContainer;
	private	C_Security						mr_Security;

	/// <summary>
	/// Values stored by the system test through the Set methods and returned by the getters while
	/// mb_SystemTest is set.
	/// </summary>
	private double							md_EnterQuote = 0;
	private	double							md_EnterCount = 0;
	private double							md_LeaveQuote = 0;
	private	double							md_LeaveCount = 0;

	private	C_ErrorAndWarningContainer		mp_ErrorAndWarningContainer;

	/// <summary>
	/// Caches keyed by parameter objects and by period count.
	/// </summary>
	private SortedList						m_RelHighLows						= new SortedList();
	private SortedList						m_TrendChannels						= new SortedList();
	private Dictionary<int, C_PDI_MDI>		m_PDIs_MDIs							= new Dictionary<int,C_PDI_MDI>();

	/// <summary>
	/// Nesting depth of indicator calculations, counted only during system tests.
	/// </summary>
	private int								mi_IndicatorCalcLevel				= 0;
	private C_Interpreter_Context			mr_Interpreter_Context;
	/// <summary>
	/// Stays -1 until SetSecurityNumber is called.
	/// </summary>
	private int								mi_SecurityNumber					= -1;
	private int								mi_SecurityCount					= 0;
	private	bool							mb_ChartCalc						= false;

	internal C_IndicatorSource(C_Interpreter_Context rInterpreter_Context_, bool bSystemTest_, C_Security rSecurity_, int iStartDate_)
	{
		mr_Interpreter_Context			= rInterpreter_Context_;
		m_Path							= mr_Interpreter_Context.GetTradingSystemData().Directory;
		m_Name							= mr_Interpreter_Context.GetTradingSystemData().Name;
		mb_SystemTest					= bSystemTest_;
		// Quotes start at iStartDate_; AdjustQuotes may later replace them.
		m_Quotes						= rSecurity_.GetQuotes(iStartDate_);
		mr_SignalRuntimeContainer		= mr_Interpreter_Context.GetTradingSystemData().GetSignalRuntimeContainer();
		mr_Security						= rSecurity_;
	}

	internal C_Interpreter_Context Interpreter_Context
	{ get{return mr_Interpreter_Context;}}

	public void SetSecurityNumber(int iNumber_, int iSecurityCount_)
	{
		mi_SecurityNumber	= iNumber_;
		mi_SecurityCount	= iSecurityCount_;
	}

	public int SecurityNumber
	{ get{return mi_SecurityNumber;}}

	public int SecurityCount
	{ get{return mi_SecurityCount;}}

	public string DocPath
	{ get{return m_Path;} }

	public string GetDocName()
	{return m_Name;}

	public bool SystemTest
	{
		get{return mb_SystemTest;}
		internal set{mb_SystemTest = value;}
	}

	public bool ChartCalc
	{
		get{return mb_ChartCalc;}
		set{mb_ChartCalc = value;}
	}

	internal int IndicatorCalcLevel
	{ get{return mi_IndicatorCalcLevel;}}

	/// <summary>
	/// Calls must be paired with DecIndicatorCalcLevel so the level returns to 0 after an indicator
	/// calculation.
	/// </summary>
	internal void IncIndicatorCalcLevel()
	{
		if(mb_SystemTest)
			mi_IndicatorCalcLevel++;
	}
	
	internal void DecIndicatorCalcLevel()
	{
		if(mb_SystemTest)
			mi_IndicatorCalcLevel--;
	}

	internal void SetErrorAndWarningContainer(C_ErrorAndWarningContainer pErrorAndWarningContainer_)
	{ mp_ErrorAndWarningContainer = pErrorAndWarningContainer_; }

	internal C_ErrorAndWarningContainer GetErrorAndWarningContainerPtr()
	{ return mp_ErrorAndWarningContainer; }

	public C_Security GetSecurity()
	{ return mr_Security; }

	internal C_Quotes GetQuotes()
	{ return m_Quotes; }

	// used in indicators
	public C_RuntimeFunction GetFunction(string rName_)
	{return Interpreter_Context.GetFunction(rName_);}
	
	/// <summary>
	/// A day is invalid when it lies outside the date array or, after AdjustQuotes left gaps, has
	/// no quote of its own.
	/// </summary>
	public	bool IsDayInvalid(int iDayIndex_)
	{
		if(iDayIndex_ < 0 || iDayIndex_ >= m_Quotes.DateArray.Length)
			return true;
		
		if(mp_Index2RealIndex != null && mp_Index2RealIndex[iDayIndex_] < 0)
			return true;
		
		return false;
	}
	// iPeriods_ must be >= 0
	public double Past(int iIndex_, C_IndicatorValues rIndicatorValues_, int iPeriods_)
	{
		if(iPeriods_ < 0)
			throw	new Exception(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_0"));
		
		// With the maps, periods count only days that have quotes. Example: maps [0,-1,1,2] and
		// [0,2,3,-1]; Past(3, v, 1) gives position 2-1 = 1, so v[2] is read and day 1 is skipped.
		// A day without quotes maps to -1 and yields NaN.
		if(mp_Index2RealIndex != null)
		{
			int	iRelIndex = mp_Index2RealIndex[iIndex_] - iPeriods_;
			if(iRelIndex >= 0)
				return rIndicatorValues_[mp_RealIndex[iRelIndex]];
			return	double.NaN;
		}
		else
		{
			// Without maps the offset is plain, with NaN before the first day.
			if(iIndex_ - iPeriods_ >= 0)
				return rIndicatorValues_[iIndex_ - iPeriods_];
			else
				return double.NaN;
		}
	}
	// iPeriods_ must be >= 0
	public void SetPast(int iIndex_, C_IndicatorValues rIndicatorValues_, int iPeriods_, double dValue_)
	{
		if(iPeriods_ < 0)
			throw	new Exception(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_0"));
		
		// Same mapping as Past; writes that would land before the first day are dropped without
		// error.
		if(mp_Index2RealIndex != null)
		{
			int	iRelIndex = mp_Index2RealIndex[iIndex_] - iPeriods_;
			if(iRelIndex >= 0)
				rIndicatorValues_[mp_RealIndex[iRelIndex]] = dValue_;
		}
		else
		{
			if(iIndex_ - iPeriods_ >= 0)
				rIndicatorValues_[iIndex_ - iPeriods_] = dValue_;
		}
	}
	// iPeriods_ must be >= 0
	public void SetFuture(int iIndex_, C_IndicatorValues rIndicatorValues_, int iPeriods_, double dValue_)
	{
		if(iPeriods_ < 0)
			throw	new Exception(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_0"));
				
		if(mp_Index2RealIndex != null)
		{
			// Counts forward over days with quotes; nothing is written when the start day has no
			// quote or the target runs past the last one. Example with the maps above:
			// SetFuture(0, v, 2, x) writes v[3].
			int	iRelIndex = mp_Index2RealIndex[iIndex_];
			if(iRelIndex >= 0)
			{
				iRelIndex += iPeriods_;
				if(iRelIndex < mp_RealIndex.Length)
				{
					int	iIndex = mp_RealIndex[iRelIndex];
					// Trailing entries of mp_RealIndex are -1, so this check stops writes beyond
					// the last quoted day.
					if(iIndex >= 0)
						rIndicatorValues_[iIndex] = dValue_;
				}
			}
		}
		else
		{
			if(iIndex_ + iPeriods_ < rIndicatorValues_.Length)
				rIndicatorValues_[iIndex_ + iPeriods_] = dValue_;
		}
	}
	public C_DateArray GetDateArray()
	{ return m_Quotes.DateArray; }

	public C_IndicatorValues GetOpenArray()
	{ return m_Quotes.OpenArray; }

	public C_IndicatorValues GetCloseArray()
	{ return m_Quotes.CloseArray; }

	public C_IndicatorValues GetHighArray()
	{ return m_Quotes.HighArray; }

	public C_IndicatorValues GetLowArray()
	{ return m_Quotes.LowArray; }

	public C_IndicatorValues GetVolumeArray()
	{ return m_Quotes.VolumeArray; }

	/// <summary>
	/// Copy of the highs in which a day's high is raised to the previous valid close when that
	/// close is higher, e.g. previous close 105 and high 102 give 105. Days with NaN close are left
	/// as they are and do not replace the remembered close; on the first valid day the NaN
	/// comparison is false, so nothing changes.
	/// </summary>
	public C_IndicatorValues GetRealHighArray()
	{
		if(mp_RealHighArray == null)
		{
			C_IndicatorValues	mp_Closes	= GetCloseArray();
			C_IndicatorValues	mp_Highs	= GetHighArray();
			mp_RealHighArray				= new C_IndicatorValues(mp_Highs);

			double						mp_LastClose = double.NaN;
			for(int iIndex = 0; iIndex < mp_Closes.Length; iIndex++)
			{
				if(!double.IsNaN(mp_Closes[iIndex]))
				{
					if(mp_LastClose > mp_Highs[iIndex])
						mp_RealHighArray[iIndex]	= mp_LastClose;
					
					mp_LastClose = mp_Closes[iIndex];
				}
			}
		}
		return mp_RealHighArray;
	}


	/// <summary>
	/// Mirror of GetRealHighArray: a day's low is lowered to the previous valid close when that
	/// close is lower.
	/// </summary>
	public C_IndicatorValues GetRealLowArray()
	{
		if(mp_RealLowArray == null)
		{
			C_IndicatorValues	mp_Closes	= GetCloseArray();
			C_IndicatorValues	mp_Lows		= GetLowArray();
			mp_RealLowArray					= new C_IndicatorValues(mp_Lows);

			double mp_LastClose = double.NaN;
			for(int iIndex = 0; iIndex < mp_Closes.Length; iIndex++)
			{
				if(!double.IsNaN(mp_Closes[iIndex]))
				{
					if(mp_LastClose < mp_Lows[iIndex])
						mp_RealLowArray[iIndex] = mp_LastClose;
					
					mp_LastClose = mp_Closes[iIndex];
				}
			}
		}
		return mp_RealLowArray;
	}


	/// <summary>
	/// Builds true range, plus directional movement and minus directional movement in one pass and
	/// caches all three. Day 0 gets TR = high - low and NaN for both movements.
	/// </summary>
	public C_IndicatorValues GetTR_Array()
	{
		if(m_TR_Array == null)
		{
			C_IndicatorValues mp_Highs		= GetHighArray();
			int iCount						= mp_Highs.Length;
			m_TR_Array						= new C_IndicatorValues(iCount);
			m_PDM_Array						= new C_IndicatorValues(iCount);
			m_MDM_Array						= new C_IndicatorValues(iCount);

			C_IndicatorValues mp_Lows		= GetLowArray();
			C_IndicatorValues mp_Closes		= GetCloseArray();

			m_PDM_Array[0]					= double.NaN;
			m_MDM_Array[0]					= double.NaN;

			double dTR						= Math.Abs(mp_Highs[0] - mp_Lows[0]);
			m_TR_Array[0]					= dTR;

			double dPreviousHigh			= mp_Highs[0];
			double dPreviousLow				= mp_Lows[0];
			double dPreviousClose			= mp_Closes[0];
	
			for(int iIndex = 1; iIndex < iCount; iIndex++)
			{
				// While a previous value is NaN, nothing is written for this day and its values
				// become the new previous ones.
				if(	double.IsNaN(dPreviousHigh)
					||	double.IsNaN(dPreviousLow)
					||	double.IsNaN(dPreviousClose))
				{
					dPreviousHigh		= mp_Highs[iIndex];
					dPreviousLow		= mp_Lows[iIndex];
					dPreviousClose		= mp_Closes[iIndex];

					continue;
				}

				double dHigh				= mp_Highs[iIndex];
				double dLow					= mp_Lows[iIndex];
				
				double pdm					= 0;
				double mdm					= 0;
				dTR							= 0;

				// A day with a NaN price gets NaN in all three series and keeps the previous
				// values, so the next valid day is compared with the last valid one.
				if(	double.IsNaN(mp_Closes[iIndex])
					||	double.IsNaN(dHigh)
					||	double.IsNaN(dLow)
					)
				{
					m_PDM_Array[iIndex]		= double.NaN;
					m_MDM_Array[iIndex]		= double.NaN;
					m_TR_Array[iIndex]		= double.NaN;
				}
				else
				{
					// TR is the largest of high-low, |high-previous close| and |low-previous
					// close|. Example: high 12, low 10, previous close 9 give 2, 3 and 1, so TR is
					// 3.
					dTR						= Math.Abs(dHigh - dLow);

					double dTemp			= Math.Abs(dHigh - dPreviousClose);
					if(dTemp > dTR)
						dTR = dTemp;
				
					dTemp					= Math.Abs(dLow - dPreviousClose);
					if(dTemp > dTR)
						dTR = dTemp;
				
					// Positive when the low fell.
					double dPreviousDistance	= dPreviousLow - dLow;
					
					// Overlapping range that moved up: only the rise of the high counts as plus
					// movement.
					if(dHigh >= dPreviousHigh && dLow >= dPreviousLow && dLow <= dPreviousHigh)
					{
						pdm					= dHigh - dPreviousHigh;
					}
					else if(dLow <= dPreviousLow && dHigh <= dPreviousHigh && dHigh >= dPreviousLow)
					{            
						mdm					= dPreviousDistance;
					}
					else if(dHigh <= dPreviousHigh && dLow >= dPreviousLow)
					{
						pdm					= 0;
						mdm					= 0;
					}
					else if(dHigh >= dPreviousHigh && dLow <= dPreviousLow)
					{            
						if(dHigh - dPreviousHigh > dPreviousDistance)
							pdm				= dHigh - dPreviousHigh;
						else	if(dHigh - dPreviousHigh < dPreviousDistance)
									mdm		= dPreviousDistance;
									// else none of both.
					}
					else if(dHigh - dPreviousHigh == dPreviousDistance)
					{            
						pdm					= 0;
						mdm					= 0;
					}
					else if(dHigh >= dPreviousHigh)
					{
						pdm					= dHigh - dPreviousHigh;
					}
					else
					{
						mdm					= dPreviousDistance;
					}
					m_TR_Array[iIndex]		= dTR;
					m_PDM_Array[iIndex]		= pdm;
					m_MDM_Array[iIndex]		= mdm;
					dPreviousHigh			= dHigh;
					dPreviousLow			= dLow;
					dPreviousClose			= mp_Closes[iIndex];
				}
			}
		}
		return m_TR_Array;
	}

	/// <summary>
	/// Fills the cache through GetTR_Array on first use.
	/// </summary>
	public C_IndicatorValues GetPDM_Array()
	{
		if(m_PDM_Array == null)
			GetTR_Array();

		return m_PDM_Array;
	}

	public C_IndicatorValues GetMDM_Array()
	{
		if(m_MDM_Array == null)
			GetTR_Array();

		return m_MDM_Array;
	}

	/// <summary>
	/// One C_PDI_MDI per period count, created on first request with this source and reused
	/// afterwards.
	/// </summary>
	internal C_PDI_MDI GetPDI_MDI(int iPeriods_)
	{
		if(!m_PDIs_MDIs.ContainsKey(iPeriods_))
			m_PDIs_MDIs.Add(iPeriods_, new C_PDI_MDI(iPeriods_, this));

		return m_PDIs_MDIs[iPeriods_];
	}

	/// <summary>
	/// Gets HighLow-Indicator
	/// </summary>
	/// <param name="bSearchHighs_">indicates if search for highs instead of lows (true / false)</param>
	/// <param name="iTimeFrame_">indicates the relevant time frame to search for highs / lows</param>
	/// <param name="rData_">indicates database to search for highs / lows</param>
	/// <returns>indexarray of highs / lows</returns>
	internal C_IndexArray GetHighLowIndizes(bool bSearchHighs_, int iTimeFrame_, C_IndicatorValues rData_)
	{
		return GetRelHighLows(bSearchHighs_, iTimeFrame_, rData_).GetRelHighLowIndizes();
	}

	/// <summary>
	/// The new item is first used only as a lookup key; CalcHighLows runs and the item is stored
	/// only when no equal key is already cached.
	/// </summary>
	public C_RelHighLows GetRelHighLows(bool bSearchHighs_, int iTimeFrame_, C_IndicatorValues rData_)
	{
		C_RelHighLows mp_TempItem	= new C_RelHighLows(bSearchHighs_, iTimeFrame_, rData_);
		C_RelHighLows	mp_Item		= (C_RelHighLows)m_RelHighLows[mp_TempItem];

		if(mp_Item != null)
			return mp_Item;

		mp_TempItem.CalcHighLows();
		m_RelHighLows.Add(mp_TempItem, mp_TempItem);

		return mp_TempItem;
	}

	/// <summary>
	/// Returns the signal day indices for this security's symbol; any other value falls through to
	/// the close-short list.
	/// </summary>
	internal C_IndexArray GetRuntimeSignalIndizes(E_RuntimeSignalType eSignalType_)
	{
		switch(eSignalType_)
		{
		case E_RuntimeSignalType.EnterLong_Signal:
			{
				C_SignalRuntimeData pSignalRuntimeData
					= mr_SignalRuntimeContainer.GetSignalEnterLong(mr_Security.Symbol);
				return pSignalRuntimeData.GetSignalIndizes();
			}
		case E_RuntimeSignalType.CloseLong_Signal:
			{
				C_SignalRuntimeData pSignalRuntimeData
					= mr_SignalRuntimeContainer.GetSignalCloseLong(mr_Security.Symbol);
				return pSignalRuntimeData.GetSignalIndizes();
			}
		case E_RuntimeSignalType.EnterShort_Signal:
			{
				C_SignalRuntimeData pSignalRuntimeData
					= mr_SignalRuntimeContainer.GetSignalEnterShort(mr_Security.Symbol);
				return pSignalRuntimeData.GetSignalIndizes();
			}
		case E_RuntimeSignalType.CloseShort_Signal:
			{
				C_SignalRuntimeData pSignalRuntimeData
					= mr_SignalRuntimeContainer.GetSignalCloseShort(mr_Security.Symbol);
				return pSignalRuntimeData.GetSignalIndizes();
			}
		}
		return mr_SignalRuntimeContainer.GetSignalCloseShort(mr_Security.Symbol).GetSignalIndizes();
	}

	internal C_SignalRuntimeContainer GetSignalRuntimeContainer()
	{
		return mr_SignalRuntimeContainer;
	}

	/// <summary>
	/// In a system test returns the stored value. Otherwise it takes the position
	/// FindEqualOrLittler gives for iIndex_ in the enter-long signals and returns the quote at that
	/// position; if it is outside the quote list, enter-short is tried the same way, then NaN. Long
	/// is checked first.
	/// </summary>
	public double GetEnterQuote(int iIndex_)
	{
		if(mb_SystemTest)
			return md_EnterQuote;

		C_SignalRuntimeData pSignal_EnterLong
			= mr_SignalRuntimeContainer.GetSignalEnterLong(mr_Security.Symbol);
		ArrayList	mp_Quotes	= pSignal_EnterLong.GetQuotes();
		int 		iIndex		= pSignal_EnterLong.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex >= 0 && iIndex < mp_Quotes.Count)
			return (double)mp_Quotes[iIndex];

		C_SignalRuntimeData pSignal_EnterShort
			= mr_SignalRuntimeContainer.GetSignalEnterShort(mr_Security.Symbol);
		ArrayList	mp_Quotes_EnterShort	= pSignal_EnterShort.GetQuotes();
		int 		iIndex_EnterShort		= pSignal_EnterShort.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex_EnterShort >= 0 && iIndex_EnterShort < mp_Quotes_EnterShort.Count)
			return (double)mp_Quotes_EnterShort[iIndex_EnterShort];

		return double.NaN;
	}

	internal void SetEnterQuote(double dValue_)
	{
		md_EnterQuote = dValue_;
	}
	
	/// <summary>
	/// Same lookup as GetEnterQuote, but returns the stored counts.
	/// </summary>
	public double GetEnterCount(int iIndex_)
	{
		if(mb_SystemTest)
			return md_EnterCount;

		C_SignalRuntimeData pSignal_EnterLong
			= mr_SignalRuntimeContainer.GetSignalEnterLong(mr_Security.Symbol);
		ArrayList	mp_Counts	= pSignal_EnterLong.GetCounts();
		int 		iIndex		= pSignal_EnterLong.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex >= 0 && iIndex < mp_Counts.Count)
			return (double)mp_Counts[iIndex];

		C_SignalRuntimeData pSignal_EnterShort
			= mr_SignalRuntimeContainer.GetSignalEnterShort(mr_Security.Symbol);
		ArrayList	mp_Counts_EnterShort	= pSignal_EnterShort.GetCounts();
		int 		iIndex_EnterShort		= pSignal_EnterShort.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex_EnterShort >= 0 && iIndex_EnterShort < mp_Counts_EnterShort.Count)
			return (double)mp_Counts_EnterShort[iIndex_EnterShort];

		return double.NaN;
	}
	
	internal void SetEnterCount(double dValue_)
	{
		md_EnterCount = dValue_;
	}

	/// <summary>
	/// Calendar index arrays are computed from this source on first access and cached.
	/// </summary>
	public C_IndexArray LastDayOfMonth
	{
		get
		{
			if(mp_LastDayOfMonth == null)
				mp_LastDayOfMonth = C_SignalLastDayOfMonth.LastDayOfMonth(this);

			return mp_LastDayOfMonth;
		}
	}
	
	public C_IndexArray LastDayOfWeek
	{
		get
		{
			if(mp_LastDayOfWeek == null)
				mp_LastDayOfWeek = C_SignalLastDayOfWeek.LastDayOfWeek(this);

			return mp_LastDayOfWeek;
		}
	}
	
	public C_IndexArray FirstDayOfMonth
	{
		get
		{
			if(mp_FirstDayOfMonth == null)
				mp_FirstDayOfMonth = C_SignalFirstDayOfMonth.FirstDayOfMonth(this);

			return mp_FirstDayOfMonth;
		}
	}
	
	public C_IndexArray FirstDayOfWeek
	{
		get
		{
			if(mp_FirstDayOfWeek == null)
				mp_FirstDayOfWeek = C_SignalFirstDayOfWeek.FirstDayOfWeek(this);

			return mp_FirstDayOfWeek;
		}
	}
	
	/// <summary>
	/// Same lookup as GetEnterQuote, using the close-long signals first and then close-short.
	/// </summary>
	public double GetLeaveQuote(int iIndex_)
	{
		if(mb_SystemTest)
			return md_LeaveQuote;

		C_SignalRuntimeData pSignal_CloseLong
			= mr_SignalRuntimeContainer.GetSignalCloseLong(mr_Security.Symbol);
		ArrayList	mp_Quotes	= pSignal_CloseLong.GetQuotes();
		int 		iIndex		= pSignal_CloseLong.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex >= 0 && iIndex < mp_Quotes.Count)
			return (double)mp_Quotes[iIndex];

		C_SignalRuntimeData pSignal_SignalCloseShort
			= mr_SignalRuntimeContainer.GetSignalCloseShort(mr_Security.Symbol);
		ArrayList	mp_Quotes_CloseShort	= pSignal_SignalCloseShort.GetQuotes();
		int 		iIndex_CloseShort		= pSignal_SignalCloseShort.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex_CloseShort >= 0 && iIndex_CloseShort < mp_Quotes_CloseShort.Count)
			return (double)mp_Quotes_CloseShort[iIndex_CloseShort];

		return double.NaN;
	}

	internal void SetLeaveQuote(double dValue_)
	{
		md_LeaveQuote = dValue_;
	}
	
	/// <summary>
	/// Same as GetLeaveQuote, returning counts.
	/// </summary>
	public double GetLeaveCount(int iIndex_)
	{
		if(mb_SystemTest)
			return md_LeaveCount;

		C_SignalRuntimeData pSignal_CloseLong
			= mr_SignalRuntimeContainer.GetSignalCloseLong(mr_Security.Symbol);
		ArrayList	mp_Counts	= pSignal_CloseLong.GetCounts();
		int 		iIndex		= pSignal_CloseLong.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex >= 0 && iIndex < mp_Counts.Count)
			return (double)mp_Counts[iIndex];

		C_SignalRuntimeData pSignal_SignalCloseShort
			= mr_SignalRuntimeContainer.GetSignalCloseShort(mr_Security.Symbol);
		ArrayList	mp_Counts_CloseShort	= pSignal_SignalCloseShort.GetCounts();
		int 		iIndex_CloseShort		= pSignal_SignalCloseShort.GetSignalIndizes().FindEqualOrLittler(iIndex_);

		if(iIndex_CloseShort >= 0 && iIndex_CloseShort < mp_Counts_CloseShort.Count)
			return (double)mp_Counts_CloseShort[iIndex_CloseShort];

		return double.NaN;
	}

	internal void SetLeaveCount(double dValue_)
	{
		md_LeaveCount = dValue_;
	}

	internal C_QuoteLines GetTrendChannels(C_IndicatorValues rIndicatorValues_, int iDayIndex_, int iPeriodsBack_, double dQuoteMaxDiff_)
	{
		// This object serves only as the cache key; on a miss a separate calculation is created
		// and stored, and the channels for the day are computed from the cached one.
		C_TrendChannelCalculation mp_TrendChannelCalculation
			= new C_TrendChannelCalculation(rIndicatorValues_, iPeriodsBack_, dQuoteMaxDiff_);

		C_TrendChannelCalculation mp_TrendChannelCalculation_Found
			= m_TrendChannels[mp_TrendChannelCalculation] as C_TrendChannelCalculation;
		
		if(mp_TrendChannelCalculation_Found == null)
		{
			mp_TrendChannelCalculation_Found = new C_TrendChannelCalculation(rIndicatorValues_, iPeriodsBack_, dQuoteMaxDiff_);
			m_TrendChannels.Add(mp_TrendChannelCalculation_Found, mp_TrendChannelCalculation_Found);
		}
		
		return mp_TrendChannelCalculation_Found.GetTrendChannels(this, iDayIndex_);
	}

	// calculation of the common dates of indicator-sourcedata and tradingdata
	internal int AdjustQuotes(C_DateArray rAvailableDates_)
	{
		// Each quote is placed on the first available date not earlier than its own date, one
		// quote per date. Example: dates 1..4 with quotes on 2 and 4 give NaN at 1 and 3, maps
		// [-1,0,-1,1] and [1,3,-1,-1], and the return value 3.
		C_Quotes mp_AdjustedQuotes	= new C_Quotes(rAvailableDates_.Length);
		mp_RealIndex				= new int[rAvailableDates_.Length];
		mp_Index2RealIndex			= new int[rAvailableDates_.Length];
		int	iRealIndex				= 0;
		int	iLastDateIndex			= -1;
		
		if(rAvailableDates_.Length > 0)
		{
			int	iQuotesDateArrayIndex = 0;
			// Quotes dated before the first available date are skipped.
			for(; iQuotesDateArrayIndex < m_Quotes.DateArray.Length; iQuotesDateArrayIndex++)
				if(rAvailableDates_[0] <= m_Quotes.DateArray[iQuotesDateArrayIndex])
					break;

			for(int iAvailableDatesIndex = 0; iAvailableDatesIndex < rAvailableDates_.Length; iAvailableDatesIndex++)
			{
				if(   iQuotesDateArrayIndex >= m_Quotes.DateArray.Length
					|| rAvailableDates_[iAvailableDatesIndex] < m_Quotes.DateArray[iQuotesDateArrayIndex])
				{
					// Values not available:
					mp_AdjustedQuotes.DateArray[iAvailableDatesIndex]	= rAvailableDates_[iAvailableDatesIndex];
					mp_AdjustedQuotes.OpenArray[iAvailableDatesIndex]	= double.NaN;
					mp_AdjustedQuotes.CloseArray[iAvailableDatesIndex]	= double.NaN;
					mp_AdjustedQuotes.HighArray[iAvailableDatesIndex]	= double.NaN;
					mp_AdjustedQuotes.LowArray[iAvailableDatesIndex]	= double.NaN;
					mp_AdjustedQuotes.VolumeArray[iAvailableDatesIndex]	= double.NaN;
					
					mp_Index2RealIndex[iAvailableDatesIndex]			= -1;
				}
				else
				{
					// Values available:
					mp_AdjustedQuotes.DateArray[iAvailableDatesIndex]	= rAvailableDates_[iAvailableDatesIndex];
					
					if(iQuotesDateArrayIndex < m_Quotes.DateArray.Length)
					{
						iLastDateIndex	= iAvailableDatesIndex;
						mp_AdjustedQuotes.OpenArray[iAvailableDatesIndex]	= m_Quotes.OpenArray[iQuotesDateArrayIndex];
						mp_AdjustedQuotes.CloseArray[iAvailableDatesIndex]	= m_Quotes.CloseArray[iQuotesDateArrayIndex];
						mp_AdjustedQuotes.HighArray[iAvailableDatesIndex]	= m_Quotes.HighArray[iQuotesDateArrayIndex];
						mp_AdjustedQuotes.LowArray[iAvailableDatesIndex]	= m_Quotes.LowArray[iQuotesDateArrayIndex];
						mp_AdjustedQuotes.VolumeArray[iAvailableDatesIndex]	= m_Quotes.VolumeArray[iQuotesDateArrayIndex];
						
						iQuotesDateArrayIndex++;						
						mp_Index2RealIndex[iAvailableDatesIndex]			= iRealIndex;
						mp_RealIndex[iRealIndex]							= iAvailableDatesIndex;
						iRealIndex++;
					}
					else
					{
						mp_AdjustedQuotes.OpenArray[iAvailableDatesIndex]	= double.NaN;
						mp_AdjustedQuotes.CloseArray[iAvailableDatesIndex]	= double.NaN;
						mp_AdjustedQuotes.HighArray[iAvailableDatesIndex]	= double.NaN;
						mp_AdjustedQuotes.LowArray[iAvailableDatesIndex]	= double.NaN;
						mp_AdjustedQuotes.VolumeArray[iAvailableDatesIndex]	= double.NaN;
						
						mp_Index2RealIndex[iAvailableDatesIndex]			= -1;
					}
				}
			}
		}
		
		// When every date received a quote, the maps are dropped and the plain-offset code paths
		// apply.
		if(iRealIndex == rAvailableDates_.Length)
		{
			mp_Index2RealIndex					= null;
			mp_RealIndex						= null;
		}
		else
		{
			// Marks unused tail entries, which SetFuture checks.
			for(int iIndex = iRealIndex; iIndex < mp_RealIndex.Length; iIndex++)
				mp_RealIndex[iIndex]			= -1;
		}

		// Caches already built from the old quotes are kept.
		m_Quotes = mp_AdjustedQuotes;
		// Index of the last date that received a quote, or -1 if none did.
		return iLastDateIndex;
	}

	/// <summary>
	/// Profit for the day is cash plus net position (long count minus short count) times the close.
	/// Example: cash -1000, 10 long, close 105 give 50. A NaN close repeats the last profit.
	/// </summary>
	public	void	UpdateProfit(int iDayIndex_, C_Depot rDepot_)
	{
		if(m_SecurityProfit == null)
			m_SecurityProfit = new C_IndicatorValues(GetCloseArray().Length);

		double	dActiveSecurityCount
			= rDepot_.GetCurrentSecurityLongCount(mr_Security.Symbol)
			- rDepot_.GetCurrentSecurityShortCount(mr_Security.Symbol);
		
		double	dQuote	= GetQuotes().CloseArray[iDayIndex_];
		if(!double.IsNaN(dQuote))
			md_SecurityProfit	=	md_SecurityAccount + dActiveSecurityCount * dQuote;
		
		m_SecurityProfit[iDayIndex_] = md_SecurityProfit;
	}

	public	void	Withdraw(double dValue_)
	{md_SecurityAccount -= dValue_;}

	public	void	Deposit(double dValue_)
	{md_SecurityAccount += dValue_;}

	/// <summary>
	/// When no series exists yet, rebuilds it from the depot's trading actions for this symbol; an
	/// existing series is returned unchanged.
	/// </summary>
	public	C_IndicatorValues GetSecurityProfit(C_Depot rDepot_)
	{
		if(m_SecurityProfit == null)
		{
			m_SecurityProfit					= new C_IndicatorValues(GetCloseArray().Length);

			C_IndicatorValues	mp_CloseArray	= GetCloseArray();
			C_DateArray			mp_DateArray	= GetDateArray();
			C_TestSecurity		pTestSecurity	= rDepot_.GetTestSecurity(GetSecurity().Symbol);
			C_SecurityAndTradingActions	pSecurityAndTradingActions		= pTestSecurity.SecurityAndTradingActions;
			List<C_TradingAction>		mp_TradingActions				= pSecurityAndTradingActions.GetTradingActions();
			double				dDepot					= 0;
			double				dProfit					= 0;
			double				dPositions				= 0;
			int					iTradingActions			= 0;

			for(int iIndex = 0; iIndex < mp_DateArray.Length; iIndex++)
			{
				// Actions are used only while the next one's date equals the current date, so they
				// must be in date order and use dates from the date array.
				while(iTradingActions < mp_TradingActions.Count
					&& mp_TradingActions[iTradingActions].GetSignal().Date == mp_DateArray[iIndex])
				{
					C_TradingAction	pTradingAction = (C_TradingAction)mp_TradingActions[iTradingActions];
					C_TradingSignal	pTradingSignal = pTradingAction.GetSignal();

					if(pTradingSignal.Date == mp_DateArray[iIndex])
					{
						switch(pTradingSignal.TradingSignal)
						{
						// Example: EnterLong of 10 for 1000 gives positions 10 and cash -1000; at
						// close 105 profit is 50. EnterShort of 10 for 1000 at close 95 also gives
						// 1000 - 950 = 50.
						case E_TradingSignal.EnterLong:
							dPositions	+= pTradingAction.SecurityCount;
							dDepot		-= pTradingAction.Amount;
							break;
						case E_TradingSignal.CloseLong:
							dPositions	-= pTradingAction.SecurityCount;
							dDepot		+= pTradingAction.Amount;
							break;
						case E_TradingSignal.EnterShort:
							dPositions	-= pTradingAction.SecurityCount;
							dDepot		+= pTradingAction.Amount;
							break;
						case E_TradingSignal.CloseShort:
							dPositions	+= pTradingAction.SecurityCount;
							dDepot		-= pTradingAction.Amount;
							break;
						default:
							Debug.Assert(false);
							break;
						}
						iTradingActions++;
					}
				}
				
				// A NaN close carries the previous profit forward.
				if(!double.IsNaN(mp_CloseArray[iIndex]))
					dProfit = dDepot + dPositions*mp_CloseArray[iIndex];
				
				m_SecurityProfit[iIndex] = dProfit;
			}
		}
		return m_SecurityProfit;
	}
}
}
