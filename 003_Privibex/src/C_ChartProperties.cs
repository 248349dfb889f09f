/*
 * Holds the settings of one chart: how trades are shown, a date window given by an end date and a
 * range, the window bounds, and a list of splitter entries that each carry their own chart
 * adjustments. This item owns the list, exposes it for tree display and through an indexer, and
 * sets the list's parent link on creation and again after deserialization. State is saved two
 * ways: through ISerializable for binary streams and through DataToBuffer/DataFromBuffer for the
 * flat format, and only the binary stream includes the bounds. The show-trade and date setters
 * notify the given editor only when a value actually changes.
 */
using System;
using Privibex.Resources;
using Privibex.Controls;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Privibex
{
	[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
	[Serializable()]
	sealed class C_ChartProperties : C_TradingSystemItem, ISerializable
	{
		#region Constructors
		/// <summary>
		/// A new chart starts with exactly one splitter entry, which contains one quotes
		/// adjustment; DataFromBuffer clears this default before it loads stored entries.
		/// </summary>
		public C_ChartProperties() : base(null, E_TradingSystemType.ChartAdjustments)
		{
			m_ChartAdjustmentsSplitterProps = new C_ChartAdjustmentsSplitterList(this);
			C_ChartAdjustmentsSplitterProps newSplitterProps = new C_ChartAdjustmentsSplitterProps();
			newSplitterProps.GetChartAdjustmentsList().Append(new C_ChartAdjustmentsQuotes(), E_Source.Editor);
			m_ChartAdjustmentsSplitterProps.Append(newSplitterProps, E_Source.Editor);
		}
		#endregion
		#region Serializing
		public C_ChartProperties(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			me_ShowTrade = (E_ShowTrade)info_.GetInt32("me_ShowTrade");
			// The date range is stored under the key mi_ChartBeginDate, so this read and the write
			// in GetObjectData must keep using that same key.
			mi_DateRange = info_.GetInt32("mi_ChartBeginDate");
			mi_ChartEndDate = info_.GetInt32("mi_ChartEndDate");
			me_ShowTrade = (E_ShowTrade)info_.GetInt32("me_ShowTrade");
			m_ChartAdjustmentsSplitterProps = (C_ChartAdjustmentsSplitterList)info_.GetValue("m_ChartAdjustmentsSplitterProps", typeof(C_ChartAdjustmentsSplitterList));
			// If the stream has no m_Bounds entry, GetValue throws SerializationException and the
			// bounds fall back to the same all -1 rectangle as the field default.
			try
			{
				m_Bounds = (Rectangle)info_.GetValue("m_Bounds", typeof(Rectangle));
			}
			catch (SerializationException)
			{
				m_Bounds = new Rectangle(-1, -1, -1, -1);
			}
			// The list is deserialized as a separate object, so it is pointed back at this item
			// here.
			m_ChartAdjustmentsSplitterProps.SetParent(this);
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("me_ShowTrade", (int)me_ShowTrade);
			info_.AddValue("mi_ChartBeginDate", mi_DateRange);
			info_.AddValue("mi_ChartEndDate", mi_ChartEndDate);
			info_.AddValue("m_ChartAdjustmentsSplitterProps", m_ChartAdjustmentsSplitterProps);
			info_.AddValue("m_Bounds", m_Bounds);
		}
		#endregion
		#region appearance property
		public Rectangle GetBounds()
		{
			return m_Bounds;
		}
		/// <summary>
		/// Unlike the other setters, a change of bounds sends no change notification.
		/// </summary>
		public void SetBounds(Rectangle Bounds_)
		{
			if (Bounds_ != m_Bounds)
			{
				m_Bounds = Bounds_;
			}
		}
		#endregion
		#region TreeView Support
		internal override C_TradingSystemItemList GetTradingSystemItemList()
		{
			return m_ChartAdjustmentsSplitterProps;
		}
		#endregion
		#region Public Operational Interface
		public C_ChartAdjustmentsSplitterProps this[int iIndex_]
		{
			get
			{
				return (C_ChartAdjustmentsSplitterProps)m_ChartAdjustmentsSplitterProps[iIndex_];
			}
		}
		public int Count
		{
			get
			{
				return m_ChartAdjustmentsSplitterProps.Count;
			}
		}
		public E_ShowTrade GetShowTrade()
		{
			return me_ShowTrade;
		}
		public void SetShowTrade(E_ShowTrade eShowTrade_, I_TradingSystemItemEditor pEditor_)
		{
			if (me_ShowTrade != eShowTrade_)
			{
				me_ShowTrade = eShowTrade_;
				SendTradingSystemItemChanged(pEditor_);
			}
		}
		public C_ChartAdjustmentsSplitterList GetSplitterProperties()
		{
			return m_ChartAdjustmentsSplitterProps;
		}

		public int GetDateRange()
		{
			return mi_DateRange;
		}
		public int GetEndDate()
		{
			return mi_ChartEndDate;
		}
		/// <summary>
		/// A range of zero or less is raised to 1, so (end -1, range 0) stores range 1. The method
		/// returns true and notifies pEditor_ only if either value differs from the stored one.
		/// </summary>
		public bool SetBeginAndEndDate(I_TradingSystemItemEditor pEditor_, int iEndDate_, int iDateRange_)
		{
			if (iDateRange_ <= 0)
				iDateRange_ = 1;
			if (mi_DateRange != iDateRange_ || mi_ChartEndDate != iEndDate_)
			{
				mi_DateRange = iDateRange_;
				mi_ChartEndDate = iEndDate_;
				SendTradingSystemItemChanged(pEditor_);
				return true;
			}
			else
				return false;
		}
		#endregion
		#region Registrierung
		public void UnregisterForResultChanges()
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].UnregisterForResultChanges();
			}
		}
		#endregion
		#region File Flat
		/// <summary>
		/// Writes show-trade, range, end date, the splitter count and then each splitter, and
		/// DataFromBuffer reads them in exactly this order. Bounds are not part of this format.
		/// </summary>
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write((int)me_ShowTrade);
			rBuffer_.Write(mi_DateRange);
			rBuffer_.Write(mi_ChartEndDate);
			rBuffer_.Write(m_ChartAdjustmentsSplitterProps.Count);
			foreach (C_TradingSystemItem pSplitterProps in m_ChartAdjustmentsSplitterProps)
			{
				pSplitterProps.DataToBuffer(rBuffer_);
			}
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			me_ShowTrade = (E_ShowTrade)rBuffer_.ReadInt();
			mi_DateRange = rBuffer_.ReadInt();
			mi_ChartEndDate = rBuffer_.ReadInt();
			// Removes the entries already present, including the default one added by the
			// constructor, before the stored ones are appended.
			m_ChartAdjustmentsSplitterProps.DeleteAll(E_Source.FileIO);
			int nCount = rBuffer_.ReadInt();
			for (int i = 0; i < nCount; i++)
			{

				m_ChartAdjustmentsSplitterProps.Append(new C_ChartAdjustmentsSplitterProps(rBuffer_), E_Source.FileIO);
			}
		}
		#endregion
		#region members
		C_ChartAdjustmentsSplitterList m_ChartAdjustmentsSplitterProps;

		E_ShowTrade me_ShowTrade = E_ShowTrade.Trade_Center;
		int mi_DateRange = 200;
		int mi_ChartEndDate = -1;
		Rectangle m_Bounds = new Rectangle(-1, -1, -1, -1);
		#endregion members
	}
}
