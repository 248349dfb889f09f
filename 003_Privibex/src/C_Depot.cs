/*
 * Keeps a simulated portfolio for back-testing. It holds a table of test securities keyed by
 * upper-cased symbol, and a map of open positions keyed by symbol as given. Each enter or close
 * call finds or creates the position and has it book the trade. It then revalues the position at
 * that day's close and folds the change into a running total, recorded per day index in an
 * indicator series. A list of pending trading signals lives beside the positions.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
    public sealed class C_Depot
    {
        internal C_Depot()
        {
        }

        /// <summary>
        /// Rebuilds the lookup table from scratch. Two symbols that differ only in case map to the
        /// same key, so Add throws on the second one.
        /// </summary>
        internal void SetTestSecurities(List<C_TestSecurity> rSecurities_)
        {
            if (m_TestSecurities == null)
            {
                m_TestSecurities = new Dictionary<string, C_TestSecurity>();
            }
            else
            {
                m_TestSecurities.Clear();
            }
            foreach (C_TestSecurity rSecurity in rSecurities_)
            {
                m_TestSecurities.Add(rSecurity.Symbol.ToUpper(), rSecurity);
            }
        }
        
        /// <summary>
        /// Matching ignores case because both the stored keys and the query are upper-cased.
        /// Returns null for an unknown symbol and creates the empty table on first use.
        /// </summary>
        internal C_TestSecurity GetTestSecurity(string rSymbol_)
        {
            if (m_TestSecurities == null)
            {
                m_TestSecurities = new Dictionary<string, C_TestSecurity>();
            }
            C_TestSecurity rRetSecurity = null;
            if (m_TestSecurities.TryGetValue(rSymbol_.ToUpper(), out rRetSecurity))
            {
                return rRetSecurity;
            }
            return null;
        }
        
        /// <summary>
        /// Requires the table to exist already, which only SetTestSecurities or GetTestSecurity
        /// arrange.
        /// </summary>
        internal Dictionary<string, C_TestSecurity>.Enumerator GetSecuritiesEnumerator()
        {
            return m_TestSecurities.GetEnumerator();
        }

        internal C_ValueContainer ValueContainer
        {
            get
            {
                return m_ValueContainer;
            }
        }

        /// <summary>
        /// A new position is built with the count in the first count slot and zero in the second,
        /// the mirror of EnterShort. Costs are negated, so they are booked as a negative amount,
        /// while EnterShort books its yield as positive.
        /// </summary>
        internal C_DepotSecurity EnterLong(C_TestSecurity rTestSecurity_, double dCount_, double dCosts_, int iDayIndex_)
        {
            int iDate = rTestSecurity_.DateArray[iDayIndex_];
            double dClose = rTestSecurity_.CloseArray[iDayIndex_];
            C_DepotSecurity ret = IsSecurityInMap(rTestSecurity_.Symbol);
            if (ret != null)
            {
                ret.EnterLong(iDate, dCount_, -dCosts_);
            }
            else
            {
                ret = Insert(new C_DepotSecurity(iDate, rTestSecurity_.SecurityAndTradingActions.GetSecurity(), dCount_, 0, -dCosts_));
            }
            UpdateValue(rTestSecurity_, ret, iDayIndex_);
            return ret;
        }

        /// <summary>
        /// Adds to an existing position for the symbol or inserts a new one, then revalues it at
        /// the day's close.
        /// </summary>
        internal C_DepotSecurity EnterShort(C_TestSecurity rTestSecurity_, double dCount_, double dYield_, int iDayIndex_)
        {
            int iDate = rTestSecurity_.DateArray[iDayIndex_];
            double dClose = rTestSecurity_.CloseArray[iDayIndex_];
            C_DepotSecurity ret = IsSecurityInMap(rTestSecurity_.Symbol);
            if (ret != null)
            {
                ret.EnterShort(iDate, dCount_, dYield_);
            }
            else
            {
                ret = Insert(new C_DepotSecurity(iDate, rTestSecurity_.SecurityAndTradingActions.GetSecurity(), 0, dCount_, dYield_));
            }
            UpdateValue(rTestSecurity_, ret, iDayIndex_);
            return ret;
        }

        /// <summary>
        /// With no position for the symbol it returns NaN and a zero entry value, and the depot
        /// value is left untouched. Otherwise it returns the position's result and revalues it.
        /// </summary>
        internal double CloseLong(C_TestSecurity rTestSecurity_, double dCount_, double dYield_, out double dEnterValue_, int iDayIndex_)
        {
            int iDate = rTestSecurity_.DateArray[iDayIndex_];
            double dClose = rTestSecurity_.CloseArray[iDayIndex_];
            C_DepotSecurity ret = IsSecurityInMap(rTestSecurity_.Symbol);
            if (ret != null)
            {
                double dRet = ret.CloseLong(iDate, dCount_, dYield_, out dEnterValue_);
                UpdateValue(rTestSecurity_, ret, iDayIndex_);
                return dRet;
            }
            dEnterValue_ = 0;
            return Double.NaN;
        }
        /// <summary>
        /// Same pattern as CloseLong, but costs are passed negated, as in EnterLong.
        /// </summary>
        internal double CloseShort(  C_TestSecurity rTestSecurity_, 
                                     double dCount_, 
                                     double dCosts_, 
                                     out double dEnterValue_, 
                                     int iDayIndex_  )
        {
            int iDate = rTestSecurity_.DateArray[iDayIndex_];
            double dClose = rTestSecurity_.CloseArray[iDayIndex_];
            C_DepotSecurity ret = IsSecurityInMap(rTestSecurity_.Symbol);
            if (ret != null)
            {
                double dRet = ret.CloseShort(iDate, dCount_, -dCosts_, out dEnterValue_);
                UpdateValue(rTestSecurity_, ret, iDayIndex_);
                return dRet;
            }
            dEnterValue_ = 0;
            return Double.NaN;
        }

        /// <summary>
        /// Total of the transaction counts reported by every position.
        /// </summary>
        public Int32 GetTransactionCount()
        {
            int iRet = 0;
            foreach (var securityPair in m_DepotSecurities)
            {
                iRet += securityPair.Value.GetTransactionCount();
            }
            return iRet;
        }

        internal C_DepotSecurity GetConstSecurity(string Symbol_)
        {
            return IsSecurityInMap(Symbol_);
        }

        /// <summary>
        /// An unknown symbol counts as zero rather than an error.
        /// </summary>
        public double GetCurrentSecurityCount(int iDate_, string Symbol_)
        {
            C_DepotSecurity pSecurity = GetConstSecurity(Symbol_);
            if (pSecurity == null)
            {
                return 0;
            }
            return pSecurity.GetCount(iDate_);
        }

        public double GetCurrentSecurityLongCount(string Symbol_)
        {
            C_DepotSecurity pSecurity = GetConstSecurity(Symbol_);
            if (pSecurity == null)
            {
                return 0;
            }
            return pSecurity.LongCount;
        }
        public double GetCurrentSecurityLongCount(int iDate_, string Symbol_)
        {
            C_DepotSecurity pSecurity = GetConstSecurity(Symbol_);
            if (pSecurity == null)
            {
                return 0;
            }
            return pSecurity.GetLongCount(iDate_);
        }

        public double GetCurrentSecurityShortCount(string Symbol_)
        {
            C_DepotSecurity pSecurity = GetConstSecurity(Symbol_);
            if (pSecurity == null)
            {
                return 0;
            }
            return pSecurity.ShortCount;
        }

        public double GetCurrentSecurityShortCount(int iDate_, string Symbol_)
        {
            C_DepotSecurity pSecurity = GetConstSecurity(Symbol_);
            if (pSecurity == null)
            {
                return 0;
            }
            return pSecurity.GetShortCount(iDate_);
        }

        /// <summary>
        /// Running total built only from the value differences returned by UpdateValue. It is not
        /// recomputed from the positions, unlike GetLastValue.
        /// </summary>
        public double Value
        {
            get
            {
                return md_Value;
            }
        }
        
        /// <summary>
        /// Sums each position's own last value fresh on every call, independent of the running
        /// total in Value.
        /// </summary>
        public double GetLastValue()
        {
            double dReturnValue = 0;
            foreach (var securityPair in m_DepotSecurities)
            {
                dReturnValue += securityPair.Value.GetLastValue();
            }
            return dReturnValue;
        }

        /// <summary>
        /// Sizes the series by the source's date count only on first creation. Later calls return
        /// the same series whatever source is passed.
        /// </summary>
        public C_IndicatorValues GetIndicator(C_IndicatorSource rIndicatorSource_)
        {
            if (mp_DepotIndicator == null)
            {
                C_DateArray pDateArray = rIndicatorSource_.GetDateArray();
                mp_DepotIndicator = new C_IndicatorValues(pDateArray.Length);
            }
            return mp_DepotIndicator;
        }

        /// <summary>
        /// For a symbol with no position nothing is revalued. The day's slot is only filled while
        /// still NaN: zero on day 0, otherwise a copy of the previous day, which may itself be NaN.
        /// </summary>
        internal void UpdateValue(C_TestSecurity rTestSecurity_, int iDayIndex_)
        {
            C_DepotSecurity ret = IsSecurityInMap(rTestSecurity_.Symbol);
            if (ret != null)
            {
                UpdateValue(rTestSecurity_, ret, iDayIndex_);
            }
            else
            {
                if (mp_DepotIndicator == null)
                {
                    mp_DepotIndicator = new C_IndicatorValues(rTestSecurity_.DateArray.Length);
                }
                if (iDayIndex_ == 0)
                {
                    if (Double.IsNaN(mp_DepotIndicator[iDayIndex_]))
                    {
                        mp_DepotIndicator[iDayIndex_] = 0;
                    }
                }
                else
                {
                    if (Double.IsNaN(mp_DepotIndicator[iDayIndex_]))
                    {
                        mp_DepotIndicator[iDayIndex_] = mp_DepotIndicator[iDayIndex_ - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Creates the series on first use, sized by this security's date array, so day indexes
        /// must line up across securities.
        /// </summary>
        internal void UpdateValue(  C_TestSecurity rTestSecurity_,
                                    C_DepotSecurity rDepotSecurity_,
                                    int iDayIndex_  )
        {
            int iDate = rTestSecurity_.DateArray[iDayIndex_];
            double dClose = rTestSecurity_.CloseArray[iDayIndex_];
            if (mp_DepotIndicator == null)
            {
                mp_DepotIndicator = new C_IndicatorValues(rTestSecurity_.DateArray.Length);
           }
            // With no close price the position is not revalued. The slot gets the same
            // carry-forward as a symbol without a position.
            if (Double.IsNaN(dClose))
            {
                if (iDayIndex_ == 0)
                {
                    if (Double.IsNaN(mp_DepotIndicator[iDayIndex_]))
                    {
                        mp_DepotIndicator[iDayIndex_] = 0;
                    }
                }
                else
                {
                    if (Double.IsNaN(mp_DepotIndicator[iDayIndex_]))
                    {
                        mp_DepotIndicator[iDayIndex_] = mp_DepotIndicator[iDayIndex_ - 1];
                    }
                }
                return;
            }
            // The position reports only the change since its last valuation. The slot is
            // overwritten with the new running total, so after several securities are updated on
            // one day it holds the total after the last of them. Example: total 1000 and a
            // difference of +25 store 1025 at this day.
            double dDiffValue = rDepotSecurity_.UpdateValue(dClose);
            md_Value += dDiffValue;
            mp_DepotIndicator[iDayIndex_] = md_Value;
        }

        /// <summary>
        /// Replaces this depot's positions with copies of the other's. A null source leaves no
        /// positions. The running total, orders, indicator series and test securities are not
        /// copied.
        /// </summary>
        internal void CopyData(C_Depot rDepot_)
        {
            this.DeleteAll();
            if (rDepot_ == null)
            {
                return;
            }
            foreach (var securityPair in rDepot_.m_DepotSecurities)
            {
                C_DepotSecurity copiedSecurity = new C_DepotSecurity(securityPair.Value);
                Insert(copiedSecurity);
            }
        }

        internal List<C_TradingSignal> Orders
        {
            get
            {
                return m_Orders;
            }
        }

        /// <summary>
        /// Matches by reference identity, removes only the first match, and does nothing if the
        /// signal is absent.
        /// </summary>
        internal void RemoveTradingSignal(C_TradingSignal rTradingSignal_)
        {
            for (int i = 0; i < m_Orders.Count; ++i)
            {
                if (Object.ReferenceEquals(rTradingSignal_, m_Orders[i]))
                {
                    m_Orders.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns null when the symbol has no position; lookup here is case-sensitive.
        /// </summary>
        private C_DepotSecurity IsSecurityInMap(string rSymbol_)
        {
            C_DepotSecurity ret = null;
            m_DepotSecurities.TryGetValue(rSymbol_, out ret);
            return ret;
        }
        
        /// <summary>
        /// Add throws on a duplicate symbol, so callers look the symbol up first.
        /// </summary>
        private C_DepotSecurity Insert(C_DepotSecurity pDepotSecurity_)
        {
            m_DepotSecurities.Add(pDepotSecurity_.Symbol, pDepotSecurity_);
            return pDepotSecurity_;
        }

        private void DeleteAll()
        {
            m_DepotSecurities.Clear();
        }

        /// <summary>
        /// Accumulated depot value, only ever changed by adding differences.
        /// </summary>
        private double md_Value;
        /// <summary>
        /// Open positions keyed by their own symbol.
        /// </summary>
        private Dictionary<string, C_DepotSecurity> m_DepotSecurities = new Dictionary<string, C_DepotSecurity>();
        /// <summary>
        /// Stays null until SetTestSecurities or GetTestSecurity creates it.
        /// </summary>
        private Dictionary<string, C_TestSecurity> m_TestSecurities;
        private List<C_TradingSignal> m_Orders = new List<C_TradingSignal>();
        private C_ValueContainer m_ValueContainer = new C_ValueContainer();
        /// <summary>
        /// Per-day-index depot value series, created lazily by the first method that needs it.
        /// </summary>
        private C_IndicatorValues mp_DepotIndicator;
    }
}
