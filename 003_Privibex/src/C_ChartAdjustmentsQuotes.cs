/*
 * Holds the display settings for a chart's quote series: the rising and falling colors, the chart
 * type, a log-scale flag, and four indicator slots for open, high, low and close. Every
 * constructor creates each slot as a C_IndicatorAbsorber and adds it to m_Childs in open, high,
 * low, close order. The settings persist in two ways: through ISerializable, via GetObjectData and
 * the SerializationInfo constructor, and through the program's own buffer, via DataToBuffer and
 * DataFromBuffer. Each of these pairs writes and reads the same fields in the same order.
 * Properties opens the editing dialog.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace Privibex
{
	[Serializable()]
	sealed class C_ChartAdjustmentsQuotes : C_ChartAdjustments
	, ISerializable
	{
		/// <summary>
		/// Backs RisingQuotesColor; no field carries that name.
		/// </summary>
		Color m_Color ;
		Color m_FallingQuotesColor ;
		E_ChartType me_ChartType ;
		bool mb_LogScale;
        /// <summary>
        /// The four absorbers are created once per instance and keep their identity. The setters
        /// swap the indicator inside an absorber rather than replacing the absorber.
        /// </summary>
        C_IndicatorAbsorber m_OpenIndicator;
		C_IndicatorAbsorber m_HighIndicator;
		C_IndicatorAbsorber m_LowIndicator ;
		C_IndicatorAbsorber m_CloseIndicator ;

		/// <summary>
		/// Defaults are black for both colors, a bar chart and a linear scale.
		/// </summary>
		public C_ChartAdjustmentsQuotes()
		: base("IDS_QUOTES", E_TradingSystemType.Quotes_ChartAdjustments)
		{
			m_Color = Color.Black ;
			m_FallingQuotesColor = Color.Black ;
			me_ChartType = E_ChartType.Bar_Chart ;
			mb_LogScale = false;
			m_OpenIndicator = new C_IndicatorAbsorber("Open ()", this) ;
			m_HighIndicator = new C_IndicatorAbsorber("High ()", this) ;
			m_LowIndicator  = new C_IndicatorAbsorber("Low ()", this) ;
			m_CloseIndicator = new C_IndicatorAbsorber("Close ()", this) ;

			m_Childs.Add(m_OpenIndicator) ;
			m_Childs.Add(m_HighIndicator) ;
			m_Childs.Add(m_LowIndicator) ;
			m_Childs.Add(m_CloseIndicator) ;

		}

		/// <summary>
		/// Chains to the default constructor first, so the absorbers exist before DataFromBuffer
		/// fills them.
		/// </summary>
		public C_ChartAdjustmentsQuotes(I_SerializeRead rBuffer_)
		: this()
		{
			DataFromBuffer(rBuffer_) ;
		}

		// Serialization -------------------------------------------------------------------------------------------
		public C_ChartAdjustmentsQuotes(SerializationInfo info_, StreamingContext context_)
		:base(info_,context_)
		{ m_Color = (Color)info_.GetValue("m_Color", typeof(Color));
			m_FallingQuotesColor = (Color)info_.GetValue("m_FallingQuotesColor", typeof(Color));
			me_ChartType = (E_ChartType)info_.GetInt32("me_ChartType");
			m_OpenIndicator = new C_IndicatorAbsorber("Open ()", this) ;
			m_HighIndicator = new C_IndicatorAbsorber("High ()", this) ;
			m_LowIndicator  = new C_IndicatorAbsorber("Low ()", this) ;
			m_CloseIndicator = new C_IndicatorAbsorber("Close ()", this) ;
			// All four indicators are read in one try block. If an entry is missing, the
			// indicators read before it keep their values, the rest stay as freshly created
			// absorbers, and no error is raised.
			try
			{	m_OpenIndicator.SetIndicator((C_Indicator)info_.GetValue("m_OpenIndicator", typeof(C_Indicator)), null) ;
				m_HighIndicator.SetIndicator((C_Indicator)info_.GetValue("m_HighIndicator", typeof(C_Indicator)), null) ;
				m_LowIndicator.SetIndicator((C_Indicator)info_.GetValue("m_LowIndicator", typeof(C_Indicator)), null) ;
				m_CloseIndicator.SetIndicator((C_Indicator)info_.GetValue("m_CloseIndicator", typeof(C_Indicator)), null) ;
			}
			catch(Exception)
			{
			}
			// Read separately so that a stream without this entry still loads, leaving the log
			// scale off.
			try { mb_LogScale = info_.GetBoolean("mb_LogScale") ; } catch(Exception) {}
			m_Childs.Add(m_OpenIndicator) ;
			m_Childs.Add(m_HighIndicator) ;
			m_Childs.Add(m_LowIndicator) ;
			m_Childs.Add(m_CloseIndicator) ;
		}
	
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("m_Color", m_Color);
			info_.AddValue("m_FallingQuotesColor", m_FallingQuotesColor);
			// Stored as an int to match the GetInt32 call in the reading constructor.
			info_.AddValue("me_ChartType", (int)me_ChartType);
			info_.AddValue("mb_LogScale", mb_LogScale);
			info_.AddValue("m_OpenIndicator", m_OpenIndicator.GetIndicator());
            info_.AddValue("m_HighIndicator", m_HighIndicator.GetIndicator());
            info_.AddValue("m_LowIndicator", m_LowIndicator.GetIndicator());
            info_.AddValue("m_CloseIndicator", m_CloseIndicator.GetIndicator());
		}
		// ---------------------------------------------------------------------------------------------------------

		public Color RisingQuotesColor
		{ get {return m_Color ;} set {m_Color = value;}
		}

		public Color FallingQuotesColor
		{ get {return m_FallingQuotesColor ;} set {m_FallingQuotesColor = value;}
		}

		public E_ChartType ChartType
		{	get {return me_ChartType ;} set {me_ChartType = value;}
		}

		public bool LogScale
		{	get {return mb_LogScale ;} set {mb_LogScale = value;}
		}

		public C_Indicator GetOpenIndicator()
		{ return m_OpenIndicator.GetIndicator() ;
		}

		public void SetOpenIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pSender_)
		{ m_OpenIndicator.SetIndicator(pNewIndicator_, pSender_) ;
		}

		public C_Indicator GetHighIndicator()
		{ return m_HighIndicator.GetIndicator() ;
		}

		public void SetHighIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pSender_)
		{ m_HighIndicator.SetIndicator(pNewIndicator_, pSender_) ;
		}

		public C_Indicator GetLowIndicator()
		{ return m_LowIndicator.GetIndicator() ;
		}

		public void SetLowIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pSender_)
		{ m_LowIndicator.SetIndicator(pNewIndicator_, pSender_) ;
		}

		public C_Indicator GetCloseIndicator()
		{ return m_CloseIndicator.GetIndicator() ;
		}

		public void SetCloseIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pSender_)
		{ m_CloseIndicator.SetIndicator(pNewIndicator_, pSender_) ;
		}

		internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{ C_ChartAdjustmentsQuotesForm.PropertiesDlg(this, pParent_);
		}

		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_) ;
			// Colors are written as ARGB ints. Color.FromArgb on reading restores the channels but
			// not a color name, so Color.Black comes back as an unnamed color with the same ARGB
			// value.
			rBuffer_.Write(m_Color.ToArgb()) ;
			rBuffer_.Write(m_FallingQuotesColor.ToArgb()) ;
			rBuffer_.Write((int)me_ChartType) ;
			rBuffer_.Write(mb_LogScale) ;
			// Each slot must hold an indicator here, because TypeAndDataToBuffer is called
			// directly on the returned indicator. The reading side hands the buffer to
			// SetIndicator in the same open, high, low, close order.
			GetOpenIndicator().TypeAndDataToBuffer(rBuffer_) ;
			GetHighIndicator().TypeAndDataToBuffer(rBuffer_) ;
			GetLowIndicator().TypeAndDataToBuffer(rBuffer_) ;
			GetCloseIndicator().TypeAndDataToBuffer(rBuffer_) ;
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			// Must read exactly what DataToBuffer wrote, field for field: base data, two colors,
			// chart type, log flag, then open, high, low and close.
			base.DataFromBuffer(rBuffer_) ;
			m_Color = Color.FromArgb(rBuffer_.ReadInt()) ;
			m_FallingQuotesColor = Color.FromArgb(rBuffer_.ReadInt()) ;
			me_ChartType = (E_ChartType)rBuffer_.ReadInt() ;
			mb_LogScale = rBuffer_.ReadBoolean() ;
			m_OpenIndicator.SetIndicator(rBuffer_) ;
			m_HighIndicator.SetIndicator(rBuffer_) ;
			m_LowIndicator.SetIndicator(rBuffer_) ;
			m_CloseIndicator.SetIndicator(rBuffer_) ;
		}
	}
}
