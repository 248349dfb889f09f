using System;
using System.ComponentModel;
using System.Windows.Forms;

using Privibex.Resources;

using System.Text;

using System.Collections.Generic;



namespace Privibex
{
	/// <summary>
	/// Contains an access point to all securities in a certain market
	/// </summary>
	internal class C_Market
	{
		//////////////////////////////////////////////////////////////////////////////
		// members
		//////////////////////////////////////////////////////////////////////////////
		/// <summary>name of exchange</summary>
		protected string m_Name;

		/// <summary> list of securities taken from, and referencing securities in C_QuotesSource::m_Securities </summary>
		protected System.Collections.Generic.List<C_Security> m_Securities;


		/// <summary>command to update the UI</summary>
		protected I_Command			mp_MarketChangedCommand;


		#region construction / destruction

		/// <summary>
		/// Constructor
		/// </summary>
        public C_Market(string rName_)
        {
        	m_Securities = new System.Collections.Generic.List<C_Security>();
			m_Name = rName_;
			mp_MarketChangedCommand	= null;
        }

		#endregion construction / destruction

		///////////////////////////////////////////////////////////////////////////////
		//
		// public member functions
		//
		///////////////////////////////////////////////////////////////////////////////
		#region members

		/// <summary>
		/// returns the name of this market
		/// </summary>
		public string Name { get { return m_Name; } }

		/// <summary>
		/// returns a reduced name
		/// </summary>
		public string GetShortName()
		{
			if (m_Name.Length == 0)
				return "";

			string[] sSplitted = m_Name.Split('\\', '/');
			if (sSplitted.Length == 1)
				return m_Name;
			else
				return sSplitted[sSplitted.Length - 1];
		}

		/// <summary>
		/// returns the list of ICS
		/// </summary>
		public System.Collections.Generic.List<C_Security> GetSecurities()
		{
			return m_Securities;
		}

		/// <summary>
		/// get the number of securities
		/// </summary>
		public int GetSecurityCount()
		{
			return m_Securities.Count;
		}

		/// <summary>
		/// add a security to this market
		/// </summary>
		/// <param name="rSecurity_">security</param>
		public void AddSecurity(C_Security rSecurity_)
		{
			m_Securities.Add(rSecurity_);
			if (mp_MarketChangedCommand != null)
				mp_MarketChangedCommand.Execute();
		}

		/// <summary>
		/// returns the data object that contains all symbols and display names
		/// </summary>
		public DataObject GetSymbolsDataObject()
		{
			// create default data object
			string[] sSymbols = new string[m_Securities.Count];
			StringBuilder sBuff = new StringBuilder();

			C_Security pSecurity;
			for(int i=0 ; i < m_Securities.Count ; i++)
			{
				pSecurity = m_Securities[i];
				if (i > 0)
					sBuff.Append(", ");
				sBuff.Append(pSecurity.Name);
				sSymbols[i] = pSecurity.Symbol;
			}
			C_SecuritySymbols pSymbols = new C_SecuritySymbols(sSymbols);

			DataObject pDataObject = new DataObject();
			pDataObject.SetData(pSymbols);
			pDataObject.SetData(sBuff.ToString());
			return pDataObject;
		}

		/// <summary>
		/// returns the list of symbols
		/// </summary>
		public C_SecuritySymbols  GetSymbols()
		{
			// create default data object
			string[] sSymbols = new string[m_Securities.Count];

			for (int i = 0; i < m_Securities.Count; i++)
			{
				var pSecurity = m_Securities[i];
				sSymbols[i] = pSecurity.Symbol;
			}

			return new C_SecuritySymbols(sSymbols);
		}

		/// <summary>
		/// sets the changed command
		/// </summary>
		/// <param name="pCommand_">pointer to command that is being executed on changed</param>
		public void SetChangedCommand(I_Command pCommand_) { mp_MarketChangedCommand = pCommand_; } 

		#endregion members

	}
}
