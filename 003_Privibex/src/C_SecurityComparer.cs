/*
 * Orders securities by symbol, name or market for sorting, including ListView rows whose Tag holds
 * the security. One shared instance is reached through SecurityComparer, and its sort key and
 * direction are set with SetCompare and SetCompareAscending before sorting, so every user of the
 * comparer sees whichever setting was made last.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Privibex
{
	internal sealed class C_SecurityComparer :IComparer
	{
		private E_CompareSecurity me_Compare;
		private bool mb_Ascending = true;

		private static C_SecurityComparer mp_SecurityComparer;

		public static C_SecurityComparer SecurityComparer
		{
			get
			{
				if (mp_SecurityComparer == null)
				{
					mp_SecurityComparer = new C_SecurityComparer();
				}

				return mp_SecurityComparer;
			}
		}

		private C_SecurityComparer()
		{
		}

		public E_CompareSecurity GetCompare()
		{
			return me_Compare;
		}

		public void SetCompare(E_CompareSecurity eCompare_)
		{
			me_Compare = eCompare_;
		}

		public bool GetCompareAscending()
		{
			return mb_Ascending;
		}

		public void SetCompareAscending(bool bAscending_)
		{
			if (mb_Ascending != bAscending_)
			{
				mb_Ascending = bAscending_;
			}
		}

		/// <summary>
		/// Descending order comes from swapping the arguments. A key value not handled below
		/// returns 0, which leaves every pair equal.
		/// </summary>
		public int Compare(C_Security o1, C_Security o2)
		{
			switch (me_Compare)
			{
				case E_CompareSecurity.Compare_Symbol :
					if (mb_Ascending) return QSortCompareSymbol(o1, o2);
					else return QSortCompareSymbol(o2, o1);

				case E_CompareSecurity.Compare_Name :
					if (mb_Ascending) return QSortCompareSecurity(o1, o2);
					else return QSortCompareSecurity(o2, o1);

				case E_CompareSecurity.Compare_Market :
					if (mb_Ascending) return QSortCompareMarket(o1, o2);
					else return QSortCompareMarket(o2, o1);

				default:
					break;
			}

			return 0;
		}

		public int Compare(Object x_, Object y_)
		{
			if (x_ == null && y_ == null) return 0;

			C_Security p1, p2;

			// Only x_ is type-tested, and both arguments are then cast the same way, so a call
			// must pass either two ListView items or two securities.
			if (x_ is ListViewItem)
			{
				p1 = (C_Security)((ListViewItem)x_).Tag;
				p2 = (C_Security)((ListViewItem)y_).Tag;
			}
			else
			{
				p1 = (C_Security)x_;
				p2 = (C_Security)y_;
			}

			return Compare(p1, p2);
		}

		public static int QSortCompareSecurity(C_Security pO1_, C_Security pO2_)
		{
		    // Names compare without regard to case because both are upper-cased first; symbols
		    // below are compared as written.
		    return pO1_.Name.ToUpper().CompareTo(pO2_.Name.ToUpper());
		}

	    public static int QSortCompareSymbol(C_Security pO1_, C_Security pO2_)
		{
		    return pO1_.Symbol.CompareTo(pO2_.Symbol);
		}

		public static int QSortCompareMarket(C_Security pO1_, C_Security pO2_)
		{
            // Securities are ordered by market name first, ignoring case; within the same market
            // they fall back to their name, also ignoring case.
            int iCompare = pO1_.GetMarket().Name.ToUpper().CompareTo(pO2_.GetMarket().Name.ToUpper());
            if (iCompare == 0) iCompare = pO1_.Name.ToUpper().CompareTo(pO2_.Name.ToUpper());
		    return iCompare;
		}
	}
}
