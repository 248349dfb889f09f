/*
 * A security whose quotes are read from the Jet OLE DB database file DBkurse.mdb in the configured
 * data directory, selected by a numeric share id. GetQuotes loads all rows for the share in date
 * order and converts them into a C_Quotes object. On any failure it logs the problem and returns
 * empty quotes.
 */
using System.Data.OleDb;
using System.Data;
using Privibex.Resources;

namespace Privibex
{
	sealed class C_SecurityBiuTicker : C_Security
	{	int m_ID_Share;
		
		//	Constructor ------------------------------------------------------------------------------------------
		public C_SecurityBiuTicker(int iD_Share_, C_Market rMarket_, string Symbol_, string Name_)
			: base (rMarket_, Symbol_.TrimStart(new char[]{}), Name_)
		{	m_ID_Share = iD_Share_;
		}


		//	internal functions -----------------------------------------------------------------------------------
		internal override C_Quotes GetQuotes()
		{
			OleDbConnection oOleDbConnection = null;
			C_Quotes oQuotes=null ;
			try
			{
				oOleDbConnection = new OleDbConnection();
				oOleDbConnection.ConnectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source="
					+ C_Properties.GetProperties().BiuTickerDataDirectory + "\\DBkurse.mdb";
				oOleDbConnection.Open();

				OleDbDataAdapter oOleDbDataAdapter = 
					new OleDbDataAdapter( "SELECT [Date], [Close], [Open], [High], [Low], [Volume] FROM Quote WHERE ID_Share=" + m_ID_Share.ToString() + " order by Date", oOleDbConnection);

				DataSet oDataSet = new DataSet("QuotesDataSet");

				oOleDbDataAdapter.Fill(oDataSet, "Quote");

				// Any table count other than one is logged as a version or configuration problem
				// and gives empty quotes.
				if(oDataSet.Tables.Count != 1) 
				{	C_LogForm.AddMessage(C_RM.GetString("IDS_WRONG_BIU_TICKER_VERSION_OR_CONFIGURATION")) ;
					return new C_Quotes(0) ;
				}

				DataTable oDataTable = oDataSet.Tables[0];

				int iCount = oDataTable.Rows.Count;
				oQuotes = new C_Quotes(iCount) ;
				int iQuotesCount = 0;
				int iRow;
				DataRow dataRow;
				int iDate;
				double dClose, dOpen, dHigh, dLow, dVolume;
				for(iRow=0; iRow<iCount; iRow++)
				{	dataRow = oDataTable.Rows[iRow];
					// The casts require the exact column types: a short date, float prices and an
					// int volume. A mismatch throws and ends in the catch below, which returns
					// empty quotes.
					iDate = BiuTicker.C_BiuDate.GetDate((short)dataRow.ItemArray[0]);
					dClose = (float)dataRow.ItemArray[1];
					dOpen = (float)dataRow.ItemArray[2];
					dHigh = (float)dataRow.ItemArray[3];
					dLow = (float)dataRow.ItemArray[4];
					dVolume = (int)dataRow.ItemArray[5];
					// With the ignore option set, a row with zero volume and equal open, high, low
					// and close is skipped, leaving no gap in the arrays.
					if( C_Properties.GetProperties().BiuTickerIgnoreNoVolumeDates && dVolume==0.0
					 && dClose == dOpen && dClose==dHigh && dClose==dLow
					  )
					{ continue;
					}
					oQuotes.DateArray[iQuotesCount] = iDate;
					oQuotes.CloseArray[iQuotesCount] = dClose;
					oQuotes.OpenArray[iQuotesCount] = dOpen;
					oQuotes.HighArray[iQuotesCount] = dHigh;
					oQuotes.LowArray[iQuotesCount] = dLow;
					oQuotes.VolumeArray[iQuotesCount] = dVolume;
					iQuotesCount++;
				}
				// The arrays were sized for every row, so space for skipped rows is trimmed here;
				// for example, 100 rows with 3 skipped resize to 97.
				if(iQuotesCount < oQuotes.DateArray.Length) 
				{ oQuotes.Resize(iQuotesCount) ;
				}
			}
			catch(System.Exception rE_)
			{ C_LogForm.AddMessage(rE_.Message);
				return new C_Quotes(0);
			}
			finally
			{ if(oOleDbConnection != null) oOleDbConnection.Close();
			}

			return oQuotes;        
		}
		// ----------------------------------------------------------------------------------------------------
	}
}
