/*
 * Holds an ordered list of interpreter variables inside the trading-system tree and handles drag
 * and drop onto it. Both drag handlers resolve the data object's format names as type names.
 * `DropPossible` chooses the effect and the feedback cursor. `Drop` inserts clones of dropped
 * variables or takes over a dropped whole list through a memory buffer. The deserialization
 * constructor reattaches the restored list to this owner.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Privibex.Controls;

namespace Privibex {
	[Serializable()]
	public sealed class C_Interpreter_VariableList : C_TradingSystemItemWithList, ISerializable {
		public C_Interpreter_VariableList() : base("IDS_INTERPRETER_VARIABLE_LIST", E_TradingSystemType.Interpreter_VariableList) {
			m_TradingSystemItemList = new C_VariableList(this);
		}

		public C_Interpreter_VariableList(SerializationInfo info_, StreamingContext context_) : base(info_, context_) {
			// The base restores the list, but its parent link must point at this new instance.
			m_TradingSystemItemList.SetParent(this);
		}

		/// <summary>
		/// Elements are cast on access; a non-variable entry would throw InvalidCastException.
		/// </summary>
		public C_Interpreter_Variable this[int iIndex_] => (C_Interpreter_Variable)m_TradingSystemItemList[iIndex_];

		/// <summary>
		/// A non-null pChild_ means the drag is over an existing variable, and only variable types
		/// qualify there. A null pChild_ means the drag is over the list itself, which also accepts
		/// a whole variable list.
		/// </summary>
		internal override DragDropEffects DropPossible(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_) {
			if (pChild_ != null) {
				foreach (string FormatName in rDataObject_.GetFormats()) {
					Type pVariableType;
					// Format names that are not loadable type names return null and are skipped.
					pVariableType = Type.GetType(FormatName);
					if (pVariableType != null && pVariableType.IsSubclassOf(typeof(C_Interpreter_Variable))) {
						var RetValue = C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						// Copy and Move get "between children" cursors, with a plus for copy; any
						// other effect leaves the cursor unchanged.
						switch (RetValue) {
							case DragDropEffects.Copy:
								C_DragAndDrop.mp_GiveFeedbackCursor = C_Cursor.GetBetweenChildsPlusCursor();
								break;
							case DragDropEffects.Move:
								C_DragAndDrop.mp_GiveFeedbackCursor = C_Cursor.GetBetweenChildsCursor();
								break;
						}
						return RetValue;
					}
				}
			} else {
				foreach (string FormatName in rDataObject_.GetFormats()) {
					Type pVariableType;
					pVariableType = Type.GetType(FormatName);
					if (pVariableType != null && (pVariableType.IsSubclassOf(typeof(C_Interpreter_Variable)) || pVariableType == typeof(C_Interpreter_VariableList))) {
						return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
					}
				}
			}
			return DragDropEffects.None;
		}

		internal override DragDropEffects Drop(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_) {
			if (pChild_ != null) {
				foreach (string FormatName in rDataObject_.GetFormats()) {
					Type pVariableType;
					pVariableType = Type.GetType(FormatName);
					if (pVariableType != null && pVariableType.IsSubclassOf(typeof(C_Interpreter_Variable))) {
						var pVariable = (C_Interpreter_Variable)rDataObject_.GetData(pVariableType);
						// The inserted item is a clone, separate from the object carried by the
						// drag data.
						var pVariableClone = (C_Interpreter_Variable)pVariable.CloneMe();
						int iPos;
						iPos = IndexOf(pChild_);
						// Left inserts before the target child and Right after it. Example: a
						// target at index 2 with Right inserts at 3. Other positions insert
						// nothing but still return the effect.
						switch (eDragPosition_) {
							case E_DragPosition.Left:
								Insert(iPos, pVariableClone);
								break;
							case E_DragPosition.Right:
								Insert(iPos + 1, pVariableClone);
								break;
						}
						return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
					}
				}
			} else {
				foreach (string FormatName in rDataObject_.GetFormats()) {
					Type pVariableType;
					pVariableType = Type.GetType(FormatName);
					if (pVariableType != null) {
						if (pVariableType.IsSubclassOf(typeof(C_Interpreter_Variable))) {
							var pVariable = (C_Interpreter_Variable)rDataObject_.GetData(pVariableType);
							var pVariableClone = (C_Interpreter_Variable)pVariable.CloneMe();
							Append(pVariableClone, 1);
							return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						}
						if (pVariableType == typeof(C_Interpreter_VariableList)) {
							var pVariableList = (C_Interpreter_VariableList)rDataObject_.GetData(typeof(C_Interpreter_VariableList));
							// A dropped list is written to a memory buffer and read back into this
							// list, so its contents pass through the same serialization as saved
							// data.
							var pBuffer = new C_MemorySerialisator();
							pVariableList.DataToBuffer(pBuffer);
							DataFromBuffer(pBuffer.Reader);
							return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						}
					}
				}
			}
			return DragDropEffects.None;
		}

		internal override C_TradingSystemItemFactory GetFactory() {
			return C_EmptyTradingSystemItemFactory.GetFactory();
		}

		/// <summary>
		/// Forwards the name and parameter linking to each variable in list order.
		/// </summary>
		internal void LinkNamesAndParameter(C_FunctionAndVariableList rFunctionAndVariableList_) {
			for (int ii = 0; ii < m_TradingSystemItemList.Count; ii++) {
				this[ii].LinkNamesAndParameter(rFunctionAndVariableList_);
			}
		}
	}
}
