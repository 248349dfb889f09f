using System;
using System.Collections.Generic;
using System.Drawing;

namespace Privibex
{
	/// <summary>
	/// Labels the Y axis of a chart panel: one number label per step of the panel's step size between its
	/// minimum and maximum quote, formatted alike (C_NumberFormatterFactory) and drawn right of the chart
	/// </summary>
	internal sealed class C_Y_AxisLabeler
	{
		private const int ci_Margin = 4;

		private C_ChartPanel mr_ChartPanel;
		private List<C_YAxisNumberLabel> m_Labels = new List<C_YAxisNumberLabel>();

		internal C_Y_AxisLabeler(C_ChartPanel rChartPanel_)
		{
			mr_ChartPanel = rChartPanel_;
		}

		#region Properties
		internal Brush ActiveBrush { get { return mr_ChartPanel.ActiveBrush; } }
		internal Font RegularFont { get { return mr_ChartPanel.RegularFont; } }
		internal Font SmallFont { get { return mr_ChartPanel.SmallFont; } }
		internal bool LogScale { get { return mr_ChartPanel.LogScale; } }
		internal double MaxQuote { get { return mr_ChartPanel.MaxQuote; } }
		internal double MinQuote { get { return mr_ChartPanel.MinQuote; } }

		/// <summary> The labels show the quotes themselves: label = (quote - Subtrahend) / Multiplicator </summary>
		internal double Multiplicator { get { return 1.0; } }
		internal double Subtrahend { get { return 0.0; } }
		#endregion

		internal double StepSize(double dRange_)
		{
			return mr_ChartPanel.StepSize(dRange_);
		}

		/// <summary> The y position of a quote, logarithmic when bLogarithmic_ and the panel's scale is </summary>
		internal int ValueToYPos(double dValue_, bool bLogarithmic_)
		{
			return mr_ChartPanel.ValueToYPos(dValue_, bLogarithmic_ && LogScale);
		}

		/// <summary> Makes and formats the labels; answers the width they need beside the chart </summary>
		internal int CalculateLabelWidthAndPositions(Graphics pDC_)
		{
			m_Labels.Clear();
			double dStep = StepSize(MaxQuote - MinQuote);
			if (dStep > 0 && !double.IsInfinity(dStep) && !double.IsNaN(dStep))
			{
				for (double dValue = Math.Ceiling(MinQuote / dStep) * dStep; dValue <= MaxQuote; dValue += dStep)
				{
					m_Labels.Add(new C_YAxisNumberLabel(this, dValue, ValueToYPos(dValue, true)));
				}
			}

			C_NumberFormatter rFormatter = C_NumberFormatterFactory.NumberFormatter(m_Labels, this);
			int iMaxBaseLabelWidth = 0, iMaxLabelWidth = 0;
			foreach (C_YAxisNumberLabel rLabel in m_Labels)
			{
				rLabel.FormatLabel(rFormatter);
				iMaxBaseLabelWidth = Math.Max(iMaxBaseLabelWidth, rLabel.BaseLabelWidth(pDC_));
				iMaxLabelWidth = Math.Max(iMaxLabelWidth, rLabel.Width(pDC_));
			}
			foreach (C_YAxisNumberLabel rLabel in m_Labels)
			{
				rLabel.CalculateXOffset(pDC_, iMaxBaseLabelWidth, iMaxLabelWidth);
			}
			return iMaxLabelWidth + 2 * ci_Margin;
		}

		internal void Y_AxisLabeling(Graphics pDC_)
		{
			Rectangle rcChart = mr_ChartPanel.ChartRect;
			foreach (C_YAxisNumberLabel rLabel in m_Labels)
			{
				pDC_.DrawLine(mr_ChartPanel.ActivePen, rcChart.Right, rLabel.YPos, rcChart.Right + ci_Margin / 2, rLabel.YPos);
				rLabel.Draw(pDC_, rcChart.Right + ci_Margin);
			}
		}
	}
}
