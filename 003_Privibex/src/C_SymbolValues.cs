/*
 * Keeps one double per symbol and lists the pairs in ascending order of value, with ties broken by
 * symbol text. A Hashtable maps each symbol to its current value, while a SortedList keyed by
 * C_ValueAndSymbol gives the ranked view; this class is that list's IComparer. StoreValue keeps
 * the two in step by removing the old key before adding the new one. Lookups by index or by symbol
 * return NaN or an empty string when nothing matches.
 */
using System;
using System.Collections;

namespace Privibex
{
	#region C_ValueAndSymbol
	/// <summary>
	/// Value/symbol pair with no setters; it serves as the SortedList key.
	/// </summary>
	class C_ValueAndSymbol
	{
		public C_ValueAndSymbol( double dValue_, string sSymbol_)
		{
			m_Value  = dValue_;
			m_Symbol = sSymbol_;
		}

		public double Value
		{
			get
			{
				return m_Value;
			}
		}

		public string Symbol
		{
			get
			{
				return m_Symbol;
			}
		}


 		double m_Value;
		string m_Symbol;
		 
	}
	#endregion

	#region C_SymbolValues
	public  class C_SymbolValues : IComparer
	{

		#region Constructor & Destructor
		public C_SymbolValues()
		{
			// Passing this as the comparer lets Compare decide both the order and which key counts
			// as equal when removing.
			m_SortedList  = new SortedList(this);
			m_Hashtable   = new Hashtable();
		}

 
		#endregion

		#region method
		public void StoreValue(string rSymbol_, double dValue_)
		{
			// The old entry is removed through a rebuilt key with the same value and symbol, which
			// Compare treats as equal. Example: with A=5 and B=3 the order is B,A; storing A=1
			// removes (5,A), adds (1,A) and gives A,B.
			object oOld=m_Hashtable[rSymbol_];
			if(oOld!=null)
				m_SortedList.Remove(new C_ValueAndSymbol((double)oOld,rSymbol_));
			m_Hashtable[rSymbol_]= dValue_;
			m_SortedList.Add(new C_ValueAndSymbol(dValue_,rSymbol_), null);
		}

		public void Clear()
		{
			m_Hashtable.Clear();
			m_SortedList.Clear();
		}

		#endregion

		#region Get & Set Methods

		public int Count
		{
			get
			{
				return m_SortedList.Count;
			}
		}

		public double GetValue(int iIndex_)
		{
			// Index 0 is the smallest value; an index out of range gives NaN instead of throwing.
			if( (iIndex_ <0 ) || (iIndex_ >=m_SortedList.Count) )
				return double.NaN;

			C_ValueAndSymbol pValueSymbol = (C_ValueAndSymbol)m_SortedList.GetKey(iIndex_);
			return pValueSymbol.Value;
		}

		public double GetValue(string rSymbol_)
		{
			object o=m_Hashtable[rSymbol_];
			if(o!=null)
				return (double)o;

			return double.NaN;
		}

		public string GetSymbol(int iIndex_)
		{
			if( (iIndex_ <0 ) || (iIndex_ >=m_SortedList.Count) )
				return string.Empty;

			C_ValueAndSymbol pValueSymbol = (C_ValueAndSymbol)m_SortedList.GetKey(iIndex_);
			return pValueSymbol.Symbol;
		}


		#endregion
		#region interface IComparer

		/// <summary>
		/// do   return Value compare result, if difference
		///      otherwise compare Symbols and retrn it
		/// </summary>
		public int Compare(object x, object y)
		{
			C_ValueAndSymbol px= (C_ValueAndSymbol)x;
			C_ValueAndSymbol py= (C_ValueAndSymbol)y;

			if(px.Value > py.Value)
				return 1;

			if(px.Value < py.Value)
				return -1;

			// Equal values fall back to the culture-sensitive string comparison of the symbols, so
			// (2,"X") sorts before (2,"Y").
			return px.Symbol.CompareTo(py.Symbol);
		}
		#endregion

		#region private data member
		private System.Collections.SortedList m_SortedList;
		private	System.Collections.Hashtable m_Hashtable;
		#endregion
	}
	#endregion
}
