/*
 * Holds one security's list of trading actions, keyed by symbol and market short name, and writes
 * it to and reads it from a serialization buffer. The security object can be given directly or,
 * after reading from a buffer, looked up later by symbol in GetSecurity. The class is also its own
 * date comparer, so SortTradingActions orders the actions by signal date and Top then returns the
 * latest one.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
	internal sealed class C_SecurityAndTradingActions : IComparer<C_TradingAction>
	{
		private string m_Symbol;
		private string m_MarketName;
		/// <summary>
		/// Null after DataFromBuffer; GetSecurity then fills it lazily from m_Symbol.
		/// </summary>
		private C_Security mp_Security;       // the security with the quotes
		/// <summary>
		/// GetTradingActions hands out this same list, so callers such as C_TestSecurity clear and
		/// fill it directly.
		/// </summary>
		private List<C_TradingAction> m_TradingActions = new List<C_TradingAction>();

		public C_SecurityAndTradingActions(C_Security rSecurity_)
		{
			mp_Security = rSecurity_;
			m_Symbol = mp_Security.Symbol;
			m_MarketName = rSecurity_.GetMarket().GetShortName();
		}

		internal C_SecurityAndTradingActions(I_SerializeRead rBuffer_)
		{
			DataFromBuffer(rBuffer_);
		}

		public Int32 Count
		{
			get { return m_TradingActions.Count; }
		}

		public C_TradingAction this[Int32 iIndex_]
		{
			get { return m_TradingActions[iIndex_]; }
		}

		/// <summary>
		/// The last element, which is the latest action only once SortTradingActions has run; null
		/// when the list is empty.
		/// </summary>
		public C_TradingAction Top
		{
			get
			{
				if (0 < m_TradingActions.Count)
				{
					return this[m_TradingActions.Count - 1];
				}
				else
					return null;
			}
		}

		public void AddTradingAction(C_TradingAction pNewTradingAction_)
		{
			m_TradingActions.Add(pNewTradingAction_);
		}

		public C_Security GetSecurity()
		{
			if (mp_Security == null)
				mp_Security = C_Security.GetSecurity(m_Symbol);
			return mp_Security;
		}
		public string Symbol
		{
			get
			{
				if (mp_Security != null)
					return mp_Security.Symbol;
				else
					return m_Symbol;
			}
		}

		public string GetMarketName()
		{
			return m_MarketName;
		}

		/// <summary>
		/// Counts the four enter signals, long and short, immediate or at end; close signals are
		/// not counted.
		/// </summary>
		public Int32 GetEnterTradeCount()
		{
			Int32 iEnterTradeCount = 0;
			foreach (C_TradingAction p in m_TradingActions)
			{
				switch (p.GetSignal().TradingSignal)
				{
					case E_TradingSignal.EnterLong:
					case E_TradingSignal.EnterLongAtEnd:
					case E_TradingSignal.EnterShort:
					case E_TradingSignal.EnterShortAtEnd:
						iEnterTradeCount++;
						break;
				}
			}
			return iEnterTradeCount;
		}

		public void SortTradingActions()
		{
			m_TradingActions.Sort(this);
		}

		/// <summary>
		/// The layout is symbol, market name, action count, then each action; DataFromBuffer reads
		/// back in exactly this order.
		/// </summary>
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(Symbol);	// allways symbol name
			rBuffer_.Write(GetMarketName());	// to save time

			rBuffer_.Write(m_TradingActions.Count);
			foreach (C_TradingAction p in m_TradingActions)
			{
				p.DataToBuffer(rBuffer_);
			}
		}

		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			// Dropping the security reference forces GetSecurity to resolve the security by the
			// symbol just read.
			mp_Security = null;
			m_Symbol = rBuffer_.ReadString();
			m_MarketName = rBuffer_.ReadString();

			m_TradingActions.Clear();
			Int32 iCount = rBuffer_.ReadInt();
			for (Int32 i = 0; i < iCount; i++)
				m_TradingActions.Add(new C_TradingAction(rBuffer_));
		}

		public List<C_TradingAction> GetTradingActions()
		{
			return m_TradingActions;
		}

		public void SetTradingActions(List<C_TradingAction> rTradingActions_)
		{
			m_TradingActions = rTradingActions_;
		}

		public static Int32 CompareSymbols(C_SecurityAndTradingActions pSecurity1_, C_SecurityAndTradingActions pSecurity2_)
		{
			// The arguments are swapped, so sorting with this comparison orders symbols in
			// descending order.
			return pSecurity2_.Symbol.CompareTo(pSecurity1_.Symbol);
		}

		#region IComparer<C_TradingAction> Members

		public int Compare(C_TradingAction x_, C_TradingAction y_)
		{
			return CompareDate(x_, y_);
		}

		/// <summary>
		/// Ascending by date: for dates 20 and 15 the result is 5, so the first action sorts after
		/// the second.
		/// </summary>
		public static Int32 CompareDate(C_TradingAction pO1_, C_TradingAction pO2_)
		{
      return pO1_.GetSignal().Date - pO2_.GetSignal().Date;
		}
		#endregion
	}
}
