/*
 * Per-security state of a trading system test. It links the security's trading-action list to an
 * indicator source and caches that source's date, high, low and close arrays. The Add*Signal
 * methods turn a day index and a price range into a C_TradingSignal order. Each order is recorded
 * both in this security's Orders and in the depot's Orders. AdjustQuotes has to be called whenever
 * the indicator source realigns its quotes, so that the cached arrays and LastValidIndex match the
 * new data.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
	public class C_TestSecurity
	{
		private C_SecurityAndTradingActions m_SecurityAndTradingAction;	// the security and the list of trading actions accumulated so far

		private C_IndicatorSource m_IndicatorSource;
		private Int32 mi_LastValidIndex;  // the last good index into the level arrays

		private C_DateArray m_DateArray;
		private C_IndicatorValues m_HighArray;
		private C_IndicatorValues m_LowArray;
		private C_IndicatorValues m_CloseArray;

		private List<C_TradingSignal> m_Orders = new List<C_TradingSignal>();			// current orders

		private Int32 mi_TestDate;

		private C_SignalRuntimeData mp_SignalEnterLong;
		private C_SignalRuntimeData mp_SignalCloseLong;
		private C_SignalRuntimeData mp_SignalEnterShort;
		private C_SignalRuntimeData mp_SignalCloseShort;

		internal C_TestSecurity(bool bSystemTest_, C_Interpreter_Context rInterpreter_Context_, C_SecurityAndTradingActions rSecurityAndTradingAction_, C_RuntimeTradingSystemData rTradingSystemData_, C_ErrorAndWarningContainer pErrorAndWarningContainer_, Int32 iStartDate_)
		{
			m_SecurityAndTradingAction = rSecurityAndTradingAction_;
			// A system test starts from an empty action list, so actions from an earlier run are
			// discarded in place.
			if (bSystemTest_)
				m_SecurityAndTradingAction.GetTradingActions().Clear();

			m_IndicatorSource = new C_IndicatorSource(rInterpreter_Context_, bSystemTest_, m_SecurityAndTradingAction.GetSecurity(), iStartDate_);
			m_IndicatorSource.SetErrorAndWarningContainer(pErrorAndWarningContainer_);

			// implicit synchronize arrays because of marging low quote closes
			m_IndicatorSource.GetQuotes().GetIndex(iStartDate_);

			m_DateArray = m_IndicatorSource.GetDateArray();
			m_HighArray = m_IndicatorSource.GetHighArray();
			m_LowArray = m_IndicatorSource.GetLowArray();
			m_CloseArray = m_IndicatorSource.GetCloseArray();

			// With no dates this is -1, so a loop from 0 to LastValidIndex does not run.
			mi_LastValidIndex = m_DateArray.Length - 1;
		}

		internal void SetSecurityNumber(Int32 iNumber_, Int32 iSecurityCount_)
		{
			m_IndicatorSource.SetSecurityNumber(iNumber_, iSecurityCount_);
		}

		internal C_SecurityAndTradingActions SecurityAndTradingActions
		{
			get { return m_SecurityAndTradingAction;}
		}

		public Int32 LastValidIndex
		{
			get { return mi_LastValidIndex;}
		}

		public List<C_TradingSignal> Orders
		{
			get { return m_Orders; }
		}

		public C_IndicatorSource IndicatorSource
		{
			get { return m_IndicatorSource; }
		}

		public string Symbol
		{
			get { return m_IndicatorSource.GetSecurity().Symbol; }
		}

		public Int32 TestDate
		{
			get { return mi_TestDate;}
			set { mi_TestDate = value;}
		}
		public C_DateArray DateArray
		{
			get { return m_DateArray;}
		}
		public C_IndicatorValues CloseArray
		{
			get { return m_CloseArray;}
		}
		public C_IndicatorValues LowArray
		{
			get { return m_LowArray;}
		}
		public C_IndicatorValues HighArray
		{
			get { return m_HighArray;}
		}

		#region BuySellOperations

		internal void AddTradingAction(C_TradingAction pNewTradingAction_)
		{
			m_SecurityAndTradingAction.AddTradingAction(pNewTradingAction_);
		}

		/// <summary>
		/// The four getters fetch each signal's runtime data for this symbol once and then reuse
		/// the cached reference.
		/// </summary>
		private C_SignalRuntimeData GetSignalEnterLong()
		{
			if (mp_SignalEnterLong == null)
				mp_SignalEnterLong = m_IndicatorSource.GetSignalRuntimeContainer().GetSignalEnterLong(m_SecurityAndTradingAction.Symbol);
			return mp_SignalEnterLong;
		}
		internal C_SignalRuntimeData GetSignalCloseLong()
		{
			if (mp_SignalCloseLong == null)
				mp_SignalCloseLong = m_IndicatorSource.GetSignalRuntimeContainer().GetSignalCloseLong(m_SecurityAndTradingAction.Symbol);
			return mp_SignalCloseLong;
		}
		private C_SignalRuntimeData GetSignalEnterShort()
		{
			if (mp_SignalEnterShort == null)
				mp_SignalEnterShort = m_IndicatorSource.GetSignalRuntimeContainer().GetSignalEnterShort(m_SecurityAndTradingAction.Symbol);
			return mp_SignalEnterShort;
		}
		internal C_SignalRuntimeData GetSignalCloseShort()
		{
			if (mp_SignalCloseShort == null)
				mp_SignalCloseShort = m_IndicatorSource.GetSignalRuntimeContainer().GetSignalCloseShort(m_SecurityAndTradingAction.Symbol);
			return mp_SignalCloseShort;
		}

		// price range system
		public bool AddBuySignal(Int32 iDayIndex_, double dMinQuote_, double dMaxQuote_, double dCount_, C_Depot rDepot_)
		{
			if ((dCount_ <= 0) || double.IsPositiveInfinity(dCount_))
				return false;

			// create signal
			Int32 iDate = DateArray[iDayIndex_];
			C_TradingSignal pNewTradingSignal = new C_TradingSignal(E_TradingSignal.EnterLong, iDate, SecurityAndTradingActions, double.NaN, dMaxQuote_, dMinQuote_, dCount_);
			Orders.Add(pNewTradingSignal);
			rDepot_.Orders.Add(pNewTradingSignal);

			return true;
		}

		public bool AddSellShortSignal(Int32 iDayIndex_, double dMinQuote_, double dMaxQuote_, double dCount_, C_Depot rDepot_)
		{
			if ((dCount_ <= 0) || double.IsPositiveInfinity(dCount_))
				return false;

			// create signal
			Int32 iDate = DateArray[iDayIndex_];
			C_TradingSignal pNewTradingSignal = new C_TradingSignal(E_TradingSignal.EnterShort, iDate, SecurityAndTradingActions, double.NaN, dMaxQuote_, dMinQuote_, dCount_);
			Orders.Add(pNewTradingSignal);
			rDepot_.Orders.Add(pNewTradingSignal);
			return true;
		}

		public bool AddSellSignal(Int32 iDayIndex_, double dMinQuote_, double dMaxQuote_, double dCount_, C_Depot rDepot_)
		{
			// Closing a long position is only allowed while the depot holds a positive long count
			// for this symbol.
			if (rDepot_.GetCurrentSecurityLongCount(Symbol) <= 0)
				return false;

			if ((dCount_ <= 0) || double.IsPositiveInfinity(dCount_))
				return false;

			// create signal
			Int32 iDate = DateArray[iDayIndex_];
			C_TradingSignal pNewTradingSignal = new C_TradingSignal(E_TradingSignal.CloseLong, iDate, SecurityAndTradingActions, double.NaN, dMaxQuote_, dMinQuote_, dCount_);
			Orders.Add(pNewTradingSignal);
			rDepot_.Orders.Add(pNewTradingSignal);
			return true;
		}
		public bool AddBuyToCoverSignal(Int32 iDayIndex_, double dMinQuote_, double dMaxQuote_, double dCount_, C_Depot rDepot_)
		{
			// Covering is only allowed while the depot reports a positive short count for this
			// symbol.
			if (rDepot_.GetCurrentSecurityShortCount(Symbol) <= 0)
				return false;

			if ((dCount_ <= 0) || double.IsPositiveInfinity(dCount_))
				return false;

			// create signal
			Int32 iDate = DateArray[iDayIndex_];
			C_TradingSignal pNewTradingSignal = new C_TradingSignal(E_TradingSignal.CloseShort, iDate, SecurityAndTradingActions, double.NaN, dMaxQuote_, dMinQuote_, dCount_);
			Orders.Add(pNewTradingSignal);
			rDepot_.Orders.Add(pNewTradingSignal);
			return true;
		}

		#endregion

    internal void AdjustQuotes(C_DateArray rAvailableDates_)
		{
			// The indicator source may hand back new arrays after the adjustment, so each cached
			// reference is fetched again.
			mi_LastValidIndex = m_IndicatorSource.AdjustQuotes(rAvailableDates_);

			m_DateArray = m_IndicatorSource.GetDateArray();
			m_HighArray = m_IndicatorSource.GetHighArray();
			m_LowArray = m_IndicatorSource.GetLowArray();
			m_CloseArray = m_IndicatorSource.GetCloseArray();
		}
	}
}
