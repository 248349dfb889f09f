/*
 * Keeps per-symbol runtime data for four signal kinds: enter long, close long, enter short and
 * close short. Each is a SortedList keyed by symbol, and entries are created on first request.
 * DataToBuffer writes the four lists in a fixed order, and DataFromBuffer reads them back in that
 * same order. The copy constructor chains the two to make an independent copy.
 */
using System;
using System.Collections;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_SignalRuntimeContainer.
	/// </summary>
	internal sealed class C_SignalRuntimeContainer
	{
		////////////////////////////////////////////////////////
		public C_SignalRuntimeContainer()
		{
			// All four lists start empty.
			mSignalsEnterLong		= new SortedList();
			mSignalsCloseLong		= new SortedList();
			mSignalsEnterShort		= new SortedList();
			mSignalsCloseShort		= new SortedList();
		}
		//////////////////////////////////////////////////////////
		public C_SignalRuntimeContainer(C_SignalRuntimeContainer rSrc_)
		{
			mSignalsEnterLong		= new SortedList();
			mSignalsCloseLong		= new SortedList();
			mSignalsEnterShort		= new SortedList();
			mSignalsCloseShort		= new SortedList();

			// The source is written to a memory buffer and read back, so the copy does not share
			// C_SignalRuntimeData objects with the source.
			C_MemorySerialisator	lMemSer = new C_MemorySerialisator();
			rSrc_.DataToBuffer(lMemSer);
			DataFromBuffer(lMemSer.Reader);
		}
		//////////////////////////////////////////////////////////
		public static C_SignalRuntimeData GetSignalRuntimeData(SortedList rSignals_, string rSymbol_)
		{
			// The non-generic SortedList indexer returns null for a missing key. A symbol seen for
			// the first time gets a new entry that is stored and returned, so later calls get the
			// same object.
			C_SignalRuntimeData lResult = (C_SignalRuntimeData)rSignals_[rSymbol_];

			if(lResult == null)
			{
				lResult = new C_SignalRuntimeData(rSymbol_); 
				rSignals_.Add(rSymbol_, lResult);
			}

			return lResult;
		}
		//////////////////////////////////////////////////////////
		public C_SignalRuntimeData GetSignalEnterLong(string rSymbol_)
		{
			return GetSignalRuntimeData(mSignalsEnterLong, rSymbol_);
		}
		//////////////////////////////////////////////////////////
		public C_SignalRuntimeData GetSignalCloseLong(string rSymbol_)
		{
			return GetSignalRuntimeData(mSignalsCloseLong, rSymbol_);
		}
		//////////////////////////////////////////////////////////
		public C_SignalRuntimeData GetSignalEnterShort(string rSymbol_)
		{
			return GetSignalRuntimeData(mSignalsEnterShort, rSymbol_);
		}
		//////////////////////////////////////////////////////////
		public C_SignalRuntimeData GetSignalCloseShort(string rSymbol_)
		{
			return GetSignalRuntimeData(mSignalsCloseShort, rSymbol_);
		}
		//////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			// Format per list: an int count, then each entry's data in sorted symbol order. The
			// four lists always follow in the same order.
			rBuffer_.Write(mSignalsEnterLong.Count);
			for(int i = 0; i < mSignalsEnterLong.Count; i++)
			{
				((C_SignalRuntimeData)mSignalsEnterLong.GetByIndex(i)).DataToBuffer(rBuffer_);
			}

			rBuffer_.Write(mSignalsCloseLong.Count);
			for(int i = 0; i < mSignalsCloseLong.Count; i++)
			{
				((C_SignalRuntimeData)mSignalsCloseLong.GetByIndex(i)).DataToBuffer(rBuffer_);
			}

			rBuffer_.Write(mSignalsEnterShort.Count);
			for(int i = 0; i < mSignalsEnterShort.Count; i++)
			{
				((C_SignalRuntimeData)mSignalsEnterShort.GetByIndex(i)).DataToBuffer(rBuffer_);
			}

			rBuffer_.Write(mSignalsCloseShort.Count);
			for(int i = 0; i < mSignalsCloseShort.Count; i++)
			{
				((C_SignalRuntimeData)mSignalsCloseShort.GetByIndex(i)).DataToBuffer(rBuffer_);
			}
		}
		//////////////////////////////////////////////////////////
		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			mSignalsEnterLong.Clear();
			// Each list is cleared before reading, so loading replaces rather than merges.
			// SortedList.Add throws if two entries carry the same symbol.
			int	lCount = rBuffer_.ReadInt();
			for(int i = 0; i < lCount; i++)
			{
				C_SignalRuntimeData lSignalRuntimeData_ = new C_SignalRuntimeData(rBuffer_);
				mSignalsEnterLong.Add(lSignalRuntimeData_.Symbol, lSignalRuntimeData_);
			}

			mSignalsCloseLong.Clear();
			lCount = rBuffer_.ReadInt();
			for(int i = 0; i < lCount; i++)
			{
				C_SignalRuntimeData lSignalRuntimeData_ = new C_SignalRuntimeData(rBuffer_);
				mSignalsCloseLong.Add(lSignalRuntimeData_.Symbol, lSignalRuntimeData_);
			}

			mSignalsEnterShort.Clear();
			lCount = rBuffer_.ReadInt();
			for(int i = 0; i < lCount; i++)
			{
				C_SignalRuntimeData lSignalRuntimeData_ = new C_SignalRuntimeData(rBuffer_);
				mSignalsEnterShort.Add(lSignalRuntimeData_.Symbol, lSignalRuntimeData_);
			}

			mSignalsCloseShort.Clear();
			lCount = rBuffer_.ReadInt();
			for(int i = 0; i < lCount; i++)
			{
				C_SignalRuntimeData lSignalRuntimeData_ = new C_SignalRuntimeData(rBuffer_);
				mSignalsCloseShort.Add(lSignalRuntimeData_.Symbol, lSignalRuntimeData_);
			}
		}
		//////////////////////////////////////////////////////////
		private SortedList	mSignalsEnterLong;
		private SortedList	mSignalsCloseLong;
		private SortedList	mSignalsEnterShort;
		private SortedList	mSignalsCloseShort;
	}
}
