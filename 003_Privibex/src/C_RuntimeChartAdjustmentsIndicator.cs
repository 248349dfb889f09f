/*
 * Holds one chart indicator overlay read from a serialized trading-system buffer: the indicator
 * expression plus its drawing settings (colour, pen style, horizontal lines, period shift,
 * optional own scale). Link resolves the expression once and activates the overlay only if linking
 * succeeds. CalcValues then computes the value series and decides whether a log scale is still
 * usable for it. UpdateMinMax widens the chart's value range to include the visible values, and
 * AppendToolTipText hit-tests a mouse point against the drawn line, bars or circles to build
 * tooltip text. SetDisplayMaxMin supplies the range used when the overlay does not scale with the
 * chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeChartAdjustmentsIndicator.
	/// </summary>
	internal sealed class C_RuntimeChartAdjustmentsIndicator : C_RuntimeChartAdjustments
	{
		private C_RuntimeIndicatorExpression m_Indicator;
		private Color m_Color;
		private E_ChartPenStyle me_ChartPenStyle;
		private bool mb_DoNotBreakLine;
		private List<C_ChartHorizontalLine> m_HorizontalLines = new List<C_ChartHorizontalLine>();
		private bool mb_ScaleWithChart;
		private bool mb_LogScale;
		/// <summary>
		/// The log-scale choice as read from the buffer; mb_LogScale is reset to it on every
		/// CalcValues and may then be switched off for the current data.
		/// </summary>
		private bool mb_LogScaleSetting;
		private int mi_CircleDiameter;
		/// <summary>
		/// Periods the series is shifted on the chart; the tooltip code turns a chart index into an
		/// array index by subtracting it.
		/// </summary>
		private int mi_PeriodsShift;
		private bool mb_ShowName;
		private double md_DisplayMin, md_DisplayMax;  // logarithmic chart only but no log-scale (display adjustments)

		// calculation
		C_IndicatorValues mp_IndicatorValues;

		/// <summary>
		/// Fields are read in a fixed order that must match the writer of the buffer, with the
		/// horizontal-line count before the lines. The indicator is registered as the only child
		/// and supplies the display name.
		/// </summary>
		public C_RuntimeChartAdjustmentsIndicator( I_SerializeRead rBuffer_ )
			: base( rBuffer_, "IDS_INDICATOR_ADJUSTMENTS", E_TradingSystemType.Indicator_ChartAdjutments )
		{
			m_Indicator = C_IndicatorFactory.GetNewIndicatorRuntime( rBuffer_ );
			m_Color = Color.FromArgb( rBuffer_.ReadInt() );
			me_ChartPenStyle = (E_ChartPenStyle)rBuffer_.ReadInt();
			mb_DoNotBreakLine = rBuffer_.ReadBoolean();
			mb_ScaleWithChart = rBuffer_.ReadBoolean();
			mb_LogScale = rBuffer_.ReadBoolean();
			mb_LogScaleSetting = mb_LogScale;
			int iNumberOfHorizontalLines = rBuffer_.ReadInt();
			for( int i = 0; i < iNumberOfHorizontalLines; ++i )
			{
				m_HorizontalLines.Add( new C_ChartHorizontalLine( rBuffer_ ) );
			}
			mi_CircleDiameter = rBuffer_.ReadInt();
			mi_PeriodsShift = rBuffer_.ReadInt();
			mb_ShowName = rBuffer_.ReadBoolean();
			// The display range stays 0..0 until SetDisplayMaxMin is called, and the values stay
			// unset until CalcValues.
			md_DisplayMin = md_DisplayMax = 0;
			mp_IndicatorValues = null;

			m_Childs.Add( m_Indicator );
			m_Name = GetIndicator().Name;
		}

		/// <summary>
		/// Widens rdMin_/rdMax_ to cover the visible part of the series and every horizontal line,
		/// but only when this overlay shares the chart's scale. Start and end are both increased by
		/// PeriodsShift and then clamped: chart range 10..20 with shift 3 becomes 13..23, and with
		/// 22 values the end is cut to 21.
		/// </summary>
		public override void UpdateMinMax( ref double rdMin_, ref double rdMax_, int iStartIndex_,
			int iEndeIndex_, C_IndicatorSource rIndicatorSource_ )
		{
			if( ScaleWithChart == false )
			{
				return;
			}

			// Bars are drawn from zero, so the range is stretched to contain 0.
			if( PenStyle == E_ChartPenStyle.VerticalLines )
			{
				// for non logarithmic charts in a logarithmic chart
				if( rdMin_ > 0 )
				{
					rdMin_ = 0;
				}
				if( rdMax_ < 0 )
				{
					rdMax_ = 0;
				}
			}
			C_IndicatorValues pIndicatorValues = GetIndicatorValues();
			iStartIndex_ += PeriodsShift;
			iEndeIndex_ += PeriodsShift;
			if( iStartIndex_ < 0 )
			{
				iStartIndex_ = 0;
			}
			if( iEndeIndex_ >= pIndicatorValues.Length )
			{
				iEndeIndex_ = pIndicatorValues.Length -1;
			}
			for( int i = iStartIndex_; i <= iEndeIndex_; ++i )
			{
				// The upper-bound test also keeps +Infinity out of the maximum, just as the
				// lower-bound test keeps -Infinity out of the minimum.
				if( pIndicatorValues[i] > rdMax_ 
					&& pIndicatorValues[i] <= double.MaxValue ) // important to distinguish NaN
				{
					rdMax_ = pIndicatorValues[i];
				}
				if( pIndicatorValues[i] < rdMin_
					&& pIndicatorValues[i] >= double.MinValue ) // important to distinguish NaN
				{
					rdMin_ = pIndicatorValues[i];
				}
			}

			// A line above the range raises the maximum; only otherwise is it checked against the
			// minimum.
			foreach( C_ChartHorizontalLine pChartHorizontalLine in m_HorizontalLines )
			{
				if( pChartHorizontalLine.GetValue() > rdMax_ )
				{
					rdMax_ = pChartHorizontalLine.GetValue();
				}
				else if( pChartHorizontalLine.GetValue() < rdMin_ )
				{
					rdMin_ = pChartHorizontalLine.GetValue();
				}
			}
		}

		public C_RuntimeIndicatorExpression GetIndicator()
		{
			return m_Indicator;
		}
		public Color Color
		{
			get
			{
				return m_Color;
			}
		}
		public E_ChartPenStyle PenStyle
		{
			get
			{
				return me_ChartPenStyle;
			}
		}
		public bool DoNotBreakLine
		{
			get
			{
				return mb_DoNotBreakLine;
			}
		}
		public int CircleDiameter
		{
			get
			{
				return mi_CircleDiameter;
			}
		}
		public bool ScaleWithChart
		{
			get
			{
				return mb_ScaleWithChart;
			}
			set
			{
				mb_ScaleWithChart = value;
			}
		}
		public bool LogScale
		{
			get
			{
				return mb_LogScale;
			}
		}
		public List<C_ChartHorizontalLine> GetHorizontalLines()
		{
			return m_HorizontalLines;
		}
		public int PeriodsShift
		{
			get
			{
				return mi_PeriodsShift;
			}
		}
		public bool ShowName
		{
			get
			{
				return mb_ShowName;
			}
		}
		public void SetDisplayMaxMin( double dMax_, double dMin_ )
		{
			md_DisplayMax = dMax_;
			md_DisplayMin = dMin_;
		}
		public double GetDisplayMax()
		{
			return md_DisplayMax;
		}
		public double GetDisplayMin()
		{
			return md_DisplayMin;
		}

		#region Linker

		/// <summary>
		/// Linking happens once; later calls return the cached result. The overlay becomes active
		/// only when the expression links and the external-reference check on a fresh item map
		/// passes.
		/// </summary>
		public override bool Link( C_RuntimeFunctionAndVariableList rFunctionAndVariableList_ )
		{
			if( mb_IsLinked )
			{
				return mb_LinkOK;
			}

			mb_LinkOK = GetIndicator().Link( rFunctionAndVariableList_ );

			if( mb_LinkOK )
			{
				// check for external refs
				C_RuntimeItemMap pRuntimeItemMap = new C_RuntimeItemMap();
				if( IsLinkWithExternalRefsOK( pRuntimeItemMap ) == false )
				{
					mb_LinkOK = false;
				}
			}

			IsActive = mb_LinkOK;
			mb_IsLinked = true;
			return mb_LinkOK;
		}
		#endregion

		#region calculation

		public override bool GetValuesValid()
		{
			return mp_IndicatorValues != null;
		}

		/// <summary>
		/// Clearing first makes GetValuesValid false whenever the overlay is inactive or evaluation
		/// fails. A failure's message is kept as the interpreter error text and deactivates the
		/// overlay, so later calls skip it.
		/// </summary>
		public override void CalcValues( C_IndicatorSource rIndicatorSource_ )
		{
			mp_IndicatorValues = null;

			if( IsActive )
			{
				try
				{
					mp_IndicatorValues = GetIndicator().GetValues( rIndicatorSource_ );

					// check whether log-scale is possible
					mb_LogScale = mb_LogScaleSetting;
					// Example: values 1.5, 0, 2 switch the log scale off for this data, while the
					// stored setting is kept for the next calculation.
					if( mb_LogScale )
					{
						// logarithmic scale only if all values above 0
						for( int i=0; i < mp_IndicatorValues.Length; ++i )
						{
							if( mp_IndicatorValues[i] <= 0 )
							{
								mb_LogScale = false;  // reset to non-log
								break;
							}
						}
					}
				}
				catch( Exception ex )
				{
					m_InterpreterErrorText = ex.Message;
					IsActive = false;
				}
			}
		}

		public C_IndicatorValues GetIndicatorValues()
		{
			return mp_IndicatorValues;
		}

		/// <summary>
		/// Returns true when rPoint_ lies on the drawn overlay; text is added only when the list is
		/// not null, so a null list gives a pure hit test. An inactive overlay defers to the base
		/// class. With ShowName the name row moves down 16 pixels before any hit test, even when
		/// nothing is hit.
		/// </summary>
		public override bool AppendToolTipText( C_ChartPanel rChartPanel_,
			Point rPoint_, List<string> pToolTipTextList_, ref int riNameY_Pos_ )
		{
			if( IsActive == false )
			{
				return base.AppendToolTipText( rChartPanel_, rPoint_, pToolTipTextList_, ref riNameY_Pos_ );
			}

			if( ShowName )
			{
				riNameY_Pos_ += 16;
			}

			if( GetValuesValid() == false )
			{
				return false;
			}

			int iStartIndex = rChartPanel_.StartIndex;
			int iEndeIndex = rChartPanel_.EndIndex;

			// Adding 0.5 before truncation rounds the x position to the nearest chart index, which
			// is what the bar and circle styles test.
			int iIndex = (int)( rChartPanel_.XPosToIndex( rPoint_.X ) + 0.5 );
			if( iIndex > iEndeIndex || iIndex < iStartIndex )
			{
				return false;  // out of chart area
			}

			switch( PenStyle )
			{
				case E_ChartPenStyle.Invisible:
				{
					return false;  // not visible
				}

				case E_ChartPenStyle.VerticalLines:
				{
					return CreateTooltipHistogram( rChartPanel_, rPoint_, pToolTipTextList_, iIndex );
				}

				case E_ChartPenStyle.Circle:
				{
					return CreateTooltipUserstyle( rChartPanel_, rPoint_, pToolTipTextList_, iIndex );
				}
			}

			// For line styles the cursor lies on the segment from iIndex to iIndex + 1, so here
			// the index is truncated instead of rounded.
			C_IndicatorValues pIndicatorValues = GetIndicatorValues();

			iIndex = (int)rChartPanel_.XPosToIndex( rPoint_.X );

			int iDayIndex = iIndex - PeriodsShift;
			// Where the segment cannot be drawn (before the first value, at or past the last one,
			// or with a NaN end), only the remaining single point is tested.
			if( iDayIndex < 0 )
			{
				return CreateTooltipUserstyle( rChartPanel_, rPoint_, pToolTipTextList_, iIndex + 1 );
			}

			if( iDayIndex + 1 >= pIndicatorValues.Length )
			{
				return CreateTooltipUserstyle( rChartPanel_, rPoint_, pToolTipTextList_, iIndex );
			}

			if( double.IsNaN( pIndicatorValues[iDayIndex + 1] ) )
			{
				return CreateTooltipUserstyle( rChartPanel_, rPoint_, pToolTipTextList_, iIndex );
			}
			if( double.IsNaN( pIndicatorValues[iDayIndex] ) )
			{
				return CreateTooltipUserstyle( rChartPanel_, rPoint_, pToolTipTextList_, iIndex + 1 );
			}

			double dMax = rChartPanel_.GetMaxQuote();
			double dMin = rChartPanel_.GetMinQuote();
			// An overlay with its own scale uses the range from SetDisplayMaxMin, and uses log
			// scale only if that range starts above 0 and the data allowed it.
			if( mb_ScaleWithChart == false )
			{
				dMax = GetDisplayMax();
				dMin = GetDisplayMin();
			}

			bool bLogScale = ( mb_ScaleWithChart ? rChartPanel_.LogScale
				: ( ( GetDisplayMin() > 0 ) ? mb_LogScale : false ) ); // LogOnly if Min > 0!

			// Y possition
			double yPos1 = rChartPanel_.ValueToYPos( pIndicatorValues[iDayIndex], dMin, dMax, bLogScale );
			double yPos2 = rChartPanel_.ValueToYPos( pIndicatorValues[iDayIndex + 1], dMin, dMax, bLogScale );

			double xPos1 = rChartPanel_.IndexToXPos( iIndex );
			double xPos2 = rChartPanel_.IndexToXPos( iIndex + 1 );

			// For steep segments the x on the segment at the cursor's y is compared, and for flat
			// ones the y at the cursor's x, so the 2-pixel tolerance applies across the line.
			if( Math.Abs( yPos1 - yPos2 ) > Math.Abs( xPos2 - xPos1 ) )  // vertical line
			{
				// The divisor is nonzero here because the y difference exceeds the x difference.
				double xTest = xPos1 + ( xPos2 - xPos1 ) / ( yPos2 - yPos1 ) * ( rPoint_.Y - yPos1 );
				if( Math.Abs( xTest - rPoint_.X ) <= 2 )
				{
					if( pToolTipTextList_ != null )
					{
						StringBuilder pToolTipText = new StringBuilder();

						// The value shown is the one at the segment end nearer the cursor in y.
						int iRealIndex = ( Math.Abs( rPoint_.Y - yPos1 ) <= Math.Abs( yPos2 - rPoint_.Y ) )
							? iDayIndex : iDayIndex + 1;
						if( PeriodsShift == 0 )
						{
							pToolTipText.Append( GetIndicator().Name ).Append( ": " );
						}
						else
						{
							pToolTipText.Append( string.Format( "{0} [{1:D}]: ", GetIndicator().Name, PeriodsShift ) );
						}
						C_NumberLabel pNumberLabel = new C_NumberLabel( pIndicatorValues[iRealIndex] );
						pToolTipText.Append( pNumberLabel.ToString() );

						pToolTipTextList_.Add( pToolTipText.ToString() );
					}

					return true;
				}
			}
			else   // horizontal line
			{
				// Both indices map to almost the same pixel, so only the first point is compared
				// in y.
				if( xPos2 - xPos1 <= 1 )   // only one point
				{
					if( Math.Abs( yPos1 - rPoint_.Y ) <= 2 )
					{
						if( pToolTipTextList_ != null )
						{
							StringBuilder pToolTipText = new StringBuilder();

							if( PeriodsShift == 0 )
							{
								pToolTipText.Append( GetIndicator().Name ).Append( ": " );
							}
							else
							{
								pToolTipText.Append( string.Format( "{0} [{1:D}]: ", GetIndicator().Name, PeriodsShift ) );
							}
							C_NumberLabel pNumberLabel = new C_NumberLabel( pIndicatorValues[iDayIndex] );
							pToolTipText.Append( pNumberLabel.ToString() );

							pToolTipTextList_.Add( pToolTipText.ToString() );
						}

						return true;
					}
				}
				else // horizontal line
				{
					// Example: points (100,50) and (110,70) with the cursor at x 105 give yTest
					// 60, so the cursor hits for y from 58 to 62.
					double yTest = yPos1 + ( yPos2 - yPos1 ) / ( xPos2 - xPos1 ) * ( rPoint_.X - xPos1 );

					if( Math.Abs( yTest - rPoint_.Y ) <= 2 ) // horirontal difference less than 2 pixel
					{
						if( pToolTipTextList_ != null )
						{
							StringBuilder pToolTipText = new StringBuilder();

							// The value shown is the one at the segment end nearer the cursor in
							// x.
							int iRealIndex = ( rPoint_.X - xPos1 <= xPos2 - rPoint_.X )
								? iDayIndex : iDayIndex + 1;
							if( PeriodsShift == 0 )
							{
								pToolTipText.Append( GetIndicator().Name ).Append( ": " );
							}
							else
							{
								pToolTipText.Append( string.Format( "{0} [{1:D}]: ", GetIndicator().Name, PeriodsShift ) );
							}
							C_NumberLabel pNumberLabel = new C_NumberLabel( pIndicatorValues[iRealIndex] );
							pToolTipText.Append( pNumberLabel.ToString() );

							pToolTipTextList_.Add( pToolTipText.ToString() );
						}

						return true;
					}
				}
			}

			return false;
		} // AppendToolTipText

		/// <summary>
		/// Tests the bar at chart index iTestIndex_, drawn from value 0 to the value, with 2 pixels
		/// of tolerance on every side. Example: 0 maps to y 200 and the value to y 150; after
		/// sorting and padding the bar covers y 148 to 202.
		/// </summary>
		private bool CreateTooltipHistogram( C_ChartPanel rChartPanel_, Point rPoint_,
			List<string> pToolTipTextList_, int iTestIndex_ )
		{
			// find nearest bar
			C_IndicatorValues pIndicatorValues = GetIndicatorValues();
			int iArrayIndex = iTestIndex_ - PeriodsShift; // array index from chart index

			if( iArrayIndex < 0 || iArrayIndex >= pIndicatorValues.Length )
			{
				return false;
			}

			if( double.IsNaN( pIndicatorValues[iArrayIndex] ) )
			{
				return false;
			}

			int xPos = rChartPanel_.IndexToXPos( iTestIndex_ );
			if( Math.Abs( xPos - rPoint_.X ) > 2 )
			{
				return false;
			}

			// now we cover only one pixel range on the x-axis
			// this would be too close if we scale otherwise for the no-zoom front chart
			// so zoom is recommended

			double dMax = rChartPanel_.GetMaxQuote();
			double dMin = rChartPanel_.GetMinQuote();
			if( mb_ScaleWithChart == false )
			{
				dMax = GetDisplayMax();
				dMin = GetDisplayMin();
			}

			bool bLogScale = ( mb_ScaleWithChart ? rChartPanel_.LogScale
				: ( ( GetDisplayMin() > 0 ) ? mb_LogScale : false ) ); // LogOnly if Min > 0!

			int yPos1 = rChartPanel_.ValueToYPos( 0, dMin, dMax, bLogScale );
			int yPos2 = rChartPanel_.ValueToYPos( pIndicatorValues[iArrayIndex], dMin, dMax, bLogScale );

			if( yPos1 > yPos2 )  // sort
			{
				int iTemp = yPos1;
				yPos1 = yPos2;
				yPos2 = iTemp;
			}
			yPos1 -= 2;
			yPos2 += 2;

			if( rPoint_.Y >= yPos1 && rPoint_.Y <= yPos2 )  // in box
			{
				if( pToolTipTextList_ != null )
				{
					StringBuilder pToolTipText = new StringBuilder();

					if( PeriodsShift == 0 )
					{
						pToolTipText.Append( GetIndicator().Name ).Append( ": " );
					}
					else
					{
						pToolTipText.Append( string.Format( "{0} [{1:D}]: ",
							GetIndicator().Name, PeriodsShift ) );
					}
					pToolTipText.Append( C_Math.f2s3( pIndicatorValues[iArrayIndex] ) );

					pToolTipTextList_.Add( pToolTipText.ToString() );
				}
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Tests the single plotted point at chart index iTestIndex_ as a 5 by 5 pixel box around
		/// it. Line styles also use it when a segment end is missing.
		/// </summary>
		private bool CreateTooltipUserstyle( C_ChartPanel rChartPanel_, Point rPoint_,
			List<string> pToolTipTextList_, int iTestIndex_ )
		{
			C_IndicatorValues pIndicatorValues = GetIndicatorValues();
			int iArrayIndex = iTestIndex_ - PeriodsShift; // array index from chart index

			if( iArrayIndex < 0 || iArrayIndex >= pIndicatorValues.Length )
			{
				return false;
			}

			if( double.IsNaN( pIndicatorValues[iArrayIndex] ) )
			{
				return false;
			}

			int xPos = rChartPanel_.IndexToXPos( iTestIndex_ );
			if( Math.Abs( xPos - rPoint_.X ) <= 2)
			{
				double dMax = rChartPanel_.GetMaxQuote();
				double dMin = rChartPanel_.GetMinQuote();
				if( mb_ScaleWithChart == false )
				{
					dMax = GetDisplayMax();
					dMin = GetDisplayMin();
				}

				bool bLogScale = ( mb_ScaleWithChart ? rChartPanel_.LogScale
					: ( ( GetDisplayMin() > 0 ) ? mb_LogScale : false ) ); // LogOnly if Min > 0!

				int yPos = rChartPanel_.ValueToYPos( pIndicatorValues[iArrayIndex], dMin, dMax, bLogScale );

				if( Math.Abs( yPos - rPoint_.Y ) <= 2)  // in box
				{
					if( pToolTipTextList_ != null )
					{
						string szToolTipText;

						if( PeriodsShift == 0 )
						{
							szToolTipText = GetIndicator().Name + ": ";
						}
						else
						{
							szToolTipText = string.Format( "{0} [{1:D}]: ",
								GetIndicator().Name, PeriodsShift );
						}
						szToolTipText += C_Math.f2s3( pIndicatorValues[iArrayIndex] );

						pToolTipTextList_.Add( szToolTipText );
					}
					return true;
				}
			}

			return false;
		}

		#endregion calculation
	}
}
