/*
 * Wraps an int array of dates and passes lookups to the C_Array binary searches, so values must
 * stay ascending; each instance takes a sequential number from a shared static counter.
 */
namespace Privibex
{
	using System;

	public sealed class C_DateArray
	{
		private static int	mi_HashCodeCounter;
		private int			mi_HashCode;
		private int[]		mr_DateArray;

		public C_DateArray(int[] rValues_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			// Keeps the caller's array itself, so writes through either side are seen by both.
			this.mr_DateArray = rValues_;
		}

		public C_DateArray(int iCount_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			this.mr_DateArray = new int[iCount_];
		}

		public C_DateArray(C_DateArray rSrc_)
		{
			mi_HashCode		= mi_HashCodeCounter++;
			// Clone gives the copy its own array.
			this.mr_DateArray = (int[])rSrc_.mr_DateArray.Clone();
		}

		public void Resize(int iNewSize_)
		{
			// Keeps existing values up to the new size; added slots are zero.
			Array.Resize(ref mr_DateArray, iNewSize_);
		}

		public int this[int iIndex_]
		{
			get
			{
				return this.mr_DateArray[iIndex_];
			}
			set
			{
				this.mr_DateArray[iIndex_] = value;
			}
		}

		public int Length
		{
			get
			{
				return this.mr_DateArray.Length;
			}
		}

		public int IndexOf(int iDate_)
		{
			return C_Array.FindEqual(this.mr_DateArray, iDate_);
		}

		public int FindEqualOrGreater(int iDate_)
		{
			return C_Array.FindEqualOrGreater(this.mr_DateArray, iDate_);
		}

		public int FindEqual(int iDate_)
		{
			return C_Array.FindEqual(this.mr_DateArray, iDate_);
		}
	}
}
