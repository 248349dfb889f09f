/*
 * Holds the totals of a trading test: profit, account and profit extremes, trade count and profit
 * per trade. It copies them between instances through a serialization round trip and formats them
 * into resource-based summary strings.
 */
using System;											   


namespace Privibex
{
	internal sealed class C_TradingTestResults
	{
		public double md_Profit;
		public double md_AccountMax;
		public double md_AccountMin;
		public double md_ProfitMax;
		public double md_ProfitMin;
		public int mi_TransactionsCount;
		public double md_ProfitPerTrans;
		
		public C_TradingTestResults()
		{
			md_Profit = 0;

			md_AccountMax = 0;
			md_AccountMin = 0;

			md_ProfitMax = 0;
			md_ProfitMin = 0;

			mi_TransactionsCount = 0;
			md_ProfitPerTrans = 0;
		}

		public void Assign(C_TradingTestResults rSrc_)
		{
			//Kopie
			C_MemorySerialisator buffer = new C_MemorySerialisator();
			// Copying by writing into a memory buffer and reading back only works while
			// DataToBuffer and DataFromBuffer keep the same field order and types.
			rSrc_.DataToBuffer(buffer);
			DataFromBuffer(buffer.Reader);
		}

		public string GetTradingSummary()
		{
			string summary = "";
			// With no transactions the summary is an empty string. The resource format receives
			// profit, account max, account min, profit max, profit min, count and profit per trade
			// as arguments 0 to 6.
			if(mi_TransactionsCount > 0)
			{
				summary = String.Format(Privibex.Resources.C_RM.GetString("IDS_TRADING_SUMMARY"), md_Profit, md_AccountMax, md_AccountMin, md_ProfitMax, md_ProfitMin, mi_TransactionsCount, md_ProfitPerTrans);
			}

			return summary;
		}

		public string GetTradingSummaryShort()
		{
			string summary = "";
			if(mi_TransactionsCount > 0)
			{
				summary = String.Format(Privibex.Resources.C_RM.GetString("IDS_TRADING_SUMMARY_SHORT"), md_Profit, md_AccountMax, md_AccountMin, md_ProfitMax, md_ProfitMin, mi_TransactionsCount, md_ProfitPerTrans);
			}

			return summary;
		}

		public string GetTradingSummary1()
		{
			string summary = "";
			if(mi_TransactionsCount > 0)
			{
				// Here argument 0 is profit, 1 is the count and 2 is profit per trade.
				summary = String.Format(Privibex.Resources.C_RM.GetString("IDS_TRADING_SUMMARY1"), md_Profit, mi_TransactionsCount, md_ProfitPerTrans);
			}

			return summary;
		}

		public string GetTradingSummary2()
		{
			string summary = "";
			if(mi_TransactionsCount > 0)
			{
				// Arguments 0 to 3 are account max, account min, profit max and profit min.
				summary = String.Format(Privibex.Resources.C_RM.GetString("IDS_TRADING_SUMMARY2"), md_AccountMax, md_AccountMin, md_ProfitMax, md_ProfitMin);
			}

			return summary;
		}

		#region Varlist-Serialisierung
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			// Writes five doubles, then the int count, then profit per trade; DataFromBuffer reads
			// them back in this order.
			rBuffer_.Write(md_Profit);
			rBuffer_.Write(md_AccountMax);
			rBuffer_.Write(md_AccountMin);

			rBuffer_.Write(md_ProfitMax);
			rBuffer_.Write(md_ProfitMin);

			rBuffer_.Write(mi_TransactionsCount);
			rBuffer_.Write(md_ProfitPerTrans);
		}

		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			md_Profit = rBuffer_.ReadDouble();
			md_AccountMax = rBuffer_.ReadDouble();
			md_AccountMin = rBuffer_.ReadDouble();

			md_ProfitMax = rBuffer_.ReadDouble();
			md_ProfitMin = rBuffer_.ReadDouble();

			mi_TransactionsCount = rBuffer_.ReadInt();
			md_ProfitPerTrans = rBuffer_.ReadDouble();	
		}
		#endregion Varlist-Serialisierung
	}
}
