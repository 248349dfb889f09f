/*
 * Finds relative lows in an indicator series and returns their indices. After skipping leading NaN
 * entries, it alternates between two states. Searching forward, it tracks the lowest value so far
 * and records it once iTimeFrame_ further valid values have passed without a lower one. Searching
 * back, it waits for a value lower than each of the previous iTimeFrame_ valid values, and starts
 * a new forward search from there. NaN entries are never counted toward the time frame.
 */
using System.Collections.Generic;

namespace Privibex
{
    sealed internal class C_SearchRelLows
    {    
        public static C_IndexArray SearchRelLows(int iTimeFrame_, C_IndicatorValues rIndicator_)
        {
            List<int> aLows = new List<int>();

            int iIndexStart;
            // If every value is NaN, iIndexStart ends at Length, the main loop does not run and
            // the result is empty.
            for(iIndexStart=0; iIndexStart<rIndicator_.Length; iIndexStart++)
            {
                if (!double.IsNaN(rIndicator_[iIndexStart])) break;
            }

            E_SearchDirection eSearch   = E_SearchDirection.SearchForward;
            int               iMinimum  = iIndexStart;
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
                        if(rIndicator_[i] < rIndicator_[iMinimum])
                        {
                            iMinimum = i;
                            iNotValid= 0;
                        }
                        else
                        {
                            // This counts the valid points since the minimum. For example, with a
                            // time frame of 2 and values 5, 3, 4, 6, the minimum moves to index 1;
                            // at index 3 the count is 3 - 1 - 0 = 2, so index 1 is recorded.
                            if (i - iMinimum - iNotValid == iTimeFrame_)
                            {
                                eSearch = E_SearchDirection.SearchBack;
                                aLows.Add(iMinimum);
                            }
                        }
                    }
                    else
                    {
                        // Continuing the example with 2 at index 4: the lookback sees 6 and 4,
                        // both higher, stops after two valid values and restarts the forward
                        // search at index 4. An earlier equal value counts as found.
                        bool bFoundLow = false;
                        int iCount = 0;
                        for(int j=i-1; j>=0; j--)
                        {
                            if(!double.IsNaN(rIndicator_[j]))
                            {
                                if(rIndicator_[j] <= rIndicator_[i])
                                {
                                    bFoundLow = true;
                                    break;
                                }
                                iCount++;
                                if(iCount == iTimeFrame_) break;
                            }
                        }
                        if(!bFoundLow)
                        {
                            eSearch  = E_SearchDirection.SearchForward;
                            iMinimum = i;
                            iNotValid = 0;
                        }
                    }
                }
            }

            // A minimum still open when the data ends is not recorded.
            return new C_IndexArray(aLows);
        }
    }
}
