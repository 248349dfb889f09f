using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Resources;

using Privibex.Controls;
using Privibex.Resources;

#pragma warning disable 168, 219,414

namespace Privibex
{
    #region C_TradingSystemItemList

    [Serializable]
    abstract class C_TradingSystemItemList : ISerializable, IEnumerable
    {
        /// <summary> Levels passed to Append </summary>
        internal static class E_FindMode
        {
            /// <summary> An item added by the user </summary>
            internal const int Add = 1;
        }

        #region  Fields

        private List<C_TradingSystemItem> m_DragItemList;

        [NonSerialized]
        protected C_TradingSystemItem mp_Parent;

        #endregion

        #region abstract functions

        internal abstract C_TradingSystemItemFactory GetListFactory();

        #endregion

        #region Life Cycle

        /// <summary>
        /// Creates a new class instance
        /// </summary>
        public C_TradingSystemItemList(C_TradingSystemItem rParent_)
        {
            mp_Parent = rParent_;

            m_DragItemList = new List<C_TradingSystemItem>();
        }

        /// <summary>
        /// deserialize an object.
        /// </summary>
        /// <param name="info_">is where you put the values</param>
        /// <param name="context_">contains user defined sources from where can make deserialituion</param>
        public C_TradingSystemItemList(SerializationInfo info_, StreamingContext context_)
        {
            mp_Parent = null;
            int iSize = info_.GetInt32("iSize");

            m_DragItemList = new List<C_TradingSystemItem>(iSize);

            for(int i = 0; i < iSize; i++)
            {
                Append((C_TradingSystemItem)C_Type.GetValue(i.ToString(), info_), 1);
            }
        }

        /// <summary>
        ///serialize the object
        /// </summary>
        /// <param name="info_">is where you put the values</param>
        /// <param name="context_">contains user defined sources from where can make deserialituion</param>
        public virtual void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            info_.AddValue("iSize", m_DragItemList.Count);

            for(int i = 0; i < m_DragItemList.Count; i++)
            {
                C_Type.AddValue(i.ToString(), m_DragItemList[i], info_);
            }
        }
	

        #endregion

        #region Properties

        /// <summary>
        /// Enumerator Delevielopment
        /// </summary> 
        public virtual IEnumerator GetEnumerator()
        {
            return m_DragItemList.GetEnumerator();
        }

        #endregion

        #region child absicht

        public C_TradingSystemItem GetParent()
        {
            return mp_Parent;
        }

        public void SetParent(C_TradingSystemItem rParent_)
        {
            mp_Parent = rParent_;
        }

        #endregion

        #region Delete

        public void Dispose(int iLevel_)
        {
            foreach (C_TradingSystemItem p in m_DragItemList)
            {
                p.Dispose(iLevel_);
            }
        }

        public void DeleteAll(int iLevel_)
        {
            Dispose(iLevel_);
            m_DragItemList.Clear();
        }

        public void Clear()
        {
            m_DragItemList.Clear();
        }
        #endregion

        #region  Access

        public int Count
        {
            get
            {
                return m_DragItemList.Count;
            }
        }



        public int IndexOf(C_TradingSystemItem pTradingSystemItem_)
        {
            return m_DragItemList.IndexOf(pTradingSystemItem_);
        }

        public void DeleteAt(int iIndex_)
        {
            C_TradingSystemItem pItem = this[iIndex_];
            m_DragItemList.RemoveAt(iIndex_);
            pItem.Dispose(1);
        }

        public void RemoveAt(int iIndex_)
        {
            m_DragItemList.RemoveAt(iIndex_);
        }

        public C_TradingSystemItem this[int iIndex_]
        {
            get
            {
                return m_DragItemList[iIndex_];
            }
        }
        #endregion

        #region  Methods - like array

        public virtual void Append(C_TradingSystemItem pTradingSystemItem_, int iLevel_)
        {
            m_DragItemList.Add(pTradingSystemItem_);

            if(mp_Parent != null)
                mp_Parent.SendChildAdded(null, pTradingSystemItem_, iLevel_);
        }

        public virtual void Insert(int iIndex_, C_TradingSystemItem pTradingSystemItem_)
        {
            m_DragItemList.Insert(iIndex_, pTradingSystemItem_);
            if(mp_Parent != null)
                mp_Parent.SendChildAdded(null, pTradingSystemItem_, 1);
        }

        internal void Swap(int iIndex_, I_TradingSystemItemEditor pEditor_)
        {
            C_TradingSystemItem pTradingSystemItem;

            pTradingSystemItem = m_DragItemList[iIndex_];
            m_DragItemList[iIndex_] = m_DragItemList[iIndex_+1];
            m_DragItemList[iIndex_+1] = pTradingSystemItem;

            if(mp_Parent != null)
                mp_Parent.SendTradingSystemItemChanged(pEditor_);
        }

		/// <summary>
		/// Called by typed Regulator to replace a element
		/// </summary>
		internal void ReplaceTradingSystemItem(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_)
		{
			int iIndex = m_DragItemList.IndexOf(rOldItem_);
			m_DragItemList[iIndex] = rNewItem_;

			rOldItem_.SendDragItemReplaced(rNewItem_);
		}

        internal void RegisterForUpdateRecursiv(I_TradingSystemItemEditor Editor_)
        {
            // all from us
            foreach (C_TradingSystemItem rItem in m_DragItemList)
            {
                rItem.RegisterForUpdateRecursiv(Editor_);
            }
        }

        internal void RegisterForResultChangesRecursiv(I_TradingSystemItemEditor Editor_, C_FunctionAndVariableList FunctionAndVariableList_, bool bRegisterChilds_)
        {

            // all from us
            foreach (C_TradingSystemItem rItem in m_DragItemList)
                rItem.RegisterForResultChangesRecursiv(Editor_, FunctionAndVariableList_, bRegisterChilds_);
        }

		/// <summary>
		/// serializes a list to a buffer
		/// </summary>
		/// <param name="rBuffer_"></param>
		internal void ListToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(Count);

			foreach (C_TradingSystemItem rItem in m_DragItemList)
				rItem.TypeAndDataToBuffer(rBuffer_);
		}

		/// <summary>
		/// deserializes a list from a buffer
		/// </summary>
		/// <param name="rBuffer_"></param>
		internal void ListFromBuffer(I_SerializeRead rBuffer_)
		{
			DeleteAll(2);

			int iCount = rBuffer_.ReadInt();
			for(int i = 0; i < iCount; i++)
			{
				Append(GetListFactory().GetNewFromBuffer(rBuffer_), 2);
			}
		}

        #endregion
    }
    #endregion

    #region C_TradingSystemItem
    /// <summary>
    /// serializable
    /// </summary>
    [Serializable]
    public abstract class C_TradingSystemItem : ISerializable, IComparable
    {
        /// <summary> Levels passed to Dispose </summary>
        internal static class E_DisposeAction
        {
            /// <summary> An item that no parent holds (a clone): its deletion changes no view </summary>
            internal const int IgnoreFromParent = 2;
        }

        #region  Fields

        static ArrayList m_EmptyEditors = new ArrayList();

        static int mi_HashCodeCounter = 0;
        static int mi_ChangedID = 0;

        /// <summary>
        /// if renaming is allowed this symbol is the identifier for this element.
        /// everywher, where this element is to find (references), theere it has to
        /// be changed too.
        /// </summary>
        protected string						m_Name;

        /// <summary>
        /// there are types of trading system items
        /// </summary>
        protected E_TradingSystemType			me_Type;

        /// <summary>
        /// hold the child types
        /// </summary>
        internal List<C_TradingSystemItemAbsorber> m_Childs;

        /// <summary>
        /// don't serialie
        /// </summary>
        [NonSerialized]
        internal List<I_TradingSystemItemEditor> m_Editors;

        [NonSerialized]
        internal C_TradingSystemItemAbsorber mp_TradingSystemItemAbsorber;

        [NonSerialized]
        private int mi_HashCode;

		[NonSerialized]
		protected bool mb_Disposing;

        [NonSerialized]
        protected bool mb_Disposed;

		#endregion

		#region abstract functions

		/// <summary>
		/// dumps the item to a buffer
		/// </summary>
		/// <param name="Buffer_"></param>
		internal abstract void DataToBuffer(I_SerializeWrite Buffer_);

		/// <summary>
		/// contructs the item from a buffer
		/// </summary>
		/// <param name="Buffer_"></param>
		internal abstract void DataFromBuffer(I_SerializeRead rBuffer_);

		#endregion

		#region Life Cycle

		/// <summary>
		/// construct this object from parser
		/// </summary>
		public C_TradingSystemItem(string ResourceStringId_, E_TradingSystemType eKey_)
        {
            mi_HashCode = mi_HashCodeCounter++;
			m_Childs = new List<C_TradingSystemItemAbsorber>();
			me_Type = eKey_;
			
			// this is for normal elements.
			if(ResourceStringId_ != null)
			{
				// set the default name
				m_Name = C_RM.GetString(ResourceStringId_);
			}
			else
			{
				// in the case of no given name we set this to string.empty
				m_Name = "";
			}
		}

		/// <summary>
		/// This dispose can serve in the hierarchical ref decrement tile-method sence
		/// </summary>
		internal virtual void Dispose(int iLevel_)
        {
            mb_Disposing = true;
            // the editors are notified to delete themselvs
            // the responsablility of this object is to send the map-message
            // the map message must be send before the baseclasses are deleted and
            // after the concrete class is disposed
            SendTradingSystemItemDeleted(iLevel_);

            // childitems are deleted direct
            foreach (C_TradingSystemItemAbsorber rItemAbsorber in m_Childs)
            {
                rItemAbsorber.Dispose(iLevel_ + 1);
            }

			C_TradingSystemItemList rTradingSystemItemList = GetTradingSystemItemList();
			if(rTradingSystemItemList != null)
			{
				rTradingSystemItemList.Dispose(iLevel_ + 1);
			}
            mb_Disposed = true;
		}
		
		/// <summary>
		/// deserialize the object
		/// </summary>
		/// <param name="info_"></param>
		/// <param name="context_"></param>
		public C_TradingSystemItem(SerializationInfo info_, StreamingContext context_)
        {
            mi_HashCode = mi_HashCodeCounter++;
			m_Childs = new List<C_TradingSystemItemAbsorber>();
			m_Name = info_.GetString("m_Name");
			me_Type = (E_TradingSystemType)info_.GetInt32("me_Type");
		}

		/// <summary>
		/// Set the object data menber. This should be only used by inherited serializer
		/// constructors. Cause it not call CreateChilds()
		/// </summary>
		protected void SetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			m_Name = info_.GetString("m_Name");
			me_Type = (E_TradingSystemType)info_.GetInt32("me_Type");
		}

		/// <summary>
		/// serialize
		/// </summary>
		/// <param name="info_"></param>
		/// <param name="context_"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_Name", m_Name);
			info.AddValue("me_Type", (int)me_Type);
		}

		#endregion

        #region  Properties

        /// <summary>
        /// this identifier is checked after the item is deleted.
        /// </summary>
        public bool Disposed
        {
            get
            {
                return mb_Disposed;
            }
        }

		/// <summary>
		/// text for treeview ToString
		/// </summary>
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

        public int CompareTo(object rObj_)
        {
            if(rObj_ is C_TradingSystemItem)
            {
                C_TradingSystemItem pTradingSystemItem = (C_TradingSystemItem)rObj_;
                return m_Name.CompareTo(pTradingSystemItem.m_Name);
            }
            else
            {
				throw new ArgumentException("object is not a C_TradingSystemItem");
			}
		}

		public E_TradingSystemType GetTradingSystemItemType()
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

		#endregion

        #region GUI - DragDrop

        /// <summary>
        /// routine can be used as prototyper for drag drop operations.
        /// All childs of this method will overwrite this method to set th
        /// matching drag drop cursepr in C_DragAndDrop.mp_GiveFeedbackCursor
        /// </summary>
        internal virtual DragDropEffects DropPossible(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_)
        {
            if(pChild_ != null)
            {
                C_TradingSystemItemList pList = GetTradingSystemItemList();
                if(pList == null)
                    return DragDropEffects.None;

                Type pListItemType = pList.GetListFactory().GetDropType();

                if(pListItemType == null)
                    return DragDropEffects.None;

                foreach(string Format in rDataObject_.GetFormats())
                {
                    Type FormatType = Type.GetType(Format);

                    if(FormatType != null)
                    {
                        if(FormatType == pListItemType || FormatType.IsSubclassOf(pListItemType))
                        {
                            DragDropEffects eDragDropEffect = C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);

                            switch(eDragDropEffect)
                            {
                                case DragDropEffects.Copy:
                                    C_DragAndDrop.mp_GiveFeedbackCursor = C_Cursor.GetBetweenChildsPlusCursor();
                                    break;

                                case DragDropEffects.Move:
                                    C_DragAndDrop.mp_GiveFeedbackCursor = C_Cursor.GetBetweenChildsCursor();
                                    break;
                            }
                            return eDragDropEffect;
                        }
                    }
                }
            }
            else
            {
                Type pType = GetFactory().GetDropType();
                /// this variable means the tradingsystemitem contains a list with a list factory. Examp
                /// is the "Select" operator.
                Type pListType = null;
                C_TradingSystemItemList pList = GetTradingSystemItemList();

                if(pList != null)
                {
                    pListType = pList.GetListFactory().GetDropType();
                }

                foreach(string Format in rDataObject_.GetFormats())
                {
                    Type FormatType = Type.GetType(Format);

                    if(FormatType != null)
                    {
                        if(pType != null)
                        {
                            if(FormatType == pType || FormatType.IsSubclassOf(pType))
                            {
                                return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
                            }
                        }

                        if(pListType != null)
                        {
                            if(FormatType == pListType || FormatType.IsSubclassOf(pListType))
                            {
                                return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
                            }
                        }

                    }
                }
            }
            return DragDropEffects.None;
		} // DropPossible


		internal virtual DragDropEffects Drop(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_)
		{
			// clone is for other internal operations and must not serialize
			// all targets
			if(pChild_ != null)
			{
				// insert after pChild
				C_TradingSystemItemList pList = GetTradingSystemItemList();
				if(pList == null)
					return  DragDropEffects.None;

				Type pListItemType = pList.GetListFactory().GetDropType();

				if(pListItemType == null)
					return  DragDropEffects.None;

				foreach(string Format in rDataObject_.GetFormats())
				{
					Type FormatType = Type.GetType(Format);

					if(FormatType != null)
					{
						if(FormatType == pListItemType || FormatType.IsSubclassOf(pListItemType))
						{
							// now clone the type
							C_TradingSystemItem pTradingSystemItem = (C_TradingSystemItem)rDataObject_.GetData(FormatType);
							C_TradingSystemItem pClone = pTradingSystemItem.CloneMe();

							int iIndex = pList.IndexOf(pChild_);

                            switch(eDragPosition_)
                            {
                                case E_DragPosition.Before:
                                    pList.Insert(iIndex, pClone);
                                    break;

                                case E_DragPosition.After:
                                    pList.Insert(iIndex+1, pClone);
                                    break;
                            }
                            return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
                        }
					}
				}
			}
			else
			{
				Type pType = GetFactory().GetDropType();
				/// this variable means the tradingsystemitem contains a list with a list factory. Examp
				/// is the "Select" operator.
				Type pListType = null;
				C_TradingSystemItemList pList = GetTradingSystemItemList();

				if(pList != null)
				{
					pListType = pList.GetListFactory().GetDropType();
				}
						
				foreach(string Format in rDataObject_.GetFormats())
				{
					Type FormatType = Type.GetType(Format);

					if(FormatType != null)
					{
						if(pListType != null)
						{
							if(FormatType == pListType || FormatType.IsSubclassOf(pListType))
							{
								// now clone the type
								C_TradingSystemItem pTradingSystemItem = (C_TradingSystemItem)rDataObject_.GetData(FormatType);
								C_TradingSystemItem pClone = pTradingSystemItem.CloneMe();

								pList.Append(pClone, 1);
								return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
							}
						}

						if(pType != null)
						{
                            if(FormatType == pType || FormatType.IsSubclassOf(pType))
                            {
                                
                                // now clone the type sequential
                                C_TradingSystemItem pTradingSystemItem = (C_TradingSystemItem)rDataObject_.GetData(FormatType);
                                C_MemorySerialisator pBuffer = new C_MemorySerialisator();

                                pTradingSystemItem.DataToBuffer(pBuffer);

                                // overwrite own items
                                DataFromBuffer(pBuffer.Reader);
                                
                                return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
                            }
						}
						
					}
				}
			}
			return DragDropEffects.None;
		}

		#endregion

		#region Properties

		/// <summary>
		/// look for any propertie dialog .
		/// </summary>
		internal bool IsPropertiesDlgPresent()
		{
			// get the type
			Type rType = this.GetType();
			// get the MethodInfo of C_TradingSystemItem.Properties
			MethodInfo rPropertiesInfo = rType.GetMethod("Properties", BindingFlags.NonPublic|BindingFlags.Instance);
			
			// list contains for each type this method like interface
			return rPropertiesInfo.DeclaringType.Name != "C_TradingSystemItem";
		}

		internal virtual void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{}

		/// <summary>
		/// gets the list of the childs
		/// this method may call only once because it register also for childs
		/// </summary>
		internal virtual C_TradingSystemItemFactory GetFactory()
		{
			return null;
		}

        public override bool Equals(object o_)
        {
            if(! (o_ is C_TradingSystemItem))
                return false;

            return GetHashCode() == ((C_TradingSystemItem)o_).GetHashCode();
        }

        public override int GetHashCode()
        {
            return mi_HashCode;
        }

		#endregion

		#region  Methods


		internal void TypeAndDataToBuffer(I_SerializeWrite Buffer_)
		{
			Buffer_.Write((int)me_Type);
			DataToBuffer(Buffer_);
		}

        internal virtual C_TradingSystemItem CloneMe()
        {
            C_MemorySerialisator pBuffer = new C_MemorySerialisator();
            this.TypeAndDataToBuffer(pBuffer);

            C_TradingSystemItem pResult = GetFactory().GetNewFromBuffer(pBuffer.Reader);

            return pResult;
        }

        /// <summary>
        /// This method gets the List
        /// </summary>
        /// <returns></returns>
        internal virtual C_TradingSystemItemList GetTradingSystemItemList()
        {
            return null;
        }

        /// <summary>
        /// This method gets the List
        /// </summary>
        /// <returns></returns>
        internal virtual List<C_TradingSystemItemAbsorber>  GetChildList()
        {
            return m_Childs;
        }

        /// <summary>
        /// This methods may only inherited by Regulator_IndicatorParser
        /// </summary>
        /// <returns></returns>
        internal virtual string GetInterpreterText()
        {
            return "";
        }

        /// <summary>
        /// This methods may only inherited by Regulator_IndicatorParser
        /// </summary>
        internal virtual void SetInterpreterText(string Text_)
        {
        }

        internal bool HasEditors
        {
            get
            {
                return (m_Editors != null) && (m_Editors.Count > 0);
            }
        }

        /// <summary>
        /// gets the editor enumerator
        /// </summary>
        internal IEnumerable EditorEnumerator
        {
            get
            {
                if (m_Editors != null)
                {
                    return m_Editors;
                }
                return m_EmptyEditors;
            }
        }

        internal void SendChildAdded(I_TradingSystemItemEditor Sender_, C_TradingSystemItem Child_, int iLevel_)
        {
            if(m_Editors != null)
            {
                mi_ChangedID++;
                foreach (I_TradingSystemItemEditor rEditor in m_Editors)
                {
                    if (! ReferenceEquals(rEditor, Sender_))
                    {
                        // the list enumerates this element if it is called by the base constructor
                        rEditor.ChildAdded(this, Child_, iLevel_, mi_ChangedID);
                    }
                }
            }
        }

        internal void SendTradingSystemItemChanged(I_TradingSystemItemEditor pSender_)
        {
            if(m_Editors != null)
            {
                mi_ChangedID ++;

                // make copy of editor list to avoid modifications inside this call
                foreach(I_TradingSystemItemEditor pEditor in new ArrayList(m_Editors))
                {
                    if(! ReferenceEquals(pEditor, pSender_))
                        pEditor.TradingSystemItemChanged(this, pSender_, mi_ChangedID);
                }
            }
        }

        private void SendTradingSystemItemDeleted(int iLevel_)
        {
            if((m_Editors == null) || (m_Editors.Count == 0))
                return;

            mi_ChangedID ++;

            List<I_TradingSystemItemEditor> Editors = new List<I_TradingSystemItemEditor>(m_Editors);
            
            foreach(I_TradingSystemItemEditor p in Editors)
            {
                p.TradingSystemItemDeleted(this, iLevel_, mi_ChangedID);
            }

            // forget the editors
            m_Editors.Clear();
        }

		internal void SendDragItemReplaced(C_TradingSystemItem rNewItem_)
		{
			if((m_Editors == null) || (m_Editors.Count == 0))
				return;

			mi_ChangedID ++;

			List<I_TradingSystemItemEditor> Editors = new List<I_TradingSystemItemEditor>(m_Editors);
            
			foreach(I_TradingSystemItemEditor p in Editors)
			{
                if(m_Editors.Contains(p))
				    p.DragItemReplaced(this, rNewItem_, mi_ChangedID);
			}

			// forget the editors
			m_Editors.Clear();
            Dispose(1);
		}


        /// <summary>
        /// editors have to register for updates
        /// </summary>
        internal bool RegisterForUpdate(I_TradingSystemItemEditor Editor_)
        {
            if ( m_Editors == null )
            {
                m_Editors = new List<I_TradingSystemItemEditor>();
            }
            // prevent bugs
            for( int i = 0; i<m_Editors.Count; i++)
            {
                if(ReferenceEquals(m_Editors[i], Editor_) )
                {
                    return false;
                }
            }
            m_Editors.Add(Editor_);
            return true;
        }

        /// <summary>
        /// editors have to register for updates
        /// </summary>
        internal void UnRegisterForUpdate(I_TradingSystemItemEditor Editor_)
        {
            m_Editors.Remove(Editor_);
        }

        internal void RegisterForUpdateRecursiv(I_TradingSystemItemEditor Editor_)
        {
            // child (inputs)
            List<C_TradingSystemItemAbsorber> childs = GetChildList();

            if(childs != null)
            {
                foreach (C_TradingSystemItemAbsorber item in childs)
		        {
			        item.GetTradingSystemItem().RegisterForUpdateRecursiv( Editor_ );
		        }
            }

            // all from us
            C_TradingSystemItemList pTradingSystemItemList = GetTradingSystemItemList();

            if(pTradingSystemItemList != null)
            {
                pTradingSystemItemList.RegisterForUpdateRecursiv(Editor_);
            }
            Editor_.RegisterForUpdate(this);
        }
        /// <summary>
		/// This function is to register under one parent for all childs for any change of result
        /// </summary>
        internal virtual void RegisterForResultChangesRecursiv(I_TradingSystemItemEditor Editor_, C_FunctionAndVariableList FunctionAndVariableList_, bool bRegisterChilds_)
        {
            if ( m_Editors == null )
            {
                m_Editors = new List<I_TradingSystemItemEditor>();
            }

            // prevent bugs
            for( int i = 0; i<m_Editors.Count; i++)
            {
                if(ReferenceEquals(m_Editors[i], Editor_) )
                     return;
            }

			// we register only ours childs. All childs are registered by the same wa automaticly
			if(bRegisterChilds_)
				Editor_.RegisterForUpdate(this);

			// childs
			int i2;
			for( i2 = 0; i2<m_Childs.Count; i2++)
			{
				m_Childs[i2].GetTradingSystemItem().RegisterForResultChangesRecursiv(Editor_, FunctionAndVariableList_, false);
			}

			// this only in the case of three dot elements
			C_TradingSystemItemList pTradingSystemItemList = GetTradingSystemItemList();

            if(pTradingSystemItemList != null)
            {
                // all from us
                pTradingSystemItemList.RegisterForResultChangesRecursiv(Editor_, FunctionAndVariableList_, false);
            }
        }

        /// <summary>
        /// links Absorbers and testem together
        /// </summary>
        internal void SetTradingSystemItemAbsorber(C_TradingSystemItemAbsorber Absorber_)
        {
            mp_TradingSystemItemAbsorber = Absorber_;
        }

        internal C_TradingSystemItemAbsorber GetTradingSystemItemAbsorber()
        {
            return mp_TradingSystemItemAbsorber;
        }




		
		
		/// <summary>
		/// called by regulator to replace a TradingsystemObject
		/// </summary>
		internal void ReplaceTradingSystemItem(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_)
		{
			// check childs
			for(int i = 0; i < m_Childs.Count; i++)
			{
				if(ReferenceEquals(rOldItem_, m_Childs[i].GetTradingSystemItem()))
				{
					m_Childs[i].SetTradingSystemItem(rNewItem_);

                    rOldItem_.SendDragItemReplaced(rNewItem_);
					return ;
				}
			}
		}


		#endregion


    }

    #endregion

    #region C_Interpreter_Expression

    [Serializable]
    public abstract class C_Interpreter_Expression : C_TradingSystemItem
    {
		#region  Fields

		internal S_LineCol	m_LineCol;

		/// <summary>
        /// don't serialie
        /// the return type of the item c
        /// </summary>
        [NonSerialized]
        protected E_VariableTyp       me_ReturnType = E_VariableTyp.RealTyp;

		#endregion

		#region  Life Cycle

		/// <summary>
		/// Creates a new class instance
		/// </summary>
		public C_Interpreter_Expression(string ResourceStringId_, E_TradingSystemType eKey_) : base(ResourceStringId_, eKey_)
		{
			m_LineCol = new S_LineCol(-1, -1);
		}

        /// <summary>
        /// deserialize an object.
        /// </summary>
        /// <param name="info_">is where you put the values</param>
        /// <param name="context_">contains user defined sources from where can make deserialituion</param>
		public C_Interpreter_Expression(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			// type state
			m_LineCol = (S_LineCol)info_.GetValue("m_LineCol", typeof(S_LineCol));
		}

        /// <summary>
        ///serialize the object
        /// </summary>
        /// <param name="info_">is where you put the values</param>
        /// <param name="context_">contains user defined sources from where can make deserialituion</param>
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("m_LineCol", m_LineCol);
		}
	
		#endregion

        #region  Properties

        public static bool IsBooleanTyp(E_VariableTyp eTyp_)
		{
			return eTyp_ == E_VariableTyp.BooleanTyp || eTyp_ == E_VariableTyp.SignalTyp;
		}

        public static bool IsNumericTyp(E_VariableTyp eTyp_)
		{
			return eTyp_ == E_VariableTyp.RealTyp || eTyp_ == E_VariableTyp.IntegerTyp || eTyp_ == E_VariableTyp.IndicatorTyp;
		}

        public E_VariableTyp ReturnType
        {
            get
            {
                return me_ReturnType;
            }
        }

		#endregion

		#region Methods

		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write( Name);
			m_LineCol.DataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
            m_Name = rBuffer_.ReadString();
			m_LineCol.DataFromBuffer(rBuffer_);
		}

		#endregion
	}

    #endregion

	#region C_ValueDate

	[Serializable]
    sealed class C_ValueDate : C_Value
	{
        /// <summary>
        /// Creates a new class instance to compose this instance directly
        /// </summary>
		public C_ValueDate() : base(E_TradingSystemType.Date_Value)
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

        /// <summary>
        /// Creates a new class instance using map parser
        /// </summary>
        /// <param name="ast_">treeparser node</param>
        /// <param name="rParser_">ref to current instance</param>
		internal C_ValueDate(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_) : base(E_TradingSystemType.Date_Value, ast_, rParser_)
		{}

        /// <summary>
        /// deserialize an object.
        /// </summary>
        /// <param name="info_">is where you put the values</param>
        /// <param name="context_">contains user defined sources from where can make deserialituion</param>
		public C_ValueDate(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}
	}

	#endregion

    #region C_RuntimeItem
    #region export

    /// <summary>
    /// This is the pointer to all elements.
    /// 
    /// in compond modell like regulators
    /// one instance may return more as once. This is to realize from bottom the tree ... the top.
    /// so the parent class of the specialized element doesn't see such a specializations.
    /// 
    /// all members intersdependent efficient and wores prevent bugs
    /// </summary>
    public abstract class C_RuntimeItem : IComparable
    {
        #region fields

        #region static
        
        
        
        
        private static int mi_HashCodeCounter = 0;

        #endregion

        /// <summary>
        /// if renaming is allowed this symbol is the identifier for this element.
        /// everywher, where this element is to find (references), theere it has to
        /// be changed too.
        /// </summary>
        protected string m_Name;

        /// <summary>
        /// there are types of trading system items
        /// </summary>
        protected E_TradingSystemType me_Type;

        /// <summary>
        /// hold the child types
        /// </summary>
        internal List<C_RuntimeItem> m_Childs;

        /// <summary>
        /// mb_IsLinkedis set true as first in link process to prevent double linking
        /// (if there are more references)
        /// </summary>
        protected bool mb_IsLinked = false;

        /// <summary>
        /// mb_LinkOK is initialized to ok from bottom to top on base constructor run.
        /// pointer assigment are proofed before the childs are linked and the object will be set to false if error and on compiling time error no to throw execution error.
        /// </summary>
        protected bool mb_LinkOK = true;

        private int mi_HashCode;

        #endregion


        /// <summary>
        /// Creates a new class instance
        /// </summary>
        public C_RuntimeItem(string ResourceStringId_, E_TradingSystemType eKey_)
        {
            mi_HashCode = mi_HashCodeCounter++;
            m_Childs = new List<C_RuntimeItem>();

            me_Type = eKey_;

            // this is for normal elements.
            if(ResourceStringId_ != null)
            {
                // set the default name
                m_Name = C_RM.GetString(ResourceStringId_);
            }
            else
            {
                // in the case of no given name we set this to string.empty
                m_Name = "";
            }
        }




        #region properties
        /// <summary>
        /// text for treeview ToString
        /// </summary>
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
        }

        public int CompareTo(object rObj_)
        {
            if(rObj_ is C_RuntimeItem)
            {
                C_RuntimeItem obj = (C_RuntimeItem)rObj_;
                return m_Name.CompareTo(obj.m_Name);
            }
            else
            {
                throw new ArgumentException("object is not a C_RuntimeItem");
            }
        }



        public E_TradingSystemType RuntimeItemType
        {
            get
            {
                return me_Type;
            }
        }


        public override bool Equals(object o_)
        {
            if(!(o_ is C_RuntimeItem))
                return false;

            return GetHashCode() == ((C_RuntimeItem)o_).GetHashCode();
        }

        public override int GetHashCode()
        {
            return mi_HashCode;
        }


        #endregion

        #region methods

        public virtual bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
        {
            // bottom-up Linking
            if(mb_IsLinked)
                return mb_LinkOK;
            
            mb_LinkOK = false;
            
            bool bResult = true;
            // look if any childs are bad plugged
            for(int i = 0; i<m_Childs.Count; i++)
            {
                bResult = !m_Childs[i].Link(rFunctionAndVariableList_) ? false : bResult;
            }

            mb_LinkOK = bResult;
            mb_IsLinked = true; // all childs are linked, or not (in this case the runtime structure doesn't need any
            // additional compiling)
            return mb_LinkOK;
        }

        #endregion

        #region internal methods
        /// <summary>
        /// Links a assignment isn't allowed to call a linked method of the serializable item
        /// </summary>
        /// <param name="rItemsProccessed_">the items which are already processed in this pointer assigment</param>
        internal virtual bool IsLinkWithExternalRefsOK(C_RuntimeItemMap rItemsProccessed_)
        {
            // this is for preventing indefinite recursion
            if(rItemsProccessed_.IsRuntimeItemInMap(this))
            {
                // the elem is already proofed
                return true;
            }

            if(! mb_LinkOK)
            {
                return false;
            }

            rItemsProccessed_.Insert(this);
            for(int i = 0; i<m_Childs.Count; i++)
            {
                if (! m_Childs[i].IsLinkWithExternalRefsOK(rItemsProccessed_))
                    return false;
            }
            return true;
        }

        internal virtual void Execute(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
        {
            // handled by childs
        }

        /// <summary>
        /// sets mb_LinkOK to false.
        /// This is called from class C_Instance.Evaluate()
        /// after a value exception was throw.
        /// mb_LinkOK is set back to false after any call.
        /// this makes the sign that any further link (this way) may be performed
        /// </summary>
        internal void LinkingFailed()
        {
            mb_LinkOK = false;
        }
        #endregion
        public bool IsLinkOK
        {
            get
            {
                return mb_LinkOK;
            }
        }

        public bool IsLinked
        {
            get
            {
                return mb_IsLinked;
            }
        }
    }
    #endregion

    #endregion
}
