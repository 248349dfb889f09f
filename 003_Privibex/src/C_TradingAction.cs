/*
 * Records one executed trade: a copy of its trading signal plus count, amount, profit and profit
 * percent. Copies are deep, made by writing to a C_MemorySerialisator and reading back. The static
 * comparers sort actions either by date and signal type or by security symbol.
 */
using System;

namespace Privibex
{
	sealed class C_TradingAction
	{
		C_TradingSignal m_TradingSignal;
		double md_Count;
		double md_Amount;
		double md_Profit ;
		double md_ProfitPercent ;

		public C_TradingAction(C_TradingSignal rTradingSignal_, double dCount_, double dAmount_, double dProfit_, double dProfitPercent_)
		{ m_TradingSignal = new C_TradingSignal(rTradingSignal_) ;
			md_Count = dCount_ ;
			md_Amount = dAmount_ ;
			md_Profit = dProfit_ ;
			md_ProfitPercent = dProfitPercent_ ;
		}

		public C_TradingAction(C_TradingAction rSrc_)
		{ C_MemorySerialisator rBuffer = new C_MemorySerialisator() ;
			rSrc_.DataToBuffer(rBuffer) ;
			DataFromBuffer(rBuffer.Reader) ;
		}

		//	internal functions -----------------------------------------------------------------------------------
		internal C_TradingAction(I_SerializeRead rBuffer_)
		{ DataFromBuffer(rBuffer_) ;
		}
		//	class functions --------------------------------------------------------------------------------------
		public C_TradingSignal GetSignal()
		{ return m_TradingSignal ;
		}
		
		public double SecurityCount
		{ get {return md_Count ;}
		}

		public double Amount
		{ get {return md_Amount ;}
		}

		public double Profit
		{ get {return md_Profit ;}
		}

		public double ProfitPercent
		{ get {return md_ProfitPercent ;}
		}
		// List functions --------------------------------------------------------------------------------------
		public static int QSortCompareDate(object elem1_, object elem2_)			// datum unabhängig von security!
		{ C_TradingAction elem1 = (C_TradingAction) elem1_ ;
			C_TradingAction elem2 = (C_TradingAction) elem2_ ;
			// Earlier dates sort first regardless of security. On the same date the lower
			// TradingSignal enum value comes first; for example, values 2 and 1 give 1, placing
			// the first element after the second.
			if(elem2.m_TradingSignal.Date < elem1.m_TradingSignal.Date) return 1;
			if(elem2.m_TradingSignal.Date > elem1.m_TradingSignal.Date) return -1 ;
			return (int)elem1.m_TradingSignal.TradingSignal - (int)elem2.m_TradingSignal.TradingSignal ;
		}

		public static int Compare(C_TradingAction rElem1_, C_TradingAction rElem2_)
		{ return Compare(rElem1_.GetSignal().Security.Symbol, rElem2_.GetSignal().Security.Symbol) ;
		}

		public static int Compare(C_TradingAction rElem1_, string rElem2_)
		{	return Compare(rElem1_.GetSignal().Security.Symbol, rElem2_) ;
		}
		
		public static int Compare(string rElem1_, C_TradingAction rElem2_)
		{ return Compare(rElem1_, rElem2_.GetSignal().Security.Symbol) ;
		}
		
		/// <summary>
		/// string.CompareTo uses the current culture, so symbol order follows culture rules rather
		/// than plain ordinals.
		/// </summary>
		public static int Compare(string rElem1_, string rElem2_)
		{ return rElem1_.CompareTo(rElem2_);
		}
		// -----------------------------------------------------------------------------------------------------
		// internal functions === === === === === === === === === === === === === === === === === === === === ==
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{	m_TradingSignal.DataToBuffer(rBuffer_) ;
			// The order is signal, count, amount, profit and profit percent, matching
			// DataFromBuffer.
			rBuffer_.Write(md_Count) ;
			rBuffer_.Write(md_Amount) ;
			rBuffer_.Write(md_Profit) ;
			rBuffer_.Write(md_ProfitPercent) ;
		}

		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{ m_TradingSignal = new C_TradingSignal(rBuffer_) ;
			md_Count = rBuffer_.ReadDouble() ;
			md_Amount = rBuffer_.ReadDouble() ;
			md_Profit = rBuffer_.ReadDouble() ;
			md_ProfitPercent = rBuffer_.ReadDouble() ;
		}
	}
}
