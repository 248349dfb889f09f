/*
 * Describes one search for relative highs or relative lows in a data array with a given time
 * frame, and holds the resulting index array. CalcHighLows fills that array, and
 * GetRelHighLowIndizes returns null until it has run. The ordering sorts high searches before low
 * searches, then by ascending time frame, then by the data array's HashCode.
 */
using System;

namespace Privibex
{
public sealed class C_RelHighLows:IComparable
{
    #region members

    bool mb_SearchRelHighs;
    int mi_TimeFrame;
    C_IndicatorValues mp_DataArray;
    
    C_IndexArray m_RelHighLowIndizes;
    #endregion members

    #region constructors

    public C_RelHighLows(bool bSearchRelHighs_,int iTimeFrame_,C_IndicatorValues rData_)
    {
        mb_SearchRelHighs = bSearchRelHighs_;
        mi_TimeFrame = iTimeFrame_;
        mp_DataArray = rData_;
    }

    #endregion constructors

    #region IComparable members

    /// <summary>
    /// A negative result means rObj1_ sorts first. For example, a high search with time frame 5
    /// against a high search with time frame 10 gives 5 - 10 = -5. Searches with equal flag and
    /// time frame are ordered by the difference of their data arrays' HashCode values.
    /// </summary>
    static public int Compare(C_RelHighLows rObj1_, C_RelHighLows rObj2_)
    {
        if (rObj1_.mb_SearchRelHighs && !rObj2_.mb_SearchRelHighs)
            return -1;

        if (!rObj1_.mb_SearchRelHighs && rObj2_.mb_SearchRelHighs)
            return 1;

        int iRet = rObj1_.mi_TimeFrame - rObj2_.mi_TimeFrame;

        if (iRet != 0)
            return iRet;

        return rObj1_.mp_DataArray.HashCode - rObj2_.mp_DataArray.HashCode;
    }

    public int CompareTo(Object obj_)
    {
        return Compare(this,obj_ as C_RelHighLows);
    }

    #endregion IComparable members
    #region public functions

    /// <summary>
    /// Replaces any earlier result. High or low search is chosen by the flag given at construction.
    /// </summary>
    public void CalcHighLows()
    {
        if (mb_SearchRelHighs)
            m_RelHighLowIndizes = C_SearchRelHighs.SearchRelHighs(mi_TimeFrame,mp_DataArray);
        else
            m_RelHighLowIndizes = C_SearchRelLows.SearchRelLows(mi_TimeFrame,mp_DataArray);
    }
    public C_IndexArray GetRelHighLowIndizes()
    {
        return m_RelHighLowIndizes;
    }
    public Boolean GetIsRelHighs()
    {
        return mb_SearchRelHighs;
    }
    public C_IndicatorValues GetDataArray()
    {
        return mp_DataArray;
    }

    #endregion public functions
}
}//namespace eu
