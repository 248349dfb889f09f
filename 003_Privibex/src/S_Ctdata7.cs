using System.IO;

namespace Privibex
{
	/// <summary>
	/// One record of a MetaStock data file with 7 fields: date, open, high, low, close, volume and
	/// open interest, each a 4 byte float in Microsoft Binary Format. The date is YYYMMDD with the
	/// year less 1900, as in the master files.
	/// </summary>
	internal struct S_Ctdata7
	{
		private uint m_RawDate;
		private uint m_RawOpen;
		private uint m_RawHigh;
		private uint m_RawLow;
		private uint m_RawClose;
		private uint m_RawVolume;
		private uint m_RawOpenInterest;

		private int mi_Date;
		public double mOpen;
		public double mHigh;
		public double mLow;
		public double mClose;
		public double mVolume;

		/// <summary>
		/// Read the raw record from file
		/// </summary>
		/// <param name="pFile_">File to read from</param>
		public void ReadRawFromFile(BinaryReader pFile_)
		{
			m_RawDate = pFile_.ReadUInt32();
			m_RawOpen = pFile_.ReadUInt32();
			m_RawHigh = pFile_.ReadUInt32();
			m_RawLow = pFile_.ReadUInt32();
			m_RawClose = pFile_.ReadUInt32();
			m_RawVolume = pFile_.ReadUInt32();
			m_RawOpenInterest = pFile_.ReadUInt32();
		}

		/// <summary>
		/// The date of the raw record as YYYYMMDD
		/// </summary>
		public int GetIntDateFromRawData()
		{
			return (int)System.Math.Round(MBFToFloat(m_RawDate)) + 19000000;
		}

		/// <summary>
		/// Convert the raw fields into the date and the values
		/// </summary>
		public void Convert2float()
		{
			mi_Date = GetIntDateFromRawData();
			mOpen = MBFToFloat(m_RawOpen);
			mHigh = MBFToFloat(m_RawHigh);
			mLow = MBFToFloat(m_RawLow);
			mClose = MBFToFloat(m_RawClose);
			mVolume = MBFToFloat(m_RawVolume);
		}

		/// <summary>
		/// The date as YYYYMMDD, after Convert2float
		/// </summary>
		public int GetIntDate()
		{
			return mi_Date;
		}

		/// <summary>
		/// A Microsoft Binary Format float (exponent in the high byte with bias 129, then the sign bit and
		/// 23 mantissa bits) as IEEE float (sign, exponent with bias 127, mantissa)
		/// </summary>
		private static float MBFToFloat(uint uMBF_)
		{
			uint uExponent = uMBF_ >> 24;
			if (uExponent < 3)
				return 0.0f;
			S_MetaStockQuote Quote = new S_MetaStockQuote();
			Quote.m_UInt = ((uMBF_ & 0x00800000) << 8) | ((uExponent - 2) << 23) | (uMBF_ & 0x007FFFFF);
			return Quote.m_Float;
		}
	}
}
