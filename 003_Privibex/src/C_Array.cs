/*
 * Binary searches over ascending-sorted int arrays, or over an ArrayList ordered by a supplied
 * IComparer, halving the range [iLow, iHigh] until a match or until the bounds cross. On a miss
 * the crossed bounds mark the neighbours: iHigh ends at the last element below the item and iLow
 * at the first element above it, and the "or littler" and "or greater" variants return these.
 */
namespace Privibex
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;

	public sealed class C_Array
	{
		/// <summary>
		/// Returns the index of iElem_ or -1; an empty array skips the loop and gives -1.
		/// </summary>
		public static int FindEqual(int[] rArray_, int iElem_)
		{
			int iLow 	= 0;
			int iHigh	= rArray_.Length-1;
			
			while(iLow <= iHigh)
			{
				int iMed	 = (iLow + iHigh)/2;
				int iCompare = iElem_ - rArray_[iMed];

				if (iCompare == 0)
				{
					return iMed;
				}

				if (iCompare < 0) // element is to small -> new array_end is med-1
				{
					iHigh = iMed - 1;
				}
				else // iCompare > 0  element is to big -> new array_start is med+1
				{
					iLow = iMed + 1;
				}
			}	

			return -1;
		}

		public static int FindEqualOrLittler(int[] IntArray_, int iItem_)
		{
			int iLow  = 0;
			int iHigh = IntArray_.Length - 1;

			while(iLow <= iHigh)
			{
				int iMed	 = (iLow + iHigh) / 2; // array devision
				int iCompare = iItem_ - IntArray_[iMed];

				if (iCompare == 0)			
				{
					return iMed;
				}

				if (iCompare < 0)
				{
					iHigh = iMed-1;
				}
				else 
				{
					iLow = iMed+1;
				}
			}

			// Example [10,20,30], item 25: med 1 moves iLow to 2, then med 2 moves iHigh to 1, so
			// 1 (value 20) is returned; item 5 ends with iHigh -1, which comes back as not found.
			if (iHigh < IntArray_.Length)
			{	// found
				return iHigh;
			}
			else // not found
			{
				return -1;
			}			
		}

		/// <summary>
		/// Same search with rComparer_ deciding the order, so the list must be sorted by that
		/// comparer.
		/// </summary>
		public static int FindEqualOrLittler(ArrayList rArray_, Object Item_, IComparer rComparer_)
		{			
			int iLow  = 0;
			int iHigh = rArray_.Count - 1;

			while(iLow <= iHigh)
			{
				int iMed	 = (iLow + iHigh) / 2; // array devision
				int iCompare = rComparer_.Compare(Item_, rArray_[iMed]);;

				if (iCompare == 0)			
				{
					return iMed;
				}

				if (iCompare < 0)
				{
					iHigh = iMed-1;
				}
				else 
				{
					iLow = iMed+1;
				}
			}

			if (iHigh < rArray_.Count)
			{	// found
				return iHigh;
			}
			else // not found
			{
				return -1;
			}
		}

		public static int FindEqualOrGreater(int[] rArray_, int iElem_)
		{
			int iLow 	= 0;
			int iHigh	= rArray_.Length-1;
			
			while(iLow <= iHigh)
			{
				int iMed	 = (iLow + iHigh)/2;
				int iCompare = iElem_ - rArray_[iMed];

				if (iCompare == 0)
				{
					return iMed;
				}

				if (iCompare < 0) // element is to small -> new array_end is med-1
				{
					iHigh = iMed - 1;
				}
				else // iCompare > 0  element is to big -> new array_start is med+1
				{
					iLow = iMed + 1;
				}
			}	

			// With [10,20,30], item 25 ends with iLow 2 (value 30); item 35 ends with iLow 3,
			// equal to Length, so -1.
			if (iLow < rArray_.Length)
			{
				return iLow;
			}

			return -1;
		}


		public static Point[] PointList2PointArray(List<Point> rList_)
		{
			Point[] rArray = new Point[rList_.Count];

			for (int i=0; i<rList_.Count; i++)
			{
				rArray[i] = rList_[i];
			}

			return rArray;
		}

	}
}
