/*
 * Carries out the insertion of a new splitter pane next to an existing one, as a temporary item
 * whose buffer methods do nothing. Properties records the existing pane's index in the parent
 * chart's splitter list, registers with the parent and the new pane, and opens the new pane's
 * properties with this item as parent. InsertChartAdjustmentsSplitterProps finishes the job: it
 * unregisters, splits the height and inserts the new pane above or below, then disposes this item.
 * Until then, delete and child-added notifications keep the stored index in step with the list,
 * and deleting the new pane abandons the operation.
 */
using System;

namespace Privibex
{
    internal sealed class C_CreateChartPanel : C_TradingSystemItem, I_TradingSystemItemEditor
    {
        private C_ChartAdjustmentsSplitterProps mr_SplitProps;
        private Int32 mi_SplitPropsIndex;
        private C_ChartProperties mr_Parent;
        private Boolean mb_Above;
        private C_ChartAdjustmentsSplitterProps mr_NewProps;

        public C_CreateChartPanel(C_ChartAdjustmentsSplitterProps rSplitProps_, Boolean bAbove_, C_ChartAdjustmentsSplitterProps rNewProps_)
            : base(null, E_TradingSystemType.InvalidTradingSystemItem)
        {
            this.mr_SplitProps = rSplitProps_;
            this.mb_Above = bAbove_;
            this.mr_NewProps = rNewProps_;
        }

        internal override void DataToBuffer(I_SerializeWrite Buffer_)
        {
        }

        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
        }

        internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            // The parent must be a C_ChartProperties; the cast throws otherwise.
            this.mr_Parent = (C_ChartProperties)pParent_;
            this.mi_SplitPropsIndex = this.mr_Parent.GetSplitterProperties().IndexOf(this.mr_SplitProps);

            this.mr_Parent.RegisterForUpdate(this);
            this.mr_NewProps.RegisterForUpdate(this);
            this.mr_NewProps.Properties(this, eTradingSystemItemEditorFunction_);
        }

        public void InsertChartAdjustmentsSplitterProps()
        {
            this.mr_Parent.UnRegisterForUpdate(this);
            this.mr_NewProps.UnRegisterForUpdate(this);

            // Subtracts 7 before halving with integer division; for example, a pane of 100 gives
            // (100 - 7) / 2 = 46.
            Int32 iSplitterHeight = (this.mr_SplitProps.GetSplitterHeight() - 7) / 2;

            this.mr_NewProps.SetSplitterHeight(iSplitterHeight);
            // Reads the new pane's value back, so both panes end up with the same height, 46 in
            // the example.
            this.mr_SplitProps.SetSplitterHeight(this.mr_NewProps.GetSplitterHeight());

            this.mr_SplitProps.ChartPanel.ChartForm.mb_SaveSpiltterHeightByCreate = true;

            // Above inserts at the existing pane's index and pushes it down; below inserts after
            // it. For index 2, that is position 2 or 3.
            this.mr_Parent.GetSplitterProperties().Insert(this.mb_Above ? this.mi_SplitPropsIndex : this.mi_SplitPropsIndex + 1, this.mr_NewProps);
            this.Dispose(1);
        }

        public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, Int32 iChangedID_)
        {
        }

        public void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, Int32 iLevel_, Int32 iChangedID_)
        {
            // Unregisters from whatever item was deleted before checking its type.
            rTradingSystemItem_.UnRegisterForUpdate(this);

            if (rTradingSystemItem_ is C_ChartAdjustmentsSplitterProps)
            {
                // If the new pane itself is deleted, the insertion is dropped: this item detaches
                // from the parent and disposes itself.
                if (Object.ReferenceEquals(rTradingSystemItem_, this.mr_NewProps))
                {
                    this.mr_Parent.UnRegisterForUpdate(this);
                    this.Dispose(1);
                    return;
                }
                else
                {
                    if (Object.ReferenceEquals(rTradingSystemItem_, this.mr_SplitProps))
                    {
                        // If the tracked pane was deleted, the index is clamped to the last entry
                        // and the pane now there is tracked instead. For example, with three panes
                        // and index 2, deleting it leaves a count of 2 and gives index 1.
                        while (this.mi_SplitPropsIndex >= this.mr_Parent.GetSplitterProperties().Count)
                        {
                            this.mi_SplitPropsIndex--;
                        }
                        this.mr_SplitProps = (C_ChartAdjustmentsSplitterProps)this.mr_Parent.GetSplitterProperties()[this.mi_SplitPropsIndex];
                    }
                    else
                    {
                        // Another pane was removed, so the tracked pane may have shifted; its
                        // index is looked up again.
                        this.mi_SplitPropsIndex = this.mr_Parent.GetSplitterProperties().IndexOf(this.mr_SplitProps);
                    }
                }
            }
        }

        public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, Int32 iChangedID_)
        {
        }

        public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, Int32 iLevel_, Int32 iChangedID_)
        {
            if (rChild_ is C_ChartAdjustmentsSplitterProps)
            {
                // An inserted splitter can move the tracked pane, so its index is recomputed.
                this.mi_SplitPropsIndex = this.mr_Parent.GetSplitterProperties().IndexOf(this.mr_SplitProps);
            }
        }

        /// <summary>
        /// Always refuses, so nothing is recorded as registered under this item.
        /// </summary>
        public Boolean RegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
        {
            return (false);
        }

        public void UnRegisterForUpdate(C_TradingSystemItem rTradingSystemItem_)
        {
        }
    }
}
