/*
 * Represents a security whose equality, == and hash code all depend only on its symbol, so
 * separate instances with the same symbol match as dictionary keys. GetQuotes(int) loads quotes
 * one thread at a time through a single static mutex and caches them. It reloads through the
 * virtual GetQuotes() only when nothing is cached or an earlier start is requested. GetLastClose
 * reads that cache, so it needs a prior GetQuotes(int) call.
 */
using System;
using System.Collections;
using System.Threading;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_Security.
	/// </summary>
	public class C_Security
	{
		internal C_Market mr_Market;
		protected string m_Symbol;
		protected string m_Name;

		internal C_Security(C_Market rMarket_, string pSymbol_, string pName_)
		{
			mr_Market = rMarket_;
			m_Symbol = pSymbol_;
			m_Name   = pName_;

			// Int32.MaxValue marks "nothing loaded": any smaller requested start triggers a load.
			mi_QuotesFrom = Int32.MaxValue;
			m_Quotes = null;
		}

		public static C_Security GetSecurity( string pSymbol_ ) 
		{
			return C_QuotesSource.GetQuotesSource().GetSecurity(pSymbol_);
		}
		
		// Need to override Equals - search for the word equals, leaving the 2nd
		// parameter empty.  IDictionary calls Equals, not ==.
		public override bool Equals(object o_) 
		{
			C_Security   a = (C_Security)o_;
			return (m_Symbol.CompareTo(a.Symbol) == 0);
		}

		// Overload the "==" operator, so that when a C_Security class is
		// compared with another C_Security, the symbol (not the address)
		// is used.
		public static bool operator == ( C_Security Elem1_, C_Security Elem2_)
		{
			if (object.ReferenceEquals(Elem1_, Elem2_))
				return true;

			if (object.ReferenceEquals(Elem1_, null))
				return false;

			if (object.ReferenceEquals(Elem2_, null))
				return false;

			return Elem1_.Equals(Elem2_);
		}

		public static bool operator != ( C_Security Elem1_, C_Security Elem2_)
		{
			return !(Elem1_ == Elem2_);
		}

		public override int GetHashCode() 
		{
			return m_Symbol.GetHashCode();
		}
				

		public string Symbol 
		{
			get { return m_Symbol; }
		}

		public string Name 
		{
			get { return m_Name; }
		}

		internal C_Quotes GetQuotes(int iGetQuotesFrom_) 
		{
			try 
			{ 
				m_GetDataCriticalSection.WaitOne(); 
			} 
			catch (AbandonedMutexException) 
			{
				// An abandoned wait still grants ownership; resetting the start makes the check
				// below reload.
				mi_QuotesFrom = Int32.MaxValue;
				m_GetDataCriticalSection.ReleaseMutex();
				m_GetDataCriticalSection.WaitOne();
			}

			C_Quotes oReturn;
			try
			{
				// Example: cached from 100, a request from 50 reloads from 50, while a request from
				// 200 reuses the cache.
				if (m_Quotes == null || iGetQuotesFrom_ < mi_QuotesFrom)
				{
					mi_QuotesFrom = iGetQuotesFrom_;
					m_Quotes = GetQuotes();			
				}

				// Taken before release so a later reload by another thread cannot change this call's
				// result.
				oReturn = m_Quotes;
			}
			finally
			{
				m_GetDataCriticalSection.ReleaseMutex();
			}

			return oReturn;
		}

		public double	GetLastClose()
		{
			C_IndicatorValues	oClosePrice = m_Quotes.CloseArray;

			// Scans backward past NaN gaps; returns NaN when every entry is NaN or the array is
			// empty.
			for (int i = oClosePrice.Length - 1; i >= 0; i--)
				if (!Double.IsNaN(oClosePrice[i]))
					return oClosePrice[i];
			return Double.NaN;
		}

		public int GetQuotesFrom() 
		{
			return mi_QuotesFrom;
		}

		internal C_Market GetMarket() 
		{
			return mr_Market;
		}

		// For derived classes
		private C_Quotes		m_Quotes;
		/// <summary>
		/// The base version builds C_Quotes(0); mi_QuotesFrom is already set when this is called.
		/// </summary>
		internal virtual C_Quotes GetQuotes()
		{
			return new C_Quotes(0);
		}
		protected int mi_QuotesFrom;
		/// <summary>
		/// Static, so loads are serialized across all securities, not per instance.
		/// </summary>
		internal static System.Threading.Mutex		m_GetDataCriticalSection = new System.Threading.Mutex();
	}
}
