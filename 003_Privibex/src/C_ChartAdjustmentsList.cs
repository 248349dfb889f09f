/*
 * Typed, serializable list of chart adjustments whose items are held in a C_ChartAdjustmentsArray
 * that points back to this list as its parent.
 */
using System;											   
using System.Runtime.Serialization;											   

namespace Privibex
{
	[Serializable]	 
	internal sealed class C_ChartAdjustmentsList : C_TradingSystemItemWithList, ISerializable 
	{										
		#region Konstruktion
		public C_ChartAdjustmentsList() : base(null, E_TradingSystemType.ChartAdjustmentsList)
		{
			m_TradingSystemItemList = new C_ChartAdjustmentsArray(this);
		} 

		//Konstruktor für (De-)Serialisierung
		public C_ChartAdjustmentsList(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			//Verbindung wieder herstellen
			m_TradingSystemItemList.SetParent(this);
		}										   
		#endregion Konstruktion

		public C_ChartAdjustments this[int iIndex_]  
		{															
			get
			{
				// Throws InvalidCastException if the item stored at that index is not a
				// C_ChartAdjustments.
				return (C_ChartAdjustments)m_TradingSystemItemList[iIndex_];
			}
		}									

		/// <summary>
		/// Returns the empty factory rather than C_ChartAdjustmentsFactory.
		/// </summary>
		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_EmptyTradingSystemItemFactory.GetFactory();
		}
	}
	
}
