/*
 * Holds one quote series as six parallel arrays (dates, open, low, high, close and volume), so
 * that index i in each refers to the same day. The constructor and Resize always size all six
 * together, which keeps their lengths equal. GetIndex turns a date into an index through the date
 * array's FindEqualOrGreater lookup.
 */
using System.Xml.Serialization;

namespace Privibex
{
	sealed class C_Quotes
	{
		private C_DateArray m_DateArray;
		private C_IndicatorValues m_OpenArray;
		private C_IndicatorValues m_LowArray;
		private C_IndicatorValues m_HighArray;
		private C_IndicatorValues m_CloseArray;
		private C_IndicatorValues m_VolumeArray;

    public C_Quotes(int iCount_)
    {
      m_DateArray = new C_DateArray(iCount_);
      m_OpenArray = new C_IndicatorValues(iCount_);
      m_LowArray = new C_IndicatorValues(iCount_);
      m_HighArray = new C_IndicatorValues(iCount_);
      m_CloseArray = new C_IndicatorValues(iCount_);
      m_VolumeArray = new C_IndicatorValues(iCount_);
    } // Constructor

    public int GetIndex(int iDate_)
    {
      // The int date is searched only in the date array, and the result is used as an index into
      // all the other arrays.
      return m_DateArray.FindEqualOrGreater(iDate_);
    } // GetIndex

    public void Resize(int iNewSize_)
    {
      // All six arrays must be resized together; resizing only some would break the shared
      // indexing.
      m_DateArray.Resize(iNewSize_);
      m_OpenArray.Resize(iNewSize_);
      m_LowArray.Resize(iNewSize_);
      m_HighArray.Resize(iNewSize_);
      m_CloseArray.Resize(iNewSize_);
      m_VolumeArray.Resize(iNewSize_);
    } // Resize

    public C_DateArray DateArray
    {
      get 
      {
        return m_DateArray;
      } // get DateArray
    } // DateArray

    public C_IndicatorValues OpenArray
    {
      get 
      {
        return m_OpenArray;
      } // get OpenArray
    } // OpenArray

    public C_IndicatorValues LowArray
    {
      get
      {
        return m_LowArray;
      } // get LowArray
    } // LowArray

    public C_IndicatorValues HighArray
    {
      get
      {
        return m_HighArray;
      } // get HighArray
    } // HighArray

    public C_IndicatorValues CloseArray
    {
      get
      {
        return m_CloseArray;
      } // get CloseArray
    } // CloseArray

    public C_IndicatorValues VolumeArray
    {
      get
      {
        return m_VolumeArray;
      } // get VolumeArray
    } // VolumeArray
  } // class
} // namespace
