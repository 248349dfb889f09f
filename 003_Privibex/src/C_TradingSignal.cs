/*
 * Holds one trading signal record: its kind, security, market, date, quote, min and max limits,
 * share count, and a comment that carries a trading-system path. DataToBuffer and DataFromBuffer
 * write and read the fields in one fixed order. The copy constructor clones a signal by writing
 * the source into a memory serialiser and reading it back. After reading, only the symbol string
 * is known, and the Security property resolves it to a security object on first use.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_TradingSignal
	{
		private E_TradingSignal			me_TradingSignal;

		private String					m_Symbol;
		private String					m_MarketName;
		private int						mi_Date;

		private double					md_Quote;
        private double					md_MaxLimit;
        private double					md_MinLimit;

        private String					m_Comment;

        private double                  md_SecuritiesCount;
        
        /// <summary>
        /// Not persisted; the Security property rebuilds it from m_Symbol.
        /// </summary>
        [NonSerialized]
		private C_Security				mp_Security;
        /// <summary>
        /// Caches the result of GetComment and is cleared by SetComment.
        /// </summary>
        [NonSerialized]
        private string                  m_ShortComment;


		internal C_TradingSignal(E_TradingSignal eTradingSignal_,int iDate_,C_SecurityAndTradingActions rSecurity_,double dQuote_, double dMaxLimit_,double dMinLimit_, double dSecuritiesCount_)
		{	
            me_TradingSignal=eTradingSignal_;

			mp_Security=rSecurity_.GetSecurity();
			// Left null while mp_Security is set, since Symbol then returns the security's own
			// symbol.
			m_Symbol=null;

			m_MarketName=rSecurity_.GetMarketName();

			md_Quote=dQuote_;
            md_MaxLimit=dMaxLimit_;
            md_MinLimit = dMinLimit_;

			mi_Date=iDate_;
            md_SecuritiesCount = dSecuritiesCount_;
			m_Comment="";
		}

		/// <summary>
		/// These are placeholder values that DataFromBuffer overwrites.
		/// </summary>
		internal C_TradingSignal(I_SerializeRead rBuffer_)
		{
			me_TradingSignal=E_TradingSignal.NoTradingSignal;

			md_Quote=-1;
			md_MaxLimit=double.NaN;
            md_MinLimit = double.NaN;

			mi_Date=-1;
            md_SecuritiesCount = 0;	
			DataFromBuffer(rBuffer_);
		}

		public C_TradingSignal(C_TradingSignal rSrc_)
		{
			me_TradingSignal=E_TradingSignal.NoTradingSignal;

			md_Quote=-1;
            md_MaxLimit = double.NaN;
            md_MinLimit = double.NaN;

			mi_Date=-1;
            md_SecuritiesCount = 0;

			// The round trip copies only the serialised fields, so the copy resolves its security
			// lazily from the symbol.
			C_MemorySerialisator pSerialisator=new C_MemorySerialisator();
			
			rSrc_.DataToBuffer(pSerialisator);
			DataFromBuffer(pSerialisator.Reader);
		}


		public E_TradingSignal TradingSignal
		{
			get
			{
				return me_TradingSignal;
			}
		}

		public C_Security Security
		{
			get
			{
				// Resolved from the stored symbol on first use after reading or copying.
				if(mp_Security==null)
					mp_Security=C_Security.GetSecurity(m_Symbol);
				return mp_Security;
			}
		}

		public String Symbol
		{
			get
			{
				if(mp_Security!=null)
					return mp_Security.Symbol;
				else
					return m_Symbol;
			}
		}

		public String MarketName
		{
			get
			{
				return m_MarketName;
			}
		}

		public int Date
		{
			get
			{
				return mi_Date;
			}
		}

		public double Quote
		{
			get
			{
				return md_Quote;
			}
		}

		public double MaxLimit
		{
			get
			{
                return md_MaxLimit;
            }
		}

		public double MinLimit
		{
			get
			{
                return md_MinLimit;
            }
		}

		/// <summary>
		/// Returns the comment after its last backslash, cut at the last dot only if that dot comes
		/// after the backslash; without a backslash the whole comment is returned. Example:
		/// a\b\Sys.ts gives Sys, and a.b\Sys also gives Sys.
		/// </summary>
		public string GetComment()
		{
			if(m_ShortComment==null)
			{
				int iBackslash=m_Comment.LastIndexOf('\\');

				if(iBackslash>=0)
				{
					int iDot;
					iDot=m_Comment.LastIndexOf('.');
					if(iDot<iBackslash)
						iDot=m_Comment.Length;

					int iLength=iDot-iBackslash-1;
					m_ShortComment=m_Comment.Substring(iBackslash+1,iLength);
				}
				else
					m_ShortComment=m_Comment;
			}
			return m_ShortComment;
		}

		public void SetComment(string rComment_)
		{
			m_ShortComment=null;
			m_Comment=rComment_;
		}


		public String TradingSystemPath
		{
			get
			{
				return m_Comment;
			}
		}

		public double SecuritiesCount
		{
			get
			{
				return md_SecuritiesCount;
			}
		}

		/// <summary>
		/// Enum values not listed yield an empty string.
		/// </summary>
		public static string GetTradingSignalName(E_TradingSignal eSignal_)
		{
			string rRes="";

			switch(eSignal_)
			{
				case E_TradingSignal.EnterLong:
					rRes=C_RM.GetString("IDS_ENTER_LONG");;
					break;
				case E_TradingSignal.EnterLongAtEnd:
					rRes=C_RM.GetString("IDS_CHECK_ENTER_LONG");;
					break;
				case E_TradingSignal.CloseLong:
					rRes=C_RM.GetString("IDS_CLOSE_LONG");;
					break;
				case E_TradingSignal.EnterShort:
					rRes=C_RM.GetString("IDS_ENTER_SHORT");;
					break;
				case E_TradingSignal.EnterShortAtEnd:
					rRes=C_RM.GetString("IDS_CHECK_ENTER_SHORT");;
					break;
				case E_TradingSignal.CloseShort:
					rRes=C_RM.GetString("IDS_CLOSE_SHORT");;
					break;
				case E_TradingSignal.CloseLongAtEnd:
					rRes=C_RM.GetString("IDS_CHECK_CLOSE_LONG");;
					break;
				case E_TradingSignal.CloseShortAtEnd:
					rRes=C_RM.GetString("IDS_CHECK_CLOSE_SHORT");;
					break;
				case E_TradingSignal.NoTradingSignal:
					rRes=@"-";;
					break;
			}

			return rRes;		
		}

		/// <summary>
		/// Sorts by date ascending, then by the signal kind's numeric value; the result is negative
		/// when elem1 comes first.
		/// </summary>
		public static int QSortCompareDate(object elem1_,object  elem2_)
		{
            C_TradingSignal pSig1_ = (C_TradingSignal)elem1_;
            C_TradingSignal pSig2_ = (C_TradingSignal)elem2_;

			if(pSig2_.mi_Date<pSig1_.mi_Date)
				return 1;
			if(pSig2_.mi_Date>pSig1_.mi_Date)
				return -1;

			return (int)(pSig1_.TradingSignal)-(int)(pSig2_.TradingSignal);
		}

		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write((int)me_TradingSignal);
			// Uses the Symbol property, so the resolved security's symbol is written when one is
			// present.
			rBuffer_.Write(Symbol);
			rBuffer_.Write(mi_Date);
			rBuffer_.Write(md_Quote);
			rBuffer_.Write(md_MaxLimit);
			rBuffer_.Write(m_Comment);
           	rBuffer_.Write(MarketName);
            rBuffer_.Write(md_MinLimit);
            rBuffer_.Write(md_SecuritiesCount);
        }

		/// <summary>
		/// Reads the fields in exactly the order DataToBuffer writes them, so a new field must be
		/// added to both at the same position.
		/// </summary>
		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			me_TradingSignal=(E_TradingSignal)rBuffer_.ReadInt();
			m_Symbol=rBuffer_.ReadString();
			mi_Date=rBuffer_.ReadInt();
			md_Quote=rBuffer_.ReadDouble();
			md_MaxLimit=rBuffer_.ReadDouble();
			m_Comment=rBuffer_.ReadString();
			m_MarketName=rBuffer_.ReadString();
            md_MinLimit = rBuffer_.ReadDouble();
            md_SecuritiesCount = rBuffer_.ReadDouble();
        }
	}
}
