using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable()]
	public abstract class C_TradingSystemItemWithList : C_TradingSystemItem, ISerializable, IEnumerable
	{
		internal C_TradingSystemItemList      m_TradingSystemItemList;

		#region construction / destruction

		/// <summary>
		/// constructor
		/// </summary>
		public C_TradingSystemItemWithList(string ResourceStringId_, E_TradingSystemType eKey_) :
			base(ResourceStringId_, eKey_)
		{
			m_TradingSystemItemList = null;
		}

		/// <summary>
		/// deserialization constructor
		/// </summary>
		public C_TradingSystemItemWithList(SerializationInfo info_, StreamingContext context_) :
			base(info_, context_)
		{
			m_TradingSystemItemList = (C_TradingSystemItemList) C_Type.GetValue("m_DragElementList", info_);
		}
		#endregion construction / destruction

		#region ISerializable implementation

		/// <summary>
		/// serializer function
		/// </summary>
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			C_Type.AddValue("m_DragElementList", m_TradingSystemItemList, info_); 
		}

		#endregion ISerializable implementation

		/// <summary>
		/// returns the list of child trading system elements as an enumerator
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_TradingSystemItemList.GetEnumerator();
		}

		/// <summary>
		/// vertically: deletes all elements of this tree, and all of its children,
		///             save the first occurrence
		/// horizon.,:  does not delete elements in the same list
		/// </summary>
		public void DeleteAll(int iLevel_)
		{
			m_TradingSystemItemList.DeleteAll(iLevel_);
		}

		/// <summary>
		/// clear complete list
		/// </summary>
		public void Clear()
		{
			m_TradingSystemItemList.Clear();
		}

		/// <summary>
		/// adds a formula element to the end of this list
		/// </summary>
		/// <param name="pPtr_">the element to be added</param>
		public void Add(C_TradingSystemItem pPtr_)
		{
			m_TradingSystemItemList.Append(pPtr_, 1);
		}

		/// <summary>
		/// adds a formula element to the end of this list
		/// </summary>
		/// <param name="pPtr_">the element to be added</param>
		public void Append(C_TradingSystemItem pPtr_)
		{
			m_TradingSystemItemList.Append(pPtr_, 1);
		}

		/// <summary>
		/// adds a formula element to the end of this list
		/// </summary>
		/// <param name="pPtr_">the element to be added</param>
		/// <param name="iLevel_">depth level in the tree structure of the trading rule</param>
		public void Append(C_TradingSystemItem pPtr_, int iLevel_)
		{
			m_TradingSystemItemList.Append(pPtr_, iLevel_);
		}

		/// <summary>
		/// inserts a new element at the given position
		/// </summary>
		/// <param name="iIndex_">index where to insert</param>
		/// <param name="pPtr_">the element to be inserted</param>
		public void Insert(int iIndex_, C_TradingSystemItem pPtr_)
		{
			m_TradingSystemItemList.Insert(iIndex_, pPtr_);
		}

		public int IndexOf(C_TradingSystemItem pPtr_)
		{
			return m_TradingSystemItemList.IndexOf(pPtr_);
		}

		internal override C_TradingSystemItemList GetTradingSystemItemList() { return m_TradingSystemItemList; }

		#region write access

		/// <summary>
		/// returns the number of child elements
		/// </summary>
		public int Count { get { return m_TradingSystemItemList.Count; } }

		#endregion

		#region serialization

		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			m_TradingSystemItemList.ListToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			m_TradingSystemItemList.ListFromBuffer(rBuffer_);
		}

		#endregion serialization
	}
}
