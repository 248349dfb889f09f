using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
    /// <summary>
    /// Classes storing data for a Chart.
    /// The classes are used in a serialized form to store the chart definition on file, too.
    /// </summary>
	[Serializable]
    internal sealed class C_ChartAdjustmentsSignal : C_ChartAdjustments, ISerializable
    {
		/// <summary>
        /// Signal to display
        /// </summary>
        private C_SignalAbsorber m_Signal;

		/// <summary>
		/// Indicator for horizontal positioning
		/// </summary>
		private C_IndicatorAbsorber m_Indicator;

		/// <summary>
		/// Color for the graphic display of the signal
		/// </summary>
		private Color m_Color;

		/// <summary>
		/// Draw type for the signal
		/// </summary>
		private E_SignalDrawType me_SignalDrawType;

		/// <summary>
		/// Pen style for the graphic display of the signal
		/// </summary>
		private DashStyle me_PenStyle;

		/// <summary>
		/// Number of period shifts for the graphic display of the signal.
		/// </summary>
        private int mi_PeriodsShift;

        /// <summary>
        /// Default constructor
        /// </summary>
        public C_ChartAdjustmentsSignal()
            : base("IDS_SIGNAL_ADJUSTMENTS", E_TradingSystemType.Signal_ChartAdjustments)
        {
            m_Signal = new C_SignalAbsorber("RelHigh (Close (), 8)", this);
            m_Indicator = new C_IndicatorAbsorber("Close ()", this);
            m_Color = Color.Black;
            me_SignalDrawType = E_SignalDrawType.Draw_Circle;
            me_PenStyle = DashStyle.Solid;
            mi_PeriodsShift = 0;

            m_Childs.Add(m_Signal);
            m_Childs.Add(m_Indicator);
            m_Name = GetSignal().Name;
        }

        /// <summary>
		/// Constructor for file load; data is read from buffer
        /// </summary>
        /// <param name="rBuffer_">
        /// Input buffer
        /// </param>
        public C_ChartAdjustmentsSignal(I_SerializeRead rBuffer_)
            : this()
        {
            DataFromBuffer(rBuffer_);
            m_Name = GetSignal().Name;
        }
		
		/// <summary>
		/// Constructor reading from input buffer.
        /// Called by the serializer, not by user code.
        /// </summary>
        /// <param name="info_">Serialization info.</param>
        /// <param name="context_">Serialization context.</param>
        public C_ChartAdjustmentsSignal(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
        {
            m_Signal = new C_SignalAbsorber("RelHigh (Close (), 8)", this);
            m_Indicator = new C_IndicatorAbsorber("Close ()", this);

			m_Signal.SetSignal((C_Signal)info_.GetValue("m_Signal", typeof(C_Signal)), null);
			m_Indicator.SetIndicator((C_Indicator)info_.GetValue("m_Indicator", typeof(C_Indicator)), null);
            m_Color = (Color)info_.GetValue("m_Color", typeof(Color));
            me_SignalDrawType = (E_SignalDrawType)info_.GetValue("me_SignalDrawType", typeof(E_SignalDrawType));
            me_PenStyle = (DashStyle)info_.GetValue("me_PenStyle", typeof(DashStyle));
            mi_PeriodsShift = info_.GetInt32("mi_PeriodsShift");

            m_Childs.Add(m_Signal);
            m_Childs.Add(m_Indicator);
        }

		/// <summary>
		/// Convert to serialized format.
		/// Called by the serializer, not by user code.
		/// </summary>
		/// <param name="info_">Serialization info.</param>
		/// <param name="context_">Serialization context.</param>
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("m_Signal", m_Signal.GetSignal());
			info_.AddValue("m_Indicator", m_Indicator.GetIndicator());
			info_.AddValue("m_Color", m_Color);
			info_.AddValue("me_SignalDrawType", me_SignalDrawType);
			info_.AddValue("me_PenStyle", me_PenStyle);
			info_.AddValue("mi_PeriodsShift", mi_PeriodsShift);
		}

		/// <summary>
		/// Getter
		/// </summary>
		/// <returns>Current signal</returns>
		public C_Signal GetSignal()
        {
            return m_Signal.GetSignal();
        }

		/// <summary>
		/// Setter
		/// </summary>
		/// <param name="pNewSignal_">New signal</param>
		/// <param name="pSender_">Dialog initiating the change</param>
		public void SetSignal(C_Signal pNewSignal_, I_TradingSystemItemEditor pSender_)
        {
            m_Signal.SetSignal(pNewSignal_, pSender_);
        }

		/// <summary>
		/// Getter
		/// </summary>
		/// <returns>Current color</returns>
		public Color GetColor()
        {
            return m_Color;
        }

		/// <summary>
		/// Setter
		/// </summary>
		/// <param name="Color_">New color</param>
		public void SetColor(Color Color_)
        {
            m_Color = Color_;
        }

		/// <summary>
		/// Getter
		/// </summary>
		/// <returns>Current signal draw type</returns>
        public E_SignalDrawType GetSignalDrawType()
        {
            return me_SignalDrawType;
        }

		/// <summary>
		/// Setter
		/// </summary>
		/// <param name="eSignalDrawType_">New signal draw type</param>
        public void SetSignalDrawType(E_SignalDrawType eSignalDrawType_)
        {
            me_SignalDrawType = eSignalDrawType_;
        }

		/// <summary>
		/// Getter and setter for pen style
		/// </summary>
		public DashStyle PenStyle
        {
            get { return me_PenStyle; }
            set { me_PenStyle = value; }
        }

		/// <summary>
		/// Getter and setter for periods shift
		/// </summary>
        public int PeriodsShift
        {
            get { return mi_PeriodsShift; }
            set { mi_PeriodsShift = value; }
        }
		
		/// <summary>
		/// Getter
		/// </summary>
		/// <returns>Current indicator</returns>
		public C_Indicator GetIndicator()
		{
			return m_Indicator.GetIndicator();
		}

		/// <summary>
		/// Setter
		/// </summary>
		/// <param name="pNewIndicator_">New indicator</param>
		/// <param name="pSender_">Dialog initiating the change</param>
		public void SetIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pSender_)
		{
			m_Indicator.SetIndicator(pNewIndicator_, pSender_);
		}

        /// <summary>
        /// Run the dialog to query for the data for this object
        /// </summary>
        /// <param name="pParent_">
        /// Chart this object resides in
        /// </param>
        /// <param name="eTradingSystemItemEditorFunction_">
        /// Edit function to be called
        /// </param>
		internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            C_ChartAdjustmentsSignalPropertiesForm.PropertiesDlg(this, pParent_, eTradingSystemItemEditorFunction_);
        }

        /// <summary>
        /// Convert this object to one serialized buffer
        /// </summary>
        /// <param name="rBuffer_">Output serialized buffer</param>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            base.DataToBuffer(rBuffer_);
            GetSignal().TypeAndDataToBuffer(rBuffer_);
            rBuffer_.Write(m_Color.ToArgb());
            rBuffer_.Write((int)me_SignalDrawType);
            rBuffer_.Write((int)me_PenStyle);
            GetIndicator().TypeAndDataToBuffer(rBuffer_);
            rBuffer_.Write(PeriodsShift);
        }

        /// <summary>
        /// Fill this object from a serialized buffer
        /// </summary>
        /// <param name="rBuffer_">Input serialized buffer</param>
        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            base.DataFromBuffer(rBuffer_);
            m_Signal.SetSignal(rBuffer_);
            m_Color = Color.FromArgb(rBuffer_.ReadInt());
            me_SignalDrawType = (E_SignalDrawType)rBuffer_.ReadInt();
            me_PenStyle = (DashStyle)rBuffer_.ReadInt();
            m_Indicator.SetIndicator(rBuffer_);
            mi_PeriodsShift = rBuffer_.ReadInt();
        }
    }
}
