using System.Text;
using System.Collections.Generic;

using Privibex.Resources;

using System.Runtime.Remoting;

namespace Privibex {
	/// <summary>
	/// Central access point to all securities (organized in ICS).
	/// Implements singleton pattern
	/// </summary>
	internal abstract class C_QuotesSource
	{
		//////////////////////////////////////////////////////////////////////////////
		// members
		//////////////////////////////////////////////////////////////////////////////
		/// <summary>singleton instance of this static class</summary>
		static C_QuotesSource m_QuotesSource = null;

		/// <summary>map to provide access to securities by their symbols (e.g. MSFT)</summary>
		protected C_SymbolToSecurityMap m_Securities;

		/// <summary>base directory to load quotes or market lists from</summary>
		protected string                m_BaseDirectory;

		#region construction / destruction

		/// <summary>
		/// Constructor
		/// </summary>
		protected C_QuotesSource()
		{
			m_Securities = new C_SymbolToSecurityMap();
			m_QuotesSource = this;
		}

		/// <summary>
		/// Clean-up function
		/// </summary>
		public static void Destroy()
		{
			if (m_QuotesSource != null)
			{
				m_QuotesSource = null;
			}
		}

		#endregion construction / destruction

		///////////////////////////////////////////////////////////////////////////////
		//
		// access functions
		//
		///////////////////////////////////////////////////////////////////////////////

		#region access functions

		/// <summary>
		/// access to singleton instance
		/// </summary>
		public static C_QuotesSource GetQuotesSource()
		{
			if (m_QuotesSource == null)
			{
				C_CreateQuoteSourceDlg dlg = new C_CreateQuoteSourceDlg();
				dlg.ShowDialog();
				dlg.Dispose();
			}

			return m_QuotesSource;
		}

		/// <summary>
		/// returns the security that corresponds to a unique symbol
		/// </summary>
		/// <param name="rSymbol_">Unique symbol</param>
		/// <returns>returns the security for a given symbol, or null, if the security was not found</returns>
		public C_Security DoesSecurityExist(string pSymbol_) 
		{ 
			return m_Securities.GetSecurity(pSymbol_);
		}

		/// <summary>
		/// returns a security for a symbol, considering the character case
		/// </summary>
		/// <param name="rSymbol_">symbol</param>
		/// <returns>security instance</returns>
		public C_Security GetSecurity(string pSymbol_)
		{
			C_Security  pSecurity = m_Securities.GetSecurity(pSymbol_);

			if (pSecurity == null)
			{
				// search for deleted markte - symbols
				C_Market pDeletedMarket = GetMarket(C_RM.GetString("IDS_DELETED_SECURITIES"));
				if (pDeletedMarket == null)
				{
					pDeletedMarket = new C_Market(C_RM.GetString("IDS_DELETED_SECURITIES"));
					m_Markets.Add(pDeletedMarket);
				}

				pSecurity = new C_Security(pDeletedMarket, pSymbol_, C_RM.GetString("IDS_DELETED_SECURITY"));

				m_Securities.Insert(pSecurity);
			}

			return pSecurity;
		}

		/// <summary>
		/// returns the list of known market
		/// </summary>
		public List<C_Market> GetMarkets()
		{
			return m_Markets;
		}

		/// <summary>
		/// returns the market with the given name, or null
		/// </summary>
		public C_Market GetMarket(string rMarketName_)
		{
			foreach (C_Market rMarket in m_Markets)
			{
				if (rMarket.Name == rMarketName_)
				{
					return rMarket;
				}
			}

			return null;
		}

		/// <summary>
		/// returns the base directory to local quotes and market list
		/// </summary>
		public string GetBasedir()
		{
			return m_BaseDirectory;
		}

		#endregion access functions	

		///
		/// initializes the quote source
		///
		public abstract bool Initialize();
		public abstract string GetQuotesProvider();

		protected List<C_Market> m_Markets = new List< C_Market >();
	}
}
