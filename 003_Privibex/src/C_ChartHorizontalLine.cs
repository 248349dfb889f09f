using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Privibex
{
	/// <summary>
	/// Data for one horizontal line of a chart
	/// </summary>
	[Serializable]
	internal sealed class C_ChartHorizontalLine : ISerializable
	{
		/// <summary>
		/// Dash style for the line
		/// </summary>
		private DashStyle me_DashStyle;
		/// <summary>
		/// Color for the line
		/// </summary>
		private Color m_Color;
		private double md_Value;

		/// <summary>
		/// Constructor with all data
		/// </summary>
		/// <param name="eDashStyle_">Pen style for the line</param>
		/// <param name="Colorref_">Color of the line</param>
		/// <param name="dValue_">Value of the line</param>
		public C_ChartHorizontalLine(DashStyle eDashStyle_, Color Colorref_, double dValue_)
		{
			me_DashStyle = eDashStyle_;
			m_Color = Colorref_;
			md_Value = dValue_;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="rSrc_">
		/// Object to copy
		/// </param>
		public C_ChartHorizontalLine(C_ChartHorizontalLine rSrc_)
		{
			me_DashStyle = rSrc_.me_DashStyle;
			m_Color = rSrc_.m_Color;
			md_Value = rSrc_.md_Value;
		}

		/// <summary>
		/// Constructor filling the object from a serialized buffer.
		/// </summary>
		/// <param name="rBuffer_">
		/// Input serialize buffer
		/// </param>
		public C_ChartHorizontalLine(I_SerializeRead rBuffer_)
		{
			me_DashStyle = DashStyle.Solid;
			m_Color = Color.Black;
			md_Value = 0;
			DataFromBuffer(rBuffer_);
		}

		public C_ChartHorizontalLine(SerializationInfo info_, StreamingContext context_)
		{
			me_DashStyle = (DashStyle)info_.GetValue("me_DashStyle", typeof(DashStyle));
			m_Color = (Color)info_.GetValue("m_Color", typeof(Color));
			md_Value = info_.GetDouble("md_Value");
		}

		public void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			info_.AddValue("me_DashStyle", me_DashStyle);
			info_.AddValue("m_Color", m_Color);
			info_.AddValue("md_Value", md_Value);
		}

		/// <summary>
		/// String representation
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString()
		{
			return md_Value.ToString();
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
		/// <returns>Current pen style</returns>
		public DashStyle GetPenStyle()
		{
			return me_DashStyle;
		}

		/// <summary>
		/// Setter
		/// </summary>
		/// <param name="ePenStyle_">New pen style</param>
		public void SetPenStyle(DashStyle ePenStyle_)
		{
			me_DashStyle = ePenStyle_;
		}

		/// <summary>
		/// Getter
		/// </summary>
		/// <returns>Current value</returns>
		public double GetValue()
		{
			return md_Value;
		}

		/// <summary>
		/// Setter
		/// </summary>
		/// <param name="dValue_">New value</param>
		public void SetValue(double dValue_)
		{
			md_Value = dValue_;
		}

		/// <summary>
		/// Convert class values to serialize buffer
		/// </summary>
		/// <param name="rBuffer_">Output buffer</param>
		public void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write((int)me_DashStyle);
			rBuffer_.Write(m_Color.ToArgb());
			rBuffer_.Write(md_Value);
		}

		/// <summary>
		/// Fill class from serialized buffer
		/// </summary>
		/// <param name="rBuffer_">Input buffer</param>
		public void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			me_DashStyle = (DashStyle)rBuffer_.ReadInt();
			m_Color = Color.FromArgb(rBuffer_.ReadInt());
			md_Value = rBuffer_.ReadDouble();
		}
	}
}
