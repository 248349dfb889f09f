/*
 * Formats numeric labels for a chart's Y axis. C_NumberLabel splits a value into its significant
 * digits and a base-10 exponent, both taken from the value's "E" format. It renders them with the
 * current culture's separators: exponents from -2 to 5 use plain notation, and all others use
 * engineering notation, where the exponent is a multiple of three. C_YAxisNumberLabel either takes
 * a tick value and pixel position, or picks a short round value between a minimum and a maximum.
 * It then caches its measured text sizes and draws the base text with a raised exponent.
 */
using System;
using System.Text;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Privibex
{
    internal class C_NumberLabel
    {
		protected double md_Label;
        /// <summary>
        /// True for zero as well.
        /// </summary>
        protected bool mb_Positiv;
		protected string m_Digits;          // note: digits[0] is the first digit before the decimal point
		protected int mi_TenExp;           // base 10 exponent of z.B. 1,2340E05 (mi_TenExp=5), 0.00001234 has mi_TenExp=-5
		/// <summary>
		/// Text drawn in the regular font; the exponent is drawn separately in the small font.
		/// </summary>
		protected string m_BaseLabel;
		protected string mp_ExponentLabel;	// the exponent formated as string

        internal C_NumberLabel(double dLabel_)
		{
			md_Label=dLabel_;
			mb_Positiv=dLabel_>=0;
			double dAbsLabel;

			if (mb_Positiv)
				dAbsLabel=dLabel_;
			else
				dAbsLabel = -dLabel_;

			StringBuilder pSB = new StringBuilder();
			String rStrVal = dAbsLabel.ToString("E");

			// Example: 1234.5 formats as '1.234500E+003'. The digits before the E form '1234500',
			// '+003' parses to 3, and trimming trailing zeros leaves '12345'.
			for (int i=0 ; i<rStrVal.Length ; i++)
			if (Char.IsDigit(rStrVal[i]))
				 pSB.Append(rStrVal[i]);
			else
			if (rStrVal[i]=='E')
			{
				// parse the exponent
				mi_TenExp = int.Parse(rStrVal.Substring(i+1));
				// An exponent of zero leaves mp_ExponentLabel null.
				if (mi_TenExp==0)
					break;
				mp_ExponentLabel = mi_TenExp.ToString();
				break;
			}

			// remove trailing zeros
			for (int i=pSB.Length-1 ; i>=1 ; i--)
				{
					if (pSB[i] != '0')
						break;
					pSB.Remove(i,1);
				}
			
			// Trimming stops at index 1, so zero keeps the single digit '0'.
			m_Digits = pSB.ToString();
		}

        internal C_NumberLabel()
		{
			
		}
		
		internal double Label
		{
			get
			{
				return md_Label;
			}
		}

		/// <summary>
		/// Gives the count of decimal places in plain notation. '12345' with exponent 3 gives
		/// 5-3-1=1 (1234.5). '12' with exponent 3 gives -2, because 1200 has trailing integer
		/// zeros.
		/// </summary>
		public int FracDigitCount
		{
			get
			{
				return m_Digits.Length - mi_TenExp-1;
			}
		}

		public int TenExp
		{
			get
			{
				return mi_TenExp;
			}
		}

		/// <summary>
		/// Pads the digits to mi_TenExp+1 integer digits and adds the separator only if digits
		/// remain. Example: '12345' with exponent 3 becomes 1234.5, then 1,234.5 with the group
		/// separator; '12' with exponent 4 becomes 12,000.
		/// </summary>
		private void FormatDigits_Exp_LT_6(StringBuilder rDigits_)
		{
            NumberFormatInfo pNumberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;

			while (rDigits_.Length <= mi_TenExp)
				rDigits_.Append("0");
			if (rDigits_.Length > mi_TenExp + 1)
                rDigits_.Insert(mi_TenExp + 1, pNumberFormatInfo.CurrencyDecimalSeparator);
			if (mi_TenExp >= 3)
			{
                rDigits_.Insert(mi_TenExp - 3 + 1, pNumberFormatInfo.CurrencyGroupSeparator);
			}
            
            mp_ExponentLabel = null;
		}

		/// <summary>
		/// Keeps mi_TenExp%3+1 integer digits and lowers the exponent to a multiple of three.
		/// Example: 12500000 has digits '125' and exponent 7, giving 12.5 with exponent 6.
		/// </summary>
		private void FormatDigits_Exp_GE_6(StringBuilder rDigits_)
		{
            NumberFormatInfo pNumberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
			int iPowOfThree = mi_TenExp % 3;

			while (rDigits_.Length < iPowOfThree+1)
				rDigits_.Append("0");
			if (rDigits_.Length > iPowOfThree + 1)
                rDigits_.Insert(iPowOfThree + 1, pNumberFormatInfo.CurrencyDecimalSeparator);
			mp_ExponentLabel = (mi_TenExp - iPowOfThree).ToString();
		}

		private void FormatDigits_Exp_LT_0(StringBuilder rDigits_)
		{
            NumberFormatInfo pNumberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;

			// Exponents -1 and -2 get leading zeros: '123' with exponent -2 becomes 0.0123.
			if (mi_TenExp > -3)
            {
                for (int i = 0; i > mi_TenExp; i--)
					rDigits_.Insert(0, "0");
                rDigits_.Insert(1, pNumberFormatInfo.CurrencyDecimalSeparator);
				mp_ExponentLabel = null;
			}
			else
			{
				int iPowOfThree = mi_TenExp % 3;
				// C# % returns a negative remainder for negative exponents, so -2 and -1 are
				// mapped to 1 and 2 integer digits. Example: exponent -4 gives 123 with exponent
				// -6, and exponent -5 gives 12.3 with exponent -6.
				if (iPowOfThree == -2)
					iPowOfThree = 1;
				else if (iPowOfThree == -1)
					iPowOfThree = 2;

				while (rDigits_.Length < iPowOfThree+1)
					rDigits_.Append("0");
				if (rDigits_.Length > iPowOfThree + 1)
                    rDigits_.Insert(iPowOfThree + 1, pNumberFormatInfo.CurrencyDecimalSeparator);
				mp_ExponentLabel = (mi_TenExp - iPowOfThree).ToString();
			}
		}

		/// <summary>
		/// Returns the exponent the formatter would show, e.g. 7 gives 6 and -4 gives -6, so
		/// (-1+3)%3=2 and -4-2=-6.
		/// </summary>
		public int CalcTenExpForFormat()
		{
			if (mi_TenExp >= 6)
				// format as 100.0E3
				return mi_TenExp - mi_TenExp % 3;
			if (mi_TenExp <= -3)
			{
				//  format as 10.00E-3			
				int iPowOfThree = mi_TenExp % 3;
				iPowOfThree = (iPowOfThree + 3) % 3;
				return mi_TenExp - iPowOfThree;
			}
			return 0;
		}

		/// <summary>
		/// Sets mp_ExponentLabel as a side effect, so callers must read it only after this call.
		/// </summary>
		public StringBuilder FormatDigitsAndExponent()
		{
			StringBuilder pDigits = new StringBuilder(m_Digits);

			if (mi_TenExp != 0) 
			{
				// prefix
				if (mi_TenExp > 0)
				{
					// non negative exponent, no period
					if (mi_TenExp < 6)
						FormatDigits_Exp_LT_6(pDigits);
					else
						FormatDigits_Exp_GE_6(pDigits);
					
				}
				else
				{
					// negative exponent, there is a period
					FormatDigits_Exp_LT_0(pDigits);
				}
			}
			else
			{
				// without exponent
                if (pDigits.Length > 1)
                {
                    // With a zero exponent, digits '15' become 1.5.
                    NumberFormatInfo pNumberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
					pDigits.Insert(1, pNumberFormatInfo.CurrencyDecimalSeparator);
                }
				mp_ExponentLabel = null;
			}
			return pDigits;
		}

		public override string ToString()
		{
			StringBuilder pSB = FormatDigitsAndExponent();
			if (mp_ExponentLabel != null)
				pSB.Append("E" + mp_ExponentLabel);
			if (!mb_Positiv)
				pSB.Insert(0, "-");
			return pSB.ToString();
		}
	
    }

    internal class C_YAxisNumberLabel : C_NumberLabel
	{
		private C_Y_AxisLabeler			mr_Y_AxisLabeler;
		private int						mi_YPos;
		private int						mi_XOffset;
        private bool					mb_GlobalAxisLabel;

		/// <summary>
		/// -1 marks a size that has not been measured yet.
		/// </summary>
		private int						mi_BaseLabelWidth=-1;
		private int						mi_ExponentLabelWidth=-1;
		private int						mi_FontHeight=-1;

		private int						mi_Height=-1;
		private int						mi_Width=-1;

		internal C_YAxisNumberLabel(C_Y_AxisLabeler rY_AxisLabeler_,double dLabel_,int iYPos_)
			:base(dLabel_)
		{
			mr_Y_AxisLabeler=rY_AxisLabeler_;
			mi_YPos=iYPos_;
		}
		
		/// <summary>
		/// Picks a short label value lying between dMin_ and dMax_ once they are mapped into label
		/// units. Example: 123 and 178 share the digit 1, differ at 2 against 7, and 5 lies in that
		/// span, so the label is 150.
		/// </summary>
		internal C_YAxisNumberLabel(C_Y_AxisLabeler rY_AxisLabeler_,double dMin_,double dMax_)
		{
			mr_Y_AxisLabeler=rY_AxisLabeler_;

			double dMinLabel=(dMin_-rY_AxisLabeler_.Subtrahend)/rY_AxisLabeler_.Multiplicator;
			double dMaxLabel=(dMax_-rY_AxisLabeler_.Subtrahend)/rY_AxisLabeler_.Multiplicator;
		
			// When 0 is not in the range, both ends have the same sign, so the sign of the maximum
			// holds for both.
			mb_Positiv=dMaxLabel>=0;

			if (dMinLabel<=0 && dMaxLabel>=0)
			{
				//0 ist also auf der Y-Skala
				md_Label=0;
				m_Digits="0";
				mi_TenExp=0;
			}
			else
			{
				md_Label=double.NaN;

				dMinLabel=Math.Abs(dMinLabel);
				dMaxLabel=Math.Abs(dMaxLabel);

				if (dMinLabel>dMaxLabel)
				{
					double dTmp=dMaxLabel;
					dMaxLabel=Math.Abs(dMinLabel);
					dMinLabel=Math.Abs(dTmp);
				}

				// The smaller absolute value fixes the exponent, so dVal1 scales into [1,10).
				mi_TenExp=(int)Math.Floor(Math.Log10(dMinLabel));

				double dTmp2=-mi_TenExp;

				double dVal1=dMinLabel*Math.Pow(10,dTmp2);
				double dVal2=dMaxLabel*Math.Pow(10,dTmp2);
				double dLabel=0.0;

				StringBuilder pSB = new StringBuilder();
				
				// Here the ends span a power of ten, and that power, 10^(mi_TenExp+1), becomes the
				// label.
				if (dVal2>=10.0)
				{
					m_Digits="1";
					mi_TenExp++;
					md_Label=mb_Positiv ? Math.Pow(10,mi_TenExp) : -Math.Pow(10,mi_TenExp);
					FormatOutput(false);
				}
				else
				{
					for (int iFracDigits=0 ; iFracDigits<12 ; iFracDigits++)
					{
						double val1_digit=Math.Floor(dVal1);
						double val2_digit=Math.Floor(dVal2);
					
						dLabel*=10;
						if (val1_digit!=val2_digit)
						{
							// Raises the minimum's digit until the prefix built so far is at least
							// dMinLabel.
							while ((dLabel+val1_digit)/Math.Pow(10,(iFracDigits+dTmp2))<dMinLabel)
							{
								val1_digit+=1;
							}
							// Prefers 5 when the span between the differing digits includes it.
							if (val1_digit!=0 && val1_digit<=5 && val2_digit>=5)
							{
								dLabel+=5.0;
								pSB.Append(5.0);
							}
							else
							{
								dLabel+=val1_digit;
								pSB.Append(val1_digit);
							}

							dLabel/=Math.Pow(10,(iFracDigits+dTmp2));

							if (!mb_Positiv)
							{
								md_Label=-dLabel;
							}
							else
							{
								md_Label=dLabel;
							}

							m_Digits = pSB.ToString();
							FormatOutput(false);
							break;
						}
						
						dLabel+=val1_digit;
						pSB.Append(val1_digit);
						
						dVal1 = (dVal1-Math.Floor(dVal1))*10;
						dVal2 = (dVal2-Math.Floor(dVal2))*10;
					}
				}

				// Reached when 12 digits all match, for example when dMin_ equals dMax_; the
				// minimum itself is then used.
				if (Double.IsNaN(md_Label))
				{
					md_Label=mb_Positiv ? dMinLabel : -dMinLabel;
					m_Digits = pSB.ToString();
					FormatOutput(false);
				}
			}		

            //set YPos with true
  			mi_YPos=mr_Y_AxisLabeler.ValueToYPos(md_Label*rY_AxisLabeler_.Multiplicator+rY_AxisLabeler_.Subtrahend,true);
		}
		
		/// <summary>
		/// Resets the cached base width, font height and overall size, since the text changes. A
		/// global label gets a '+ ' or '- ' prefix when Subtrahend is nonzero, and otherwise '* '.
		/// </summary>
		internal void FormatOutput(bool bGlobalAxisLabel_)
		{
			mi_BaseLabelWidth=-1;
			mi_FontHeight=-1;

			mi_Width=-1;
			mi_Height=-1;

			mb_GlobalAxisLabel=bGlobalAxisLabel_;

			StringBuilder pSB=FormatDigitsAndExponent();
			if (mp_ExponentLabel!=null) 
			{
				if (bGlobalAxisLabel_)
				{
					// A lone '1' becomes '10', so the raised exponent reads as a power of ten.
					if (pSB.Length==1 && pSB[0]=='1')
						// avoid "1*10**6"
						pSB.Append('0');
					else
						pSB.Append("·10");
				}
				else
					pSB.Append("·10");
			}

			if (bGlobalAxisLabel_)
			{
				if (mr_Y_AxisLabeler.Subtrahend!=0.0)
					pSB.Insert(0,mb_Positiv ? "+ " : "- ");
				else
					pSB.Insert(0,"* ");
			}
			else if(!mb_Positiv)
				pSB.Insert(0,"-");

			m_BaseLabel = pSB.ToString();
		}

        /// <summary>
        /// An external formatter replaces both the base text and the exponent.
        /// </summary>
        internal void FormatLabel(C_NumberFormatter rNumberFormatter_)
		{
			rNumberFormatter_.Format(md_Label, out m_BaseLabel, out mp_ExponentLabel);

            mi_BaseLabelWidth = -1;
			mi_FontHeight=-1;

			mi_Width=-1;
			mi_Height=-1;
		}

        internal void FormatGlobalAxisLabel()
		{
			FormatOutput(true);
		}

        internal int FontHeight(Graphics pDC_)
		{
			if (mi_FontHeight==-1)
			{
				mi_FontHeight=(int)pDC_.MeasureString(m_BaseLabel,mr_Y_AxisLabeler.RegularFont).Height;
			}

			return mi_FontHeight;
		}

		internal int BaseLabelWidth(Graphics pDC_)
		{
			if (mi_BaseLabelWidth == -1)
			{
				mi_BaseLabelWidth = (int)pDC_.MeasureString(m_BaseLabel,mr_Y_AxisLabeler.RegularFont).Width;
			}
			return mi_BaseLabelWidth;
		}

		internal int ExponentLabelWidth(Graphics pDC_)
		{
			if (mi_ExponentLabelWidth==-1)
			{
				if (mp_ExponentLabel != null)
				{
					// The exponent overlaps the base text by ExponentXOffset pixels, so that width
					// is subtracted.
					mi_ExponentLabelWidth=(int)pDC_.MeasureString(mp_ExponentLabel,mr_Y_AxisLabeler.SmallFont).Width-ExponentXOffset;
				}
				else
					mi_ExponentLabelWidth=0;
			}
			return mi_ExponentLabelWidth;
		}

		internal int Width(Graphics pDC_)
		{
			if (mi_Width==-1)
			{
				mi_Width=BaseLabelWidth(pDC_)+ExponentLabelWidth(pDC_);
			}
			return mi_Width;
		}

		internal int Height(Graphics pDC_)
		{
			if (mi_Height==-1)
			{
				mi_Height=FontHeight(pDC_);

				if (mp_ExponentLabel!=null)
				{
					// The exponent is raised by ExponentYOffset, so its top can exceed the base
					// font height.
					mi_Height=Math.Max(mi_Height,(int)pDC_.MeasureString(mp_ExponentLabel,mr_Y_AxisLabeler.SmallFont).Height+ExponentYOffset(pDC_));
				}
			}
			return mi_Height;
		}

		internal int YPos
		{
			get
			{
				return mi_YPos;
			}
		}

		internal int ExponentYOffset(Graphics pDC_)
		{
			// Uses integer division: a height of 16 gives 16/3*2=10.
			return FontHeight(pDC_)/3*2;  // raise by 2/3 of the height
		}

		internal int ExponentXOffset
		{
			get
			{
				return 5;
			}
		}

        /// <summary>
        /// Right-aligns labels. Labels with an exponent align to the widest full label and others
        /// to the widest base text, and negative offsets are clamped to 0. Example: a width of 60
        /// with base 40 and exponent 12 gives an offset of 8.
        /// </summary>
        internal void CalculateXOffset(Graphics pDC_, int iMaxBaseLabelWidth_, int iMaxLabelWidth_)
		{
			if (mp_ExponentLabel != null)
				mi_XOffset = iMaxLabelWidth_ - BaseLabelWidth(pDC_) - ExponentLabelWidth(pDC_);
			else
                mi_XOffset = iMaxBaseLabelWidth_ - BaseLabelWidth(pDC_);

			if (mi_XOffset < 0)
				mi_XOffset = 0;
		}

		internal void Draw(Graphics pDC_,int iXPos_)
		{
			if (mb_GlobalAxisLabel)
			{
				// Global labels get a red frame.
				pDC_.DrawRectangle(Pens.Red,iXPos_,mi_YPos-Height(pDC_),Width(pDC_)+mi_XOffset,Height(pDC_)+1);
			}

			// The bottom of the base text sits at mi_YPos.
			pDC_.DrawString(m_BaseLabel,mr_Y_AxisLabeler.RegularFont,mr_Y_AxisLabeler.ActiveBrush,iXPos_ + mi_XOffset,mi_YPos-FontHeight(pDC_)+1);

			if (mp_ExponentLabel!=null)
			{
				// The exponent starts at the end of the base text, shifted left by ExponentXOffset
				// and up by ExponentYOffset.
				pDC_.DrawString(mp_ExponentLabel,mr_Y_AxisLabeler.SmallFont,mr_Y_AxisLabeler.ActiveBrush,(float)(iXPos_+mi_XOffset-ExponentXOffset+(int)pDC_.MeasureString(m_BaseLabel,mr_Y_AxisLabeler.RegularFont).Width),mi_YPos-FontHeight(pDC_)+1-ExponentYOffset(pDC_));
			}
		}
	}
}
