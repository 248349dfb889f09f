/*
 * Restores the user-defined trading-system items from one serialized buffer: functions, global
 * variables, indicators, signals and .NET add-ins. It then offers lookups and name linking over
 * them. The constructors read in sequence from the same buffer, so their order must match the
 * order in which the buffer was written. Indicator and signal lookups fall back to the function
 * list when a name is not found in their own list.
 */
namespace Privibex
{
    sealed internal class C_RuntimeTradingSystemUserItems : C_RuntimeItem
    {
        private C_RuntimeFunctionList      m_FunctionList;
        private C_RuntimeVariableGlobalList m_VariableList;
        private C_RuntimeIndicatorList     m_IndicatorList;
        private C_RuntimeSignalList        m_SignalList;
        private C_NET_AddInsRuntime         m_NET_AddIns;

        /// <summary>
        /// Only the four user lists become children, in variable, function, indicator, signal
        /// order. The add-ins are reached through NET_AddIns instead.
        /// </summary>
        public C_RuntimeTradingSystemUserItems(I_SerializeRead rBuffer_) : base("IDS_TRADING_SYSTEM_USER_ELEMENTS", E_TradingSystemType.TradingSystemUserItems)
        {
            m_FunctionList  = new C_RuntimeFunctionList(rBuffer_);
            m_VariableList  = new C_RuntimeVariableGlobalList(rBuffer_);
            m_IndicatorList = new C_RuntimeIndicatorList(rBuffer_);
            m_SignalList    = new C_RuntimeSignalList(rBuffer_);
            m_NET_AddIns    = new C_NET_AddInsRuntime(rBuffer_);

            m_Childs.Add(m_VariableList);
            m_Childs.Add(m_FunctionList);
            m_Childs.Add(m_IndicatorList);
            m_Childs.Add(m_SignalList);
        }

        public C_NET_AddInsRuntime NET_AddIns { get { return m_NET_AddIns; } }

        /// <summary>
        /// Returns null only if neither the indicator list nor the function list knows the name.
        /// </summary>
        public C_RuntimeFunction GetIndicator(string rName_)
        {
            C_RuntimeFunction pResult = GetIndicatorList().GetIndicator(rName_);
            if(pResult == null)
            {                
                pResult = GetFunction(rName_);
            }
            return pResult;
        }

        /// <summary>
        /// Uses the same fallback as GetIndicator: the signal list first, then functions, and null
        /// if neither matches.
        /// </summary>
        public C_RuntimeFunction GetSignal(string rName_)
        {
            C_RuntimeFunction pResult = GetSignalList().GetSignal(rName_);
            if (pResult == null)
            {
                pResult = GetFunction(rName_);
            }
            return pResult;
        }

        public C_RuntimeFunction GetFunction(string rName_)
        {
            return GetFunctionList().GetFunction(rName_);
        }

        /// <summary>
        /// Every list is linked even if an earlier one fails, because each call sits to the left of
        /// the &amp;&amp;. Add-in items are not linked here.
        /// </summary>
        public bool LinkNamesAndParameter(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
        {
            bool bResult = GetVariableList().LinkNamesAndParameter(rFunctionAndVariableList_);
            bResult = GetFunctionList().LinkNamesAndParameter(rFunctionAndVariableList_) && bResult;
            bResult = GetIndicatorList().LinkNamesAndParameter(rFunctionAndVariableList_) && bResult;
            bResult = GetSignalList().LinkNamesAndParameter(rFunctionAndVariableList_) && bResult;

            return bResult;
        }

        public C_RuntimeFunctionList GetFunctionList()
        {
            return m_FunctionList;
        }

        public C_RuntimeVariableGlobalList GetVariableList()
        {
            return m_VariableList;
        }

        public C_RuntimeIndicatorList GetIndicatorList()
        {
            return m_IndicatorList;
        }

        public C_RuntimeSignalList GetSignalList()
        {
            return m_SignalList;
        }
    }
}
