/*
 * Wraps an int array of indices, with indexed access, appending, and searches that are passed on
 * to C_Array. Each instance takes a distinct number from a static counter as its hash code, so two
 * arrays with equal contents still hash differently.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Privibex
{
	public sealed class C_IndexArray
	{
		#region Constructors
		/// <summary>
		/// Keeps the given array itself rather than a copy, so later changes made through either
		/// reference are seen by both; the copy constructor clones instead.
		/// </summary>
		public C_IndexArray(int[] rValues_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			mr_IndexArray = rValues_;
		}
		public C_IndexArray(int iCount_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			mr_IndexArray = new int[iCount_];
		}
		public C_IndexArray(C_IndexArray rSrc_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			mr_IndexArray = (int[])rSrc_.mr_IndexArray.Clone();
		}
		public C_IndexArray(List<int> rValues_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			mr_IndexArray = new int[rValues_.Count];
			for(int i=0;i<rValues_.Count;i++)
				mr_IndexArray[i] = rValues_[i];
		}
		public C_IndexArray(ArrayList rValues_)
		{
			mi_HashCode = mi_HashCodeCounter++;
			mr_IndexArray = new int[rValues_.Count];
			for (int i = 0; i < rValues_.Count; i++)
				mr_IndexArray[i] = (int)rValues_[i];
		}
		#endregion
		#region Public operations
		public int this[int iIndex_]
		{
			get
			{
				return mr_IndexArray[iIndex_];
			}
			set
			{
				mr_IndexArray[iIndex_] = value;
			}
		}
		public int Length
		{
			get
			{
				return mr_IndexArray.Length;
			}
		}
		public int HashCode
		{
			get
			{
				return mi_HashCode;
			}
		}
		public override int GetHashCode()
		{
			return mi_HashCode;
		}
		/// <summary>
		/// Allocates a new array one element longer and copies the old contents, so each call costs
		/// time proportional to Length.
		/// </summary>
		public void Add(int iIndex_)
		{
			int[] dest = new int[mr_IndexArray.Length + 1];
			Array.Copy(mr_IndexArray, dest, mr_IndexArray.Length);
			dest[mr_IndexArray.Length] = iIndex_;
			mr_IndexArray = dest;
		}

		public int FindEqualOrGreater(int iIndex_)
		{
			return C_Array.FindEqualOrGreater(mr_IndexArray, iIndex_);
		}
		public int FindEqualOrLittler(int iIndex_)
		{
			return C_Array.FindEqualOrLittler(mr_IndexArray, iIndex_);
		}
		#endregion
		#region Private members
		/// <summary>
		/// Incremented by every constructor, starting at 0.
		/// </summary>
		static int mi_HashCodeCounter;
		int mi_HashCode;
		int[] mr_IndexArray;
		#endregion
	}
}
