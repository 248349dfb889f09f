/*
 * Holds the settings of one chart splitter pane: its height and a list of chart adjustments,
 * wrapped in an absorber that is added as a child item. It also acts as an editor of trading
 * system items. It registers itself with items so that change, delete, child-added and replace
 * notifications reach it. Change and replace notifications, and delete or child-added ones at
 * level 1, post a relink and update to the chart panel once SetChartView has supplied one.
 * Registered items are tracked in a map so that UnregisterForResultChanges and Dispose can detach
 * from all of them. State is stored two ways: as named ISerializable values, and in buffer form as
 * the adjustments list followed by the height, which the copy constructor reuses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    internal sealed class C_ChartAdjustmentsSplitterProps : C_TradingSystemItem, I_TradingSystemItemEditor, ISerializable
    {

        #region Attribute

        /// <summary>
        /// The absorber is given this instance as owner and is the object placed in m_Childs;
        /// GetChartAdjustmentsList unwraps it to the list itself, which is what both serialization
        /// paths store.
        /// </summary>
        private C_ChartAdjustmentsListAbsorber m_ChartAdjustmentsList;
        /// <summary>
        /// Not serialized; the field initializer gives a fresh empty map in every constructor,
        /// including the deserialization one, so registrations never survive a save and load.
        /// </summary>
        [NonSerialized]
        private C_TradingSystemItemMap m_EditorRegisteredTradingSystemItems = new C_TradingSystemItemMap();
        private Int32 mi_SplitterHeight;

        /// <summary>
        /// Null until SetChartView is called; every notification handler checks it before posting
        /// to the panel.
        /// </summary>
        [NonSerialized]
        private C_ChartPanel mp_ChartView;
        [NonSerialized]
        private Int32 mi_SplitterNumber;
        #endregion

        #region Konstruktor
        public C_ChartAdjustmentsSplitterProps()
            : base(null, E_TradingSystemType.ChartAdjustmentsSplitterProps)
        {
            // A new pane starts with a height of 100.
            this.mi_SplitterHeight = 100;
            this.m_ChartAdjustmentsList = new C_ChartAdjustmentsListAbsorber(this);
            this.m_Childs.Add(this.m_ChartAdjustmentsList);
        }

        /// <summary>
        /// Copies through a memory buffer: the source writes its list and height, and this instance
        /// reads them back into the list of the absorber that this() created.
        /// </summary>
        public C_ChartAdjustmentsSplitterProps(C_ChartAdjustmentsSplitterProps rSrc_)
            : this()
        {
            C_MemorySerialisator MemSer = new C_MemorySerialisator();
            rSrc_.DataToBuffer(MemSer);
            this.DataFromBuffer(MemSer.Reader);
        }

        public C_ChartAdjustmentsSplitterProps(I_SerializeRead rBuffer_)
            : this()
        {
            this.DataFromBuffer(rBuffer_);
        }

        /// <summary>
        /// Counterpart of GetObjectData: reads the height and list under the same names, wraps the
        /// list in a new absorber and adds it as a child, as the default constructor does.
        /// </summary>
        public C_ChartAdjustmentsSplitterProps(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
            this.mi_SplitterHeight = info_.GetInt32("mi_SplitterHeight");
            this.m_ChartAdjustmentsList = new C_ChartAdjustmentsListAbsorber(this, (C_ChartAdjustmentsList)info_.GetValue("m_ChartAdjustmentsList", typeof(C_ChartAdjustmentsList)));
            this.m_Childs.Add(this.m_ChartAdjustmentsList);
        }

        public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            base.GetObjectData(info_, context_);
            info_.AddValue("mi_SplitterHeight", this.mi_SplitterHeight);
            info_.AddValue("m_ChartAdjustmentsList", this.m_ChartAdjustmentsList.GetChartAdjustmentsList());
        }

        /// <summary>
        /// Detaches from every registered item before base disposal, so no registered item keeps
        /// this editor as a listener.
        /// </summary>
        internal override void Dispose(Int32 iLevel_)
        {
            this.UnregisterForResultChanges();
            base.Dispose(iLevel_);
        }

        internal override C_TradingSystemItem CloneMe()
        {
            return new C_ChartAdjustmentsSplitterProps(this);
        }

        #endregion

        #region Zugriff
        public void SetChartView(C_ChartPanel pChartView_)
        {
            this.mp_ChartView = pChartView_;
        }

        public C_ChartPanel ChartPanel
        {
            get { return (this.mp_ChartView); }
        }

        /// <summary>
        /// Unlike delete and child-added, a change reposts whatever its level, provided a panel is
        /// set.
        /// </summary>
        public void TradingSystemItemChanged(C_TradingSystemItem pTradingSystemItem_, I_TradingSystemItemEditor pSender_, Int32 iChangedID_)
        {
            if (this.mp_ChartView != null)
            {
                this.mp_ChartView.PostRelinkAndUpdateChartView(iChangedID_);
            }
        }

        /// <summary>
        /// The deleted item is unregistered at any level, but the view is only relinked for level
        /// 1.
        /// </summary>
        public void TradingSystemItemDeleted(C_TradingSystemItem pTradingSystemItem_, Int32 iLevel_, Int32 iChangedID_)
        {
            this.UnRegisterForUpdate(pTradingSystemItem_);

            if (iLevel_ == 1 && (this.mp_ChartView != null))
            {
                this.mp_ChartView.PostRelinkAndUpdateChartView(iChangedID_);
            }
        }

        public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, Int32 iLevel_, Int32 iChangedID_)
        {
            // Registers the new child with this editor so that its later changes arrive here.
            rChild_.RegisterForUpdateRecursiv(this);
            if (iLevel_ == 1 && (this.mp_ChartView != null))
            {
                this.mp_ChartView.PostRelinkAndUpdateChartView(iChangedID_);
            }
        }

        public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, Int32 iChangedID_)
        {
            this.UnRegisterForUpdate(rOldItem_);
            this.RegisterForUpdate(rNewItem_);
            if (this.mp_ChartView != null)
            {
                this.mp_ChartView.PostRelinkAndUpdateChartView(iChangedID_);
            }
        }

        /// <summary>
        /// Only items that accept the registration are recorded in the map; a false result means
        /// nothing was recorded.
        /// </summary>
        public Boolean RegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            if (pTradingSystemItem_.RegisterForUpdate(this))
            {
                this.m_EditorRegisteredTradingSystemItems.Insert(pTradingSystemItem_);
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Removes the item from the map even if it never accepted registration.
        /// </summary>
        public void UnRegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            pTradingSystemItem_.UnRegisterForUpdate(this);
            this.m_EditorRegisteredTradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
        }

        public C_ChartAdjustmentsList GetChartAdjustmentsList()
        {
            return (this.m_ChartAdjustmentsList.GetChartAdjustmentsList());
        }

        internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            C_ChartAdjustmentsSplitterPropsForm.PropertiesDlg(this, pParent_);
        }

        internal Int32 SplitterNumber
        {
            get { return (this.mi_SplitterNumber); }
            set { this.mi_SplitterNumber = value; }
        }


        public Int32 GetSplitterHeight()
        {
            return (this.mi_SplitterHeight);
        }

        public void SetSplitterHeight(Int32 iValue_)
        {
            this.mi_SplitterHeight = iValue_;
        }
        #endregion

        #region Serialisierung
        /// <summary>
        /// Writes the list and then the height; DataFromBuffer must read in the same order or the
        /// height is taken from list data.
        /// </summary>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            this.GetChartAdjustmentsList().DataToBuffer(rBuffer_);
            rBuffer_.Write(this.mi_SplitterHeight);
        }

        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            this.GetChartAdjustmentsList().DataFromBuffer(rBuffer_);
            this.mi_SplitterHeight = rBuffer_.ReadInt();
        }
        #endregion

        #region Ergebnisermittlung
        /// <summary>
        /// Tells each tracked item to drop this editor, then empties the map so a second call does
        /// nothing.
        /// </summary>
        public void UnregisterForResultChanges()
        {
            foreach (KeyValuePair<Int32, C_TradingSystemItem> rValueHolder in this.m_EditorRegisteredTradingSystemItems)
            {
                rValueHolder.Value.UnRegisterForUpdate(this);
            }
            this.m_EditorRegisteredTradingSystemItems.Clear();
        }

        public void RegisterForResultChanges(C_FunctionAndVariableList rFunctionAndVariableList_)
        {
            this.GetChartAdjustmentsList().RegisterForResultChangesRecursiv(this, rFunctionAndVariableList_, false);
        }
        #endregion
    }
}
