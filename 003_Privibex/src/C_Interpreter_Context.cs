/*
 * Sets up one interpreter run. It copies the trading system data and registers every built-in and
 * add-in indicator, signal and function into per-context lists, then links them together. The
 * copy's depot and account are passed to the profit, account and depot indicators and to the order
 * and value functions, so all of them act on the same two objects. Link must run before
 * GetFunction returns anything, and it reports problems through a shared error collector that
 * SetEnvironment labels. Two static lists hold context-free wrappers of the same built-ins and
 * load add-ins only once between them.
 */
using System.Collections.Generic;
using Privibex.Resources;

namespace Privibex
{
    #region C_Interpreter_Context

    internal sealed class C_Interpreter_Context
    {
        /// <summary>
        /// Created anew on each Link call and null before the first one.
        /// </summary>
        C_RuntimeFunctionAndVariableList m_FunctionAndVariableList;
        /// <summary>
        /// Collects errors from Link. SetEnvironment and SetEnvironmentString set the context that
        /// is recorded alongside those errors.
        /// </summary>
        C_Interpreter_LinkErrors m_Interpreter_LinkErrors = new C_Interpreter_LinkErrors();
        /// <summary>
        /// The two static lists are built lazily and shared by all contexts. Each getter may fill
        /// the other, see below.
        /// </summary>
        static C_Interpreter_IndicatorList m_GlobalIndicatorList;
        static C_Interpreter_SignalList m_GlobalSignalList;
        C_RuntimeIndicatorList m_IndicatorList;
        C_RuntimeSignalList m_SignalList;
        C_RuntimeFunctionList m_FunctionList;
        C_RuntimeTradingSystemData m_TradingSystemData;
        /// <summary>
        /// These two signal instances are added to the signal list and also exposed through
        /// properties, so callers reach the same objects the interpreter runs.
        /// </summary>
        C_SignalTempRelHigh m_SignalTempRelHigh = new C_SignalTempRelHigh();
        C_SignalTempRelLow m_SignalTempRelLow = new C_SignalTempRelLow();
        bool mb_ChartPropertiesSet = false;

        //attributes for financial management
        C_IndicatorProfit m_IndicatorProfit;
        C_Depot mr_Depot;
        C_Account mr_Account;

        #region Create

        public C_Interpreter_Context(C_ProcessUnit pProcessUnit_, C_TradingSystemData pTradingSystemData_)
        {
            m_IndicatorList = new C_RuntimeIndicatorList();
            m_FunctionList = new C_RuntimeFunctionList();
            m_SignalList = new C_RuntimeSignalList();

            // Without trading system data, a fresh depot and account are created and
            // m_TradingSystemData stays null. SetSignalRuntimeContainer, Link,
            // IsLinkWithExternalRefsOK and SetChartAdjustmentsSplitterProps all use it, so they
            // need data passed here.
            if (pTradingSystemData_ != null)
            {
                //make a copy of the trading system
                C_MemorySerialisator hTemp = new C_MemorySerialisator();
                pTradingSystemData_.DataToBuffer(hTemp);
                // The serialize and read-back round trip makes the runtime object separate from
                // the caller's data. The depot and account taken from it belong to this context.
                m_TradingSystemData = new C_RuntimeTradingSystemData(hTemp.Reader);
                mr_Depot = m_TradingSystemData.GetDepot();
                mr_Account = m_TradingSystemData.GetAccount();
            }
            else
            {
                mr_Depot = new C_Depot();
                mr_Account = new C_Account();
            }

            m_IndicatorList.Add(new C_IndicatorOpen());
            m_IndicatorList.Add(new C_IndicatorClose());
            m_IndicatorList.Add(new C_IndicatorHigh());
            m_IndicatorList.Add(new C_IndicatorLow());
            m_IndicatorList.Add(new C_IndicatorVolume());
            m_IndicatorList.Add(new C_IndicatorTrueRange());
            m_IndicatorList.Add(new C_IndicatorEMA());
            m_IndicatorList.Add(new C_IndicatorMA());
            m_IndicatorList.Add(new C_IndicatorADX());
            m_IndicatorList.Add(new C_IndicatorDX());
            m_IndicatorList.Add(new C_IndicatorPDI());
            m_IndicatorList.Add(new C_IndicatorMDI());
            m_IndicatorList.Add(new C_IndicatorRoC());
            m_IndicatorList.Add(new C_IndicatorMomentum());
            m_IndicatorList.Add(new C_IndicatorWilliamsPR());
            m_IndicatorList.Add(new C_IndicatorStDev());

            //financial management service
            m_IndicatorProfit = new C_IndicatorProfit(mr_Depot, mr_Account);
            // The same profit instance is kept in a field so UpdateValue can be driven through
            // IndicatorProfit while the list holds it for name lookup.
            m_IndicatorList.Add(m_IndicatorProfit);
            m_IndicatorList.Add(new C_IndicatorAccount(mr_Account));
            m_IndicatorList.Add(new C_IndicatorDepot(mr_Depot));

            m_IndicatorList.Add(new C_IndicatorRealHigh());
            m_IndicatorList.Add(new C_IndicatorRealLow());
            m_IndicatorList.Add(new C_IndicatorCloseFrom());
            m_IndicatorList.Add(new C_IndicatorOpenFrom());
            m_IndicatorList.Add(new C_IndicatorHighFrom());
            m_IndicatorList.Add(new C_IndicatorLowFrom());
            m_IndicatorList.Add(new C_IndicatorVolumeFrom());
            m_IndicatorList.Add(new C_IndicatorLoad());
            m_IndicatorList.Add(new C_IndicatorCorrelation());
            m_IndicatorList.Add(new C_IndicatorNewHighNewLowIndex());
            // Every depot-bound and account-bound item shares the mr_Depot and mr_Account
            // references from above. Orders added by one function are therefore visible to the
            // depot indicators and the profit sum.
            m_IndicatorList.Add(new C_IndicatorSecurityProfit(mr_Depot));

            m_SignalList.Add(new C_SignalRelHigh());
            m_SignalList.Add(new C_SignalRelLow());
            m_SignalList.Add(new C_SignalNewHigh());
            m_SignalList.Add(new C_SignalNewLow());
            m_SignalList.Add(m_SignalTempRelHigh);
            m_SignalList.Add(m_SignalTempRelLow);
            m_SignalList.Add(new C_SignalBullishDivergence());
            m_SignalList.Add(new C_SignalBearishDivergence());
            m_SignalList.Add(new C_SignalEnterLong());
            m_SignalList.Add(new C_SignalCloseLong());
            m_SignalList.Add(new C_SignalEnterShort());
            m_SignalList.Add(new C_SignalCloseShort());
            m_SignalList.Add(new C_SignalLoad());
            m_SignalList.Add(new C_SignalFirstDayOfWeek());
            m_SignalList.Add(new C_SignalLastDayOfWeek());
            m_SignalList.Add(new C_SignalFirstDayOfMonth());
            m_SignalList.Add(new C_SignalLastDayOfMonth());

            m_FunctionList.Add(new C_FunctionAbs());
            m_FunctionList.Add(new C_FunctionFloor());
            m_FunctionList.Add(new C_FunctionMaxValue());
            m_FunctionList.Add(new C_FunctionMinValue());
            m_FunctionList.Add(new C_FunctionHighValue());
            m_FunctionList.Add(new C_FunctionLowValue());
            m_FunctionList.Add(new C_FunctionValueFromIndikatorAtSignal());
            m_FunctionList.Add(new C_FunctionTrendChannelGradient());
            m_FunctionList.Add(new C_FunctionTrendChannelLength());
            m_FunctionList.Add(new C_FunctionTrendChannelCount());
            m_FunctionList.Add(new C_FunctionCombinedTrendChannelCount());
            m_FunctionList.Add(new C_FunctionCombinedTrendChannelValue());
            m_FunctionList.Add(new C_FunctionAbort());
            m_FunctionList.Add(new C_FunctionDayIndex());
            m_FunctionList.Add(new C_FunctionSecurityName());
            m_FunctionList.Add(new C_FunctionSecuritySymbol());
            m_FunctionList.Add(new C_FunctionPast());
            m_FunctionList.Add(new C_FunctionPastWithNaNs());
            m_FunctionList.Add(new C_FunctionSqrt());
            m_FunctionList.Add(new C_FunctionConcat());
            m_FunctionList.Add(new C_FunctionR2C());

            m_FunctionList.Add(new C_Function__Test());
            m_FunctionList.Add(new C_Function__Test1());
            m_FunctionList.Add(new C_FunctionTrace());

            m_FunctionList.Add(new C_FunctionMid());
            m_FunctionList.Add(new C_FunctionLeft());
            m_FunctionList.Add(new C_FunctionRight());
            m_FunctionList.Add(new C_FunctionTolower());
            m_FunctionList.Add(new C_FunctionToupper());
            m_FunctionList.Add(new C_FunctionStringLength());
            m_FunctionList.Add(new C_FunctionCompareNoCase());

            m_FunctionList.Add(new C_FunctionPeriodsSinceSignal());

            //financial management
            m_FunctionList.Add(new C_FunctionSecurityCount(mr_Depot));
            m_FunctionList.Add(new C_FunctionLongCount(mr_Depot));
            m_FunctionList.Add(new C_FunctionShortCount(mr_Depot));
            m_FunctionList.Add(new C_FunctionDepotValue(mr_Depot));
            m_FunctionList.Add(new C_FunctionAccountValue(mr_Account));

            m_FunctionList.Add(new C_FunctionLog());
            m_FunctionList.Add(new C_FunctionLog10());
            m_FunctionList.Add(new C_FunctionPow());

            m_FunctionList.Add(new C_FunctionOpenTomorrow());

            m_FunctionList.Add(new C_FunctionSaveSignal());
            m_FunctionList.Add(new C_FunctionSaveIndicator());
            m_FunctionList.Add(new C_FunctionGetDocPath());
            m_FunctionList.Add(new C_FunctionGetDocName());
            m_FunctionList.Add(new C_FunctionExtend());

            m_FunctionList.Add(new C_FunctionOrderCount(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderType(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderMaxQuote(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderMinQuote(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderSymbol(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderSecurityCount(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderAdd(mr_Depot));
            m_FunctionList.Add(new C_FunctionOrderDelete(mr_Depot));

            m_FunctionList.Add(new C_FunctionValueStore(mr_Depot));
            m_FunctionList.Add(new C_FunctionValueGet(mr_Depot));
            m_FunctionList.Add(new C_FunctionValueCount(mr_Depot));
            m_FunctionList.Add(new C_FunctionValueGetByIndex(mr_Depot));
            m_FunctionList.Add(new C_FunctionValueSymbolGetByIndex(mr_Depot));

            m_FunctionList.Add(new C_Function_xq());
            m_FunctionList.Add(new C_FunctionLinearRegression_b());

            // Add-in items are appended after all built-ins, in the order the add-in directory
            // lists them.
            C_DirectoryAddIns hDirAddIns = new C_DirectoryAddIns();
            C_RuntimeFunctionList hFunctionList = hDirAddIns.FunctionList;
            C_RuntimeIndicatorList hIndicatorList = hDirAddIns.IndicatorList;
            C_RuntimeSignalList hSignalList = hDirAddIns.SignalList;

            for (int i = 0; i < hFunctionList.Count; i++)
                m_FunctionList.Add(hFunctionList[i]);

            for (int i = 0; i < hSignalList.Count; i++)
                m_SignalList.Add(hSignalList[i]);

            for (int i = 0; i < hIndicatorList.Count; i++)
                m_IndicatorList.Add(hIndicatorList[i]);
        }
        #endregion

        /// <summary>
        /// Builds the global signal list on first access. If the indicator list does not exist yet,
        /// it also triggers that build and loads add-ins once for both. For example, on a first
        /// call here, m_GlobalSignalList is already assigned when GlobalIndicatorList runs, so that
        /// getter skips its own add-in load. Control then returns here to add the add-in indicators
        /// and signals.
        /// </summary>
        public static C_Interpreter_SignalList GlobalSignalList
        {
            get
            {
                if (m_GlobalSignalList == null)
                {
                    m_GlobalSignalList = new C_Interpreter_SignalList();
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalRelHigh()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalRelLow()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalNewHigh()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalNewLow()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalTempRelHigh()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalTempRelLow()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalBullishDivergence()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalBearishDivergence()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalEnterLong()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalCloseLong()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalEnterShort()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalCloseShort()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalLoad()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalFirstDayOfWeek()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalLastDayOfWeek()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalFirstDayOfMonth()));
                    m_GlobalSignalList.Add(new C_Interpreter_Signal(new C_SignalLastDayOfMonth()));

                    // Assigning m_GlobalSignalList before this check is what stops the indicator
                    // getter from recursing back into this one.
                    if (m_GlobalIndicatorList == null)
                    {
                        C_DirectoryAddIns hDirAddIns = new C_DirectoryAddIns();
                        GlobalIndicatorList.AddRuntimeIndicatorList(hDirAddIns.IndicatorList);
                        m_GlobalSignalList.AddRuntimeSignalList(hDirAddIns.SignalList);
                    }
                }
                return m_GlobalSignalList;
            }
        }

        /// <summary>
        /// Mirror of GlobalSignalList. Whichever getter runs first loads the add-in directory, and
        /// the other sees its counterpart already assigned and skips the load.
        /// </summary>
        public static C_Interpreter_IndicatorList GlobalIndicatorList
        {
            get
            {
                if (m_GlobalIndicatorList == null)
                {
                    m_GlobalIndicatorList = new C_Interpreter_IndicatorList();
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorOpen()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorClose()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorHigh()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorLow()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorVolume()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorTrueRange()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorEMA()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorMA()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorDX()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorADX()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorPDI()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorMDI()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorRoC()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorMomentum()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorWilliamsPR()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorStDev()));

                    //financial management service
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorProfit(null, null)));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorAccount(null)));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorDepot(null)));

                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorRealHigh()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorRealLow()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorCloseFrom()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorOpenFrom()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorHighFrom()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorLowFrom()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorVolumeFrom()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorLoad()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorCorrelation()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorNewHighNewLowIndex()));
                    m_GlobalIndicatorList.Add(new C_Interpreter_Indicator(new C_IndicatorSecurityProfit(null)));

                    // On a first call here, GlobalSignalList is entered while
                    // m_GlobalIndicatorList is already set. It then builds only its built-ins, and
                    // the add-in signals are added afterwards by this branch.
                    if (m_GlobalSignalList == null)
                    {
                        C_DirectoryAddIns hDirAddIns = new C_DirectoryAddIns();
                        m_GlobalIndicatorList.AddRuntimeIndicatorList(hDirAddIns.IndicatorList);
                        GlobalSignalList.AddRuntimeSignalList(hDirAddIns.SignalList);
                    }
                }
                return m_GlobalIndicatorList;
            }
        }

        public void SetSignalRuntimeContainer(C_SignalRuntimeContainer rSignalRuntimeContainer_)
        {
            m_TradingSystemData.SetSignalRuntimeContainer(rSignalRuntimeContainer_);
        }

        #region DataBridge

        internal C_RuntimeTradingSystemData GetTradingSystemData()
        {
            return m_TradingSystemData;
        }

        public C_Depot Depot
        {
            get
            {
                return mr_Depot;
            }
        }

        public C_Account Account
        {
            get
            {
                return mr_Account;
            }
        }

        /// <summary>
        /// Stores the chart properties on the copied data and sets mb_ChartPropertiesSet, which
        /// nothing in this class reads.
        /// </summary>
        public void SetChartAdjustmentsSplitterProps(C_ChartProperties rChartProperties_)
        {
            m_TradingSystemData.SetChartProperties(rChartProperties_);
            mb_ChartPropertiesSet = true;
        }
        #endregion

        #region Get

        /// <summary>
        /// Lookup goes through the list built by Link, so this returns null before Link has run.
        /// </summary>
        public C_RuntimeFunction GetFunction(string rName_)
        {
            if (m_FunctionAndVariableList != null) return m_FunctionAndVariableList.GetFunction(rName_);
            return null;
        }
        #endregion

        public C_RuntimeIndicatorList IndicatorList
        {
            get
            {
                return m_IndicatorList;
            }
        }

        public C_RuntimeSignalList SignalList
        {
            get
            {
                return m_SignalList;
            }
        }

        public C_RuntimeFunctionList FunctionList
        {
            get
            {
                return m_FunctionList;
            }
        }

        public C_SignalTempRelHigh SignalTempRelHigh
        {
            get
            {
                return m_SignalTempRelHigh;
            }
        }

        public C_SignalTempRelLow SignalTempRelLow
        {
            get
            {
                return m_SignalTempRelLow;
            }
        }

        public C_IndicatorProfit IndicatorProfit
        {
            get
            {
                return m_IndicatorProfit;
            }
        }

        #region Link

        /// <summary>
        /// Clears earlier errors and starts a fresh name list at the internal-item level. Names and
        /// parameters are registered for every list before any list is linked, so each Link call
        /// runs with all of those names already registered.
        /// </summary>
        public bool Link(bool bTestSystem_)
        {
            m_Interpreter_LinkErrors.Clear();
            m_FunctionAndVariableList = new C_RuntimeFunctionAndVariableList(m_Interpreter_LinkErrors);

            try
            {
                m_FunctionAndVariableList.NewFunctionLevel(E_FunctionEnvironment.InternalItem);
                m_IndicatorList.LinkNamesAndParameter(m_FunctionAndVariableList);
                m_SignalList.LinkNamesAndParameter(m_FunctionAndVariableList);
                m_FunctionList.LinkNamesAndParameter(m_FunctionAndVariableList);
                m_TradingSystemData.LinkNamesAndParameter(m_FunctionAndVariableList);

                m_IndicatorList.Link(m_FunctionAndVariableList);
                m_SignalList.Link(m_FunctionAndVariableList);
                m_FunctionList.Link(m_FunctionAndVariableList);
                m_TradingSystemData.Link(m_FunctionAndVariableList);
                // Chart properties are linked only for a chart run. For a test system they are
                // skipped, and IsLinkWithExternalRefsOK checks the trading system values instead.
                if (!bTestSystem_) { m_TradingSystemData.ChartProperties.Link(m_FunctionAndVariableList); }
            }
            catch (System.Exception hException)
            {
                // Null-reference and type-load exceptions propagate to the caller. Every other
                // exception is recorded as a link error with its message.
                if (hException is System.NullReferenceException) throw hException;
                if (hException is System.TypeLoadException) throw hException;
                GetLinkErrorList().Add(new C_Interpreter_Error(hException.Message));
            }

            // With no errors this is true without the external check. With errors, the result is
            // whatever IsLinkWithExternalRefsOK returns.
            return GetLinkErrorList().Count <= 0 || IsLinkWithExternalRefsOK(bTestSystem_);
        }

        public bool IsLinkWithExternalRefsOK(bool bTestSystem_)
        {
            C_RuntimeItemMap hRuntimeItemMap = new C_RuntimeItemMap();
            // A fresh item map is used on each call. Test systems are checked through their
            // values, and charts through their chart properties.
            if (bTestSystem_) return GetTradingSystemData().GetTradingSystemValues().IsLinkWithExternalRefsOK(hRuntimeItemMap);
            return GetTradingSystemData().ChartProperties.IsLinkWithExternalRefsOK(hRuntimeItemMap);
        }
        #endregion

        #region SetEnvironment

        public void SetEnvironment(E_InterpreterErrorEnvironment eEnvironment_, string rString_)
        {
            m_Interpreter_LinkErrors.SetEnvironment(eEnvironment_, rString_);
        }

        public void SetEnvironmentString(string rString_)
        {
            m_Interpreter_LinkErrors.SetEnvironmentString(rString_);
        }
        #endregion

        #region GetLinkErrorList

        public List<C_Interpreter_Error> GetLinkErrorList()
        {
            return m_Interpreter_LinkErrors.GetLinkErrorList();
        }
        #endregion

        #region ResultChange

        /// <summary>
        /// Works on the trading system data passed in, not on this context's copy. It uses a
        /// separate name list so each splitter property can register for result changes by name.
        /// </summary>
        public void RegisterForChartResultChanges(C_TradingSystemData rTradingSystemData_)
        {
            C_FunctionAndVariableList hFunctionAndVariableList = new C_FunctionAndVariableList();
            rTradingSystemData_.LinkNamesAndParameterForUpdate(hFunctionAndVariableList);

            foreach (C_ChartAdjustmentsSplitterProps hProps in rTradingSystemData_.ChartProperties.GetSplitterProperties())
                hProps.RegisterForResultChanges(hFunctionAndVariableList);
        }
        #endregion
    }
    #endregion
}
