/*
 * Holds the drawing settings for one indicator on a chart and saves them in two ways: as named
 * SerializationInfo values through GetObjectData and its matching constructor, and as a positional
 * binary layout through DataToBuffer and DataFromBuffer. The indicator itself sits in a
 * C_IndicatorAbsorber that every constructor adds to m_Childs, and GetIndicator and SetIndicator
 * go through that absorber. The buffer constructor runs the default constructor first and then
 * overwrites every setting from the stream. The remaining settings are plain fields behind
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Privibex
{
    /// <summary>
    /// Chart element that draws an indicator: the indicator call, its colour and pen style, horizontal
    /// lines, and how it is scaled. The runtime twin is C_RuntimeChartAdjustmentsIndicator, which reads
    /// the buffer that DataToBuffer writes.
    /// </summary>
	[Serializable]
    internal sealed class C_ChartAdjustmentsIndicator : C_ChartAdjustments, ISerializable
    {
		/// <summary>
		/// Wraps the indicator; this class never stores a C_Indicator directly but always asks the
		/// absorber for it.
		/// </summary>
		private C_IndicatorAbsorber m_Indicator;
		private Color m_Color;
		private E_ChartPenStyle me_PenStyle;
		private bool mb_DoNotBreakLine;
		/// <summary>
		/// Created at declaration, so the default and buffer constructors start with an empty list;
		/// the SerializationInfo constructor replaces it with the stored list.
		/// </summary>
		private List<C_ChartHorizontalLine> m_HorizontalLines = new List<C_ChartHorizontalLine>();
		private bool mb_ScaleWithChart;
		private bool mb_LogScale;
		private int mi_CircleDiameter;
		/// <summary>
		/// Left at the field default of 0, so a new element draws without shift.
		/// </summary>
		private int mi_PeriodsShift;
		private bool mb_ShowName;

        public C_ChartAdjustmentsIndicator()
            : base("IDS_INDICATOR_ADJUSTMENTS", E_TradingSystemType.Indicator_ChartAdjutments)
        {
            // Every new element starts with the indicator text "Close ()", with this element as
            // its owner.
            m_Indicator = new C_IndicatorAbsorber("Close ()", this);
            m_Color = Color.Black;
            me_PenStyle = E_ChartPenStyle.Solid;
            mb_ScaleWithChart = true;
            mi_CircleDiameter = 5;
            mb_ShowName = true;

            // Registered as a child so that the base class's child handling also reaches the
            // indicator.
            m_Childs.Add(m_Indicator);
            // The name follows the indicator, so it is read only after the absorber holds one.
            m_Name = GetIndicator().Name;
        }

        public C_ChartAdjustmentsIndicator(I_SerializeRead rBuffer_)
            : this()
        {
            // Overwrites the defaults set by this(); the name is read again afterwards because the
            // stream may have replaced the indicator.
            DataFromBuffer(rBuffer_);
            m_Name = GetIndicator().Name;
        }

        /// <summary>
        /// Does not chain to this(), so it builds its own absorber and adds it to m_Childs itself.
        /// Each key read here has to match a key written in GetObjectData.
        /// </summary>
        public C_ChartAdjustmentsIndicator(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
        {
            m_Indicator = new C_IndicatorAbsorber("Close ()", this);
			// The stored C_Indicator is wrapped in a new absorber, with no editor as sender.
			m_Indicator.SetIndicator((C_Indicator)info_.GetValue("m_Indicator", typeof(C_Indicator)), null);
            m_Color = (Color)info_.GetValue("m_Color", typeof(Color));
            me_PenStyle = (E_ChartPenStyle)info_.GetValue("me_PenStyle", typeof(E_ChartPenStyle));
            mb_DoNotBreakLine = info_.GetBoolean("mb_DoNotBreakLine");
            m_HorizontalLines = (List<C_ChartHorizontalLine>)info_.GetValue("m_HorizontalLines", typeof(List<C_ChartHorizontalLine>));
            mb_ScaleWithChart = info_.GetBoolean("mb_ScaleWithChart");
            mb_LogScale = info_.GetBoolean("mb_LogScale");
            mi_CircleDiameter = info_.GetInt32("mi_CircleDiameter");
            mi_PeriodsShift = info_.GetInt32("mi_PeriodsShift");
            mb_ShowName = info_.GetBoolean("mb_ShowName");

            m_Childs.Add(m_Indicator);
        }

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			// Saves the indicator rather than the absorber, which the constructor rebuilds on
			// load.
			info_.AddValue("m_Indicator", m_Indicator.GetIndicator());
			info_.AddValue("m_Color", m_Color);
			info_.AddValue("me_PenStyle", me_PenStyle);
			info_.AddValue("mb_DoNotBreakLine", mb_DoNotBreakLine);
			info_.AddValue("m_HorizontalLines", m_HorizontalLines);
			info_.AddValue("mb_ScaleWithChart", mb_ScaleWithChart);
			info_.AddValue("mb_LogScale", mb_LogScale);
			info_.AddValue("mi_CircleDiameter", mi_CircleDiameter);
			info_.AddValue("mi_PeriodsShift", mi_PeriodsShift);
			info_.AddValue("mb_ShowName", mb_ShowName);
		}

		public C_Indicator GetIndicator()
		{
			return m_Indicator.GetIndicator();
		}

		public void SetIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pSender_)
		{
			m_Indicator.SetIndicator(pNewIndicator_, pSender_);
		}

		public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

		public E_ChartPenStyle PenStyle
        {
            get { return me_PenStyle; }
            set { me_PenStyle = value; }
        }

		public bool DoNotBreakLine
        {
            get { return mb_DoNotBreakLine; }
            set { mb_DoNotBreakLine = value; }
        }

		/// <summary>
		/// Returns the live list, so a caller's additions or removals change this element and are
		/// written by the next DataToBuffer.
		/// </summary>
		public List<C_ChartHorizontalLine> GetHorizontalLines()
		{
			return m_HorizontalLines;
		}

		public bool ScaleWithChart
        {
            get { return mb_ScaleWithChart; }
            set { mb_ScaleWithChart = value; }
        }

		public bool LogScale
        {
            get { return mb_LogScale; }
            set { mb_LogScale = value; }
        }

		public int CircleDiameter
        {
            get { return mi_CircleDiameter; }
            set { mi_CircleDiameter = value; }
        }

        public int PeriodsShift
        {
            get { return mi_PeriodsShift; }
            set { mi_PeriodsShift = value; }
        }

		public bool ShowName
        {
            get { return mb_ShowName; }
            set { mb_ShowName = value; }
        }

		internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            C_ChartAdjustmentsIndicatorPropertiesForm.PropertiesDlg(this, pParent_, eTradingSystemItemEditorFunction_);
        }

        /// <summary>
        /// Layout read by C_RuntimeChartAdjustmentsIndicator
        /// </summary>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            // The order of writes below is the layout; any change has to be made the same way in
            // DataFromBuffer and in C_RuntimeChartAdjustmentsIndicator.
            base.DataToBuffer(rBuffer_);
            // Writes the indicator's type along with its data, so
            // m_Indicator.SetIndicator(rBuffer_) can rebuild an indicator of the right kind.
            GetIndicator().TypeAndDataToBuffer(rBuffer_);
            rBuffer_.Write(m_Color.ToArgb());
            rBuffer_.Write((int)me_PenStyle);
            rBuffer_.Write(mb_DoNotBreakLine);
            rBuffer_.Write(mb_ScaleWithChart);
            rBuffer_.Write(mb_LogScale);
            // The count comes before the lines so the reader knows how many C_ChartHorizontalLine
            // records follow; with 0 nothing follows.
            rBuffer_.Write(m_HorizontalLines.Count);
            foreach (C_ChartHorizontalLine rLine in m_HorizontalLines)
            {
                rLine.DataToBuffer(rBuffer_);
            }
            // These three follow the horizontal lines and are read back only after all lines are
            // read.
            rBuffer_.Write(mi_CircleDiameter);
            rBuffer_.Write(mi_PeriodsShift);
            rBuffer_.Write(mb_ShowName);
        }

        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            // Reads in exactly the order DataToBuffer writes, starting with the base class's part.
            base.DataFromBuffer(rBuffer_);
            m_Indicator.SetIndicator(rBuffer_);
            m_Color = Color.FromArgb(rBuffer_.ReadInt());
            me_PenStyle = (E_ChartPenStyle)rBuffer_.ReadInt();
            mb_DoNotBreakLine = rBuffer_.ReadBoolean();
            mb_ScaleWithChart = rBuffer_.ReadBoolean();
            mb_LogScale = rBuffer_.ReadBoolean();
            // Cleared first so that reading into an existing element replaces its lines: one line
            // already present plus two stored would otherwise give three.
            m_HorizontalLines.Clear();
            int iNumberOfHorizontalLines = rBuffer_.ReadInt();
            // A count of 0 or less reads no lines and leaves the list empty.
            for (int i = 0; i < iNumberOfHorizontalLines; ++i)
            {
                m_HorizontalLines.Add(new C_ChartHorizontalLine(rBuffer_));
            }
            mi_CircleDiameter = rBuffer_.ReadInt();
            mi_PeriodsShift = rBuffer_.ReadInt();
            mb_ShowName = rBuffer_.ReadBoolean();
        }
    }
}
