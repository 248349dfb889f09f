/*
 * Runs a trading-system backtest on a worker thread. TestSystem clears old trading actions,
 * prepares the test securities and starts MyThreadProc, which runs TestSystemInThread and then
 * signals the form's test-finished event. Each day, the orders queued on an earlier day are filled
 * against that day's prices (ProcessSignal, then ExecuteOrder). Depot, account and profit values
 * are then updated, and the system's filters are evaluated per security (TestSecurity) to queue
 * new orders. Orders for a security on its last valid day are settled at once through
 * ProcessSignalLastDay. Any error sets mb_TestAborted, which the loops check before continuing.
 */
namespace Privibex {
    using System;
    using System.Threading;
    using Privibex.Resources;
    using System.Collections;
    
    
    /// <summary>
    /// Every error, warning and progress step of a run is reported to the form passed to the
    /// constructor.
    /// </summary>
    internal sealed class C_TS_ProcessUnit : C_ProcessUnit {
        
        /// <summary>
        /// Form that receives progress steps, errors and warnings, and owns the test-finished
        /// event.
        /// </summary>
        private C_TradingSystemForm mr_GeneralAndTestPropertyPage;
        
        /// <summary>
        /// Date of the day being processed; it is stamped on new orders and on each security's
        /// TestDate.
        /// </summary>
        private int mi_Date;
        
        /// <summary>
        /// Set by AbortTest on the calling thread and by the worker on errors or missing data. The
        /// day loops check it before each day and each security.
        /// </summary>
        private bool mb_TestAborted;
        
        /// <summary>
        /// Worker thread created by TestSystem; until it exists AbortTest does nothing.
        /// </summary>
        private Thread mp_TestThread;
        
        /// <summary>
        /// Starts from the system data and is raised to mi_MinDate when earlier. It only decides
        /// whether any data lies in range; the day loop itself walks the whole date array.
        /// </summary>
        private int mi_StartDate;
        
        /// <summary>
        /// Cached by TestSystem. ExecuteOrder uses it as the order comment, or uses m_Name when the
        /// path is empty.
        /// </summary>
        private string m_Path;
        
        private string m_Name;
        
        public C_TS_ProcessUnit(C_TradingSystemForm rGeneralAndTestPropertyPage_) : 
                base(true, rGeneralAndTestPropertyPage_) {
            this.mr_GeneralAndTestPropertyPage = rGeneralAndTestPropertyPage_;
        }
        
        /// <summary>
        /// True when the last run stopped early through AbortTest, a link failure, missing data or
        /// an evaluation error.
        /// </summary>
        public bool TestAborted {
            get {
                return this.mb_TestAborted;
            }
        }
        
        /// <summary>
        /// Only acts after TestSystem has created the thread. It sets the finished event itself
        /// because an aborted worker can leave MyThreadProc before its own Set call is reached.
        /// </summary>
        public void AbortTest() {
            if ((this.mp_TestThread != null)) {
                this.mb_TestAborted = true;
                this.mp_TestThread.Abort();
                this.mr_GeneralAndTestPropertyPage.GetTestFinishedEvent().Set();
            }
        }
        
        /// <summary>
        /// Profit is the cash balance plus the depot's last value. Example: a balance of 1000 plus
        /// a depot value of 200 gives 1200, and 4 transactions give 300 per transaction; with no
        /// transactions the figure stays 0. The extremes start at 0, so the minimum is never above
        /// 0 and the maximum never below 0. Example: a profit series {2, 4} gives a minimum of 0
        /// and a maximum of 4. The account series is read with the same index as the profit series,
        /// so it must be at least as long.
        /// </summary>
        public void CalcTradingSummary(C_TradingTestResults rTradingTestResults_) {
            int tradingCount = this.Depot.GetTransactionCount();
            double accountBalance = (this.Account.AccountBalance + this.Depot.GetLastValue());
            double profitPerTrans = 0;
            if ((tradingCount > 0)) {
                profitPerTrans = (accountBalance / tradingCount);
            }
            double profitMin = 0;
            double profitMax = 0;
            double accountMin = 0;
            double accountMax = 0;
            double[] tProfitProfileValues = this.Interpreter_Context.IndicatorProfit.GetValues().ValuesArray;
            double[] accountProfileValues = this.Account.Indicator.ValuesArray;
            for (int i = 0; (i < tProfitProfileValues.Length); i = (i + 1)) {
                double yValue = tProfitProfileValues[i];
                if ((yValue < profitMin)) {
                    profitMin = yValue;
                }
                else if ((yValue > profitMax)) {
                    profitMax = yValue;
                }
                yValue = accountProfileValues[i];
                if ((yValue < accountMin)) {
                    accountMin = yValue;
                }
                else if ((yValue > accountMax)) {
                    accountMax = yValue;
                }
            }
            rTradingTestResults_.md_AccountMax = accountMax;
            rTradingTestResults_.md_AccountMin = accountMin;
            rTradingTestResults_.md_Profit = accountBalance;
            rTradingTestResults_.md_ProfitMax = profitMax;
            rTradingTestResults_.md_ProfitMin = profitMin;
            rTradingTestResults_.md_ProfitPerTrans = profitPerTrans;
            rTradingTestResults_.mi_TransactionsCount = tradingCount;
        }
        
        /// <summary>
        /// Returns true as soon as the worker has started; the end of the test is signalled through
        /// the form's test-finished event. The progress total of 300 matches the three 100-step
        /// phases that TestSystemInThread counts.
        /// </summary>
        public bool TestSystem() {
            this.mr_GeneralAndTestPropertyPage.SetProgressBarDays(300);
            // These values are copied into fields before the thread starts, so the worker reads
            // them from the fields.
            this.m_Path = this.m_Interpreter_Context.GetTradingSystemData().Path;
            this.m_Name = this.m_Interpreter_Context.GetTradingSystemData().Name;
            this.mi_StartDate = this.m_Interpreter_Context.GetTradingSystemData().mi_StartDate;
            // Set test securities from securities and
            // Clear order list from tis
            int test = 0;
            // Empties the trading-action list of each non-null security before the run; null
            // entries are skipped.
            for (
            ; (test < this.Securities.Count); 
            test = (test + 1)) {
                if ((this.Securities[test] != null)) {
                    this.Securities[test].GetTradingActions().Clear();
                }
            }
            // Problems found while preparing the test securities go into the form's error
            // container before the worker thread starts.
            this.PrepareTestSecurities(this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer());
            this.mp_TestThread = new Thread(new ThreadStart(this.MyThreadProc));
            // The thread takes the system's path as its name, or the system's name when the path
            // is empty.
            this.mp_TestThread.Name = ((this.TradingSystemData.Path.Length <= 0) 
                        ? this.TradingSystemData.Name
                        : this.TradingSystemData.Path);
            this.mp_TestThread.Start();
            return true;
        }
        
        /// <summary>
        /// The finished event is also set after the early returns in TestSystemInThread. An
        /// exception escaping that method skips this Set.
        /// </summary>
        public void MyThreadProc() {
            this.TestSystemInThread();
            this.mr_GeneralAndTestPropertyPage.GetTestFinishedEvent().Set();
        }
        
        /// <summary>
        /// Forwards each progress step to the form's day counter.
        /// </summary>
        internal override void IncrementProcessCount() {
            this.mr_GeneralAndTestPropertyPage.IncrementDaysProcessCount();
        }
        
        /// <summary>
        /// Progress is counted in three phases of 100 steps each: linking, the days, and the end. A
        /// run that exits early skips the rest of the progress steps.
        /// </summary>
        private void TestSystemInThread() {
            int test = 0;
            // When linking fails, its errors are reported and the test ends before any progress
            // step is counted.
            if (!this.m_Interpreter_Context.Link(true)) {
                C_ErrorAndWarningContainer linkErrorContainer = this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer();
                linkErrorContainer.AddErrorsAndWarnings(this.m_Interpreter_Context.GetLinkErrorList());
                this.mb_TestAborted = true;
                return;
            }
            // A link that succeeds but still lists entries has them reported as warnings, and the
            // test goes on.
            if ((this.m_Interpreter_Context.GetLinkErrorList().Count > 0)) {
                C_ErrorAndWarningContainer warningContainer = this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer();
                warningContainer.AddErrorsAndWarnings(this.m_Interpreter_Context.GetLinkErrorList());
            }
            while ((test < 100)) {
                test = (test + 1);
                this.mr_GeneralAndTestPropertyPage.IncrementDaysProcessCount();
            }
            test = 0;
            // An mi_MinDate still at int.MaxValue is treated as no test data at all.
            if ((this.mi_MinDate == int.MaxValue)) {
                this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer().AddErrorOrWarning(C_RM.GetString("IDS_NO_TEST_DATA_AVAILABLE"));
                this.mb_TestAborted = true;
                return;
            }
            // Example: with mi_MinDate 100 and a start date of 50, the start becomes 100. If that
            // is beyond mi_MaxDate, no data lies in range.
            if ((this.mi_MinDate > this.mi_StartDate)) {
                this.mi_StartDate = this.mi_MinDate;
            }
            if ((this.mi_StartDate > this.mi_MaxDate)) {
                this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer().AddErrorOrWarning(C_RM.GetString("IDS_NO_TEST_DATA_AVAILABLE"));
                this.mb_TestAborted = true;
                return;
            }
            if ((this.m_TestSecurities.Count == 0)) {
                this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer().AddErrorOrWarning(C_RM.GetString("IDS_NO_TEST_DATA_AVAILABLE"));
                this.mb_TestAborted = true;
                return;
            }
            // The first test security's dates supply the day index k, and every security's arrays
            // are read with the same k. All test securities must therefore line up with this date
            // array.
            C_DateArray lDateArray = this.m_TestSecurities[0].DateArray;
            // Holds the securities that reach their last valid index on the current day; the list
            // is emptied again within that day.
            ArrayList lSecuritiesForLastTest = new ArrayList();
            int lDateArrayLength = lDateArray.Length;
            for (int k = 0; (k < lDateArrayLength); k = (k + 1)) {
                if (this.mb_TestAborted) {
                    break;
                }
                this.mi_Date = lDateArray[k];
                // Integer progress for the day phase. Example: with 250 dates, reaching k = 125
                // brings the count to 125*100/250 = 50 steps.
                while ((test < ((k * 100) 
                            / lDateArrayLength))) {
                    test = (test + 1);
                    this.mr_GeneralAndTestPropertyPage.IncrementDaysProcessCount();
                }
                // Fills the orders queued on earlier days, and only when the depot holds any. A
                // security with a NaN close today keeps its orders queued for the next day.
                if ((this.Depot.Orders.Count > 0)) {
                    foreach (C_TestSecurity testSecurity in this.m_TestSecurities) {
                        if (this.mb_TestAborted) {
                            break;
                        }
                        if (((testSecurity.Orders.Count > 0) 
                                    && !double.IsNaN(testSecurity.CloseArray[k]))) {
                            foreach (C_TradingSignal tradingSignal in testSecurity.Orders) {
                                this.ProcessSignal(k, testSecurity, tradingSignal);
                                // The order leaves the depot whether or not ProcessSignal filled
                                // it, and the security's list is cleared after the loop. An
                                // unfilled limit order therefore lasts one day.
                                this.Depot.RemoveTradingSignal(tradingSignal);
                            }
                            testSecurity.Orders.Clear();
                        }
                    }
                }
                // Positions and each security's profit indicator are revalued after today's fills.
                foreach (C_TestSecurity catchSecurity in this.m_TestSecurities) {
                    this.Depot.UpdateValue(catchSecurity, k);
                    catchSecurity.IndicatorSource.UpdateProfit(k, this.Depot);
                }
                // The account and the overall profit indicator are updated once per day, using the
                // first security.
                if ((this.m_TestSecurities.Count > 0)) {
                    this.Account.UpdateValue(this.m_TestSecurities[0], k);
                    this.m_Interpreter_Context.IndicatorProfit.UpdateValue(this.m_TestSecurities[0].IndicatorSource, k);
                }
                // Holds the last security tested today; the end-of-day filter is evaluated with
                // its indicator source.
                C_TestSecurity lSecurity = null;
                foreach (C_TestSecurity catchSecurity in this.m_TestSecurities) {
                    if (this.mb_TestAborted) {
                        break;
                    }
                    // A TestDate of 0 marks a security not yet tested. The test-start expression
                    // is evaluated once and its return value is not used. An error aborts the test
                    // and stops the loop over securities.
                    if ((catchSecurity.TestDate == 0)) {
                        try {
                            this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetSecurityTestStart().GetDoubleValue(catchSecurity.IndicatorSource, k);
                        }
                        catch (Exception exp) {
                            this.AbortTestWithError(catchSecurity, exp);
                            break;
                        }
                    }
                    // Setting TestDate stops the start expression from running again. TestSecurity
                    // then queues orders that later days fill.
                    catchSecurity.TestDate = this.mi_Date;
                    this.TestSecurity(catchSecurity, k);
                    lSecurity = catchSecurity;
                    // Reaching the last valid index happens once per security, so each one is
                    // settled only once.
                    if ((k == catchSecurity.LastValidIndex)) {
                        lSecuritiesForLastTest.Add(catchSecurity);
                    }
                }
                // Today's orders cannot wait for a later day, because the security has no more
                // data. They are settled at once, and then the test-end expression is evaluated
                // with its return value unused. After an error, the next pass through the loop
                // sees the abort flag and stops.
                if ((lSecuritiesForLastTest.Count > 0)) {
                    foreach (C_TestSecurity catchSecurity in lSecuritiesForLastTest) {
                        foreach (C_TradingSignal orderToExecute in catchSecurity.Orders) {
                            this.ProcessSignalLastDay(k, catchSecurity, orderToExecute);
                        }
                        catchSecurity.Orders.Clear();
                    }
                    foreach (C_TestSecurity catchSecurity in lSecuritiesForLastTest) {
                        if (this.mb_TestAborted) {
                            break;
                        }
                        try {
                            this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetSecurityTestEnd().GetDoubleValue(catchSecurity.IndicatorSource, k);
                        }
                        catch (Exception exp) {
                            this.AbortTestWithError(catchSecurity, exp);
                        }
                    }
                    lSecuritiesForLastTest.Clear();
                }
                // The end-of-day filter runs once per day. It is skipped after an abort, and when
                // no security was tested (for example when the first security's start check
                // failed).
                if ((!this.mb_TestAborted && (lSecurity != null))) {
                    C_RuntimeTradingSystemValues tValue = this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues();
                    try {
                        tValue.GetEndOfDayFilter().GetBoolValue(lSecurity.IndicatorSource, k);
                    }
                    catch (Exception exp) {
                        this.AbortTestWithError(lSecurity, exp);
                    }
                }
                // Now reset indicator result
                // So no wrong results occure
                this.Depot.ValueContainer.Clear();
            }
            // Brings the final phase to 100 steps; a break out of the day loop after an abort
            // still reaches this.
            while ((test < 100)) {
                test = (test + 1);
                this.mr_GeneralAndTestPropertyPage.IncrementDaysProcessCount();
            }
        }
        
        /// <summary>
        /// Checks four filters in a fixed order: close long, close short, enter long, enter short.
        /// A close filter also needs an open position on that side in the depot. The enter filters
        /// don't check positions, so several orders can be queued on one day. Each order carries a
        /// NaN quote and the limits from the quote expressions. It is added both to the security's
        /// list and to the depot's list, because the day loop checks the depot count and then walks
        /// the security lists. An exception aborts the test, and orders queued before it stay
        /// queued.
        /// </summary>
        private void TestSecurity(C_TestSecurity rSecurity_, int iDayIndex_) {
            try {
                C_RuntimeTradingSystemValues tValue = this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues();
                if ((tValue.GetCloseLongFilter().GetBoolValue(rSecurity_.IndicatorSource, iDayIndex_) 
                            && (this.Depot.GetCurrentSecurityLongCount(rSecurity_.Symbol) > 0))) {
                    double securitiesCount = tValue.GetLeaveSecuritiesCountValue().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_);
                    // Infinite counts are rejected here, and a NaN count fails the following > 0
                    // test, so neither produces an order.
                    if ((double.IsInfinity(securitiesCount) 
                                == false)) {
                        if ((securitiesCount > 0)) {
                            C_TradingSignal order = new C_TradingSignal(E_TradingSignal.CloseLong, this.mi_Date, rSecurity_.SecurityAndTradingActions, double.NaN, tValue.GetMaxLeaveQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), tValue.GetMinLeaveQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), securitiesCount);
                            rSecurity_.Orders.Add(order);
                            this.Depot.Orders.Add(order);
                        }
                    }
                }
                if ((tValue.GetCloseShortFilter().GetBoolValue(rSecurity_.IndicatorSource, iDayIndex_) 
                            && (this.Depot.GetCurrentSecurityShortCount(rSecurity_.Symbol) > 0))) {
                    double securitiesCount = tValue.GetLeaveSecuritiesCountValue().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_);
                    if ((double.IsInfinity(securitiesCount) 
                                == false)) {
                        if ((securitiesCount > 0)) {
                            C_TradingSignal order = new C_TradingSignal(E_TradingSignal.CloseShort, this.mi_Date, rSecurity_.SecurityAndTradingActions, double.NaN, tValue.GetMaxLeaveQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), tValue.GetMinLeaveQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), securitiesCount);
                            rSecurity_.Orders.Add(order);
                            this.Depot.Orders.Add(order);
                        }
                    }
                }
                if (tValue.GetEnterLongFilter().GetBoolValue(rSecurity_.IndicatorSource, iDayIndex_)) {
                    double securitiesCount = tValue.GetEnterSecuritiesCountValue().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_);
                    if ((double.IsInfinity(securitiesCount) 
                                == false)) {
                        if ((securitiesCount > 0)) {
                            C_TradingSignal order = new C_TradingSignal(E_TradingSignal.EnterLong, this.mi_Date, rSecurity_.SecurityAndTradingActions, double.NaN, tValue.GetMaxEnterQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), tValue.GetMinEnterQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), securitiesCount);
                            rSecurity_.Orders.Add(order);
                            this.Depot.Orders.Add(order);
                        }
                    }
                }
                if (tValue.GetEnterShortFilter().GetBoolValue(rSecurity_.IndicatorSource, iDayIndex_)) {
                    double securitiesCount = tValue.GetEnterSecuritiesCountValue().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_);
                    if ((double.IsInfinity(securitiesCount) 
                                == false)) {
                        if ((securitiesCount > 0)) {
                            C_TradingSignal order = new C_TradingSignal(E_TradingSignal.EnterShort, this.mi_Date, rSecurity_.SecurityAndTradingActions, double.NaN, tValue.GetMaxEnterQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), tValue.GetMinEnterQuote().GetDoubleValue(rSecurity_.IndicatorSource, iDayIndex_), securitiesCount);
                            rSecurity_.Orders.Add(order);
                            this.Depot.Orders.Add(order);
                        }
                    }
                }
            }
            catch (Exception exp) {
                this.AbortTestWithError(rSecurity_, exp);
            }
        }

        /// <summary>
        /// Ends the test and lists the error under the security it happened in, each further
        /// line of the message indented two more spaces.
        /// </summary>
        private void AbortTestWithError(C_TestSecurity rSecurity_, Exception exp_) {
            // The flag is set first, so the day loop and the security loops stop at their next
            // check.
            this.mb_TestAborted = true;
            string message = string.Format(C_RM.GetString("IDS_TEST_FROM_SECURITY"), rSecurity_.SecurityAndTradingActions.GetSecurity().Name);
            message = ((message + System.Environment.NewLine) 
                        + exp_.Message);
            // The split uses each character of NewLine, so "\r\n" leaves empty entries, which the
            // loop skips. Example: "A\r\nB\r\nC" is listed as "A", "  B", "    C".
            string[] lines = message.Split(Environment.NewLine.ToCharArray());
            string pre = "";
            foreach (string line in lines) {
                if ((line.Length != 0)) {
                    this.mr_GeneralAndTestPropertyPage.GetErrorAndWarningContainer().AddErrorOrWarning((pre + line));
                    pre = (pre + "  ");
                }
            }
        }
        
        /// <summary>
        /// Fills a queued order against the day's bar. A NaN close means no fill, and a NaN high or
        /// low falls back to the close. A fill needs the band [minLimit, maxLimit] to overlap [low,
        /// high]. Every comparison with a NaN limit is false, so a NaN limit acts as no limit. Buys
        /// (enter long, close short) take the high capped at maxLimit. Sells (enter short, close
        /// long) take the low raised to minLimit. Example: high 105, low 98, maxLimit 102 and
        /// minLimit 95 give a buy at 102 and a sell at 98. An order that is not filled is simply
        /// dropped by the caller.
        /// </summary>
        private void ProcessSignal(int iDayIndex_, C_TestSecurity rSecurity_, C_TradingSignal rSignal_) {
            double maxLimit;
            double minLimit;
            double close;
            double high;
            double low;
            double enterQuote;
            double securitiesCount;
            C_TradingSignal signal;
            switch (rSignal_.TradingSignal) {
                case E_TradingSignal.EnterLong:
                    maxLimit = rSignal_.MaxLimit;
                    minLimit = rSignal_.MinLimit;
                    close = rSecurity_.CloseArray[iDayIndex_];
                    if (double.IsNaN(close)) {
                        return;
                    }
                    high = rSecurity_.HighArray[iDayIndex_];
                    if (double.IsNaN(high)) {
                        high = close;
                    }
                    low = rSecurity_.LowArray[iDayIndex_];
                    if (double.IsNaN(low)) {
                        low = close;
                    }
                    if ((((maxLimit < low) 
                                || (minLimit > high)) 
                                || (minLimit > maxLimit))) {
                        break;
                    }
                    enterQuote = high;
                    if ((high > maxLimit)) {
                        enterQuote = maxLimit;
                    }
                    securitiesCount = rSignal_.SecuritiesCount;
                    if (((securitiesCount > 0) 
                                && (double.IsPositiveInfinity(securitiesCount) == false))) {
                        // The enter quote and count are stored on the indicator source before
                        // ExecuteOrder evaluates the enter-costs expression.
                        rSecurity_.IndicatorSource.SetEnterQuote(enterQuote);
                        rSecurity_.IndicatorSource.SetEnterCount(securitiesCount);
                        signal = new C_TradingSignal(rSignal_.TradingSignal, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, enterQuote, maxLimit, minLimit, securitiesCount);
                        this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                    }
                    break;
                case E_TradingSignal.EnterShort:
                    maxLimit = rSignal_.MaxLimit;
                    minLimit = rSignal_.MinLimit;
                    close = rSecurity_.CloseArray[iDayIndex_];
                    if (double.IsNaN(close)) {
                        return;
                    }
                    high = rSecurity_.HighArray[iDayIndex_];
                    if (double.IsNaN(high)) {
                        high = close;
                    }
                    low = rSecurity_.LowArray[iDayIndex_];
                    if (double.IsNaN(low)) {
                        low = close;
                    }
                    if ((((maxLimit < low) 
                                || (minLimit > high)) 
                                || (minLimit > maxLimit))) {
                        break;
                    }
                    enterQuote = low;
                    if ((low < minLimit)) {
                        enterQuote = minLimit;
                    }
                    securitiesCount = rSignal_.SecuritiesCount;
                    if (((securitiesCount > 0) 
                                && (double.IsPositiveInfinity(securitiesCount) == false))) {
                        rSecurity_.IndicatorSource.SetEnterQuote(enterQuote);
                        rSecurity_.IndicatorSource.SetEnterCount(securitiesCount);
                        signal = new C_TradingSignal(E_TradingSignal.EnterShort, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, enterQuote, maxLimit, minLimit, securitiesCount);
                        this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                    }
                    break;
                case E_TradingSignal.CloseLong:
                    // The depot position is checked before prices are looked at; with no long
                    // position the order is dropped.
                    double currentCount = this.Depot.GetCurrentSecurityLongCount(rSecurity_.Symbol);
                    if ((currentCount > 0)) {
                        securitiesCount = rSignal_.SecuritiesCount;
                        if (((securitiesCount > 0) 
                                    && (double.IsPositiveInfinity(securitiesCount) == false))) {
                            maxLimit = rSignal_.MaxLimit;
                            minLimit = rSignal_.MinLimit;
                            close = rSecurity_.CloseArray[iDayIndex_];
                            if (double.IsNaN(close)) {
                                return;
                            }
                            high = rSecurity_.HighArray[iDayIndex_];
                            if (double.IsNaN(high)) {
                                high = close;
                            }
                            low = rSecurity_.LowArray[iDayIndex_];
                            if (double.IsNaN(low)) {
                                low = close;
                            }
                            if ((((maxLimit < low) 
                                        || (minLimit > high)) 
                                        || (minLimit > maxLimit))) {
                                break;
                            }
                            enterQuote = low;
                            if ((low < minLimit)) {
                                enterQuote = minLimit;
                            }
                            // A close never exceeds the position held. Example: holding 50 with an
                            // order for 80 closes 50.
                            if ((securitiesCount > currentCount)) {
                                securitiesCount = currentCount;
                            }
                            signal = new C_TradingSignal(E_TradingSignal.CloseLong, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, enterQuote, maxLimit, minLimit, securitiesCount);
                            this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                            // Besides the trading action, the close is recorded in the security's
                            // close-long signal with its quote and count.
                            rSecurity_.GetSignalCloseLong().AddSignal(iDayIndex_, enterQuote, securitiesCount);
                        }
                    }
                    break;
                case E_TradingSignal.CloseShort:
                    currentCount = this.Depot.GetCurrentSecurityShortCount(rSecurity_.Symbol);
                    if ((currentCount > 0)) {
                        securitiesCount = rSignal_.SecuritiesCount;
                        if (((securitiesCount > 0) 
                                    && (double.IsPositiveInfinity(securitiesCount) == false))) {
                            maxLimit = rSignal_.MaxLimit;
                            minLimit = rSignal_.MinLimit;
                            close = rSecurity_.CloseArray[iDayIndex_];
                            if (double.IsNaN(close)) {
                                return;
                            }
                            high = rSecurity_.HighArray[iDayIndex_];
                            if (double.IsNaN(high)) {
                                high = close;
                            }
                            low = rSecurity_.LowArray[iDayIndex_];
                            if (double.IsNaN(low)) {
                                low = close;
                            }
                            if ((((maxLimit < low) 
                                        || (minLimit > high)) 
                                        || (minLimit > maxLimit))) {
                                break;
                            }
                            enterQuote = high;
                            if ((high > maxLimit)) {
                                enterQuote = maxLimit;
                            }
                            if ((securitiesCount > currentCount)) {
                                securitiesCount = currentCount;
                            }
                            signal = new C_TradingSignal(E_TradingSignal.CloseShort, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, enterQuote, maxLimit, minLimit, securitiesCount);
                            this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                            rSecurity_.GetSignalCloseShort().AddSignal(iDayIndex_, enterQuote, securitiesCount);
                        }
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Settles orders on a security's last valid day without checking the price band. Each type
        /// maps to its AtEnd counterpart with a NaN quote, so ExecuteOrder only records a trading
        /// action and moves no money. The high or low stored as the enter quote, or recorded with a
        /// close, is read without the NaN fallback that ProcessSignal uses. A close count is still
        /// capped at the position held.
        /// </summary>
        private void ProcessSignalLastDay(int iDayIndex_, C_TestSecurity rSecurity_, C_TradingSignal rSignal_) {
            double maxLimit;
            double minLimit;
            double high;
            double low;
            double enterQuote;
            double securitiesCount;
            C_TradingSignal signal;
            switch (rSignal_.TradingSignal) {
                case E_TradingSignal.EnterLong:
                    maxLimit = rSignal_.MaxLimit;
                    minLimit = rSignal_.MinLimit;
                    high = rSecurity_.HighArray[iDayIndex_];
                    enterQuote = high;
                    securitiesCount = rSignal_.SecuritiesCount;
                    if (((securitiesCount > 0) 
                                && (double.IsPositiveInfinity(securitiesCount) == false))) {
                        rSecurity_.IndicatorSource.SetEnterQuote(enterQuote);
                        rSecurity_.IndicatorSource.SetEnterCount(securitiesCount);
                        signal = new C_TradingSignal(E_TradingSignal.EnterLongAtEnd, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, double.NaN, maxLimit, minLimit, securitiesCount);
                        this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                    }
                    break;
                case E_TradingSignal.EnterShort:
                    maxLimit = rSignal_.MaxLimit;
                    minLimit = rSignal_.MinLimit;
                    low = rSecurity_.LowArray[iDayIndex_];
                    enterQuote = low;
                    securitiesCount = rSignal_.SecuritiesCount;
                    if (((securitiesCount > 0) 
                                && (double.IsPositiveInfinity(securitiesCount) == false))) {
                        rSecurity_.IndicatorSource.SetEnterQuote(enterQuote);
                        rSecurity_.IndicatorSource.SetEnterCount(securitiesCount);
                        signal = new C_TradingSignal(E_TradingSignal.EnterShortAtEnd, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, double.NaN, maxLimit, minLimit, securitiesCount);
                        this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                    }
                    break;
                case E_TradingSignal.CloseLong:
                    double currentCount = this.Depot.GetCurrentSecurityLongCount(rSecurity_.Symbol);
                    if ((currentCount > 0)) {
                        securitiesCount = rSignal_.SecuritiesCount;
                        if (((securitiesCount > 0) 
                                    && (double.IsPositiveInfinity(securitiesCount) == false))) {
                            maxLimit = rSignal_.MaxLimit;
                            minLimit = rSignal_.MinLimit;
                            low = rSecurity_.LowArray[iDayIndex_];
                            enterQuote = low;
                            if ((securitiesCount > currentCount)) {
                                securitiesCount = currentCount;
                            }
                            signal = new C_TradingSignal(E_TradingSignal.CloseLongAtEnd, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, double.NaN, maxLimit, minLimit, securitiesCount);
                            this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                            rSecurity_.GetSignalCloseLong().AddSignal(iDayIndex_, enterQuote, securitiesCount);
                        }
                    }
                    break;
                case E_TradingSignal.CloseShort:
                    currentCount = this.Depot.GetCurrentSecurityShortCount(rSecurity_.Symbol);
                    if ((currentCount > 0)) {
                        securitiesCount = rSignal_.SecuritiesCount;
                        if (((securitiesCount > 0) 
                                    && (double.IsPositiveInfinity(securitiesCount) == false))) {
                            maxLimit = rSignal_.MaxLimit;
                            minLimit = rSignal_.MinLimit;
                            high = rSecurity_.HighArray[iDayIndex_];
                            enterQuote = high;
                            if ((securitiesCount > currentCount)) {
                                securitiesCount = currentCount;
                            }
                            signal = new C_TradingSignal(E_TradingSignal.CloseShortAtEnd, rSecurity_.DateArray[iDayIndex_], rSecurity_.SecurityAndTradingActions, double.NaN, maxLimit, minLimit, securitiesCount);
                            this.ExecuteOrder(iDayIndex_, rSecurity_, signal);
                            rSecurity_.GetSignalCloseShort().AddSignal(iDayIndex_, enterQuote, securitiesCount);
                        }
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Labels the signal with the system's path or name. For the four priced types it moves
        /// money through Account and Depot and records a trading action. The AtEnd types only
        /// record an action, with NaN amounts. Costs are added only when they are at least 0 and
        /// not +infinity; a NaN cost fails &gt;= 0 and is ignored. Returns true for the eight
        /// handled types and false for any other.
        /// </summary>
        private bool ExecuteOrder(int iDayIndex_, C_TestSecurity rTestSecurity_, C_TradingSignal rSignal_) {
            if ((this.m_Path.Length <= 0)) {
                rSignal_.SetComment(this.m_Name);
            }
            else {
                rSignal_.SetComment(this.m_Path);
            }
            double securitiesCount;
            switch (rSignal_.TradingSignal) {
                case E_TradingSignal.EnterLong:
                case E_TradingSignal.EnterLongAtEnd:
                    securitiesCount = rSignal_.SecuritiesCount;
                    if ((rSignal_.TradingSignal == E_TradingSignal.EnterLong)) {
                        // Example: 10 units at a quote of 50 plus costs of 5 gives 505, which is
                        // withdrawn from the account and booked into the depot.
                        double lCost = (securitiesCount * rSignal_.Quote);
                        double adder = this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetEnterCostsValue().GetDoubleValue(rTestSecurity_.IndicatorSource, iDayIndex_);
                        if (((adder >= 0) 
                                    && (double.IsPositiveInfinity(adder) == false))) {
                            lCost = (lCost + adder);
                        }
                        this.Account.Withdraw(rTestSecurity_, lCost, iDayIndex_);
                        this.Depot.EnterLong(rTestSecurity_, securitiesCount, lCost, iDayIndex_);
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, lCost, double.NaN, double.NaN));
                        // Each filled long entry is also added to the runtime enter-long signal
                        // for the symbol.
                        this.m_Interpreter_Context.GetTradingSystemData().GetSignalRuntimeContainer().GetSignalEnterLong(rTestSecurity_.SecurityAndTradingActions.Symbol).AddSignal(iDayIndex_, rSignal_.Quote, securitiesCount);
                    }
                    else {
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, double.NaN, double.NaN, double.NaN));
                    }
                    return true;
                case E_TradingSignal.CloseLong:
                case E_TradingSignal.CloseLongAtEnd:
                    securitiesCount = rSignal_.SecuritiesCount;
                    if ((rSignal_.TradingSignal == E_TradingSignal.CloseLong)) {
                        // The leave quote and count are set before the leave-costs expression is
                        // evaluated on the same indicator source.
                        rTestSecurity_.IndicatorSource.SetLeaveQuote(rSignal_.Quote);
                        rTestSecurity_.IndicatorSource.SetLeaveCount(securitiesCount);
                        double lEarning = (securitiesCount * rSignal_.Quote);
                        double adder = this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetLeaveCostsValue().GetDoubleValue(rTestSecurity_.IndicatorSource, iDayIndex_);
                        if (((adder >= 0) 
                                    && (double.IsPositiveInfinity(adder) == false))) {
                            lEarning = (lEarning - adder);
                        }
                        double lProfitValue;
                        double lProfitPerc = this.Depot.CloseLong(rTestSecurity_, securitiesCount, lEarning, out lProfitValue, iDayIndex_);
                        // Example: a profit percent of 10 with lProfitValue -200 gives 10 / 2 = 5.
                        // A zero lProfitValue yields infinity or NaN, not an exception.
                        double lGainPerc = (lProfitPerc / ((lProfitValue * -1) / 100));
                        this.Account.Deposit(rTestSecurity_, lEarning, iDayIndex_);
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, lEarning, lProfitPerc, lGainPerc));
                    }
                    else {
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, double.NaN, double.NaN, double.NaN));
                    }
                    return true;
                case E_TradingSignal.EnterShort:
                case E_TradingSignal.EnterShortAtEnd:
                    securitiesCount = rSignal_.SecuritiesCount;
                    if ((rSignal_.TradingSignal == E_TradingSignal.EnterShort)) {
                        // A short entry credits its proceeds: count times quote, less the enter
                        // costs. The depot records the position and the account receives a deposit
                        // of that amount.
                        double lProfit = (securitiesCount * rSignal_.Quote);
                        double adder = this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetEnterCostsValue().GetDoubleValue(rTestSecurity_.IndicatorSource, iDayIndex_);
                        if (((adder >= 0) 
                                    && (double.IsPositiveInfinity(adder) == false))) {
                            lProfit = (lProfit - adder);
                        }
                        if ((rSignal_.TradingSignal == E_TradingSignal.EnterShort)) {
                            this.Depot.EnterShort(rTestSecurity_, securitiesCount, lProfit, iDayIndex_);
                            this.Account.Deposit(rTestSecurity_, lProfit, iDayIndex_);
                        }
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, lProfit, double.NaN, double.NaN));
                        this.m_Interpreter_Context.GetTradingSystemData().GetSignalRuntimeContainer().GetSignalEnterShort(rTestSecurity_.SecurityAndTradingActions.Symbol).AddSignal(iDayIndex_, rSignal_.Quote, securitiesCount);
                    }
                    else {
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, double.NaN, double.NaN, double.NaN));
                    }
                    return true;
                case E_TradingSignal.CloseShort:
                case E_TradingSignal.CloseShortAtEnd:
                    securitiesCount = rSignal_.SecuritiesCount;
                    if ((rSignal_.TradingSignal == E_TradingSignal.CloseShort)) {
                        rTestSecurity_.IndicatorSource.SetLeaveQuote(rSignal_.Quote);
                        rTestSecurity_.IndicatorSource.SetLeaveCount(securitiesCount);
                        double lCost = (securitiesCount * rSignal_.Quote);
                        double adder = this.m_Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetLeaveCostsValue().GetDoubleValue(rTestSecurity_.IndicatorSource, iDayIndex_);
                        if (((adder >= 0) 
                                    && (double.IsPositiveInfinity(adder) == false))) {
                            lCost = (lCost + adder);
                        }
                        double lLossValue;
                        double lLossPerc = this.Depot.CloseShort(rTestSecurity_, securitiesCount, lCost, out lLossValue, iDayIndex_);
                        // Example: a loss percent of 8 on a cost of 400 gives 8 / 4 = 2.
                        double lGainPerc = (lLossPerc / (lCost / 100));
                        this.Account.Withdraw(rTestSecurity_, lCost, iDayIndex_);
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, lCost, lLossPerc, lGainPerc));
                    }
                    else {
                        this.AddTradingAction(rTestSecurity_, new C_TradingAction(rSignal_, securitiesCount, double.NaN, double.NaN, double.NaN));
                    }
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Adds the action to the security's own trading-action list.
        /// </summary>
        private void AddTradingAction(C_TestSecurity rTestSecurity_, C_TradingAction pNewTradingAction_) {
            rTestSecurity_.SecurityAndTradingActions.AddTradingAction(pNewTradingAction_);
        }
    }
}
