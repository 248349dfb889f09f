/*
 * A tree view that edits a hierarchy of trading system items. It builds one node per item under
 * the root supplied through SetTradingSystemItem, tagging each node with its item. It registers
 * with the items so that the model's change, child-added, replacement and deletion callbacks
 * rebuild or patch the matching nodes. It adds a context menu, keyboard shortcuts and drag and
 * drop, and these pass copy, cut, paste, delete and drop requests to the items themselves. The
 * mouse, drag-over and drop handlers are attached only by Initialize, so call Initialize before
 * drag and drop can work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RalvoZa;
using Privibex.Resources;
using Privibex.Controls;
using Microsoft.VisualBasic;

namespace Privibex
{
    /// <summary>
    /// Class <c>C_TradingSystemItemTreeCtrl</c>.
    /// </summary>
    internal class C_TradingSystemItemTreeCtrl : TreeView, I_TradingSystemItemEditor
    {
        /// <summary>
        /// Holds the root item; BuildTree and GetTradingSystemItem() read the tree's root item from
        /// it.
        /// </summary>
        protected C_TradingSystemItemAbsorber mp_TradingSystemItemAbsorber;
        /// <summary>
        /// The node under the left mouse button when it went down; it is the drag source while a
        /// drag is pending or running, and null otherwise.
        /// </summary>
        protected TreeNode                    mp_DoDragDropNode;
        /// <summary>
        /// Client position where the left button went down; X is set to -1 after a drag or
        /// mouse-up, so no drag can start until the next press.
        /// </summary>
        protected Point                       m_DragStartPos;
        /// <summary>
        /// TickCount at drag enter or at the last auto-scroll step; On_DragOver measures elapsed
        /// time against it to pace scrolling.
        /// </summary>
        protected int                         mi_DragEnterTickCount = -1;
        /// <summary>
        /// Number of auto-scroll steps since the pointer entered the scroll band;
        /// C_DragAndDrop.GetScrollTimeDiff turns it into the delay before the next step.
        /// </summary>
        protected int                         mi_ScrollCount;
        /// <summary>
        /// Every item this control is registered with, so that Dispose can unregister from each
        /// one.
        /// </summary>
        protected C_TradingSystemItemMap      m_TradingSystemItems;
        /// <summary>
        /// Non-null only while a drag started here is running; it collects nodes removed during the
        /// drop so that the final move-delete can skip a node that is already gone.
        /// </summary>
        protected ArrayList                   mp_DeletedItems;

        /// <summary>
        /// Context menu shared by all nodes; ContextMenu_Popup updates its items each time it
        /// opens.
        /// </summary>
        private ContextMenuStrip      m_ContextMenu;
        private ToolStripMenuItem     m_PropertiesMenuItem;
        private ToolStripMenuItem     m_NewMenuItem;
        private ToolStripMenuItem     m_DeleteMenuItem;
        private ToolStripMenuItem     m_CopyMenuItem;
        private ToolStripMenuItem     m_CutMenuItem;
        private ToolStripMenuItem     m_PasteMenuItem;

        /// <summary>
        /// Creates the empty item map and the context menu with its shortcut keys, and hooks the
        /// key, popup, drag-leave and drag-enter events.
        /// </summary>
        public C_TradingSystemItemTreeCtrl(): base()
        {
            mp_TradingSystemItemAbsorber = null;
            mp_DoDragDropNode            = null;
            m_TradingSystemItems         = new C_TradingSystemItemMap();

            m_ContextMenu = new ContextMenuStrip();

            // Create the shortcut menu.
            m_PropertiesMenuItem = new ToolStripMenuItem(C_RM.GetString("IDS_PROPERTIES_CONTEXTMENU"), global::Privibex.Eusdoni.FileNew, new EventHandler(Properties_Clicked));
                                   
            // The text of the New item is replaced at popup time by the name the selected item's
            // list factory supplies.
            m_NewMenuItem        = new ToolStripMenuItem(C_RM.GetString("IDS_NEW_DRAG_ITEM"), null, new EventHandler(New_Clicked));
            m_NewMenuItem.ShortcutKeys   = Keys.Insert;
            m_NewMenuItem.ShowShortcutKeys = true;

            m_DeleteMenuItem     = new ToolStripMenuItem(C_RM.GetString("IDM_DELETE"),              global::Privibex.Eusdoni.EditDelete,  new EventHandler(Delete_Clicked));
            m_DeleteMenuItem.ShortcutKeys   = Keys.Delete;
            m_DeleteMenuItem.ShowShortcutKeys = true;

            m_CopyMenuItem       = new ToolStripMenuItem(C_RM.GetString("IDS_COPY_CONTEXTMENU"),    global::Privibex.Eusdoni.EditCopy,    new EventHandler(Copy_Clicked));
            m_CopyMenuItem.ShortcutKeys   = Keys.C | Keys.Control;
            m_CopyMenuItem.ShowShortcutKeys = true;

            m_CutMenuItem        = new ToolStripMenuItem(C_RM.GetString("IDS_CUT_CONTEXTMENU"),     global::Privibex.Eusdoni.EditCut,     new EventHandler(Cut_Clicked)); 
            m_CutMenuItem.ShortcutKeys   = Keys.X | Keys.Control;
            m_CutMenuItem.ShowShortcutKeys = true;

            m_PasteMenuItem      = new ToolStripMenuItem(C_RM.GetString("IDS_PASTE_CONTEXTMENU"),   global::Privibex.Eusdoni.EditPaste,  new EventHandler(Paste_Clicked));
            m_PasteMenuItem.ShortcutKeys   = Keys.V | Keys.Control;
            m_PasteMenuItem.ShowShortcutKeys = true;

            m_ContextMenu.Items.Add(m_PropertiesMenuItem);
            m_ContextMenu.Items.Add(new ToolStripSeparator());
            m_ContextMenu.Items.Add(m_NewMenuItem);
            m_ContextMenu.Items.Add(new ToolStripSeparator());
            m_ContextMenu.Items.Add(m_DeleteMenuItem);
            m_ContextMenu.Items.Add(m_CopyMenuItem);
            m_ContextMenu.Items.Add(m_CutMenuItem);
            m_ContextMenu.Items.Add(m_PasteMenuItem);

            // Items are enabled or disabled in ContextMenu_Popup, which runs on Opened.
            this.ContextMenuStrip  = m_ContextMenu;
            m_ContextMenu.Opened  += new EventHandler(this.ContextMenu_Popup);
            this.KeyDown          += new KeyEventHandler(this.On_KeyDown);

            // Add handler for drag events.
            this.DragLeave        += new EventHandler(this.On_DragLeave);
            this.DragEnter        += new DragEventHandler(this.On_DragEnter);
        }

        /// <summary>
        /// Most Important methode to terminate any resource allocation.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Unregisters from every item in the map, whether or not disposing is true, so that
            // items hold no callbacks to a dead control.
            foreach(KeyValuePair<int, C_TradingSystemItem> Item in m_TradingSystemItems)
            {
                Item.Value.UnRegisterForUpdate(this);
            }
            m_TradingSystemItems.Clear();
            if(disposing)
            {
                // The menu and image list are created by this class, so only they are disposed
                // here.
                m_ContextMenu.Dispose();
                if(ImageList != null) ImageList.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <inheritdoc/>
        public void TradingSystemItemChanged(C_TradingSystemItem pTradingSystemItem_,
                                             I_TradingSystemItemEditor pSender_,
                                             int iChangedID_)
        {
            // Rebuilds the item's node and its subtree in place; nothing happens if the item is
            // not shown.
            TreeNode pNode = FindTradingSystemItem(pTradingSystemItem_);
            if(pNode != null) ReplaceItem(pNode, pTradingSystemItem_);
        }

        /// <inheritdoc/>
        public void TradingSystemItemDeleted(C_TradingSystemItem pTradingSystemItem_, int iLevel_, int iChangedID_)
        {
            // Only drops the registration; the node itself is removed by Delete or by a rebuild.
            m_TradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
            pTradingSystemItem_.UnRegisterForUpdate(this);
        }

        /// <inheritdoc/>
        public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, 
                               int iLevel_, int iChangedID_)
        {
            // Expects the parent to be shown in the tree. Absorber children sit before list
            // children under a node, so the list index is shifted by the absorber count. Example:
            // with 2 absorbers and the new child at list index 1, idx becomes 3 and the node goes
            // after Nodes[2].
            TreeNode pNode = FindTradingSystemItem(rParent_);
            C_TradingSystemItem pItem = pNode.Tag as C_TradingSystemItem;
            C_TradingSystemItemList pList = pItem.GetTradingSystemItemList();
            int idx = pList.IndexOf(rChild_);
            List<C_TradingSystemItemAbsorber> ChildList = pItem.GetChildList();
            if(ChildList != null) idx += ChildList.Count;

            // An index of 0 passes null, which InsertItem takes to mean 'insert as first child'.
            InsertItem(rChild_, pNode, idx==0?null:pNode.Nodes[idx-1]);

            // Auto expand branch to show newly added items or move items.
            if (pNode.IsExpanded==false) pNode.Expand();

            // Registers with the new child and its descendants so that their later changes reach
            // this tree.
            rChild_.RegisterForUpdateRecursiv(this);
        }

        /// <inheritdoc/>
	    public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
        {
            // The map entry is dropped first; FindTradingSystemItem searches the nodes, not the
            // map, so the old item is still found.
            m_TradingSystemItems.RemoveTradingSystemItem(rOldItem_);
            TreeNode pNode = FindTradingSystemItem(rOldItem_);

            if(pNode != null)
            {
                ReplaceItem(pNode, rNewItem_);
                rNewItem_.RegisterForUpdateRecursiv(this);
                rOldItem_.UnRegisterForUpdate(this);
            }
        }

        /// <inheritdoc/>
        public bool RegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            // The item is recorded in the map only when it accepts the registration, so the map
            // lists exactly the registrations Dispose must undo.
            if(pTradingSystemItem_.RegisterForUpdate(this) == true)
            {
                m_TradingSystemItems.Insert(pTradingSystemItem_);
                return true;
            }
            else return false;
        }

        /// <inheritdoc/>
        public void UnRegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            // Unregisters from the item itself before forgetting it in the map.
            pTradingSystemItem_.UnRegisterForUpdate(this);
            m_TradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
        }


        /// <summary>
        /// Attached only from Initialize. AllowDrop makes the tree a drop target, and HideSelection
        /// false keeps the selected node highlighted while focus is elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            this.AllowDrop = true;
            this.HideSelection = false;
            this.MouseDown    += new MouseEventHandler(this.On_MouseDown);
            this.MouseUp      += new MouseEventHandler(this.On_MouseUp);
            this.DragOver     += new DragEventHandler(this.On_DragOver);
            this.DoubleClick  += new EventHandler(this.OnDoubleClick);
            this.MouseMove    += new MouseEventHandler(this.On_MouseMove);
            this.DragDrop     += new DragEventHandler(this.On_DragDrop);
            this.GiveFeedback += new GiveFeedbackEventHandler(this.On_GiveFeedback);
        }

        /// <inheritdoc/>
        public void SetTradingSystemItem(C_TradingSystemItemAbsorber rTradingSystemItemAbsorber_)
        {
            // Replaces the root and rebuilds the whole tree from it.
            mp_TradingSystemItemAbsorber = rTradingSystemItemAbsorber_;
            BuildTree();
        }

        /// <inheritdoc/>
        public C_TradingSystemItem GetSelectedTradingSystemItem()
        {
            // Returns null when nothing is selected.
            if(SelectedNode != null) return GetTradingSystemItem(SelectedNode);
            return null;
        }

        /// <inheritdoc/>
        public void Initialize()
        {
            // An existing image list means Initialize has already run; returning here avoids
            // attaching the event handlers twice.
            if(ImageList != null) return;

            InitializeComponent();
            ImageList = new ImageList();
            // The order of these icons fixes the indexes returned by GetImageIndex; a new icon
            // must be appended, and both places must be kept in step.
            ImageList.Images.Add(C_RM.GetIcon("IDI_VALUES_TREE"));                 //  0;
            ImageList.Images.Add(C_RM.GetIcon("IDI_FILTER_TREE"));                 //  1;
            ImageList.Images.Add(C_RM.GetIcon("IDI_VALUE_TREE"));                  //  2;
            ImageList.Images.Add(C_RM.GetIcon("IDI_USER_ELEMENTS_TREE"));          //  3;
            ImageList.Images.Add(C_RM.GetIcon("IDI_VARIABLE_LIST_TREE"));          //  4;
            ImageList.Images.Add(C_RM.GetIcon("IDI_FUNCTION_LIST_TREE"));          //  5;

            ImageList.Images.Add(C_RM.GetIcon("IDI_VARIABLE_TREE"));               //  6;
            ImageList.Images.Add(C_RM.GetIcon("IDI_FUNCTION_TREE"));               //  7;
            ImageList.Images.Add(C_RM.GetIcon("IDI_INDICATOR_TREE"));              //  8;
            ImageList.Images.Add(C_RM.GetIcon("IDI_SIGNAL_TREE"));                 //  9;
        }

        /// <inheritdoc/>
        public static int GetImageIndex(C_TradingSystemItem rTradingSystemItem_)
        {
            // Maps an item type to an icon index in the list built by Initialize. The function,
            // indicator and signal lists share icon 5, and every variable type uses icon 6.
            switch(rTradingSystemItem_.GetTradingSystemItemType())
            {
                case E_TradingSystemType.TradingSystemValue:           return 0;
                case E_TradingSystemType.Filter_Expression:            return 1;
                case E_TradingSystemType.InterpreterExpression_Value:  return 2;
                case E_TradingSystemType.TradingSystemUserItems:       return 3;
                case E_TradingSystemType.Interpreter_VariableList:     return 4;
                case E_TradingSystemType.Interpreter_FunctionList:     return 5;
                case E_TradingSystemType.Interpreter_IndicatorList:    return 5;
                case E_TradingSystemType.Interpreter_SignalList:       return 5;

                case E_TradingSystemType.Variable_Boolean:             return 6;
                case E_TradingSystemType.Variable_Integer:             return 6;
                case E_TradingSystemType.Variable_Real:                return 6;
                case E_TradingSystemType.Variable_Indicator:           return 6;
                case E_TradingSystemType.Variable_Signal:              return 6;
                case E_TradingSystemType.Variable_String:              return 6;

                case E_TradingSystemType.Interpreter_Function:         return 7;
                case E_TradingSystemType.Interpreter_Indicator:        return 8;
                case E_TradingSystemType.Interpreter_Signal:           return 9;
            }
            // Types not listed fall back to icon 0.
            return 0;
        }

        /// <inheritdoc/>
        public bool IsExpanded(TreeNode hItem_)
        {
            return hItem_.IsExpanded;
        }

        /// <inheritdoc/>
        public bool IsExpandedAndHasChildren(TreeNode hItem_)
        {
            // A collapsed node or a node with no children gives false.
            return (hItem_.Nodes.Count > 0 && hItem_.IsExpanded);
        }

        /// <inheritdoc/>
        public C_TradingSystemItem GetTradingSystemItem(TreeNode hItem_)
        {
            if(hItem_ == null) return null;
            // A direct cast: every node is created by InsertItem, which stores a
            // C_TradingSystemItem in Tag.
            return (C_TradingSystemItem)hItem_.Tag;
        }

        /// <inheritdoc/>
        public void ReplaceItem(TreeNode hItem_, C_TradingSystemItem rTradingSystemItem_)
        {
            // Records the parent, the previous sibling, and the expanded and selected state before
            // the node is removed, so that the new node can take the same place and state.
            TreeNode hParent     = hItem_.Parent;
            TreeNode hInsertAfter= hItem_.PrevNode;
            bool bExpanded = hItem_.IsExpanded;
            bool bSelected = hItem_.IsSelected;

            // During a drag the removed node and its descendants are recorded, so that the
            // move-delete after DoDragDrop can recognise them.
            if(mp_DeletedItems != null)
            {
                AddDeletedItemsRekursiv(hItem_);
            }

            hItem_.Remove();

            // With no previous sibling hInsertAfter is null, which puts the new node first, where
            // the old one was.
            TreeNode hNewItem = InsertItem(rTradingSystemItem_, hParent, hInsertAfter);

            if(bExpanded == true) hNewItem.Expand();
            if(bSelected == true) SelectedNode = hNewItem;
        }

        /// <inheritdoc/>
        public void ExpandRekursiv(TreeNode hItem_)
        {
            hItem_.Expand();

            foreach(TreeNode hChildItem in hItem_.Nodes)
            {
                ExpandRekursiv(hChildItem);
            }
        }

        /// <inheritdoc/>
        public void UnRegisterRekursiv(TreeNode Node_)
        {
            // Unregisters the node's item, then those of the whole subtree below it.
            UnRegisterForUpdate(GetTradingSystemItem(Node_));

            foreach(TreeNode Node in Node_.Nodes)
            {
                UnRegisterRekursiv(Node);
            }
        }

        /// <inheritdoc/>
        public TreeNode FindTradingSystemItem(C_TradingSystemItem pTradingSystemItem_, TreeNode Node_)
        {
            // Matches by reference and searches depth first, returning the first node that carries
            // this item, or null.
            if(object.ReferenceEquals(Node_.Tag, pTradingSystemItem_))
            {
                return Node_;
            }

            foreach(TreeNode Node in Node_.Nodes)
            {
                TreeNode FoundItem = FindTradingSystemItem(pTradingSystemItem_, Node);
                if(FoundItem != null)
                {
                    return FoundItem;
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public TreeNode FindTradingSystemItem(C_TradingSystemItem pTradingSystemItem_)
        {
            // Searches each top-level subtree in turn.
            foreach(TreeNode Node in Nodes)
            {
                TreeNode FoundItem = FindTradingSystemItem(pTradingSystemItem_, Node);
                if(FoundItem != null)
                {
                    return FoundItem;
                }
            }
            return null;
        }

        /// <inheritdoc/>
        public bool IsPastePossible()
        {
            C_TradingSystemItem pItem = GetSelectedTradingSystemItem();
            if(pItem == null) return false;

            // Asks the selected item whether the clipboard data could be moved inside it; only a
            // Move answer counts as pasteable.
            return pItem.DropPossible(C_Clipboard.GetDataObject(), 0, DragDropEffects.Move, E_DragPosition.DD_INSIDE, null) == DragDropEffects.Move;
        }

        /// <inheritdoc/>
        public bool IsDeletePossible()
        {
            if(this.SelectedNode == null) return false;
            // The root node has no parent and cannot be deleted.
            if(this.SelectedNode.Parent == null) return false;

            C_TradingSystemItem pParentItem      = GetTradingSystemItem(this.SelectedNode.Parent);
            C_TradingSystemItemList pParentList  = pParentItem.GetTradingSystemItemList();

            // Only nodes that sit in the parent's item list can be deleted; absorber children are
            // not in that list, so they give false.
            if(   (pParentList != null )
               && (pParentList.IndexOf(GetTradingSystemItem(this.SelectedNode)) >= 0 )
              )  return true;
            return false;
        }

#region PRIVATE_PROTECTED_INTERFACE

        /// <summary>
        /// Unregisters from every shown item and clears the nodes, then inserts the root and its
        /// subtree, expands it and registers with it recursively. It needs a non-null root item
        /// from the absorber.
        /// </summary>
        protected void BuildTree()
        {
            foreach(TreeNode Node in Nodes)
            {
                UnRegisterRekursiv(Node);
            }
            Nodes.Clear();
            TreeNode pNode = InsertItem(GetTradingSystemItem(), null, null);
            pNode.Expand();
            GetTradingSystemItem().RegisterForUpdateRecursiv(this);
        }

        /// <summary>
        /// Adds the node, then each descendant depth first, to the list of nodes removed during the
        /// current drag.
        /// </summary>
        protected void AddDeletedItemsRekursiv(TreeNode hItem_)
        {
            mp_DeletedItems.Add(hItem_);

            foreach(TreeNode hChildItem in hItem_.Nodes)
            {
                AddDeletedItemsRekursiv(hChildItem);
            }
        }
        /// <summary>
        /// Creates a node for the item and places it among hParent_'s children, or at top level
        /// when hParent_ is null. It then appends the absorber children first and the list items
        /// after them; ChildAdded relies on this order to compute indexes.
        /// </summary>
        protected TreeNode InsertItem(C_TradingSystemItem rTradingSystemItem_, TreeNode hParent_, TreeNode hInsertAfter_)
        {
            int iImage = GetImageIndex(rTradingSystemItem_);
            string strName;
            // A non-empty absorber TreePrefix gives a label of the form prefix, colon and space,
            // then the name; otherwise the label is the plain name.
            if(rTradingSystemItem_.GetTradingSystemItemAbsorber() != null && rTradingSystemItem_.GetTradingSystemItemAbsorber().TreePrefix != "")
            {
                strName = rTradingSystemItem_.GetTradingSystemItemAbsorber().TreePrefix + ": " + rTradingSystemItem_.Name;
            }
            else
            {
                strName = rTradingSystemItem_.Name;
            }
            TreeNode hNode = new TreeNode(strName, iImage, iImage);
            TreeNodeCollection pChilds = (hParent_ == null) ? Nodes : hParent_.Nodes;
            if(pChilds.Count == 0) 
            {
                pChilds.Add(hNode);
            }
            else
            {
                // A null hInsertAfter_ puts the node first. When hInsertAfter_ is the last child
                // the node is appended; otherwise it goes just after hInsertAfter_.
                if(hInsertAfter_ == null) 
                {
                    pChilds.Insert(0, hNode);
                }
                else if(hInsertAfter_.Index == pChilds.Count - 1) 
                {
                    pChilds.Add(hNode);
                }
                else
                {
                    pChilds.Insert(hInsertAfter_.Index + 1, hNode);
                }
            }
            // Tag is set before the children are built, so every node in the subtree carries its
            // item.
            hNode.Tag = rTradingSystemItem_;

            List<C_TradingSystemItemAbsorber> ChildList = rTradingSystemItem_.GetChildList();
            if(ChildList != null)
            {
                foreach(C_TradingSystemItemAbsorber Child in ChildList)
                {
                    // Passing LastNode each time appends the absorber children in their list
                    // order.
                    InsertItem(Child.GetTradingSystemItem(), hNode, hNode.LastNode);
                }
            }

            C_TradingSystemItemList pList = rTradingSystemItem_.GetTradingSystemItemList();

            // List items go after the absorber children.
            if(pList!=null) InsertList(pList, hNode, hNode.LastNode);
            return hNode;
        }
        protected void InsertList(C_TradingSystemItemList rList_, TreeNode hParent_, TreeNode hInsertAfter_)
        {
            Int32 count = rList_.Count;
            for(Int32 index = 0; index < count; ++index)
            {
                // Each inserted node becomes the anchor for the next one, so the items keep their
                // list order after hInsertAfter_.
                hInsertAfter_ = InsertItem(rList_[index], hParent_, hInsertAfter_);
            }
        }

        /// <summary>
        /// Classifies a point against the node's row: within 4 pixels of the bottom edge means
        /// after, within 4 pixels of the top edge means before, and anything else means inside.
        /// Example: with Top 100 and Bottom 116, Y 113 is after, Y 103 is before and Y 108 is
        /// inside.
        /// </summary>
        protected static E_DragPosition PointBetweenChilds(TreeNode hItem_, Point Point_)
        {
            Rectangle ItemRect = hItem_.Bounds;
            if(Point_.Y > ItemRect.Bottom - 4)
            {
                return E_DragPosition.DD_AFTER;
            }
            if(Point_.Y < ItemRect.Top + 4)
            {
                return E_DragPosition.DD_BEFORE;
            }
            return E_DragPosition.DD_INSIDE;
        }
        protected void Delete(TreeNode hItem_)
        {
            // While a drag is running, a node already recorded as removed is skipped, and a node
            // being deleted has its subtree recorded.
            if(mp_DeletedItems != null) 
            {
                if(mp_DeletedItems.IndexOf(hItem_) >= 0) return;
                AddDeletedItemsRekursiv(hItem_);
            }
            C_TradingSystemItem pItem    = GetTradingSystemItem(hItem_);
            TreeNode            hParent  = hItem_.Parent;

            // Without a parent, or without a parent list holding the item, nothing is deleted.
            if(hParent == null) return;

            C_TradingSystemItem pParentItem = GetTradingSystemItem(hParent);
            C_TradingSystemItemList pParentList = pParentItem.GetTradingSystemItemList();

            if(pParentList == null) return;

            Int32 iIndex = pParentList.IndexOf(pItem);
            if(iIndex >= (Int32)0)
            {
                // Removes the item from the parent's list in the model, then removes the node from
                // the tree.
                pParentList.DeleteAt(iIndex);
                hItem_.Remove();
            }
        }

        /// <summary>
        /// Walks the nodes in display order, starting at the given node, and returns the first one
        /// whose bottom lies below the client area. It tries the node, then its children if
        /// expanded, then the following siblings, then the siblings after each ancestor. It returns
        /// null when everything below fits.
        /// </summary>
        protected TreeNode FirstInvisibleBottomNode(TreeNode rTreeNode_)
        {
            if(rTreeNode_ == null) return null;

            Rectangle ItemRectangle = rTreeNode_.Bounds;
            Rectangle ClientArea    = ClientRectangle;

            if(ItemRectangle.Bottom > ClientArea.Bottom) return rTreeNode_;

            {
                TreeNode hFoundNode = null;
                if(rTreeNode_.IsExpanded == true)
                {
                    foreach(TreeNode Node in rTreeNode_.Nodes)
                    {
                        hFoundNode = FirstInvisibleBottomNode(Node);
                        if(hFoundNode != null) return hFoundNode;
                    }
                }
                // The recursion on NextNode also covers all later siblings, and their expanded
                // children, in turn.
                hFoundNode = FirstInvisibleBottomNode(rTreeNode_.NextNode);
                if(hFoundNode != null) return hFoundNode;

                for(TreeNode pLoopItem = rTreeNode_.Parent; pLoopItem != null; pLoopItem = pLoopItem.Parent)
                {
                    hFoundNode = FirstInvisibleBottomNode(pLoopItem.NextNode);
                    if(hFoundNode != null) return hFoundNode;
                }
                return null;
            }
        }

        /// <summary>
        /// Opens the item's properties dialog, passing the parent item (null for the root), only if
        /// the item has such a dialog.
        /// </summary>
        protected void Properties(TreeNode hItem_)
        {
            C_TradingSystemItem pItem = GetTradingSystemItem(hItem_);
            C_TradingSystemItem pParentItem = GetTradingSystemItem(hItem_.Parent);

            if(pItem.IsPropertiesDlgPresent() == true)
            {
                pItem.Properties(pParentItem, E_TradingSystemItemEditorFunction.EditItem);
            }
        }

        public C_TradingSystemItem GetTradingSystemItem()
        {
            // Returns null until SetTradingSystemItem has supplied an absorber.
            if(mp_TradingSystemItemAbsorber == null) return null;

            return mp_TradingSystemItemAbsorber.GetTradingSystemItem();
        }

        /// <summary>
        /// Returns true when the node is the drag source or lies below it, by walking up the
        /// parents; outside a drag it is always false.
        /// </summary>
        protected bool IsTradingSystemItemParent(TreeNode hItem_)
        {
            if(mp_DoDragDropNode == null) return false;

            while(hItem_ != null)
            {
                if(object.ReferenceEquals(hItem_, mp_DoDragDropNode) == true)
                {
                    return true;
                }
                hItem_ = hItem_.Parent;
            }
            return false;
        }
#endregion

#region PUBLIC_METHODS
        /// <summary>
        /// Needs a selected node. Returns the list factory's name for a new entry, or null when the
        /// selected item has no list.
        /// </summary>
        public string GetNewMenuName()
        {
            C_TradingSystemItem pItem      = GetSelectedTradingSystemItem();
            C_TradingSystemItemList pList = pItem.GetTradingSystemItemList();
            if(pList == null) return null;

            return pList.GetListFactory().GetNewMenuName();
        }

        /// <summary>
        /// Needs a selected node; the menu keeps this item disabled when nothing is selected.
        /// </summary>
        internal void Properties_Clicked(object sender, EventArgs e)
        {
            C_TradingSystemItem pTradingSystemItem = GetSelectedTradingSystemItem();

            pTradingSystemItem.Properties(GetTradingSystemItem(SelectedNode.Parent),
                                          E_TradingSystemItemEditorFunction.EditItem);
        }

        /// <summary>
        /// Needs a selected item that has a list; both callers check the list, or rely on the menu
        /// being disabled.
        /// </summary>
        public void New_Clicked(object sender, EventArgs e)
        {
            TreeNode pNode = SelectedNode;
            C_TradingSystemItem pTradingSystemItem = GetTradingSystemItem(pNode);
            TreeNode hInsertAfter = null;
            if(pTradingSystemItem.GetChildList() != null)
            foreach(C_TradingSystemItemAbsorber pChild in pTradingSystemItem.GetChildList())
            {
                if(hInsertAfter == null)
                {
                    hInsertAfter = pNode.Nodes[0];
                }
                else
                {
                    hInsertAfter = hInsertAfter.NextNode;
                }
            }
            C_TradingSystemItemList pList = pTradingSystemItem.GetTradingSystemItemList();
            for(Int32 i = 0; i < pList.Count; i++)
            {
                if(hInsertAfter == null)
                {
                    hInsertAfter = pNode.Nodes[0];
                }
                else
                {
                    hInsertAfter = hInsertAfter.NextNode;
                }
            }
            // The new item is created through the list factory of the selected item's list, with
            // the selected item as its parent.
            pList.GetListFactory().GetNewTradingSystemItem(pTradingSystemItem);
        }

        /// <summary>
        /// Delete does nothing for the root or for nodes that are not in the parent's list.
        /// </summary>
        internal void Delete_Clicked(object sender, EventArgs e)
        {
            if(SelectedNode != null)
            {
                Delete(SelectedNode);
            }
        }

        internal void Copy_Clicked(object sender, EventArgs e)
        {
            C_TradingSystemItem pTradingSystemItem = GetSelectedTradingSystemItem();
            if(pTradingSystemItem == null) return;

            // The item object and its name are both stored, so the data can be read back either as
            // the item or as plain text.
            DataObject pDataObject = new DataObject();
            pDataObject.SetData(pTradingSystemItem);
            pDataObject.SetData(pTradingSystemItem.Name);
            C_Clipboard.SetDataObject(pDataObject);
        }

        public void Cut_Clicked(object sender, EventArgs e)
        {
            // Copies before deleting, so the clipboard still holds the item once the node and
            // model entry are gone.
            Copy_Clicked(sender, e);
            Delete_Clicked(sender, e);
        }

        public void Paste_Clicked(object sender, EventArgs e)
        {
            C_TradingSystemItem pTradingSystemItem = GetSelectedTradingSystemItem();
            if(pTradingSystemItem == null) return;

            IDataObject pDataObject = C_Clipboard.GetDataObject();

            // Pastes inside the selected item as a copy; the item itself decides whether and how
            // to take the data.
            pTradingSystemItem.Drop(pDataObject, 0, DragDropEffects.Copy, E_DragPosition.DD_INSIDE, null);
        }

        internal bool IsPropertiesPossible()
        {
            C_TradingSystemItem Item = GetSelectedTradingSystemItem();
            if(Item == null) return false;

            return  Item.IsPropertiesDlgPresent();
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // With no selection every item is disabled, and the later code, which assumes an item,
            // is skipped.
            if(SelectedNode == null)
            {
                m_PropertiesMenuItem.Enabled = false;
                m_NewMenuItem.Enabled        = false;
                m_DeleteMenuItem.Enabled     = false;
                m_CopyMenuItem.Enabled       = false;
                m_CutMenuItem.Enabled        = false;
                m_PasteMenuItem.Enabled      = false;
                return;
            }

            C_TradingSystemItem Item = GetSelectedTradingSystemItem();

            m_PropertiesMenuItem.Enabled = Item.IsPropertiesDlgPresent();

            C_TradingSystemItemList pList = Item.GetTradingSystemItemList();
            // The New item is enabled only for items with a list, and its text comes from that
            // list's factory.
            if(pList == null)
            {
                m_NewMenuItem.Enabled = false;
                m_NewMenuItem.Text    = C_RM.GetString("IDS_NEW_DRAG_ITEM");
            }
            else
            {
                m_NewMenuItem.Enabled = true;
                m_NewMenuItem.Text    = pList.GetListFactory().GetNewMenuName();
            }

            bool bDeletePossible = IsDeletePossible();
            m_DeleteMenuItem.Enabled = bDeletePossible;
            // Any selected item can be copied; Cut is enabled under the same condition as Delete.
            m_CopyMenuItem.Enabled   = true;
            m_CutMenuItem.Enabled    = bDeletePossible;
            m_PasteMenuItem.Enabled  = IsPastePossible();
        }


        private void On_MouseDown(object sender, MouseEventArgs e)
        {
            // Select item under cursor before TreeViewMenu_Popup is called.
            if(e.Button == MouseButtons.Right)
            {
                TreeNode hItem = GetNodeAt(e.X, e.Y);
                SelectedNode = hItem;
            }
            if(e.Button == MouseButtons.Left)
            {
                // Records a possible drag source; the drag itself starts only in On_MouseMove
                // after enough movement.
                mp_DoDragDropNode   = GetNodeAt(e.X, e.Y);
                if(mp_DoDragDropNode != null) 
                {
                    m_DragStartPos.X = e.X;
                    m_DragStartPos.Y = e.Y;
                }
            }
        }

        private void On_MouseUp(object sender, MouseEventArgs e)
        {
            // End dragging
            if(e.Button == MouseButtons.Left)
            {
                // X set to -1 marks that no press is pending, so On_MouseMove will not start a
                // drag.
                mp_DoDragDropNode  = null;
                m_DragStartPos.X = -1;
            }
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if(SelectedNode == null) return;

            Properties(SelectedNode);
        }

        private void On_MouseMove(object sender, MouseEventArgs e)
        {
            if(mp_DoDragDropNode != null) 
            {
                // Only movement of more than 5 pixels, counted as horizontal plus vertical
                // distance, starts a drag. Example: from (10,10) to (13,13) is 6, so it starts.
                if(m_DragStartPos.X == -1) return;
                if(Math.Abs(m_DragStartPos.X - e.X) + Math.Abs(m_DragStartPos.Y - e.Y) > 5)
                {
                    DragDropEffects AllowedEffect = DragDropEffects.Copy;
                    // Move is offered only when the source's parent has a list, since Delete can
                    // remove the node from there after a move.
                    if(   (mp_DoDragDropNode.Parent != null)
                        &&(GetTradingSystemItem(mp_DoDragDropNode.Parent).GetTradingSystemItemList() != null))
                    {
                        AllowedEffect |= DragDropEffects.Move;
                    }
                    // The list is created before DoDragDrop, which does not return until the drag
                    // ends, so nodes replaced or deleted during a drop inside this tree are
                    // recorded.
                    mp_DeletedItems = new ArrayList();
                    C_DragAndDrop.mp_GiveFeedbackCursor = null;
                    DragDropEffects DoDragDropResult = DoDragDrop(mp_DoDragDropNode.Tag, AllowedEffect);

                    C_DragAndDrop.mp_GiveFeedbackCursor = null;

                    // After a Move the source node is deleted here. If the drop already removed
                    // it, Delete finds it in mp_DeletedItems and does nothing.
                    if((DoDragDropResult & DragDropEffects.Move) != 0 && (AllowedEffect & DragDropEffects.Move) != 0 )
                    {
                        Delete(mp_DoDragDropNode);
                    }
                    // Resets the drag state so that a later move needs a new press.
                    mp_DoDragDropNode = null;
                    m_DragStartPos.X  =-1;
                    mp_DeletedItems.Clear();
                    mp_DeletedItems   = null;
                }
            }
        }

        private void On_DragOver(object sender, DragEventArgs e)
        {
            // Clears the custom cursor at the start of each drag-over; On_GiveFeedback shows it
            // only if it is set again.
            C_DragAndDrop.mp_GiveFeedbackCursor = null;

            Point PointInClient = PointToClient(new Point(e.X, e.Y));

            if(Scrollable == true)
            {
                int iTickCount = System.Environment.TickCount;
                int iElapsed   = 0;
                // Elapsed time since the last scroll step or entry; when the current count is
                // below the stored one, it is counted as the distance to int.MaxValue plus the
                // current count.
                if(iTickCount >= mi_DragEnterTickCount)
                {
                    iElapsed = iTickCount - mi_DragEnterTickCount;
                }
                else
                {
                    iElapsed = int.MaxValue - mi_DragEnterTickCount + iTickCount;
                }
                int iScrollTimeDiff = C_DragAndDrop.GetScrollTimeDiff(mi_ScrollCount);

                // Within 10 pixels of the top edge, the node above the first visible one is
                // brought into view, once the delay for this step has passed.
                if(PointInClient.Y < (this.ClientRectangle.Top + 10))
                {
                    TreeNode hItem = TopNode.PrevVisibleNode; // hItem is the ItemNode above the first visible ItemNode.
                    if(hItem != null) 
                    {
                        if(iElapsed > iScrollTimeDiff && TopNode != null) 
                        {
                            hItem.EnsureVisible();
                            mi_ScrollCount++;
                            mi_DragEnterTickCount = iTickCount;
                        }
                        // While a scroll target exists the effect is Scroll and no drop is
                        // evaluated; at the top or bottom end it falls through to normal drop
                        // handling.
                        e.Effect = DragDropEffects.Scroll;
                        return;
                    }
                }
                else if(PointInClient.Y > (this.ClientRectangle.Bottom- 10))
                {
                    // Within 10 pixels of the bottom edge, the first node hidden below the client
                    // area is brought into view.
                    TreeNode hItem = FirstInvisibleBottomNode(TopNode);
                    if(hItem != null) 
                    {
                        if(iElapsed > iScrollTimeDiff && TopNode != null) 
                        {
                            hItem.EnsureVisible();
                            mi_ScrollCount++;
                            mi_DragEnterTickCount = iTickCount;
                        }
                        e.Effect = DragDropEffects.Scroll;
                        return;
                    }
                }
                else 
                {
                    // Outside both edge bands the timer restarts and the step count resets, so
                    // scrolling starts again at the first delay.
                    mi_DragEnterTickCount = iTickCount;
                    mi_ScrollCount = (Int32)0;
                }
            }

            // Empty space below the last node accepts no drop.
            TreeNode hDragOverItem = GetNodeAt(PointInClient);
            if(hDragOverItem == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            C_TradingSystemItem pTradingSystemItem = GetTradingSystemItem(hDragOverItem);

            if(object.ReferenceEquals(hDragOverItem, mp_DoDragDropNode) == true)
            {
                // Cannot drop on item being dragged!
                e.Effect = DragDropEffects.None;
                return;
            }

            // Inside means the hovered item is asked; before or after means its parent is asked,
            // with the hovered item as the reference position. A top-level node has no parent, so
            // only dropping inside it is possible.
            E_DragPosition rDragPosition = PointBetweenChilds(hDragOverItem, PointInClient);

            if(rDragPosition == E_DragPosition.DD_INSIDE)
            {
                e.Effect = pTradingSystemItem.DropPossible(e.Data, e.KeyState, e.AllowedEffect, rDragPosition, null);
            }
            else
            {
                C_TradingSystemItem pParentOfTradingSystemItem = GetTradingSystemItem(hDragOverItem.Parent);
                if(pParentOfTradingSystemItem == null)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = pParentOfTradingSystemItem.DropPossible(e.Data, e.KeyState, e.AllowedEffect, rDragPosition, pTradingSystemItem);
                }
            }
        }

        private void On_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete beeps when the selected node cannot be deleted.
            if(e.KeyCode == Keys.Delete)
            {
                if(IsDeletePossible() == false)
                {
                    Interaction.Beep();
                }
                else
                {
                    Delete_Clicked(sender, null);
                }
            }
            // Insert creates a new entry only for an item with a list; otherwise it beeps.
            if(e.KeyCode == Keys.Insert)
            {
                C_TradingSystemItem pTradingSystemitem = GetSelectedTradingSystemItem();
                if((pTradingSystemitem != null) && (pTradingSystemitem.GetTradingSystemItemList() != null))
                {
                    New_Clicked(sender, null);
                }
                else
                {
                    Interaction.Beep();
                }
                return;
            }
            // Only Control alone counts; Ctrl+X beeps when deleting is not possible, and Ctrl+C
            // and Ctrl+V are passed on without further checks.
            if(e.Modifiers == Keys.Control)
            {
                if(e.KeyCode == Keys.X)
                {
                    if(IsDeletePossible() == false)
                    {
                        Interaction.Beep();
                    }
                    else
                    {
                        Cut_Clicked(sender, null);
                    }
                    return;
                }
                if(e.KeyCode == Keys.C)
                {
                    Copy_Clicked(sender, null);
                    return;
                }
                if(e.KeyCode == Keys.V)
                {
                    Paste_Clicked(sender, null);
                }
                return;
            }
        }

        private void On_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Shows the cursor placed in C_DragAndDrop during drag-over; otherwise the system's
            // default drag cursors stay in use.
            if(C_DragAndDrop.mp_GiveFeedbackCursor != null)
            {
                e.UseDefaultCursors = false;
                Cursor.Current = C_DragAndDrop.mp_GiveFeedbackCursor;
            }
        }

        private void On_DragLeave(object sender, EventArgs e)
        {
            // Clears the custom cursor so that it does not stay in effect outside the tree.
            C_DragAndDrop.mp_GiveFeedbackCursor = null;
        }

        private void On_DragEnter(object sender, DragEventArgs e)
        {
            // Starts the auto-scroll timer and step count afresh for each drag entering the tree.
            mi_DragEnterTickCount = System.Environment.TickCount;
            mi_ScrollCount = 0;
        }

        private void On_DragDrop(object sender, DragEventArgs e)
        {
            // The effect starts as None, so any early return reports that nothing was dropped.
            e.Effect = DragDropEffects.None;

            Point PointInClient = PointToClient(new Point(e.X, e.Y));

            // Mirrors On_DragOver's target rules: no node or the drag source itself is ignored,
            // inside goes to the item, and before or after goes to its parent.
            TreeNode hDropItem = GetNodeAt(PointInClient);
            if(hDropItem == null) return;

            C_TradingSystemItem pDropItem = GetTradingSystemItem(hDropItem);

            if(object.ReferenceEquals(hDropItem, mp_DoDragDropNode) == true)
            {
                // Cannot drop on item being dragged!
                return;
            }

            E_DragPosition rDragPosition = PointBetweenChilds(hDropItem, PointInClient);

            if(rDragPosition == E_DragPosition.DD_INSIDE)
            {
                e.Effect = pDropItem.Drop(e.Data, e.KeyState, e.AllowedEffect, rDragPosition, null);
                return;
            }
            C_TradingSystemItem pParent = GetTradingSystemItem(hDropItem.Parent);
            if(pParent == null) return;

            // The parent carries out the drop, with the target item as the reference position, and
            // returns the effect it applied.
            e.Effect = pParent.Drop(e.Data, e.KeyState, e.AllowedEffect, rDragPosition, pDropItem);
        }
#endregion
    }
}
