/*
 * Holds a trade action made of a trading signal, a count, a value and a profit percent. It can be
 * copied through a byte buffer, saved through ISerializable, and ordered by date or by symbol. The
 * byte-buffer methods and the serialization members each fix a field order and a set of key names,
 * which their read side must match.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable]
	internal sealed class C_TradingActionExt : ISerializable
	{
		private		C_TradingSignal								m_TradingSignal;
		private		double										md_Count;
		private		double										md_Value;
		private		double										md_ProfitPercent;

		public C_TradingActionExt(	C_TradingSignal										rTradingSignal_,	
										double												dCount_,			
										double												dValue_,															
										double												dProfitPercent_)
		{
			// The signal is copied with C_TradingSignal's copy constructor, so the caller's signal
			// is not stored.
			m_TradingSignal = new C_TradingSignal(rTradingSignal_);
			md_Count		= dCount_;
			md_Value		= dValue_;
			md_ProfitPercent	= dProfitPercent_;
		}
	
		public C_TradingActionExt(C_TradingActionExt rSrc_)
		{
			// Copies by writing the source into a memory buffer and reading it back, which depends
			// on DataToBuffer and DataFromBuffer keeping the same field order.
			C_MemorySerialisator MemorySerialisator = new C_MemorySerialisator();
			rSrc_.DataToBuffer(MemorySerialisator);
			this.DataFromBuffer(MemorySerialisator.Reader);
		}

		// For simple byte stream serialisation
		internal C_TradingActionExt(I_SerializeRead rBuffer_)
		{
			this.DataFromBuffer(rBuffer_);
		}

		// only for view items:
		public C_TradingActionExt(C_TradingAction rSrc_)
		{
			// The signal is copied by a buffer round trip; the profit percent is set to NaN
			// because the source supplies none.
			C_MemorySerialisator MemorySerialisator = new C_MemorySerialisator();
			rSrc_.GetSignal().DataToBuffer(MemorySerialisator);
			m_TradingSignal	= new C_TradingSignal(MemorySerialisator.Reader);
			md_Count		= rSrc_.GetCount();
			md_Value		= rSrc_.GetValue();
			md_ProfitPercent	= Double.NaN;
		}

		// Custom serialize implementation:
		public C_TradingActionExt(SerializationInfo info_, StreamingContext context_)
		{
			// The key names must match those written in GetObjectData.
			m_TradingSignal = (C_TradingSignal)  info_.GetValue("m_TradingSignal",	typeof(C_TradingSignal));
			md_Count		= (		double		)  info_.GetDouble("md_Count");
			md_Value		= (		double		)  info_.GetDouble("md_Value");
			md_ProfitPercent= (		double		)  info_.GetDouble("md_ProfitPercent");
		}

		public void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			info_.AddValue("m_TradingSignal",m_TradingSignal);
			info_.AddValue("md_Count",		md_Count					);
			info_.AddValue("md_Value",		md_Value					);
			info_.AddValue("md_ProfitPercent",md_ProfitPercent			);
		}

		public double GetProfitPercent()
		{
			return md_ProfitPercent;
		}

		public C_TradingSignal GetSignal()
		{
			return m_TradingSignal;
		}

		public double GetCount()
		{
			return md_Count;
		}

		public double GetValue()
		{
			return md_Value;
		}
		
		public static int QSortCompareDate(Object elem1_, Object elem2_)
		{
			C_TradingActionExt Elem1 = (C_TradingActionExt) elem1_;
			C_TradingActionExt Elem2 = (C_TradingActionExt) elem2_;

			// Orders by ascending signal date, and equal dates by the signal's enum value; for
			// example, dates 5 and 3 return 1, so the first element sorts after the second.
			if (Elem2.m_TradingSignal.Date < Elem1.m_TradingSignal.Date)
				return 1;

			if (Elem2.m_TradingSignal.Date > Elem1.m_TradingSignal.Date)
				return -1;

			// Der Rest ist egal:

			return (int)Elem1.m_TradingSignal.TradingSignal - (int)Elem2.m_TradingSignal.TradingSignal;
		}
		
		/// <summary>
		/// These overloads let a list ordered by symbol be compared against either an action or a
		/// bare symbol string.
		/// </summary>
		public static int Compare(C_TradingActionExt rElem1_, C_TradingActionExt rElem2_)
		{
			return Compare(rElem1_.GetSignal().Security.Symbol, rElem2_.GetSignal().Security.Symbol);
		}
		public static int Compare(C_TradingActionExt rElem1_, string rElem2_)
		{
			return Compare(rElem1_.GetSignal().Security.Symbol, rElem2_);
		}
		public static int Compare(string rElem1_, C_TradingActionExt rElem2_)
		{
			return Compare(rElem1_, rElem2_.GetSignal().Security.Symbol);
		}
		public static int Compare(string rElem1_, string rElem2_)
		{
			// Uses string.CompareTo, which compares by the current culture.
			return rElem1_.CompareTo(rElem2_);
		}
		
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			// The write order here must match the read order in DataFromBuffer.
			m_TradingSignal.DataToBuffer(rBuffer_);
			rBuffer_.Write(md_Count);
			rBuffer_.Write(md_Value);
			rBuffer_.Write(md_ProfitPercent);
		}

		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			m_TradingSignal = new C_TradingSignal(rBuffer_);
			md_Count		= rBuffer_.ReadDouble();
			md_Value		= rBuffer_.ReadDouble();
			md_ProfitPercent= rBuffer_.ReadDouble();
		}
	}

	/// <summary>
	/// Compares actions by signal date and also accepts a bare Int32 date on either side, so a
	/// date-sorted list can be searched with just a date. The result is the date difference; an
	/// action dated 20 against the key 15 gives 5.
	/// </summary>
	internal class C_TradingActionExtDateEqualComparer : System.Collections.IComparer 
	{
		static C_TradingActionExtDateEqualComparer		mp_TradingActionExtDateEqualComparer;
		public static C_TradingActionExtDateEqualComparer TradingActionExtDateEqualComparer
		{
			get
			{
				if (mp_TradingActionExtDateEqualComparer == null)
				{
					mp_TradingActionExtDateEqualComparer = new C_TradingActionExtDateEqualComparer();
				}
				return mp_TradingActionExtDateEqualComparer;
			}
		}
		/// <summary>
		/// Private, so the only instance comes from TradingActionExtDateEqualComparer, which
		/// creates it on first use.
		/// </summary>
		private C_TradingActionExtDateEqualComparer()
		{
		}

		public int Compare(object x_, object y_)
		{
			if (y_ is Int32)
			{
				C_TradingActionExt rTradingActionExt1 = (C_TradingActionExt) x_;

				return rTradingActionExt1.GetSignal().Date - (Int32)y_;
			}
			if (x_ is Int32)
			{
				C_TradingActionExt rTradingActionExt2 = (C_TradingActionExt) y_;

				return (Int32)x_ - rTradingActionExt2.GetSignal().Date;
			}

			C_TradingActionExt rTradingActionExt11 = (C_TradingActionExt) x_;
			C_TradingActionExt rTradingActionExt21 = (C_TradingActionExt) y_;

			return rTradingActionExt11.GetSignal().Date - rTradingActionExt21.GetSignal().Date;
		} 
	}
}
