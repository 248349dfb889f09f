using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Serialization;
using Privibex.Resources;

namespace Privibex
{
	#region enum E_CompareSecurity

	/// <summary>
	/// properties to compare securities
	/// </summary>
	public enum E_CompareSecurity
	{
		///<summary>by symbol</summary>
		Compare_Symbol,
		///<summary>by name and symbol</summary>
		Compare_Name,
		///<summary>by market and name and symbol</summary>
		Compare_Market,
	};

	#endregion
	/// <summary>
	/// Collection of securities with their trading actions
	/// </summary>
	// For performance issues, the type is sealed
	[
		Serializable()
	]
	internal sealed class C_Securities : IComparer, ISerializable, IEnumerable
	{		
		//////////////////////////////////////////////////////////////////////////////
		// members						
		//////////////////////////////////////////////////////////////////////////////
		private E_CompareSecurity me_Compare ;
		private bool mb_Ascending		             ;
		private SortedList m_Securities = null;

		private int mi_TransactionCount = -1;
		private int mi_EnterTradeCount = -1;

		//////////////////////////////////////////////////////////////////////////////
		// construction / destruction						
		//////////////////////////////////////////////////////////////////////////////
		#region construction / destruction
		
		/// <summary>
		/// constructor
		/// </summary>
		public C_Securities()
		{ 
			m_Securities = new SortedList(this);
			me_Compare = E_CompareSecurity.Compare_Symbol;
			mb_Ascending = true;
		}

		/// <summary>
		/// constructor for serialization
		/// </summary>
		/// <param name="rBuffer_">the buffer to de-serialize from</param>
		internal C_Securities(I_SerializeRead rBuffer_)
		{
			m_Securities = new SortedList(this);
			DataFromBuffer(rBuffer_);
		}

		/// <summary>
		/// constructor for serialization
		/// </summary>
		/// <param name="info">SerializationInfo to de-serialize from</param>
		/// <param name="context">StreamingContext (ignored)</param>
		public C_Securities(SerializationInfo info_, StreamingContext context_)
		{
			me_Compare = (E_CompareSecurity) info_.GetValue("me_Compare"	                                   , typeof(E_CompareSecurity));
			mb_Ascending                        = info_.GetBoolean("mb_Ascending");

			m_Securities = new SortedList(this);

			// the format has changed: earlier versions of the application serialized the total C_Securities,
			// now we only serialize the symbols
			try
			{
				int i_ = info_.GetInt32("SecuritiesCount");
				for (int i = 0; i < i_; i++)
				{
					string s_ = info_.GetString(i.ToString() + "_Security");
					C_Security  pSecurity = C_QuotesSource.GetQuotesSource().GetSecurity(s_);

					// because of serialization implementation bug -> we have to make a new C_SecurityAndTradingActions instance ...
                    C_SecurityAndTradingActions  pSecurityAndTradingActions = new C_SecurityAndTradingActions(pSecurity);
                    m_Securities.Add(pSecurityAndTradingActions, pSecurityAndTradingActions);
				}
			}
			catch (Exception)
			{
				SortedList  securities = (SortedList) info_.GetValue("m_Securities"                     , typeof(SortedList));
				for (int i = 0; i < securities.Count; i++)
				{
					C_SecurityAndTradingActions_V3_4  securityAndTradingActions = (C_SecurityAndTradingActions_V3_4) securities.GetByIndex(i);
					securityAndTradingActions.ConvertTradingActions();

					C_Security  pSecurity = C_QuotesSource.GetQuotesSource().GetSecurity(securityAndTradingActions.Symbol);

					// because of serialization implementation bug -> we have to make a new C_SecurityAndTradingActions instance ...
                    C_SecurityAndTradingActions  pSecurityAndTradingActions = new C_SecurityAndTradingActions(pSecurity);
                    m_Securities.Add(pSecurityAndTradingActions, pSecurityAndTradingActions);
				}
			}
		}

		#endregion construction / destruction

		//////////////////////////////////////////////////////////////////////////////
		// ISerializable implementation						
		//////////////////////////////////////////////////////////////////////////////
		#region ISerializable implementation

		/// <summary>
		/// function to retrieve the serializing object's data
		/// </summary>
		/// <param name="info">SerializationInfo to be filled</param>
		/// <param name="context">StreamingContext (ignored)</param>
		public void GetObjectData(SerializationInfo info_, StreamingContext context_) 
		{
			info_.AddValue("me_Compare"	                  , me_Compare);
			info_.AddValue("mb_Ascending"                 , mb_Ascending);
			info_.AddValue("SecuritiesCount"              , m_Securities.Count);
			for (int i = 0; i < m_Securities.Count; i++)
				info_.AddValue(i.ToString() + "_Security"     , ((C_SecurityAndTradingActions) m_Securities.GetByIndex(i)).Symbol);
		}

		#endregion ISerializable implementation

		/// <summary>
		/// clear complete list
		/// </summary>
		public void Clear()
		{
			m_Securities.Clear();
		}

		#region IComparer

		/// <summary>
		/// compare two elements in this list
		/// </summary>
		/// <param name="o1_">element 1</param>
		/// <param name="o2_">element 2</param>
		public int Compare(C_SecurityAndTradingActions o1_, C_SecurityAndTradingActions o2_)
		{
			switch(me_Compare)
			{
				case E_CompareSecurity.Compare_Symbol :
					if (mb_Ascending) 
						return QSortCompareSymbolAscending(o1_, o2_);
					else
						return QSortCompareSymbolDescending(o1_, o2_);
			
					case E_CompareSecurity.Compare_Name :
						if (mb_Ascending)
							return QSortCompareSecurityAscending(o1_, o2_);
						else
							return QSortCompareSecurityDescending(o1_, o2_);
			
						case E_CompareSecurity.Compare_Market :
							if (mb_Ascending)
								return QSortCompareMarketAscending(o1_, o2_);
							else
								return QSortCompareMarketDescending(o1_, o2_);
			
							default :
								break;
			}
			return 0;
		}

		/// <summary>
		/// compare two elements in this list
		/// implements 
		/// </summary>
		/// <param name="x_">element 1</param>
		/// <param name="y_">element 2</param>
		public int Compare(object x_, object y_)
		{
			if ((x_ == null) && (y_ == null))
				return 0;

			if (x_ is ListViewItem)
				return Compare((C_SecurityAndTradingActions)((ListViewItem)x_).Tag, (C_SecurityAndTradingActions)((ListViewItem)y_).Tag);
			else
				return Compare((C_SecurityAndTradingActions)x_, (C_SecurityAndTradingActions)y_);
		}

		#endregion IComparable

		/// <summary>
		/// get the number of items in this collection
		/// </summary>
		public int Count { get { return m_Securities.Count; } }

		/// <summary>
		/// get the indexed collection element
		/// </summary>
		public C_SecurityAndTradingActions this[int iIndex_] { get { return ((C_SecurityAndTradingActions)m_Securities.GetByIndex(iIndex_)); } }

		/// <summary>
		/// get index of searched element
		/// </summary>
		public int IndexOf(C_SecurityAndTradingActions rItem_)
		{
			return m_Securities.IndexOfKey(rItem_);
		}

		#region get / insert / delete security

		/// <summary>
		/// get a security from its symbol name
		/// </summary>
		/// <param name="rSymbol_">symbol name</param>
		/// <returns>following C_Security or null</returns>
		public C_SecurityAndTradingActions GetSecurity(string rSymbolName_)
		{
			SetRecalcCounts();

			// get the security from quotes source
			C_Security         pSecurity = C_QuotesSource.GetQuotesSource().GetSecurity(rSymbolName_); 

			// look for the security and its trading actions
			C_SecurityAndTradingActions  pSecurityAndActions = new C_SecurityAndTradingActions(pSecurity); 
			return (C_SecurityAndTradingActions)m_Securities[pSecurityAndActions];
		}

		/// <summary>
		/// insert a security into this collection
		/// </summary>
		/// <param name="rSecurity_">security to be inserted</param>
		public C_SecurityAndTradingActions InsertSecurity(string rSecuritySymbol_)
		{
			SetRecalcCounts();

			// get the security from quotes source
			C_Security	pSecurity = C_QuotesSource.GetQuotesSource().GetSecurity(rSecuritySymbol_); 

			// first check, if this symbol is already known
			C_SecurityAndTradingActions  pSecurityAndActions = new C_SecurityAndTradingActions(pSecurity); 
			if (((C_SecurityAndTradingActions)m_Securities[pSecurityAndActions]) != null)
				return null;

			m_Securities.Add(pSecurityAndActions, pSecurityAndActions);
			return pSecurityAndActions;
		}

		/// <summary>
		/// delete one security (free the memory)
		/// </summary>
		/// <param name="pSecurity_">pointer to security to be deleted</param>
		public void Remove(C_SecurityAndTradingActions pSecurity_)
		{
			SetRecalcCounts();
			m_Securities.Remove(pSecurity_);
		}

		#endregion get / insert / delete security

		#region transaction / enter trade count

		/// <summary>
		/// returns the number of covered transactions
		/// </summary>
		public int GetTransactionCount()
		{
			if (GetRecalcTransactionCount())
			{
				mi_TransactionCount = 0;

				foreach (C_SecurityAndTradingActions it in this)
					mi_TransactionCount += it.GetTradingActions().Count;
			}

			return mi_TransactionCount;
		}

		/// <summary>
		/// returns the number of enter trades
		/// </summary>
		public int GetEnterTradeCount()
		{
			if (GetRecalcEnterTradeCount())
			{
				mi_EnterTradeCount = 0;

				foreach (C_SecurityAndTradingActions it in this)
					mi_EnterTradeCount += it.GetEnterTradeCount();
			}

			return mi_EnterTradeCount;
		}

		#endregion transaction / enter trade count

		/// <summary>
		/// get the compare mode
		/// </summary>
		public E_CompareSecurity GetCompare() { return me_Compare; }
		/// <summary>
		/// set the element compare mode
		/// </summary>
		/// <param name="eCompare_">the nem compare mode</param>
		/// <param name="bAscending_">should the compare be ascending or descending</param>
		public void SetCompare(E_CompareSecurity eCompare_, bool bAscending_) 
		{ 
			me_Compare = eCompare_; 
			mb_Ascending = bAscending_;
			m_Securities = new SortedList(m_Securities, this);
		}
		/// <summary>
		/// set the element compare mode
		/// </summary>
		/// <param name="eCompare_">the nem compare mode</param>
		public void SetCompare(E_CompareSecurity eCompare_)
		{ 
			me_Compare = eCompare_; 
			m_Securities = new SortedList(m_Securities, this);
		}
		/// <summary>
		/// get the ascending mode
		/// </summary>
		public bool GetCompareAscending() { return mb_Ascending; }
		/// <summary>
		/// set the compare mode
		/// </summary>
		/// <param name="bAscending_">true: ascending<br>false: descending</param>
		public void SetCompareAscending(bool bAscending_) 
		{ 
			if (mb_Ascending != bAscending_)
			{
				mb_Ascending = bAscending_; 
				m_Securities = new SortedList(m_Securities, this);
			}
		}

		/// <summary>
		/// compare function according to name in ascending mode
		/// </summary>
		/// <param name="pO1_">first item</param>
		/// <param name="pO2_">second item</param>
		/// <returns>&gt;0: first name greater<br>0: equal<br>&lt;0: second name greater</returns>
		public static int QSortCompareSecurityAscending(C_SecurityAndTradingActions pO1_, C_SecurityAndTradingActions pO2_)
		{
			int iValue = pO1_.GetSecurity().Name.ToUpper().CompareTo(pO2_.GetSecurity().Name.ToUpper());
			//if security names are equal -> sort by symbol
			if (iValue == 0)
				iValue = QSortCompareSymbolAscending(pO1_, pO2_);

			return iValue;
		}
		/// <summary>
		/// compare function according to name in descending mode
		/// </summary>
		/// <param name="pO1_">first item</param>
		/// <param name="pO2_">second item</param>
		/// <returns>&gt;0: first name greater<br>0: equal<br>&lt;0: second name greater</returns>
		public static int QSortCompareSecurityDescending(C_SecurityAndTradingActions pO1_, C_SecurityAndTradingActions pO2_)
		{
			return QSortCompareSecurityAscending(pO2_, pO1_);
		}

		/// <summary>
		/// compare function according to name in ascending mode
		/// </summary>
		/// <param name="pO1_">first item</param>
		/// <param name="pO2_">second item</param>
		/// <returns>&gt;0: first name greater<br>0: equal<br>&lt;0: second name greater</returns>
		public static int QSortCompareSymbolAscending(C_SecurityAndTradingActions pO1_, C_SecurityAndTradingActions pO2_)
		{
			return pO1_.Symbol.CompareTo(pO2_.Symbol);
		}
		/// <summary>
		/// compare function according to name in descending mode
		/// </summary>
		/// <param name="pO1_">first item</param>
		/// <param name="pO2_">second item</param>
		/// <returns>&gt;0: first name greater<br>0: equal<br>&lt;0: second name greater</returns>
		public static int QSortCompareSymbolDescending(C_SecurityAndTradingActions pO1_, C_SecurityAndTradingActions pO2_)
		{
			return pO2_.Symbol.CompareTo(pO1_.Symbol);
		}

		/// <summary>
		/// compare function according to market in ascending mode
		/// </summary>
		/// <param name="pO1_">first item</param>
		/// <param name="pO2_">second item</param>
		/// <returns>&gt;0: first name greater<br>0: equal<br>&lt;0: second name greater</returns>
		public static int QSortCompareMarketAscending(C_SecurityAndTradingActions pO1_, C_SecurityAndTradingActions pO2_)
		{
			int iValue = pO1_.GetMarketName().ToUpper().CompareTo(pO2_.GetMarketName().ToUpper());
			//if market names are equal -> sort by security
			if (iValue == 0)
				iValue = QSortCompareSecurityAscending(pO1_, pO2_);

			return iValue;
		}

		/// <summary>
		/// compare function according to market in descending mode
		/// </summary>
		/// <param name="pO1_">first item</param>
		/// <param name="pO2_">second item</param>
		/// <returns>&gt;0: first name greater<br>0: equal<br>&lt;0: second name greater</returns>
		public static int QSortCompareMarketDescending(C_SecurityAndTradingActions pO1_, C_SecurityAndTradingActions pO2_)
		{
			return QSortCompareMarketAscending(pO2_, pO1_);
		}

		/// <summary>
		/// serialize into the given buffer
		/// </summary>
		/// <param name="rBuffer_">buffer to write the data to</param>
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write((int)me_Compare);
			rBuffer_.Write(mb_Ascending);
			rBuffer_.Write(m_Securities.Count);

			foreach (C_SecurityAndTradingActions it in this)
				it.DataToBuffer(rBuffer_);
		}

		/// <summary>
		/// serialize from the given buffer
		/// </summary>
		/// <param name="rBuffer_">buffer to read the data from</param>
		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			SetRecalcCounts();
			m_Securities.Clear();
			me_Compare = (E_CompareSecurity) rBuffer_.ReadInt();
			mb_Ascending = rBuffer_.ReadBoolean();
			for (int i = rBuffer_.ReadInt(); i-- > 0; )
			{
				C_SecurityAndTradingActions pSecurityAndActions = new C_SecurityAndTradingActions(rBuffer_);
				m_Securities.Add(pSecurityAndActions,pSecurityAndActions);
			}
		}

		#region re-calculation members

		/// <summary>
		/// set the re-calculation members,
		/// after change of trading actions
		/// </summary>
		public void SetRecalcCounts()
		{
			mi_TransactionCount = -1;
			mi_EnterTradeCount = -1;
		}

		#endregion re-calculation members

		public IEnumerator GetEnumerator()
		{
			return new C_SecuritiesEnumerator(m_Securities.GetEnumerator());
		}

		#region private

		/// <summary>
		/// set re-calculation flags
		/// </summary>
		private bool GetRecalcTransactionCount()
		{
			return (mi_TransactionCount == -1);
		}
		/// <summary>
		/// set re-calculation flags
		/// </summary>
		private bool GetRecalcEnterTradeCount()
		{
			return (mi_EnterTradeCount == -1);
		}

		#endregion private
	}
}
