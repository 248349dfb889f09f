/*
 * Builds this quotes source's markets and securities from two OLE DB database files in the
 * configured data directory. Initialize first calls ReadBoersen, which fills m_Boersen from the
 * parameter file so that each list position holds the name stored under that Index. It then
 * creates one C_Market per non-empty name and reads the share table, mapping each row's Boerse
 * number through m_Boersen to a market. Either step reports an error in a message box and returns
 * false, which stops Initialize.
 */
using System;
using System.Text;
using System.Collections.Generic;

using System.Data;
using System.Data.OleDb;

#pragma warning disable 1591

namespace Privibex
{
    class C_QuotesSourceBiuTicker:
        C_QuotesSource
    {
        /// <summary>
        /// Market names indexed by the Index column of the parameter table; positions with no row
        /// hold an empty string. Only ReadBoersen fills it.
        /// </summary>
        private List<string> m_Boersen = new List<string>(40);

        /* public methods */

        public C_QuotesSourceBiuTicker()
        {
        }

        public override string GetQuotesProvider()
        {
            return "BiuTicker";
        }

        public override bool Initialize()
        {
            if(!ReadBoersen())
            {
                return false;
            }

            // Empty entries are padding from ReadBoersen and get no market.
            for(int iIndex=0; iIndex<m_Boersen.Count; iIndex++)
            {
                if(m_Boersen[iIndex]!="")
                {
                    m_Markets.Add(new C_Market(m_Boersen[iIndex]));
                }
            }

            OleDbConnection myConnection = null;
            try
            {            
                myConnection = new OleDbConnection();
                myConnection.ConnectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + Resources.C_Properties.GetProperties().BiuTickerDataDirectory + "\\DBdaten.mdb;Jet OLEDB:Database Password=SHARE_DB_PASSWORD";
                myConnection.Open();
                OleDbDataAdapter myCommand = new OleDbDataAdapter("SELECT ID_Share, Symbol, Name, Boerse FROM Share", myConnection);
                DataSet myDataSet = new DataSet("ShareDataSet");
                myCommand.Fill(myDataSet,"Share");

                // Any table count other than one is reported as a wrong version or configuration,
                // and initialization stops.
                if(myDataSet.Tables.Count!=1)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.C_RM.GetString("IDS_WRONG_BIU_TICKER_VERSION_OR_CONFIGURATION"),
                        Resources.C_RM.GetString("IDS_EUSDONI"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                    myConnection.Close();
                    return false;
                }

                DataTable myDataTable = myDataSet.Tables[0];
                int iSum = myDataTable.Rows.Count,iAnz; 
                for(iAnz=0; iAnz<iSum;++iAnz)
                {
                    DataRow myDataRow = myDataTable.Rows[iAnz];
                    // These are unboxing casts, so each column must hold exactly the cast type;
                    // otherwise the InvalidCastException lands in the catch below and Initialize
                    // returns false.
                    int iSharealias = (int)myDataRow.ItemArray[0];
                    string strName = (string)myDataRow.ItemArray[2];
                    string strSymbol;
                    // A missing symbol falls back to the share name, so every security has a
                    // symbol for the lookup below.
                    if(myDataRow.ItemArray[1] is DBNull)
                    {
                        strSymbol = strName;
                    }
                    else
                    {
                        strSymbol = (string)myDataRow.ItemArray[1];
                    }

                    // Boerse is read as a 16-bit value and used as a position in m_Boersen; for
                    // example, 3 selects the name ReadBoersen stored under Index 3.
                    int iMarket = (short)myDataRow.ItemArray[3];
                    C_Market rMarket = GetMarket(m_Boersen[iMarket]);
                    // Shares whose market can't be resolved are logged and skipped rather than
                    // failing the whole load.
                    if(rMarket==null)
                    {
                        C_LogForm.AddMessage(Resources.C_RM.Format("IDS_BIU_TICKER_NO_MARKET_FOR_SECURITY",strName,strSymbol));
                        continue;
                    }

                    C_SecurityBiuTicker rSecurity = new C_SecurityBiuTicker(iSharealias,rMarket,strSymbol,strName);
                    // If a security with the same symbol is already known, that existing object is
                    // added to this market and the new one is dropped, so one symbol maps to a
                    // single security shared across markets.
                    C_Security rS = m_Securities.GetSecurity(rSecurity.Symbol);
                    if(rS!=null)
                    {
                        rMarket.AddSecurity(rS);    
                    }
                    else
                    {
                        m_Securities.Insert(rSecurity);
                        rMarket.AddSecurity(rSecurity);
                    }
                }

                myConnection.Close();

            }
            catch(Exception e)
            {
                // Close only if the failure happened after Open succeeded.
                if(myConnection!=null && myConnection.State==System.Data.ConnectionState.Open)
                {
                    myConnection.Close();
                }
                System.Windows.Forms.MessageBox.Show(e.Message,
                    Resources.C_RM.GetString("IDS_EUSDONI"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }

            if(myConnection!=null && myConnection.State==System.Data.ConnectionState.Open)
            {
                myConnection.Close();
            }

            return true;
        }

        /// <summary>
        /// Reads the rows of [Key] whose Typ is the market type into m_Boersen, and returns false
        /// after showing a message on any error.
        /// </summary>
        private bool ReadBoersen()
        {
            OleDbConnection myConnection = null;
            try
            {            
                myConnection = new OleDbConnection();
                myConnection.ConnectionString = "Provider=Microsoft.JET.OLEDB.4.0;data source=" + Resources.C_Properties.GetProperties().BiuTickerDataDirectory + "\\DBparam.mdb;Jet OLEDB:Database Password=PARAM_DB_PASSWORD";
                myConnection.Open();
                OleDbDataAdapter myCommand = new OleDbDataAdapter("SELECT Index, Name FROM [Key] WHERE Typ = 'Börse'", myConnection);
                DataSet myDataSet = new DataSet("KeyDataSet");
                myCommand.Fill(myDataSet,"Key");

                if(myDataSet.Tables.Count!=1)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.C_RM.GetString("IDS_WRONG_BIU_TICKER_VERSION_OR_CONFIGURATION"),
                        Resources.C_RM.GetString("IDS_EUSDONI"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                    myConnection.Close();
                    return false;
                }

                DataTable myDataTable = myDataSet.Tables[0];
                int iSum = myDataTable.Rows.Count,iAnz; 
                for(iAnz=0; iAnz<iSum;++iAnz)
                {
                    DataRow myDataRow = myDataTable.Rows[iAnz];
                    int iIndex = (int)myDataRow.ItemArray[0];
                    // Pads the list with empty names until iIndex is a valid position; for
                    // example, rows with Index 0 and 3 give [name0, "", "", name3]. A later row
                    // with a repeated Index overwrites the earlier name.
                    while(m_Boersen.Count <= iIndex)
                    {
                        m_Boersen.Add("");
                    }
                    m_Boersen[iIndex] = (string)myDataRow.ItemArray[1];
                }

                myConnection.Close();
            }
            catch(Exception e)
            {
                if(myConnection!=null && myConnection.State==System.Data.ConnectionState.Open)
                {
                    myConnection.Close();
                }
                System.Windows.Forms.MessageBox.Show(e.Message,
                    Resources.C_RM.GetString("IDS_EUSDONI"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }
    }
}
