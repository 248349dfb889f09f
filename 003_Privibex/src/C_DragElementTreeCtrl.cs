/*
 * A TreeView that mirrors a tree of drag elements. Each node's Tag holds its C_DragElement, and an
 * element's absorber-children nodes always come before the nodes of its element list.
 * SetDragElement rebuilds the tree from a root absorber and registers the control as an
 * I_DragElementEditor, so element callbacks (changed, deleted, child added, replaced) patch the
 * matching nodes. The context menu, keyboard shortcuts and drag-and-drop pass edits to the
 * elements, and the nodes follow. Initialize must run before the control is used; during a drag
 * started here, mp_DeletedItems records nodes removed by the drop so the later move-delete skips
 * them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Privibex.Controls;
using Privibex.Resources;
using RalvoZa;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_DragElementTreeCtrl.
	/// </summary>
	class C_DragElementTreeCtrl : System.Windows.Forms.TreeView, I_DragElementEditor
	{
		/// <summary>
		/// Root absorber set by SetDragElement; BuildTree takes its element as the single top-level
		/// node.
		/// </summary>
		protected C_DragElementAbsorber mp_DragElementAbsorber;
		/// <summary>
		/// Node under the last left-button press, i.e. the drag candidate; also used to refuse
		/// dropping a node onto itself.
		/// </summary>
		protected TreeNode mp_DoDragDropNode;
		/// <summary>
		/// Press position of the drag candidate; X set to -1 means no drag is pending.
		/// </summary>
		protected Point m_DragStartPos;
		/// <summary>
		/// Auto-scroll steps taken since the pointer entered an edge zone; passed to
		/// C_DragAndDrop.GetScrollTimeDiff to get the wait before the next step.
		/// </summary>
		protected int mi_ScrollCount;
		/// <summary>
		/// Tick count of the last scroll step, drag enter or non-edge DragOver; -1 until the first
		/// DragEnter.
		/// </summary>
		protected int mi_DragEnterTickCount=-1;

		/// <summary>
		/// Elements this control has registered with, kept so Dispose can unregister from each of
		/// them.
		/// </summary>
		protected C_DragElementMap m_DragElements;
		/// <summary>
		/// Non-null only while a DoDragDrop started in On_MouseMove is running; collects every node
		/// removed or replaced during that drag.
		/// </summary>
		protected ArrayList mp_DeletedItems;

		private ContextMenuStrip m_ContextMenu;
		private ToolStripMenuItem m_PropertiesMenuItem;
		private ToolStripMenuItem m_NewMenuItem;
		private ToolStripMenuItem m_DeleteMenuItem;
		private ToolStripMenuItem m_CopyMenuItem;
		private ToolStripMenuItem m_CutMenuItem;
		private ToolStripMenuItem m_PasteMenuItem;

		/// <summary>
		/// Builds the context menu and hooks key, drag-enter and drag-leave events; the mouse,
		/// drag-over, drop and feedback handlers are wired by Initialize.
		/// </summary>
		public C_DragElementTreeCtrl()
		{
			mp_DragElementAbsorber=null;
			mp_DoDragDropNode=null;
			m_DragElements=new C_DragElementMap();

			// Context-Menu
			//
			m_ContextMenu=new ContextMenuStrip();
			// Items start enabled; ContextMenu_Popup recomputes every Enabled flag each time the
			// menu opens.
			m_PropertiesMenuItem=new ToolStripMenuItem(C_RM.GetString("IDS_PROPERTIES_CONTEXTMENU"),
				global::Privibex.Eusdoni.FileNew, new System.EventHandler(this.Properties_Clicked));
			m_NewMenuItem=new ToolStripMenuItem(C_RM.GetString("IDS_NEW_DRAG_ITEM"),null,
				new System.EventHandler(this.New_Clicked));
			// On_KeyDown handles Insert, Delete and Ctrl+C/X/V itself, with the same enable checks
			// as the menu.
			m_NewMenuItem.ShortcutKeys=Keys.Insert;
			m_NewMenuItem.ShowShortcutKeys=true;
			m_DeleteMenuItem=new ToolStripMenuItem(C_RM.GetString("IDM_DELETE"),global::Privibex.Eusdoni.EditDelete,
				new System.EventHandler(this.Delete_Clicked));
			m_DeleteMenuItem.ShortcutKeys=Keys.Delete;
			m_DeleteMenuItem.ShowShortcutKeys=true;
			m_CopyMenuItem=new ToolStripMenuItem(C_RM.GetString("IDS_COPY_CONTEXTMENU"),global::Privibex.Eusdoni.EditCopy,
				new System.EventHandler(this.Copy_Clicked));
			m_CopyMenuItem.ShortcutKeys= Keys.Control | Keys.C;
			m_CopyMenuItem.ShowShortcutKeys=true;
			m_CutMenuItem=new ToolStripMenuItem(C_RM.GetString("IDS_CUT_CONTEXTMENU"),global::Privibex.Eusdoni.EditCut,
				new System.EventHandler(this.Cut_Clicked));
			m_CutMenuItem.ShortcutKeys=Keys.Control | Keys.X;
			m_CutMenuItem.ShowShortcutKeys=true;
			m_PasteMenuItem=new ToolStripMenuItem(C_RM.GetString("IDS_PASTE_CONTEXTMENU"),global::Privibex.Eusdoni.EditPaste,
				new System.EventHandler(this.Paste_Clicked));
			m_PasteMenuItem.ShortcutKeys=Keys.Control | Keys.V;
			m_PasteMenuItem.ShowShortcutKeys=true;


			m_ContextMenu.Items.Add(m_PropertiesMenuItem);
			m_ContextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
			m_ContextMenu.Items.Add(m_NewMenuItem);
			m_ContextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
			m_ContextMenu.Items.Add(m_DeleteMenuItem);
			m_ContextMenu.Items.Add(m_CopyMenuItem);
			m_ContextMenu.Items.Add(m_CutMenuItem);
			m_ContextMenu.Items.Add(m_PasteMenuItem);
			this.ContextMenuStrip=m_ContextMenu;
			m_ContextMenu.Opened+= new System.EventHandler(this.ContextMenu_Popup);

			this.KeyDown+= new KeyEventHandler(this.On_KeyDown);
			this.DragLeave+= new System.EventHandler(this.On_DragLeave);
			this.DragEnter+= new System.Windows.Forms.DragEventHandler(this.On_DragEnter);
		}

		/// <summary>
		/// Unregisters from every tracked element before clearing the map, so no element keeps a
		/// callback into a disposed control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			foreach(KeyValuePair<int,C_DragElement> iter in m_DragElements)
			{
				iter.Value.UnRegisterForUpdate(this);
			}
			m_DragElements.Clear();
			base.Dispose (disposing);
		}

		// Implementation I_DragElementEditor
		//
		public void DragElementChanged(C_DragElement pDragElement_, I_DragElementEditor pSender_, int iChangedID_)
		{
			// Rebuilds the changed element's node and subtree in place through ReplaceElement;
			// elements with no node in this tree are ignored.
			TreeNode hFind=FindDragElement(pDragElement_);
			if(hFind!=null)
			{
				ReplaceElement(hFind, pDragElement_);
			}
		}
		/// <summary>
		/// Only drops the registration and the map entry; the node itself is not touched here.
		/// </summary>
		public void DragElementDeleted(C_DragElement pDragElement_, int iLevel_, int iChangedID_)
		{
			m_DragElements.RemoveDragElement(pDragElement_);
			pDragElement_.UnRegisterForUpdate(this);
		}
		/// <summary>
		/// The new node's index is the child's position in the element list plus the number of
		/// absorber children, since those nodes come first. Example: 2 absorber children and the
		/// child at list index 1 give i=3, so it goes after Nodes[2]; i=0 makes it the first node.
		/// The parent must already have a node here, or hParent is null.
		/// </summary>
		public void ChildAdded(C_DragElement rParent_, C_DragElement rChild_, int iLevel_, int iChangedID_)
		{
			TreeNode hParent=FindDragElement(rParent_);
			C_DragElement pParent=hParent.Tag as C_DragElement;
			C_DragElementList pList=pParent.GetDragElementList();
			int i=pList.IndexOf(rChild_);
			List<C_DragElementAbsorber> rChildren=pParent.GetChildList();
			if(rChildren!=null) i+=rChildren.Count;
			InsertItem(rChild_, hParent, i==0 ? null : hParent.Nodes[i-1]);
			if (hParent.IsExpanded == false)
				hParent.Expand();
			rChild_.RegisterForUpdateRecursiv(this);
		}
		/// <summary>
		/// The old element leaves the map first, but FindDragElement still finds its node because
		/// the node's Tag is unchanged until ReplaceElement. Registrations swap only when a node
		/// was found.
		/// </summary>
		public void DragItemReplaced(C_DragElement rOldItem_, C_DragElement rNewItem_, int iChangedID_)
		{
			m_DragElements.RemoveDragElement(rOldItem_);
			TreeNode hFind=FindDragElement(rOldItem_);
			if(hFind!=null) 
			{
				ReplaceElement(hFind, rNewItem_);
				rNewItem_.RegisterForUpdateRecursiv(this);
				rOldItem_.UnRegisterForUpdate(this);
			}
		}


		/// <summary>
		/// The map records an element only when the element accepts the registration.
		/// </summary>
		public bool RegisterForUpdate(C_DragElement pDragElement_)
		{
			if(pDragElement_.RegisterForUpdate(this)==true)
			{
				m_DragElements.Insert(pDragElement_);
				return true;
			}
			return false;
		}
		public void UnRegisterForUpdate(C_DragElement pDragElement_)
		{
			pDragElement_.UnRegisterForUpdate(this);
			m_DragElements.RemoveDragElement(pDragElement_);
		}

		/// <summary>
		/// Component initializer.
		/// The method is called from Initialize.
		/// </summary>
		private void InitializeComponent()
		{
			this.AllowDrop = true;
			this.HideSelection = false;
			this.MouseDown+= new MouseEventHandler(this.On_MouseDown);
			this.MouseUp+= new MouseEventHandler(this.On_MouseUp);
			this.DragOver+= new System.Windows.Forms.DragEventHandler(this.On_DragOver);
			this.DoubleClick+= new System.EventHandler(this.OnDoubleClick);
			this.MouseMove+= new System.Windows.Forms.MouseEventHandler(this.On_MouseMove);
			this.DragDrop+= new System.Windows.Forms.DragEventHandler(this.On_DragDrop);
			this.GiveFeedback+= new System.Windows.Forms.GiveFeedbackEventHandler(this.On_GiveFeedback);
		}

		/// <summary>
		/// Requires an absorber that returns an element, since BuildTree dereferences it to build
		/// and register the root.
		/// </summary>
		public void SetDragElement(C_DragElementAbsorber rDragElementAbsorber_)
		{
			mp_DragElementAbsorber=rDragElementAbsorber_;
			BuildTree();
		}


		/// <summary>
		/// Returns null when no node is selected.
		/// </summary>
		public C_DragElement GetSelectedDragElement()
		{
			if(this.SelectedNode!=null)
			{
				return GetDragElement(this.SelectedNode);
			}
			return null;
		}


		
		/// <summary>
		/// The ImageList null check makes repeated calls do nothing, so event handlers are wired
		/// only once.
		/// </summary>
		public void Initialize()
		{
			if(this.ImageList!=null) return;

			InitializeComponent();

			// ImageList
			//
			this.ImageList=new ImageList();

			// The order of these icons fixes the indices returned by GetImageIndex; inserting an
			// icon shifts all later indices.
			ImageList.Images.Add(C_RM.GetIcon("IDI_VALUES_TREE"));			// 0
			ImageList.Images.Add(C_RM.GetIcon("IDI_FILTER_TREE"));			// 1
			ImageList.Images.Add(C_RM.GetIcon("IDI_VALUE_TREE"));			// 2
			ImageList.Images.Add(C_RM.GetIcon("IDI_USER_ELEMENTS_TREE"));	// 3
			ImageList.Images.Add(C_RM.GetIcon("IDI_VARIABLE_LIST_TREE"));	// 4
			ImageList.Images.Add(C_RM.GetIcon("IDI_FUNCTION_LIST_TREE"));	// 5
			ImageList.Images.Add(C_RM.GetIcon("IDI_VARIABLE_TREE"));		// 6
			ImageList.Images.Add(C_RM.GetIcon("IDI_FUNCTION_TREE"));		// 7
			ImageList.Images.Add(C_RM.GetIcon("IDI_INDICATOR_TREE"));		// 8
			ImageList.Images.Add(C_RM.GetIcon("IDI_SIGNAL_TREE"));			// 9
		}
		/// <summary>
		/// Several list types share index 5 and every variable type shares 6; any type not listed
		/// falls back to 0.
		/// </summary>
		public static int GetImageIndex(C_DragElement rDragElement_)
		{
			switch(rDragElement_.GetDragElementType())
			{
			case E_DragElementType.TradingSystemValue:
				return 0;
			case E_DragElementType.Filter_Expression:
				return 1;
			case E_DragElementType.InterpreterExpression_Value:
				return 2;
			case E_DragElementType.TradingSystemUserElements:
				return 3;
			case E_DragElementType.Interpreter_VariableList:
				return 4;
			case E_DragElementType.Interpreter_FunctionList:
			case E_DragElementType.Interpreter_IndicatorList:
			case E_DragElementType.Interpreter_SignalList:
				return 5;
			case E_DragElementType.Variable_Boolean:
			case E_DragElementType.Variable_Integer:
			case E_DragElementType.Variable_Real:
			case E_DragElementType.Variable_Indicator:
			case E_DragElementType.Variable_Signal:
			case E_DragElementType.Variable_String:
				return 6;
			case E_DragElementType.Interpreter_Function:
				return 7;
			case E_DragElementType.Interpreter_Indicator:
				return 8;
			case E_DragElementType.Interpreter_Signal:
				return 9;
			}
			return 0;
		}


		public bool IsExpanded(TreeNode hItem_)
		{
			return hItem_.IsExpanded;
		}
		/// <summary>
		/// False for a collapsed node even when it has children, and for any leaf.
		/// </summary>
		public bool IsExpandedAndHasChildren(TreeNode hItem_)
		{
			return (hItem_.Nodes.Count>0) && (hItem_.IsExpanded);
		}

		/// <summary>
		/// Returns null when SetDragElement has not supplied an absorber.
		/// </summary>
		public C_DragElement GetDragElement()
		{
			if (mp_DragElementAbsorber == null)
				return null;
			return mp_DragElementAbsorber.GetDragElement();
		}

		/// <summary>
		/// Null node gives null; otherwise the Tag is cast directly, so a node with a Tag of
		/// another type throws.
		/// </summary>
		public C_DragElement GetDragElement(TreeNode hItem_)
		{
			if (hItem_ == null)
				return null;
			return (C_DragElement)hItem_.Tag;
		}

		/// <summary>
		/// Appends the node as the last child, then appends the element to the list, keeping both
		/// in step, and expands the parent so the new node shows.
		/// </summary>
		public void AddElement(TreeNode hItem_, C_DragElementList rDragElementList_, C_DragElement rDragElement_)
		{
			InsertItem(rDragElement_, hItem_, hItem_.LastNode);
			rDragElementList_.Append(rDragElement_, 1);
			if(hItem_.IsExpanded==false) hItem_.Expand();
		}
		/// <summary>
		/// Same as AddElement for each element in turn, with a single expand at the end.
		/// </summary>
		public void AddElements(TreeNode hItem_, C_DragElementList rDragElementList_, C_DragElementList rElementsToAdd_)
		{
			foreach(C_DragElement iter in rElementsToAdd_)
			{
				InsertItem(iter, hItem_, hItem_.LastNode);
				rDragElementList_.Append(iter, 1);
			}
			if(hItem_.IsExpanded==false) hItem_.Expand();
		}
		
		/// <summary>
		/// Captures parent, previous sibling, expanded and selected state before removing the node,
		/// so the rebuilt node lands in the same slot (first if there was no previous sibling) and
		/// keeps its state. The new subtree is built from the element's current children.
		/// </summary>
		public void ReplaceElement(TreeNode hItem_, C_DragElement rDragElement_)
		{
			TreeNode hParent=hItem_.Parent;
			TreeNode hInsertAfter=hItem_.PrevNode;
			bool bExpand=hItem_.IsExpanded;
			bool bSelect=hItem_.IsSelected;

			// During a drag the old node and its subtree are recorded, so a later move-delete of
			// the source finds it in mp_DeletedItems and stops.
			if(mp_DeletedItems!=null) AddDeletedItemsRekursiv(hItem_);

			hItem_.Remove();
			TreeNode hNewItem=InsertItem(rDragElement_, hParent, hInsertAfter);

			if(bExpand==true) hNewItem.Expand();
			if(bSelect==true) SelectedNode=hNewItem;
		}
		public void ExpandRekursiv(TreeNode hItem_)
		{
			hItem_.Expand();

			foreach(TreeNode iter in hItem_.Nodes)
			{
				ExpandRekursiv(iter);
			}
		}
		/// <summary>
		/// Unregisters each element of the subtree in pre-order and removes it from the map.
		/// </summary>
		public void UnRegisterRekursiv(TreeNode Node_)
		{
			UnRegisterForUpdate(GetDragElement(Node_));
			
			foreach(TreeNode iter in Node_.Nodes)
			{
				UnRegisterRekursiv(iter);
			}
		}

		/// <summary>
		/// Depth-first, pre-order search that matches by reference identity, not equality; returns
		/// the first match or null.
		/// </summary>
		public TreeNode FindDragElement(C_DragElement pDragElement_, TreeNode Node_)
		{
			if(Object.ReferenceEquals(Node_.Tag, pDragElement_)==true)
			{
				return Node_;
			}
			
			TreeNode hNode;
			foreach(TreeNode iter in Node_.Nodes)
			{
				hNode=FindDragElement(pDragElement_, iter);
				if(hNode!=null) return hNode;
			}
			return null;
		}

		/// <summary>
		/// Asks the selected element whether the clipboard data could be dropped as a child with
		/// Move offered and key state 0; only an exact Move result counts.
		/// </summary>
		public bool IsPastePossible()
		{
			C_DragElement rDragElement=GetSelectedDragElement();
			if(rDragElement==null)
				return false;
			DragDropEffects dwEffect = rDragElement.DropPossible(C_Clipboard.GetDataObject(), 0,
				DragDropEffects.Move, E_DragPosition.Child, null);
			if(dwEffect==DragDropEffects.Move)
				return true;
			return false;
		}

		/// <summary>
		/// Only a node whose element sits in its parent's element list can be deleted; the root and
		/// nodes whose element is not in that list cannot.
		/// </summary>
		public bool IsDeletePossible()
		{
			if(SelectedNode==null)
			{
				return false;
			}
			if(SelectedNode.Parent==null)
			{
				return false;
			}
			C_DragElement rDragElement=GetDragElement(SelectedNode.Parent);
			C_DragElementList rChildList=rDragElement.GetDragElementList();
			if(rChildList!=null)
			{
				int i=rChildList.IndexOf(GetDragElement(SelectedNode));
				if(i>=0)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Searches every top-level node in turn with the recursive overload.
		/// </summary>
		public TreeNode FindDragElement(C_DragElement pDragElement_)
		{
			TreeNode hNode;
			foreach(TreeNode iter in Nodes)
			{
				hNode=FindDragElement(pDragElement_, iter);
				if(hNode!=null) return hNode;
			}
			return null;
		}


		/// <summary>
		/// Unregisters the whole old tree before clearing it, so old elements stop calling back.
		/// The root is registered recursively only after its nodes exist, so callbacks can find
		/// them.
		/// </summary>
		protected void BuildTree()
		{
			foreach(TreeNode iter in Nodes)
			{
				UnRegisterRekursiv(iter);
			}
			
			Nodes.Clear();

			TreeNode hItem=InsertItem(GetDragElement(), null, null);
			hItem.Expand();
			
			GetDragElement().RegisterForUpdateRecursiv(this);
		}
		/// <summary>
		/// Pre-order add of the node and all its descendants; mp_DeletedItems must be non-null.
		/// </summary>
		protected void AddDeletedItemsRekursiv(TreeNode hItem_)
		{
			mp_DeletedItems.Add(hItem_);

			foreach(TreeNode iter in hItem_.Nodes)
			{
				AddDeletedItemsRekursiv(iter);
			}
		}

		/// <summary>
		/// The label gets the absorber's TreePrefix and ": " when the element has an absorber.
		/// Placement: into an empty collection it is added; with no insert-after node it goes
		/// first; after the last node it is appended; otherwise it goes right after hInsertAfter_.
		/// Absorber children are then added, then list elements, each after the current last node,
		/// which gives the children-first order.
		/// </summary>
		protected TreeNode InsertItem(C_DragElement rDragElement_, TreeNode hParent_, TreeNode hInsertAfter_)
		{
			int iIndex=GetImageIndex(rDragElement_);

			String strName=null;
			if(rDragElement_.GetDragElementAbsorber()!=null)
			{
				strName=rDragElement_.GetDragElementAbsorber().TreePrefix + ": " + rDragElement_.Name;
			}
			else 
			{
				strName=rDragElement_.Name;
			}
			TreeNode hNode=new TreeNode(strName, iIndex, iIndex);
			TreeNodeCollection rNodes=hParent_==null ? Nodes : hParent_.Nodes;
			if(rNodes.Count==0)
				rNodes.Add(hNode);
			else if(hInsertAfter_==null)
				rNodes.Insert(0, hNode);
			else if(hInsertAfter_.Index==rNodes.Count-1)
				rNodes.Add(hNode);
			else rNodes.Insert(hInsertAfter_.Index+1, hNode);
			
			hNode.Tag=rDragElement_;

			List<C_DragElementAbsorber> rChildren=rDragElement_.GetChildList();
			if(rChildren!=null)
			{
				foreach(C_DragElementAbsorber iter in rChildren)
				{
					InsertItem(iter.GetDragElement(), hNode, hNode.LastNode);
				}
			}

			C_DragElementList rElementList=rDragElement_.GetDragElementList();
			if(rElementList!=null)
			{
				InsertList(rElementList, hNode, hNode.LastNode);
			}
			
			return hNode;
		}

		/// <summary>
		/// Chains the nodes: each new node becomes the insert-after point for the next.
		/// </summary>
		protected void InsertList(C_DragElementList rList_, TreeNode hParent_, TreeNode hInsertAfter_)
		{
			for(int iIndex=0; iIndex < rList_.Count; iIndex++)
			{
				hInsertAfter_=InsertItem(rList_[iIndex], hParent_, hInsertAfter_);
			}
		}

		/// <summary>
		/// A 4-pixel band at each edge selects sibling placement. Example: bounds Top 100, Height
		/// 16 (Bottom 116): Y 113 gives Below, Y 103 gives Top, and Y 104 to 112 gives Child.
		/// </summary>
		protected static E_DragPosition PointBetweenChilds(TreeNode hItem_, Point Point_)
		{
			Rectangle rc=hItem_.Bounds;
			if(Point_.Y > rc.Bottom-4) return E_DragPosition.Below;
			else if(Point_.Y < rc.Top+4) return E_DragPosition.Top;
			else return E_DragPosition.Child;
		}

		/// <summary>
		/// During a drag, a node already recorded (for example, replaced by the drop) is skipped;
		/// otherwise it and its subtree are recorded before anything else.
		/// </summary>
		protected void Delete(TreeNode hItem_)
		{
			if(mp_DeletedItems!=null)
			{
				// Dieser Node wurde schon behandelt
				if(mp_DeletedItems.IndexOf(hItem_) >=0) return;

				// Diesen und alle Childs der Liste hinzufügen
				AddDeletedItemsRekursiv(hItem_);
			}

			// Nothing is removed for the root, for a parent without an element list, or for an
			// element not in that list; in those cases the node stays.
			C_DragElement rDragElement=GetDragElement(hItem_);
			TreeNode hParent=hItem_.Parent;
			if(hParent==null)
				return;
			C_DragElement rParent=GetDragElement(hParent);
			C_DragElementList rList=rParent.GetDragElementList();
			if(rList==null)
				return;

			int i=rList.IndexOf(rDragElement);

			if(i>=0)
			{
				rList.DeleteAt(i);

				hItem_.Remove();
			}
		}

		/// <summary>
		/// Walks nodes in display order from the given node (itself, its expanded children, its
		/// next sibling, then each ancestor's next sibling) and returns the first whose bottom lies
		/// below the client area, or null. On_DragOver uses it to scroll down by one node.
		/// </summary>
		protected TreeNode FirstInvisibleBottomNode(TreeNode rTreeNode_)
		{
			if(rTreeNode_==null) return null;

			Rectangle rc=rTreeNode_.Bounds;
			if(rc.Bottom>this.ClientRectangle.Bottom) return rTreeNode_;

			TreeNode hFound=null;
			if(rTreeNode_.IsExpanded==true)
			{
				foreach(TreeNode iter in rTreeNode_.Nodes)
				{
					hFound=FirstInvisibleBottomNode(iter);
					if(hFound!=null)
						return hFound;
				}
			}
			hFound=FirstInvisibleBottomNode(rTreeNode_.NextNode);
			if(hFound!=null) return hFound;
			for(TreeNode rParent=rTreeNode_.Parent; rParent!=null; rParent=rParent.Parent)
			{
				hFound=FirstInvisibleBottomNode(rParent.NextNode);
				if(hFound!=null)
					return hFound;
			}

			return null;
		}
		// NewMenu
		//
		public void New_Clicked(System.Object sender, System.EventArgs e)
		{
			// The selected node is passed on directly; GetDragElement turns a missing selection
			// into null.
			TreeNode hSelected=SelectedNode;
			C_DragElement rDragElement=GetDragElement(hSelected);
			// New needs a selected element that owns an element list; otherwise nothing happens.
			if(rDragElement==null || rDragElement.GetDragElementList()==null) return;
			TreeNode hInsertAfter=null;
			List<C_DragElementAbsorber> rChildren=rDragElement.GetChildList();
			if(rChildren!=null)
			{
				foreach(C_DragElementAbsorber iter in rChildren)
				{
					if(hInsertAfter==null)
					{
						hInsertAfter=hSelected.Nodes[0];
					}
					else 
					{
						hInsertAfter=hInsertAfter.NextNode;
					}
				}
			}
			C_DragElementList pChilds=rDragElement.GetDragElementList();
			for(int i=0; i < pChilds.Count; i++)
			{
				if(hInsertAfter==null)
				{
					hInsertAfter=hSelected.Nodes[0];
				}
				else 
				{
					hInsertAfter=hInsertAfter.NextNode;
				}
			}
			// Es wird hier hInterAfter nicht benutzt. Der neue Eintrag wird an die Liste angehängt
			// und ist nach Build im TabPage sichtbar und editierbar.

			pChilds.GetListFactory().GetNewDragElement(rDragElement);
		}

		/// <summary>
		/// Assumes a selected node, since the selected element is dereferenced.
		/// </summary>
		public string GetNewMenuName()
		{
			C_DragElement rDragElement=GetSelectedDragElement();
			C_DragElementList rList=rDragElement.GetDragElementList();
			if(rList!=null)
			{
				return rList.GetListFactory().GetNewMenuName();
			}
			return null;
		}

		/// <summary>
		/// Assumes a selection; the parent element passed as context is null for the root.
		/// </summary>
		internal void Properties_Clicked(System.Object sender, System.EventArgs e)
		{
			C_DragElement pElement=GetSelectedDragElement();
			pElement.Properties(
				GetDragElement(this.SelectedNode.Parent),
				E_DragElementEditorFunction.EditItem);
		}

		internal void Delete_Clicked(System.Object sender, System.EventArgs e)
		{
			// Delete Function
			if(SelectedNode!=null)
			{
				Delete(SelectedNode);
			}
		}
		/// <summary>
		/// SetData(object) files each value under its own type as the format, so both the element
		/// and its name string can be read back.
		/// </summary>
		internal void Copy_Clicked(System.Object sender, System.EventArgs e)
		{
			C_DragElement rDragElement=GetSelectedDragElement();
			if(rDragElement==null) return;
			DataObject data=new DataObject();
			data.SetData(rDragElement);
			data.SetData(rDragElement.Name);
			C_Clipboard.SetDataObject(data);
		}
		/// <summary>
		/// When the node can't be deleted, Delete leaves it in place, so Cut then acts like Copy.
		/// </summary>
		public void Cut_Clicked(System.Object sender, System.EventArgs e)
		{
			this.Copy_Clicked(sender, e);
			this.Delete_Clicked(sender,e);
		}
		/// <summary>
		/// Drops the clipboard data into the selected element as a child with Copy; this method
		/// does not touch the tree nodes.
		/// </summary>
		public void Paste_Clicked(System.Object sender, System.EventArgs e)
		{
			C_DragElement rDragElement=GetSelectedDragElement();
			if(rDragElement==null) return;
			IDataObject data=C_Clipboard.GetDataObject();
			rDragElement.Drop(C_Clipboard.GetDataObject(), 0, DragDropEffects.Copy,
				E_DragPosition.Child, null);
		}

		/// <summary>
		/// False without a selection; otherwise the element decides.
		/// </summary>
		internal bool IsPropertiesPossible()
		{
			C_DragElement rDragElement=GetSelectedDragElement();
			if(rDragElement==null)
			{
				return false;
			}
			return rDragElement.IsPropertiesDlgPresent();
		}

		// Event Handler
		//
		private void ContextMenu_Popup(object sender, System.EventArgs e)
		{
			// With no selection every item is disabled.
			if(this.SelectedNode==null)
			{
				this.m_PropertiesMenuItem.Enabled=false;
				this.m_NewMenuItem.Enabled=false;
				this.m_DeleteMenuItem.Enabled=false;
				this.m_CopyMenuItem.Enabled=false;
				this.m_CutMenuItem.Enabled=false;
				this.m_PasteMenuItem.Enabled=false;
				return;
			}
			C_DragElement rDragElement=GetSelectedDragElement();
			// With a selection, Copy is always enabled, Cut follows Delete, New takes its label
			// from the list factory, and Paste depends on IsPastePossible.
			m_PropertiesMenuItem.Enabled = rDragElement.IsPropertiesDlgPresent();
			C_DragElementList pList=rDragElement.GetDragElementList();

			if(pList!=null)
			{
				m_NewMenuItem.Enabled = true;
				m_NewMenuItem.Text=pList.GetListFactory().GetNewMenuName();
			}
			else
			{
				m_NewMenuItem.Enabled = false;
				m_NewMenuItem.Text=C_RM.GetString("IDS_NEW_DRAG_ITEM");
			}
			bool bPossible=IsDeletePossible();
			m_DeleteMenuItem.Enabled = bPossible;
			m_CopyMenuItem.Enabled = true;
			m_CutMenuItem.Enabled = bPossible;
			m_PasteMenuItem.Enabled = IsPastePossible();
		}


		/// <summary>
		/// A right click selects the node under the cursor (null clears the selection), so the
		/// context menu acts on that node.
		/// </summary>
		private void On_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Right)
			{
				TreeNode hInvokedItem=GetNodeAt(e.X, e.Y);
				SelectedNode=hInvokedItem;
			}

			if(e.Button==MouseButtons.Left)
			{
				// A left press only records a drag candidate; the drag itself starts in
				// On_MouseMove.
				mp_DoDragDropNode=GetNodeAt(e.X, e.Y);
				if(mp_DoDragDropNode!=null)
				{
					m_DragStartPos.X=e.X;
					m_DragStartPos.Y=e.Y;
				}
			}
		}

		/// <summary>
		/// Releasing the left button cancels any pending drag.
		/// </summary>
		private void On_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Left)
			{
				mp_DoDragDropNode=null;
				m_DragStartPos.X=-1;
			}
		}

		private void OnDoubleClick(object sender, System.EventArgs e)
		{
			TreeNode hInvokedItem = this.SelectedNode;
			if (hInvokedItem == null)
				return;
			Properties(hInvokedItem);
		}

		/// <summary>
		/// Opens the element's properties dialog only when it has one, passing the parent element
		/// (null for the root).
		/// </summary>
		protected void Properties(TreeNode hItem_)
		{
			C_DragElement rDragElement = GetDragElement(hItem_);
			C_DragElement rParentDragElement = GetDragElement(hItem_.Parent);

			if(rDragElement.IsPropertiesDlgPresent()==true)
			{
				rDragElement.Properties(rParentDragElement, E_DragElementEditorFunction.EditItem);
			}
		}

		/// <summary>
		/// True when hItem_ is the drag source or one of its descendants, found by walking up the
		/// parents.
		/// </summary>
		protected bool IsDragElementParent(TreeNode hItem_)
		{
			if(mp_DoDragDropNode==null) return false;
			while(hItem_!=null)
			{
				if(Object.ReferenceEquals(hItem_,mp_DoDragDropNode)==true)
					return true;
				hItem_=hItem_.Parent;
			}
			return false;
		}

		/// <summary>
		/// A drag starts once the pointer's Manhattan distance from the press exceeds 5 pixels.
		/// Example: a press at (10,10) and a move to (13,13) give 3+3=6, so the drag starts.
		/// </summary>
		private void On_MouseMove(object sender, MouseEventArgs e)
		{
			if(mp_DoDragDropNode!=null)
			{
				if(m_DragStartPos.X!=-1)
				{
					if(Math.Abs(m_DragStartPos.X-e.X)+
						Math.Abs(m_DragStartPos.Y-e.Y) > 5)
					{
						// Copy is always offered; Move only when the source's parent owns an
						// element list the source can be removed from.
						DragDropEffects dwAllowedEffect=DragDropEffects.Copy;
						
						// Select Move
						if( (mp_DoDragDropNode.Parent != null) &&
							(this.GetDragElement(mp_DoDragDropNode.Parent).GetDragElementList()!=null))
						{
							dwAllowedEffect|=DragDropEffects.Move;
						}
						
						// Created before DoDragDrop so nodes replaced during the drop are recorded
						// and the move-delete below skips them.
						mp_DeletedItems=new ArrayList();
						C_DragAndDrop.mp_GiveFeedbackCursor=null;
						// DoDragDrop blocks until the drop ends; the data is the element stored in
						// the node's Tag.
						DragDropEffects dwEffect=DoDragDrop(mp_DoDragDropNode.Tag, dwAllowedEffect);
						C_DragAndDrop.mp_GiveFeedbackCursor=null;
						// The source is deleted only when the target chose Move and Move was
						// offered.
						if(((dwEffect & DragDropEffects.Move)!=0)
							&& ((dwAllowedEffect & DragDropEffects.Move)!=0))
						{	// Delete the source item
							Delete(mp_DoDragDropNode);
						}

						// Drag state is reset whether or not anything was dropped.
						this.mp_DoDragDropNode=null;
						m_DragStartPos.X=-1;
						mp_DeletedItems.Clear();
						mp_DeletedItems=null;
					}
				}
			}
		}

		private void On_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Reset on each DragOver; On_GiveFeedback uses the default cursors while it stays
			// null.
			C_DragAndDrop.mp_GiveFeedbackCursor=null;

			Point pt=PointToClient(new Point(e.X, e.Y));

			// Scrollen
			if(this.Scrollable==true)
			{
				Rectangle rcClient = this.ClientRectangle;
				int iCount=Environment.TickCount;

				// Time since the last scroll step or reset; the else branch covers a current tick
				// count lower than the stored one.
				int iDiff=0;
				if(iCount >= mi_DragEnterTickCount)
				{
					iDiff=iCount-mi_DragEnterTickCount;
				}
				else
				{
					iDiff=Int32.MaxValue-mi_DragEnterTickCount+iCount;
				}

				// Minimum wait before the next scroll step, depending on how many steps were
				// already taken.
				int iScrollTimeDif=C_DragAndDrop.GetScrollTimeDiff(mi_ScrollCount);

				// Within 10 pixels of the top, scroll up by making the node above TopNode visible
				// once the wait has elapsed. The Scroll effect and the return skip the drop check;
				// with nothing above, control falls through to the drop check.
				if (pt.Y < rcClient.Top + 10)
				{
					TreeNode hFirstNode = this.TopNode == null ? null : this.TopNode.PrevVisibleNode;
					if (hFirstNode != null)
					{
						if(iDiff>iScrollTimeDif)
						{
							if(TopNode!=null)
							{
								hFirstNode.EnsureVisible();
								mi_ScrollCount++;
								mi_DragEnterTickCount=iCount;
							}
						}
						e.Effect= System.Windows.Forms.DragDropEffects.Scroll;
						return;
					}
				}
				else if(pt.Y > rcClient.Bottom - 10)
				{
					// Near the bottom, the first node below the client area is made visible, with
					// the same timing and the same Scroll effect.
					TreeNode hLastNode = FirstInvisibleBottomNode(this.TopNode);
					if (hLastNode != null)
					{
						if(iDiff>iScrollTimeDif)
						{
							if(TopNode!=null)
							{
								hLastNode.EnsureVisible();
								mi_ScrollCount++;
								mi_DragEnterTickCount=iCount;
							}
						}
						e.Effect= System.Windows.Forms.DragDropEffects.Scroll;
						return;
					}
				}
				else
				{
					// Outside both edge zones the timer and step count restart, so the next edge
					// entry waits GetScrollTimeDiff(0) before its first step.
					this.mi_DragEnterTickCount=iCount;
					this.mi_ScrollCount=0;
				}
				TreeNode hTop=TopNode;
				TreeNode hNode=hTop;
				for(int i=0; (i < this.VisibleCount-1) && (hNode!=null); i++)
				{
					hNode=hNode.NextVisibleNode;
				}
				if(hNode!=null)
				{
					if(hNode.NextVisibleNode==null)
					{
						if((hNode.IsExpanded==false) || (hNode.Nodes.Count==0))
						{
							TreeNode hParent=hNode.Parent;
							for(; hParent!=null; hParent=hParent.Parent)
							{
								if(hParent.NextNode!=null) break;
							}
							if(hParent==null)
							{
								hNode=null;
							}
						}
					}
				}
			}

			TreeNode hInvokedNode=GetNodeAt(pt);
			C_DragElement rDragElement=GetDragElement(hInvokedNode);

			// Dropping onto the drag source or onto empty space is refused.
			if(Object.ReferenceEquals(hInvokedNode, mp_DoDragDropNode)==true)
			{
				e.Effect=DragDropEffects.None;
				return;
			}
			if(hInvokedNode==null)
			{
				e.Effect=DragDropEffects.None;
				return;
			}
			// The middle band asks the target whether it accepts the data as a child; the edge
			// bands ask the parent, passing the target as the reference sibling. Edges of a root
			// node are refused.
			E_DragPosition dwPointBetweenChilds=PointBetweenChilds(hInvokedNode, pt);
			if(dwPointBetweenChilds==E_DragPosition.Child)
			{
				e.Effect=rDragElement.DropPossible(
					e.Data, e.KeyState, 
					e.AllowedEffect, dwPointBetweenChilds, null);
			}
			else
			{
				C_DragElement rParent=GetDragElement(hInvokedNode.Parent);
				if(rParent==null)
				{
					e.Effect=DragDropEffects.None;
					return;
				}
				e.Effect=rParent.DropPossible(
					e.Data, e.KeyState, 
					e.AllowedEffect, dwPointBetweenChilds, rDragElement);
			}
		}

		private void On_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete beeps when IsDeletePossible fails; the Insert key runs New only when the
			// selected element owns a list, and beeps otherwise.
			if(e.KeyCode == Keys.Delete)
			{
				if(this.IsDeletePossible()==false)
				{
					Microsoft.VisualBasic.Interaction.Beep();
				}
				else
				{
					this.Delete_Clicked(sender, null);
				}
			}
			if(e.KeyCode == Keys.Insert)
			{
				C_DragElement rDragElement=GetSelectedDragElement();
				if(rDragElement!=null)
				{
					if(rDragElement.GetDragElementList()!=null)
					{
						this.New_Clicked(sender, null);
					}
					else
					{
						Microsoft.VisualBasic.Interaction.Beep();
					}
				}
				else
				{
					Microsoft.VisualBasic.Interaction.Beep();
				}
				return;
			}
			// Modifiers must be exactly Control, so Ctrl+Shift combinations are ignored; Ctrl+X
			// beeps when the node can't be deleted, while Copy and Paste check nothing here.
			if(e.Modifiers == Keys.Control)
			{
				if(e.KeyCode == Keys.X)
				{
					if(this.IsDeletePossible()==false)
					{
						Microsoft.VisualBasic.Interaction.Beep();
						return;
					}
					this.Cut_Clicked(sender,null);
					return;
				}
				if(e.KeyCode == Keys.C)
				{
					this.Copy_Clicked(sender,null);
					return;
				}
				if(e.KeyCode == Keys.V)
				{
					this.Paste_Clicked(sender,null);
					return;
				}
			}
		}

		/// <summary>
		/// Replaces the default drag cursor only while C_DragAndDrop holds a cursor.
		/// </summary>
		private void On_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			if(C_DragAndDrop.mp_GiveFeedbackCursor!=null)
			{
				e.UseDefaultCursors=false;
				Cursor.Current=C_DragAndDrop.mp_GiveFeedbackCursor;
			}
		}

		/// <summary>
		/// Clears the custom cursor when the drag leaves the control.
		/// </summary>
		private void On_DragLeave(object sender, System.EventArgs e)
		{
			C_DragAndDrop.mp_GiveFeedbackCursor=null;
		}

		/// <summary>
		/// Starts the scroll timer and step count for this drag.
		/// </summary>
		private void On_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this.mi_DragEnterTickCount=Environment.TickCount;
			mi_ScrollCount=0;
		}

		private void On_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Preset to None so every early return reports that nothing was dropped.
			e.Effect = DragDropEffects.None;

			Point pt=PointToClient(new Point(e.X, e.Y));
			TreeNode hInvokedNode=this.GetNodeAt(pt);
			C_DragElement rDragElement=GetDragElement(hInvokedNode);

			// Uses the same target rules as On_DragOver but calls Drop; the effect it returns
			// reaches DoDragDrop, and for drags started here On_MouseMove uses it to decide
			// whether to delete the source.
			if(Object.ReferenceEquals(hInvokedNode,mp_DoDragDropNode)==true)
			{
				return;
			}
			if(hInvokedNode==null)
			{
				return;
			}
			E_DragPosition dwPointBetweenChilds=PointBetweenChilds(hInvokedNode, pt);
			
			if(dwPointBetweenChilds==E_DragPosition.Child)
			{
				e.Effect = rDragElement.Drop(
					e.Data, e.KeyState, 
					e.AllowedEffect, dwPointBetweenChilds, null);
			}
			else
			{
				C_DragElement rParent=GetDragElement(hInvokedNode.Parent);
				if(rParent==null)
				{
					return;
				}
				e.Effect = rParent.Drop(
					e.Data, e.KeyState, 
					e.AllowedEffect, dwPointBetweenChilds, rDragElement);
			}
		}
	}
}
