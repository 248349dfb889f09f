/*
 * Base for the elements of a tree-shaped model that can be dragged, dropped, cloned and watched by
 * editors. Each element owns child slots (absorbers) and, through GetDragElementList, may expose a
 * list of further elements; disposal and registration walk both recursively. Editors register on
 * an element and receive change, child-added, deleted and replaced notifications, each stamped
 * with a shared static counter. Drag-and-drop matches clipboard format names against the drop
 * types of the element's factory and its list's factory. Data is copied by writing an element into
 * a memory buffer and reading it back, either through a factory or into this element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Collections;
using Privibex.Controls;
using Privibex.Resources;
using System.Reflection;
using System.ComponentModel;

namespace Privibex
{
	/// <summary>
	/// Equals compares GetHashCode values, which by default are a counter value assigned at
	/// construction, so distinct instances compare unequal, including a deserialized or cloned copy
	/// of the same element.
	/// </summary>
	[Serializable]
	public abstract class C_DragElement : ISerializable, IComparable
	{
		/// <summary>
		/// Display name, also the sort key for CompareTo and the text returned by ToString.
		/// </summary>
		protected 	string			m_Name;
		protected	E_DragElementType	me_Type;

		/// <summary>
		/// Child slots, each holding one child element; Dispose and the recursive registration
		/// methods visit every slot's element.
		/// </summary>
		internal 	List<C_DragElementAbsorber>		m_Childs;
		[NonSerialized]
		internal	List<I_DragElementEditor>		m_Editors;
		[NonSerialized]
		internal	C_DragElementAbsorber			mp_DragElementAbsorber;

		[NonSerialized]
		private	static ArrayList				m_EmptyEditors = new ArrayList();
		[NonSerialized]
		private int mi_HashCode;
		[NonSerialized]
		private static int mi_HashCodeCounter = 0;

		[NonSerialized]
		private static int mi_ChangedID = 0;
		[NonSerialized]
		protected bool mb_Disposing = false;
		[NonSerialized]
		protected bool mb_Disposed = false;

		/// <summary>
		/// The reads in DataFromBuffer must follow the order and types of the writes in
		/// DataToBuffer, because CloneMe and Drop feed one straight into the other.
		/// </summary>
		abstract internal void DataToBuffer(I_SerializeWrite Buffer_);
		abstract internal void DataFromBuffer(I_SerializeRead rBuffer_);


		/// <summary>
		/// A null resource id gives an empty name, so this constructor never leaves the name null.
		/// </summary>
		public C_DragElement(String ResourceStringId_, E_DragElementType eKey_)
		{
			mi_HashCode = mi_HashCodeCounter++;

			m_Childs = new List<C_DragElementAbsorber>();

			me_Type = eKey_;

			if (ResourceStringId_ != null)
			{
				m_Name = C_RM.GetString(ResourceStringId_);
			}
			else
			{
				m_Name = "";
			}
		}

		/// <summary>
		/// Editors are told first, while the subtree is still intact, and their list is emptied.
		/// Then every child slot and every list element is disposed one level deeper; an element
		/// disposed at level 1 passes level 2 on. Disposed turns true only after the whole subtree
		/// is done.
		/// </summary>
		internal virtual void Dispose(int iLevel_)
		{
			mb_Disposing = true;
			SendDragElementDeleted(iLevel_);

			foreach (C_DragElementAbsorber pObj in m_Childs)
			{
				pObj.Dispose(iLevel_ + 1);
			}

			C_DragElementList pDragElementList = GetDragElementList();

			if (pDragElementList != null)
			{
				pDragElementList.Dispose(iLevel_ + 1);
			}
			mb_Disposed = true;
		}

		/// <summary>
		/// Restores only name and type; children start empty, and editors and the absorber link are
		/// not restored. A fresh identity value is taken, so the result never equals the serialized
		/// instance.
		/// </summary>
		public C_DragElement(SerializationInfo info_, StreamingContext context_)
		{
			mi_HashCode = mi_HashCodeCounter++;

			m_Childs = new List<C_DragElementAbsorber>();

			m_Name	  = info_.GetString("m_Name");
			me_Type	  = (E_DragElementType) info_.GetInt32("me_Type");
		}
		/// <summary>
		/// Reloads name and type into an existing instance without changing its identity or its
		/// children.
		/// </summary>
		protected void SetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			m_Name	  = info_.GetString("m_Name");
			me_Type	  = (E_DragElementType) info_.GetInt32("me_Type");
		}
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_Name", m_Name);
			info.AddValue("me_Type", (Int32) me_Type);
		}
		public bool Disposed
		{
			get
			{
				return mb_Disposed;
			}
		}
		public override string ToString()
		{
			return m_Name;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}
		/// <summary>
		/// Orders by name with string.CompareTo, which is culture-sensitive; a null or non-element
		/// argument throws ArgumentException.
		/// </summary>
		public int CompareTo(object rObj_)
		{
			if (rObj_ is C_DragElement)
			{
				C_DragElement pDragElement = (C_DragElement)rObj_;
				return m_Name.CompareTo(pDragElement.m_Name);
			}
			else
			{
				throw new ArgumentException("object is not a C_DragElement");
			}
		}

		public E_DragElementType GetDragElementType()
		{
			return me_Type;
		}

		public static int ChangedID
		{
			get
			{
				return mi_ChangedID;
			}
		}

		/// <summary>
		/// With pChild_ set, the drop targets a gap between list entries, so only the list
		/// factory's drop type counts. With pChild_ null, the drop targets this element, and for
		/// each format the element factory's type is tried before the list factory's. Format names
		/// are resolved with Type.GetType, names that do not resolve are skipped, and derived types
		/// also match.
		/// </summary>
		internal virtual DragDropEffects DropPossible(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_DragElement pChild_)
		{
			if(pChild_ != null)
			{
				C_DragElementList pDragElementList = GetDragElementList();
				if(pDragElementList == null)
				{
					return DragDropEffects.None;
				}

				System.Type DragElementType = pDragElementList.GetListFactory().GetDropType();
				if(DragElementType == null)
				{
					return DragDropEffects.None;
				}

				foreach(String format in rDataObject_.GetFormats())
				{
					System.Type Type = System.Type.GetType(format);
					if(Type == null)
					{
						continue;
					}

					if (Type == DragElementType || Type.IsSubclassOf(DragElementType))
					{
						// Copy shows the plus cursor and Move the plain between-children cursor;
						// any other effect leaves the feedback cursor unchanged.
						DragDropEffects eDDEffect = C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						switch (eDDEffect)
						{
							case DragDropEffects.Copy:
								C_DragAndDrop.mp_GiveFeedbackCursor = C_Cursor.GetBetweenChildsPlusCursor();
								break;
							case DragDropEffects.Move:
								C_DragAndDrop.mp_GiveFeedbackCursor = C_Cursor.GetBetweenChildsCursor();
								break;
						}
						return eDDEffect;
					}
				}
			}
			else
			{
				System.Type DragElementType = GetFactory().GetDropType();
				System.Type DragElementListType = null;
				C_DragElementList pDragElementList = GetDragElementList();
				
				if(pDragElementList != null)
				{
					DragElementListType = pDragElementList.GetListFactory().GetDropType();
				}

				foreach(String format in rDataObject_.GetFormats())
				{
					System.Type Type = System.Type.GetType(format);
					if(Type == null)
					{
						continue;
					}
					if(DragElementType != null)
					{
						if (Type == DragElementType || Type.IsSubclassOf(DragElementType))
						{
							return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						}
					}

					if(DragElementListType != null)
					{
						if (Type == DragElementListType || Type.IsSubclassOf(DragElementListType))
						{
							return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						}
					}
				}
			}
			return DragDropEffects.None;
		}

		/// <summary>
		/// Performs what DropPossible checks. Between children, a clone is inserted before pChild_
		/// for E_ABOVE or after it for E_UNDER: with pChild_ at index 2 these insert at 2 and 3.
		/// Onto this element the order differs from DropPossible: the list type is checked first
		/// and appends a clone at level 1. Otherwise a matching element type copies the dragged
		/// data into this instance.
		/// </summary>
		internal virtual DragDropEffects Drop(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_DragElement pChild_)
		{
			if(pChild_ != null)
			{
				C_DragElementList pDragElementList = GetDragElementList();
				if(pDragElementList == null)
				{
					return DragDropEffects.None;
				}

				System.Type DragElementType = pDragElementList.GetListFactory().GetDropType();
				if(DragElementType == null)
				{
					return DragDropEffects.None;
				}

				foreach(String format in rDataObject_.GetFormats())
				{
					System.Type Type = System.Type.GetType(format);
					if(Type == null)
					{
						continue;
					}

					if (Type == DragElementType || Type.IsSubclassOf(DragElementType))
					{
						C_DragElement pDragElement = (C_DragElement) rDataObject_.GetData(Type);
						// Inserting a clone keeps the dragged object out of this list; the copy
						// has its own identity.
						C_DragElement pNewDragElement = pDragElement.CloneMe();
						int iIndex = pDragElementList.IndexOf(pChild_);
						switch(eDragPosition_)
						{
							case E_DragPosition.E_ABOVE:
								pDragElementList.Insert(iIndex, pNewDragElement);
								break;
							case E_DragPosition.E_UNDER:
								pDragElementList.Insert(iIndex+1, pNewDragElement);
								break;
						}

						return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
					}
				}
			}
			else
			{
				System.Type DragElementType = GetFactory().GetDropType();
				System.Type DragElementListType = null;
				C_DragElementList pDragElementList = GetDragElementList();

				if(pDragElementList != null)
				{
					DragElementListType = pDragElementList.GetListFactory().GetDropType();
				}

				foreach(String format in rDataObject_.GetFormats())
				{
					System.Type Type = System.Type.GetType(format);
					if(Type == null)
					{
						continue;
					}
					if(DragElementListType != null)
					{
						if (Type == DragElementListType || Type.IsSubclassOf(DragElementListType))
						{
							C_DragElement pDragElement = (C_DragElement) rDataObject_.GetData(Type);
							C_DragElement pNewDragElement = pDragElement.CloneMe();
							pDragElementList.Append(pNewDragElement, 1);
							return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						}
					}

					if(DragElementType != null)
					{
						if (Type == DragElementType || Type.IsSubclassOf(DragElementType))
						{
							C_DragElement pDragElement = (C_DragElement) rDataObject_.GetData(Type);
							// Copying through a memory buffer overwrites this element's data in
							// place, so this instance, its identity and its editors stay as they
							// are.
							C_MemorySerialisator Memory = new C_MemorySerialisator();
							
							pDragElement.DataToBuffer(Memory);
							DataFromBuffer(Memory.Reader);

							return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
						}
					}
				}
			}
			return DragDropEffects.None;
		}

		/// <summary>
		/// Reflection finds the non-public instance Properties method of the runtime type. If that
		/// method is declared by a subclass rather than this base, an override exists and the
		/// result is true.
		/// </summary>
		internal bool IsPropertiesDlgPresent()
		{
			MethodInfo methodInfo = GetType().GetMethod("Properties", BindingFlags.Instance|BindingFlags.NonPublic); 
			return methodInfo.DeclaringType.Name != "C_DragElement";
		}

		internal virtual void Properties(C_DragElement pParent_, E_DragElementEditorFunction eDragElementEditorFunction_)
		{
		}
		/// <summary>
		/// The base returns null; subclasses supply the factory that CloneMe and the element-side
		/// checks of DropPossible and Drop use.
		/// </summary>
		internal virtual C_DragElementFactory GetFactory()
		{
			return null;
		}

		public override bool Equals(object o_)
		{
			if (!(o_ is C_DragElement))
			{
				return false;
			}
			else
			{
				return GetHashCode() == ((C_DragElement)o_).GetHashCode();
			}
		}

		public override int GetHashCode()
		{
			return mi_HashCode;
		}

		/// <summary>
		/// Writes the type tag as an int ahead of the subclass data; CloneMe and ListToBuffer both
		/// hand this layout to a factory's GetNewFromBuffer.
		/// </summary>
		internal void TypeAndDataToBuffer(I_SerializeWrite Buffer_)
		{
			Buffer_.Write((int) me_Type);
			DataToBuffer(Buffer_);
		}

		/// <summary>
		/// The clone holds only what DataToBuffer writes; editors and the absorber link are not
		/// copied, and it gets a new identity.
		/// </summary>
		internal virtual C_DragElement CloneMe()
		{
			C_MemorySerialisator Memory = new C_MemorySerialisator();

			TypeAndDataToBuffer(Memory);

			C_DragElement pClonedDragElement = GetFactory().GetNewFromBuffer(Memory.Reader);
			return pClonedDragElement;
		}

		// predefined Virtual Functions
		internal virtual C_DragElementList GetDragElementList()
		{
			return null;
		}
		 /// <summary>
		 /// Virtual so subclasses can expose other children; RegisterForUpdateRecursiv uses it,
		 /// while Dispose, RegisterForResultChangesRecursiv and ReplaceDragElement read m_Childs
		 /// directly.
		 /// </summary>
		 internal virtual List<C_DragElementAbsorber> GetChildList()
		{
			 return m_Childs; 
		}
        internal virtual string GetInterpreterText()
        {
            return "";
        }
        internal virtual void SetInterpreterText(String Text_)
        {
        }

        // End of predefined Virtual Functions

        // Functions for Editors

        internal bool HasEditors
        {
            get
            {
                return m_Editors != null && m_Editors.Count > 0;
            }
        }
        internal IEnumerable GetEditorEnumerator()
        {
            if (m_Editors != null)
            {
                return m_Editors;
            }
            return m_EmptyEditors; 
        }

        /// <summary>
        /// Skips Sender_ by reference; the list's Append and Insert pass null, which excludes no
        /// editor. With no editor list, the counter is not advanced.
        /// </summary>
        internal void SendChildAdded(I_DragElementEditor Sender_, C_DragElement Child_, int iLevel_)
        {
            if (m_Editors != null)
            {
                mi_ChangedID++; // A changed ID per Editors_Values_Changed_UpdateID so no children are informed twice.
                foreach (I_DragElementEditor pEditor in m_Editors)
                {
                    if (!object.ReferenceEquals(pEditor, Sender_))
                    {
                        pEditor.ChildAdded(this, Child_, iLevel_, mi_ChangedID);
                    }
                }
            }
        }
        /// <summary>
        /// Iterates a copy so editors may register or unregister inside their callback.
        /// </summary>
        internal void SendDragElementChanged(I_DragElementEditor pSender_)
        {
            if (m_Editors != null)
            {
                mi_ChangedID++; // A changed ID per Editors_Values_Changed_UpdateID so no children are informed twice.
                ArrayList EditorsCopy = new ArrayList(m_Editors);
                foreach (I_DragElementEditor pEditor in EditorsCopy)
                {
                    if (!object.ReferenceEquals(pEditor, pSender_)) //Sender is allready up to date ...
                    {
                        pEditor.DragElementChanged(this, pSender_, mi_ChangedID);
                    }
                }
            }
        }
        /// <summary>
        /// Every editor is told, with none skipped, and the list is then emptied, so this element
        /// sends nothing further.
        /// </summary>
        private void SendDragElementDeleted(int iLevel_)
        {
            if (m_Editors != null && m_Editors.Count > 0)
            {
                mi_ChangedID++; // A changed ID per Editors_Values_Changed_UpdateID so no children are informed twice.

                // Use copy because in UnRegisterForUpdate list is changed...
                List<I_DragElementEditor> EditorsCopy = new List<I_DragElementEditor>(m_Editors);
                foreach (I_DragElementEditor Editor in EditorsCopy)
                {
                    Editor.DragElementDeleted(this, iLevel_, mi_ChangedID);
                }
                m_Editors.Clear(); // To free memory imediatly.
            }
        }
        /// <summary>
        /// The Contains check skips editors removed by an earlier callback in the same round. After
        /// clearing, the element disposes itself at level 1; because the list is already empty,
        /// that disposal sends no delete notices and only cascades into children. With no editors,
        /// nothing is sent and nothing is disposed.
        /// </summary>
        internal void SendDragItemReplaced(C_DragElement rNewItem_)
        {
            if (m_Editors != null && m_Editors.Count > 0)
            {
                mi_ChangedID++; // A changed ID per Editors_Values_Changed_UpdateID so no children are informed twice.

                // Use copy, because in UnRegisterForUpdate list is changed...
                List<I_DragElementEditor> EditorsCopy = new List<I_DragElementEditor>(m_Editors);
                foreach (I_DragElementEditor Editor in EditorsCopy)
                {
                    if (m_Editors.Contains(Editor))
                    {
                        Editor.DragItemReplaced(this, rNewItem_, mi_ChangedID);
                    }
                }
                m_Editors.Clear(); // To free memory imediatly.
                Dispose(1);
            }
        }
        /// <summary>
        /// Creates the list on first use; returns false without adding when the same editor object
        /// is already present.
        /// </summary>
        internal bool RegisterForUpdate(I_DragElementEditor Editor_)
        {
            if (m_Editors == null)
            {
                m_Editors = new List<I_DragElementEditor>();
            }
            else
            {
                for (int i = 0; i < m_Editors.Count; ++i)
                {
                    if (object.ReferenceEquals(m_Editors[i], Editor_))
                    {
                        return false;
                    }
                }
            }
            m_Editors.Add(Editor_);
            return true;
        }
        /// <summary>
        /// Requires the editor list to exist, that is, an earlier registration.
        /// </summary>
        internal void UnRegisterForUpdate(I_DragElementEditor Editor_)
        {
            m_Editors.Remove(Editor_);
        }

        /// <summary>
        /// Depth-first: child slots, then list elements, and only then is the editor asked to
        /// register for this element, so descendants reach the editor before their ancestors.
        /// </summary>
        internal void RegisterForUpdateRecursiv(I_DragElementEditor Editor_)
        {
            List<C_DragElementAbsorber> pChildList = GetChildList();
            if (pChildList != null)
            {
                foreach (C_DragElementAbsorber pObj in pChildList)
                {
                    pObj.GetDragElement().RegisterForUpdateRecursiv(Editor_);
                }
            }

            C_DragElementList pDragElementList = GetDragElementList();
            if (pDragElementList != null)
            {
                pDragElementList.RegisterForUpdateRecursiv(Editor_);
            }

            Editor_.RegisterForUpdate(this);
        }

        /// <summary>
        /// Returns at once if the editor is already listed here, which also skips the whole
        /// subtree. Only a call with bRegisterChilds_ true asks the editor to register for its
        /// element. Descendants are visited with false, so in this base they are only traversed.
        /// The editor list is created here even when nothing is added to it.
        /// </summary>
        internal virtual void RegisterForResultChangesRecursiv(I_DragElementEditor Editor_, C_FunctionAndVariableList FunctionAndVariableList_, bool bRegisterChilds_)
        {
            if (m_Editors == null)
            {
                m_Editors = new List<I_DragElementEditor>();
            }
            else
            {
                for (int i = 0; i < m_Editors.Count; ++i)
                {
                    if (object.ReferenceEquals(m_Editors[i], Editor_))
                    {
                        return;
                    }
                }
            }
            if (bRegisterChilds_)
            {
                Editor_.RegisterForUpdate(this);
            }
            for (int i = 0; i < m_Childs.Count; ++i)
            {
                m_Childs[i].GetDragElement().RegisterForResultChangesRecursiv(Editor_, FunctionAndVariableList_, false);
            }
            C_DragElementList pDragElementList = GetDragElementList();
            if (pDragElementList != null)
            {
                pDragElementList.RegisterForResultChangesRecursiv(Editor_, FunctionAndVariableList_, false);
            }
        }
        internal void SetDragElementAbsorber(C_DragElementAbsorber Absorber_)
        {
            mp_DragElementAbsorber = Absorber_;
        }
        internal C_DragElementAbsorber GetDragElementAbsorber()
        {
            return mp_DragElementAbsorber;
        }
        // End of Functions for Editors

        internal void ReplaceDragElement(C_DragElement rOldItem_, C_DragElement rNewItem_)
        {
            // Only the first slot holding rOldItem_ by reference is updated; the old element then
            // notifies its editors and disposes itself if it had any. If no slot matches, nothing
            // changes.
            for (int i = 0; i < m_Childs.Count; ++i)
            {
                if (object.ReferenceEquals(rOldItem_, m_Childs[i].GetDragElement()))
                {
                    m_Childs[i].SetDragElement(rNewItem_);
                    rOldItem_.SendDragItemReplaced(rNewItem_);
                    return;
                }
            }
        }
	}
}
