/*
 * Gathers the securities of a trading run into test wrappers and aligns them on one shared
 * calendar of trading dates. A unit takes a unique ID from a shared counter. When it is given a
 * result form, it also gets an interpreter context, and the trading data, depot, account and
 * securities are read from that context. PrepareTestSecurities drives the setup. It wraps each
 * security that has data from the start date on, numbers the wrappers, builds the master date
 * list, adjusts every wrapper's quotes to that list and hands them to the depot, reporting
 * progress in 100 steps through IncrementProcessCount.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace Privibex
{
    public class C_ProcessUnit
    {
        internal I_TradingResultForm mr_TradingResultForm;
        internal List<C_TestSecurity> m_TestSecurities;
        internal C_Depot mp_Depot;
        internal C_Account mp_Account;
        internal C_Interpreter_Context m_Interpreter_Context;
        /// <summary>
        /// Starts at the widest value so the first security's dates narrow the range;
        /// PrepareTestSecurities resets both bounds again.
        /// </summary>
        internal int mi_MinDate = int.MaxValue;
        internal int mi_MaxDate;

        private bool mb_SystemTest;
        private int mi_ID;
        static int mi_NextID;

        internal C_ProcessUnit( bool bSystemTest_, I_TradingResultForm pTradingResultForm_ )
        {
            // Interlocked keeps IDs distinct even when units are created on several threads.
            mi_ID = Interlocked.Increment( ref mi_NextID );
            mb_SystemTest = bSystemTest_;
            mr_TradingResultForm = pTradingResultForm_;
            if ( pTradingResultForm_ != null )
            {
                m_Interpreter_Context = new C_Interpreter_Context( this, pTradingResultForm_.GetTradingSystemData() );
            }
        }

        /// <summary>
        /// Turns off system-test mode on the unit and on each wrapper's indicator source, so
        /// m_TestSecurities must already be filled by PrepareTestSecurities.
        /// </summary>
        internal void ResetSystemTest()
        {
            mb_SystemTest = false;
            foreach ( C_TestSecurity rSecurity in m_TestSecurities )
            {
                rSecurity.IndicatorSource.SystemTest = false;
            }
        }

        internal int ID
        {
            get { return mi_ID; }
        }

        internal C_Account Account
        {
            get { return mp_Account; }
        }

        internal C_Depot Depot
        {
            get { return mp_Depot; }
        }

        internal C_Securities Securities
        {
            get { return TradingSystemData.GetSecurities(); }
        }

        internal C_Interpreter_Context Interpreter_Context
        {
            get { return m_Interpreter_Context; }
        }

        internal C_RuntimeTradingSystemData TradingSystemData
        {
            get { return Interpreter_Context.GetTradingSystemData(); }
        }

        /// <summary>
        /// Called once per percent of setup progress; it is empty here, and derived classes can
        /// override it to report progress.
        /// </summary>
        internal virtual void IncrementProcessCount()
        {
        }

        internal void PrepareTestSecurities( C_ErrorAndWarningContainer pErrorAndWarningContainer_ )
        {
            mp_Depot = TradingSystemData.GetDepot();
            mp_Account = TradingSystemData.GetAccount();
            m_TestSecurities = new List<C_TestSecurity>( Securities.Count );
            int iStartDate = TradingSystemData.mi_StartDate;
            int iProccessCount = 0;
            for ( int iSecurity = 0; iSecurity < Securities.Count; iSecurity++ )
            {
                // Catches progress up to the share of securities handled so far; with 4
                // securities, reaching index 2 raises the count to 200/4 = 50.
                while ( iProccessCount < iSecurity * 100 / Securities.Count )
                {
                    iProccessCount++;
                    IncrementProcessCount();
                }

                if ( Securities[iSecurity] != null )
                {
                    // In a system test, the trading actions already stored on the security are
                    // cleared before it is wrapped.
                    if ( mb_SystemTest )
                    {
                        Securities[iSecurity].GetTradingActions().Clear();
                    }

                    C_TestSecurity pSecurity = new C_TestSecurity( mb_SystemTest, m_Interpreter_Context
                        , Securities[iSecurity], TradingSystemData, pErrorAndWarningContainer_, iStartDate );
                    // A wrapper is kept only when FindEqualOrGreater finds a date at or after the
                    // start date.
                    if ( pSecurity.DateArray.FindEqualOrGreater( iStartDate ) >= 0 )
                    {
                        m_TestSecurities.Add( pSecurity );
                    }
                }
            }

            for ( int iTradingClient = 0; iTradingClient < m_TestSecurities.Count; iTradingClient++ )
            {
                // Numbers follow the list of kept wrappers, so dropped securities leave no gaps.
                m_TestSecurities[iTradingClient].SetSecurityNumber( iTradingClient, m_TestSecurities.Count );
            }

            // Used as a set of every date from the start date onward across all kept securities;
            // each key and its value are the same date.
            Dictionary<int, int> rMasterDate = new Dictionary<int, int>();

            mi_MinDate = int.MaxValue;
            mi_MaxDate = int.MinValue;

            foreach ( C_TestSecurity pClient in m_TestSecurities )
            {
                C_DateArray iDateArray = pClient.DateArray;
                int iIndex = 0;

                // Finds the first date at or after the start. The last element is then taken as
                // the latest date, so the dates are expected in ascending order.
                for ( ; iIndex < iDateArray.Length; iIndex++ )
                {
                    if ( iDateArray[iIndex] >= iStartDate )
                    {
                        break;
                    }
                }

                if ( iIndex < iDateArray.Length )
                {
                    if ( iDateArray[iIndex] < mi_MinDate )
                    {
                        mi_MinDate = iDateArray[iIndex];
                    }

                    if ( iDateArray[iDateArray.Length - 1] > mi_MaxDate )
                    {
                        mi_MaxDate = iDateArray[iDateArray.Length - 1];
                    }

                    while ( iIndex < iDateArray.Length )
                    {
                        if ( !rMasterDate.ContainsKey( iDateArray[iIndex] ) )
                        {
                            rMasterDate.Add( iDateArray[iIndex], iDateArray[iIndex] );
                        }
                        iIndex++;
                    }
                }
            }

            C_DateArray pMasterTradingDateArray = new C_DateArray( rMasterDate.Count );
            int iFillIndex = 0;

            // Walks every calendar day from the earliest date to the latest and keeps the days in
            // the set, so the array comes out sorted and exactly full. For example, days {1,3} and
            // {2,3} give 1,2,3. With no kept securities the minimum stays above the maximum, and
            // the loop does not run.
            for ( int iDate = mi_MinDate; iDate <= mi_MaxDate; iDate = C_Date.Add1Day( iDate ) )
            {
                if ( rMasterDate.ContainsKey( iDate ) )
                {
                    pMasterTradingDateArray[iFillIndex++] = iDate;
                }
            }

            foreach ( C_TestSecurity pClient in m_TestSecurities )
            {
                pClient.AdjustQuotes( pMasterTradingDateArray );
            }

            // Completes progress to 100 however many steps the loop counted.
            while ( iProccessCount < 100 )
            {
                iProccessCount++;
                IncrementProcessCount();
            }

            // The depot receives the same list that was numbered and adjusted above.
            Depot.SetTestSecurities( m_TestSecurities );
        }
    }
}
