/*
 * Finds the indices of relative highs in an indicator series. A high counts once a given number of
 * valid values have followed it without exceeding it, and NaN entries are skipped throughout. The
 * scan alternates between two modes. A forward mode tracks the running maximum, and a backward
 * mode waits for a value higher than everything in the preceding window before a new search
 * starts.
 */
using System.Collections.Generic;

namespace Privibex
{
    sealed internal class C_SearchRelHighs
    {    
        public static C_IndexArray SearchRelHighs(int iTimeFrame_, C_IndicatorValues rIndicator_)
        {
            List<int> aHighs = new List<int>();

            int iIndexStart;
            // Skips leading NaN values. With an all-NaN or empty series the main loop never runs
            // and the result is empty.
            for(iIndexStart=0; iIndexStart<rIndicator_.Length; iIndexStart++)
            {
                if (!double.IsNaN(rIndicator_[iIndexStart])) break;
            }

            E_SearchDirection eSearch   = E_SearchDirection.SearchForward;
            int               iMaximum  = iIndexStart;
            int               iNotValid = 0;
            for (int i = iIndexStart + 1; i < rIndicator_.Length; i++)
            {
                if (double.IsNaN(rIndicator_[i]))
                {
                    iNotValid++;
                }
                else
                {
                    if (eSearch == E_SearchDirection.SearchForward)
                    {
                        if(rIndicator_[i] > rIndicator_[iMaximum])
                        {
                            iMaximum = i;
                            iNotValid= 0;
                        }
                        else
                        {
                            // NaNs counted since the maximum are subtracted, so this tests the
                            // number of valid values after it. E.g. with time frame 2, the values
                            // 1, 3, 2, 2.5 record index 1 at i = 3.
                            if (i - iMaximum - iNotValid == iTimeFrame_)
                            {
                                eSearch = E_SearchDirection.SearchBack;
                                aHighs.Add(iMaximum);
                            }
                        }
                    }
                    else
                    {
                        bool bFoundHigh = false;
                        int iCount = 0;
                        // Looks back over at most iTimeFrame valid values. An equal or higher one
                        // keeps the backward mode; otherwise i starts a new forward search.
                        for(int j=i-1; j>=0; j--)
                        {
                            if(!double.IsNaN(rIndicator_[j]))
                            {
                                if(rIndicator_[j] >= rIndicator_[i])
                                {
                                    bFoundHigh = true;
                                    break;
                                }
                                iCount++;
                                if(iCount == iTimeFrame_) break;
                            }
                        }
                        if(!bFoundHigh)
                        {
                            eSearch  = E_SearchDirection.SearchForward;
                            iMaximum = i;
                            iNotValid = 0;
                        }
                    }
                }
            }

            return new C_IndexArray(aHighs);
        }
    }
}
