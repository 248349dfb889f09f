/*
 * Holds the fifteen expressions that configure a trading system: entry and close filters for long
 * and short trades, entry and leave security counts and costs, four quote bounds, an end-of-day
 * filter, and the test start and end. C_ValueFactory builds each one from the buffer in a fixed
 * order, and each is registered as a child in that same order. Link wraps the base linking in the
 * InValues error environment and then sets NotSpecified again.
 */
using Privibex.Resources;

namespace Privibex {
    internal sealed class C_RuntimeTradingSystemValues : C_RuntimeItem {
        private C_RuntimeExpression m_EnterSecuritiesCountValue;
        private C_RuntimeExpression m_EnterCostsValue;
        private C_RuntimeExpression m_LeaveCostsValue;
        private C_RuntimeExpression m_MaxEnterQuote;
        private C_RuntimeExpression m_MinEnterQuote;
        private C_RuntimeExpression m_MaxLeaveQuote;
        private C_RuntimeExpression m_MinLeaveQuote;
        private C_RuntimeExpression m_LeaveSecuritiesCountValue;
        private C_RuntimeExpression m_SecurityTestStart;
        private C_RuntimeExpression m_SecurityTestEnd;
        private C_RuntimeExpression m_EnterLongFilter;
        private C_RuntimeExpression m_CloseLongFilter;
        private C_RuntimeExpression m_EnterShortFilter;
        private C_RuntimeExpression m_CloseShortFilter;

        /// <summary>
        /// Read thirteenth from the buffer, between the quote bounds and the test range.
        /// </summary>
        private C_RuntimeExpression m_EndOfDayFilter;

        #region constructor
        /// <summary>
        /// The buffer layout is set by this read sequence, not by the order of the field
        /// declarations: four trade filters, the two security counts, the two costs, the four quote
        /// bounds, the end-of-day filter, then the test start and end.
        /// </summary>
        public C_RuntimeTradingSystemValues(I_SerializeRead rBuffer_) : base("IDS_TRADING_SYSTEM_VALUES", E_TradingSystemType.TradingSystemValue) {
            m_EnterLongFilter = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_CloseLongFilter = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_EnterShortFilter = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_CloseShortFilter = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_EnterSecuritiesCountValue = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_LeaveSecuritiesCountValue = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_EnterCostsValue = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_LeaveCostsValue = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_MaxEnterQuote = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_MinEnterQuote = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_MaxLeaveQuote = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_MinLeaveQuote = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_EndOfDayFilter = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_SecurityTestStart = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_SecurityTestEnd = C_ValueFactory.GetNewValueRuntime(rBuffer_);

            // Als Childs bekanntgeben
            m_Childs.Add(m_EnterLongFilter);
            // Children are added in the same order as they were read, so walking the children
            // visits them in buffer order.
            m_Childs.Add(m_CloseLongFilter);
            m_Childs.Add(m_EnterShortFilter);
            m_Childs.Add(m_CloseShortFilter);
            m_Childs.Add(m_EnterSecuritiesCountValue);
            m_Childs.Add(m_LeaveSecuritiesCountValue);
            m_Childs.Add(m_EnterCostsValue);
            m_Childs.Add(m_LeaveCostsValue);
            m_Childs.Add(m_MaxEnterQuote);
            m_Childs.Add(m_MinEnterQuote);
            m_Childs.Add(m_MaxLeaveQuote);
            m_Childs.Add(m_MinLeaveQuote);
            m_Childs.Add(m_EndOfDayFilter);
            m_Childs.Add(m_SecurityTestStart);
            m_Childs.Add(m_SecurityTestEnd);
        }
        #endregion constructor

        #region methodes

        /// <summary>
        /// Each accessor returns the stored expression object itself.
        /// </summary>
        public C_RuntimeExpression GetEnterSecuritiesCountValue() {
            return m_EnterSecuritiesCountValue;
        }

        public C_RuntimeExpression GetLeaveSecuritiesCountValue() {
            return m_LeaveSecuritiesCountValue;
        }

        public C_RuntimeExpression GetEnterCostsValue() {
            return m_EnterCostsValue;
        }

        public C_RuntimeExpression GetLeaveCostsValue() {
            return m_LeaveCostsValue;
        }

        public C_RuntimeExpression GetMaxEnterQuote() {
            return m_MaxEnterQuote;
        }

        public C_RuntimeExpression GetMinEnterQuote() {
            return m_MinEnterQuote;
        }

        public C_RuntimeExpression GetMaxLeaveQuote() {
            return m_MaxLeaveQuote;
        }

        public C_RuntimeExpression GetMinLeaveQuote() {
            return m_MinLeaveQuote;
        }

        public C_RuntimeExpression GetSecurityTestStart() {
            return m_SecurityTestStart;
        }

        public C_RuntimeExpression GetSecurityTestEnd() {
            return m_SecurityTestEnd;
        }

        public C_RuntimeExpression GetEnterLongFilter() {
            return m_EnterLongFilter;
        }

        public C_RuntimeExpression GetCloseLongFilter() {
            return m_CloseLongFilter;
        }

        public C_RuntimeExpression GetEnterShortFilter() {
            return m_EnterShortFilter;
        }

        public C_RuntimeExpression GetCloseShortFilter() {
            return m_CloseShortFilter;
        }

        public C_RuntimeExpression GetEndOfDayFilter() {
            return m_EndOfDayFilter;
        }

        // Algorithmus mita allem Vorgaengern verbinden und auf Validitaet pruefen
        public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) {
            // The environment is set before the base call, so errors created while the children
            // link run under InValues.
            rFunctionAndVariableList_.SetEnvironment(E_InterpreterErrorEnvironment.InValues, "");
            bool bResult = base.Link(rFunctionAndVariableList_);
            // Sets NotSpecified afterwards rather than any environment that was active before.
            rFunctionAndVariableList_.SetEnvironment(E_InterpreterErrorEnvironment.NotSpecified, "");
            return bResult;
        }
        #endregion methodes
    }
}
