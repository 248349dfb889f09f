/*
 * A Hashtable that maps upper-cased security symbols to indicator sources, creating each source
 * from the quotes source. Every source it creates shares the one signal runtime container it owns.
 */
using System;
using System.Windows.Forms;
using System.Collections;


namespace Privibex
{
	public class C_MapSymbolToIndicatorSource : Hashtable 
	{
		/// <summary>
		/// Passed to every indicator source created by this map, so they all share it.
		/// </summary>
		C_SignalRuntimeContainer					m_SignalRuntimeContainer = new C_SignalRuntimeContainer();

		public C_MapSymbolToIndicatorSource()
		{
		}

		/// <summary>
		/// Returns null when the quotes source has no security with this symbol. Hashtable.Add
		/// throws if the symbol, in any letter case, is already present.
		/// </summary>
		public	C_IndicatorSource	InsertIndicatorSource(string Symbol_, int iStartDate_)
		{
			C_QuotesSource	aSource = C_QuotesSource.GetQuotesSource();

			C_Security rSecurity = aSource.DoesSecurityExist(Symbol_);

			if (rSecurity == null)
				return null;

			C_IndicatorSource 	rIndicatorSource = new C_IndicatorSource(rSecurity, iStartDate_, m_SignalRuntimeContainer);
		
			Add(Symbol_.ToUpper(), rIndicatorSource);
			return rIndicatorSource;
		}

		public C_IndicatorSource GetIndicatorSource(string Symbol_)
		{
			// Upper-cases the key in the same way, so "abc" finds an entry inserted as "ABC"; an
			// unknown symbol returns null.
			return (C_IndicatorSource)this[Symbol_.ToUpper()];
		}
	}
}
