/*
 * Runtime container for chart-adjustment entries and a splitter height, both read from a
 * serialized buffer. The constructor reads a child count, then that many children through the
 * chart-adjustments factory, then the height. SplitterNumber is not read from the buffer and must
 * be set by the caller. Link links each entry once and reports errors tagged with the entry's
 * position.
 */
namespace Privibex
{
    internal sealed class C_RuntimeChartAdjustmentsSplitterProps : C_RuntimeItem
    {
        private int mi_SplitterHeight = 0;
        private int mi_SplitterNumber;

        public C_RuntimeChartAdjustmentsSplitterProps(I_SerializeRead rBuffer_)
            : base(null, E_TradingSystemType.ChartAdjustmentsSplitterProps)
        {
            // The read order (count, children, height) must match the writer.
            int iChildNumber = rBuffer_.ReadInt();

            for (int i = 0; i < iChildNumber; i++)
            {
                m_Childs.Add(C_ChartAdjustmentsFactory.GetNewChartAdjustmentsRuntime(rBuffer_));
            }

            mi_SplitterHeight = rBuffer_.ReadInt();
        }

        #region Properties

        public int Count
        {
            get { return m_Childs.Count; }
        }

        public C_RuntimeChartAdjustments this[int iIndex_]
        {
            get { return (C_RuntimeChartAdjustments)m_Childs[iIndex_]; }
        }

        public void Append(C_RuntimeChartAdjustments rChartAdjustments_)
        {
            m_Childs.Add(rChartAdjustments_);
        }

        #region internal

        internal int SplitterNumber
        {
            get { return mi_SplitterNumber; }
            set { mi_SplitterNumber = value; }
        }
        #endregion

        #endregion

        public int GetSplitterHeight()
        {
            return mi_SplitterHeight;
        }
        public void SetSplitterHeight(int iValue_)
        {
            mi_SplitterHeight = iValue_;
        }

        #region Linking

        /// <summary>
        /// The result is cached: once mb_IsLinked is set, later calls return the stored outcome
        /// without relinking.
        /// </summary>
        public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
        {
            if (mb_IsLinked)
            {
                return mb_LinkOK;
            }

            if (mb_IsLinked)
            {
                return mb_LinkOK;
            }

            mb_LinkOK = false;

            bool bReturnValue = true;
            // Cleared before the entries are linked.
            rFunctionAndVariableList_.FunctionEnvironment = E_FunctionEnvironment.NoEnvironment;
            
            // Each entry's link errors get the current prefix plus a numbered element text, and
            // the old prefix is restored afterwards. A failure does not stop the loop. Example:
            // with three entries where the second fails, the third is still linked and the result
            // is false.
            for(int i=0;i<Count;i++)
            {
                string strArrayElement = Privibex.Resources.C_RM.GetString("IDS_CHART_ELEMENT_NUMBER");
                strArrayElement = string.Format(strArrayElement, (i+1));
                string strCurrentLinkErrorPrefix = rFunctionAndVariableList_.GetLinkErrorPrefix();
                strArrayElement = strCurrentLinkErrorPrefix + strArrayElement;
                rFunctionAndVariableList_.SetLinkErrorPrefix(strArrayElement);
                bReturnValue = (!this[i].Link(rFunctionAndVariableList_))?false:bReturnValue;
                rFunctionAndVariableList_.SetLinkErrorPrefix(strCurrentLinkErrorPrefix);
            }

            mb_LinkOK = bReturnValue;
            mb_IsLinked = true;
            return mb_LinkOK;
        }

        #endregion
    }
}
