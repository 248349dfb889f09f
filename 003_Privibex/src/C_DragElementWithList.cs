using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_DragElementWithList.
	/// </summary>
	[Serializable()]
	public abstract class C_DragElementWithList : C_DragElement, ISerializable, IEnumerable
	{
		internal C_DragElementList		m_DragElementList;		

        public C_DragElementWithList( string  ResourceStringId_, E_DragElementType eKey_ ) : base( ResourceStringId_,  eKey_ ) 
		{
			m_DragElementList = null;
		}

		public C_DragElementWithList(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			m_DragElementList = (C_DragElementList) C_Type.GetValue("m_DragElementList", info_);		
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			C_Type.AddValue("m_DragElementList", m_DragElementList, info_);
		}

		/// <summary>
		/// foreach Unterstützung
		/// </summary>
		public IEnumerator GetEnumerator()
		{
            return m_DragElementList.GetEnumerator();
		}

        public void DeleteAll(int iLevel_)
        {
            m_DragElementList.DeleteAll(iLevel_);
        }

        /// <summary>
        /// remove element from list, but don't delete
        /// </summary>
        public void Clear()
        {
            m_DragElementList.Clear();
        }

        /// <summary>
        /// Element am Ende einfügen und Messgrößen berücksichtigen.
        /// notify parent, on top level, until absober element is reached
        /// </summary>
        public void Add(C_DragElement pPtr_)
        {
            m_DragElementList.Append(pPtr_, 1);
        }

        /// <summary>
        /// Element am Ende einfügen und Messgrößen berücksichtigen.
        /// notify parent, on top level, until absober element is reached
        /// </summary>
        public void Append(C_DragElement pPtr_)
        {
            m_DragElementList.Append(pPtr_, 1);
        }

        /// <summary>
        /// Element am Ende einfügen und Messgrößen berücksichtigen.
        /// notify parent level iLevel_, until absober element is reached
        /// </summary>
        public void Append(C_DragElement pPtr_, int iLevel_)
        {
            m_DragElementList.Append(pPtr_, iLevel_);
        }

        /// <summary>
        /// Element einfügen und Messgrößen berücksichtigen.
        /// notify parent, on top level, until absober element is reached
        /// </summary>
        public void Insert(int iIndex_, C_DragElement pPtr_)
        {
            m_DragElementList.Insert(iIndex_, pPtr_);
        }

        /// <summary>
        /// get index of element
        /// </summary>
        public int IndexOf(C_DragElement pPtr_)
        {
            return m_DragElementList.IndexOf(pPtr_);
        }

        internal override C_DragElementList GetDragElementList()
        {
            return m_DragElementList;
        }

        /// <summary>
        /// ReadOnly Eigenschaft Count
        /// </summary>
        public int Count
        {
            get { return m_DragElementList.Count; }
        }

        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            m_DragElementList.ListToBuffer(rBuffer_);
        }

        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            m_DragElementList.ListFromBuffer(rBuffer_);
        }
	}
}
