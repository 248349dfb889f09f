/*
 * Ordered collection of drag elements attached to a parent element, which is told about additions
 * and swaps so its editors can update. It serializes through ISerializable, or to a buffer as a
 * count followed by each element's type tag and data. Reading from a buffer rebuilds the elements
 * through the list's factory. Disposal, registration and replacement pass through to the contained
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Collections;

namespace Privibex
{
	[Serializable]
	abstract class C_DragElementList: ISerializable, System.Collections.IEnumerable
	{
		private ArrayList	m_DragElementArray;
		[NonSerialized]
		protected C_DragElement			mp_Parent;

		abstract internal C_DragElementFactory GetListFactory();

		public C_DragElementList(C_DragElement rParent_)
		{
			mp_Parent = rParent_;
			m_DragElementArray = new ArrayList();
		}
		/// <summary>
		/// Deserialized lists have no parent, so these appends send no notices; SetParent attaches
		/// one later.
		/// </summary>
		public C_DragElementList(SerializationInfo info_, StreamingContext context_)
		{
			mp_Parent = null;
			m_DragElementArray = new ArrayList();
			
			int iSize = info_.GetInt32("iSize");

			for(int i=0; i<iSize; ++i)
			{
				Append((C_DragElement)C_Type.GetValue(i.ToString(), info_), 1);
			}
		}

		public virtual void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			info_.AddValue("iSize", m_DragElementArray.Count);
			for(int i=0; i<m_DragElementArray.Count; ++i)
			{
				C_Type.AddValue(i.ToString(), m_DragElementArray[i], info_);
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			return m_DragElementArray.GetEnumerator();
		}

		public C_DragElement GetParent()
		{
			return mp_Parent;
		}
		public void SetParent(C_DragElement rParent_)
		{
			mp_Parent = rParent_;
		}
		/// <summary>
		/// Leaves the elements in place. DeleteAll also clears them, Clear and RemoveAt remove
		/// without disposing, and DeleteAt removes first and then disposes at level 1.
		/// </summary>
		public void Dispose(int iLevel_)
		{
			foreach(C_DragElement pDragElement in m_DragElementArray)
			{
				pDragElement.Dispose(iLevel_);
			}
		}
		public void DeleteAll(int iLevel_)
		{
			Dispose(iLevel_);
			m_DragElementArray.Clear();
		}
		public void Clear()
		{
			m_DragElementArray.Clear();
		}

		public int Count
		{
			get
			{
				return m_DragElementArray.Count;
			}
		}
		public int IndexOf(C_DragElement pDragElement_)
		{
			return m_DragElementArray.IndexOf(pDragElement_);
		}
		public void DeleteAt(int iIndex_)
		{
			C_DragElement pDragElement = this[iIndex_];
			m_DragElementArray.RemoveAt(iIndex_);
			pDragElement.Dispose(1);

		}
		public void RemoveAt(int iIndex_)
		{
			m_DragElementArray.RemoveAt(iIndex_);
		}

		public C_DragElement this[int iIndex_]
		{
			get
			{
				return (C_DragElement) m_DragElementArray[iIndex_];
			}
		}

		public virtual void Append(C_DragElement pDragElement_, int iLevel_)
		{
			m_DragElementArray.Add(pDragElement_);

			if(mp_Parent != null)
			{
				mp_Parent.SendChildAdded(null, pDragElement_, iLevel_);
			}
		}
		public virtual void Insert(int iIndex_, C_DragElement pDragElement_)
		{
			m_DragElementArray.Insert(iIndex_, pDragElement_);
			
			if(mp_Parent != null)
			{
				mp_Parent.SendChildAdded(null, pDragElement_, 1);
			}
		}
		/// <summary>
		/// Exchanges iIndex_ and iIndex_ + 1, so iIndex_ + 1 must be below Count: Swap(0) on A, B,
		/// C gives B, A, C. The parent's editors are notified, except pEditor_.
		/// </summary>
		internal void Swap(int iIndex_, I_DragElementEditor pEditor_)
		{
			Object Swap = m_DragElementArray[iIndex_];
			m_DragElementArray[iIndex_] = m_DragElementArray[iIndex_ + 1];
			m_DragElementArray[iIndex_ + 1] = Swap;
			if (mp_Parent != null)
			{
				mp_Parent.SendDragElementChanged(pEditor_);
			}
		}

		/// <summary>
		/// rOldItem_ must be in the list; otherwise IndexOf gives -1 and the indexer throws.
		/// </summary>
		internal void ReplaceDragElement(C_DragElement rOldItem_, C_DragElement rNewItem_)
		{
			int iOldIndex = m_DragElementArray.IndexOf(rOldItem_);
			m_DragElementArray[iOldIndex] = rNewItem_;
			rOldItem_.SendDragItemReplaced(rNewItem_);
		}
		internal void RegisterForUpdateRecursiv(I_DragElementEditor Editor_)
		{
			foreach(C_DragElement pDragElement in m_DragElementArray)
			{
				pDragElement.RegisterForUpdateRecursiv(Editor_);
			}
		}
		internal void RegisterForResultChangesRecursiv(I_DragElementEditor Editor_, C_FunctionAndVariableList FunctionAndVariableList_, bool bRegisterChilds_)
		{
			foreach(C_DragElement pDragElement in m_DragElementArray)
			{
				pDragElement.RegisterForResultChangesRecursiv(Editor_, FunctionAndVariableList_, bRegisterChilds_);
			}
		}
		internal void ListToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(Count);
			foreach (C_DragElement pDragElement in m_DragElementArray)
			{
				pDragElement.TypeAndDataToBuffer(rBuffer_);
			}
		}
		/// <summary>
		/// Existing elements are disposed at level 2 and cleared first. Each element read is built
		/// by the list factory and appended at level 2, which sends child-added notices if a parent
		/// is set.
		/// </summary>
		internal void ListFromBuffer(I_SerializeRead rBuffer_)
		{
			DeleteAll(2);

			int iSize = rBuffer_.ReadInt();
			for (int i=0; i<iSize; ++i)
			{
				Append(GetListFactory().GetNewFromBuffer(rBuffer_), 2);
			}

		}
	}
}
