/*
 * Mutable holder for two counters: a NaN count that starts at zero and a last filter index that
 * starts at Int32.MinValue.
 */
using System;											   


namespace Privibex
{
	public sealed class C_ExtendValues
	{
		int mi_NaN_Count = 0;
		int mi_LastFilterIndex = Int32.MinValue;

		public C_ExtendValues()
		{
		}

		public int LastFilterIndex
		{
			get				
			{
				return mi_LastFilterIndex;
			}
			set
			{
				mi_LastFilterIndex = value;
			}
		}

		public int NaN_Count
		{
			get				
			{
				return mi_NaN_Count;
			}
			set
			{
				mi_NaN_Count = value;
			}
		}
	}
}
