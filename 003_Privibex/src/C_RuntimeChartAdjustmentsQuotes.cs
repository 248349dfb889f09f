/*
 * Chart settings and runtime evaluation for the price bars of a chart. The settings are the rising
 * and falling colors, the chart type, log scale, and four indicator expressions for open, high,
 * low and close. Link decides IsActive, and CalcValues then evaluates the four expressions into
 * cached value arrays. UpdateMinMax and AppendToolTipText read only those caches, so CalcValues
 * must run before them. Any exception during evaluation deactivates the item and keeps the message
 * in m_InterpreterErrorText.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Privibex
{
sealed class C_RuntimeChartAdjustmentsQuotes:C_RuntimeChartAdjustments
{
    #region members

    Color m_Color;
    Color m_FallingQuotesColor;
    E_ChartType me_ChartType;
    bool mb_LogScale;
    C_RuntimeIndicatorExpression m_OpenIndicator;
    C_RuntimeIndicatorExpression m_HighIndicator;
    C_RuntimeIndicatorExpression m_LowIndicator;
    C_RuntimeIndicatorExpression m_CloseIndicator;
    double md_DisplayMin;
    double md_DisplayMax;
    /// <summary>
    /// Set by UpdateMinMax. It is the smallest number of NaN closes found between two consecutive
    /// valid closes in the last range scanned.
    /// </summary>
    int mi_MinDayDistanceWithoutQuotes;

    C_IndicatorValues mp_OpenIndicatorValues;
    C_IndicatorValues mp_HighIndicatorValues;
    C_IndicatorValues mp_LowIndicatorValues;
    C_IndicatorValues mp_CloseIndicatorValues;
    #endregion members
    #region constructors

    /// <summary>
    /// The read order must match the writer: rising color as an ARGB int, falling color, chart
    /// type, log flag, then the open, high, low and close expressions. The expressions are added to
    /// m_Childs in that same order.
    /// </summary>
    public C_RuntimeChartAdjustmentsQuotes(I_SerializeRead rBuffer_)
        : base(rBuffer_,"IDS_QUOTES",E_TradingSystemType.Quotes_ChartAdjustments)
    {
        m_Color = Color.FromArgb(rBuffer_.ReadInt());
        m_FallingQuotesColor = Color.FromArgb(rBuffer_.ReadInt());
        me_ChartType = (E_ChartType) rBuffer_.ReadInt();
        mb_LogScale = rBuffer_.ReadBoolean();
        m_OpenIndicator = C_IndicatorFactory.GetNewIndicatorRuntime(rBuffer_);
        m_HighIndicator = C_IndicatorFactory.GetNewIndicatorRuntime(rBuffer_);
        m_LowIndicator = C_IndicatorFactory.GetNewIndicatorRuntime(rBuffer_);
        m_CloseIndicator = C_IndicatorFactory.GetNewIndicatorRuntime(rBuffer_);
        m_Childs.Add(m_OpenIndicator);
        m_Childs.Add(m_HighIndicator);
        m_Childs.Add(m_LowIndicator);
        m_Childs.Add(m_CloseIndicator);
    }
    #endregion constructors
    #region virtual functions

    /// <summary>
    /// Only widens rdMin_ and rdMax_, which the caller seeds. Valid closes and the low and high
    /// values of each index from iStartIndex_ to iEndeIndex_ are folded in. Requires CalcValues to
    /// have produced the value arrays.
    /// </summary>
    public override void UpdateMinMax(ref double rdMin_, ref double rdMax_, int iStartIndex_, int iEndeIndex_,C_IndicatorSource rIndicatorSource_)
    {
        #region init data

        GetOpenIndicatorValues();
        C_IndicatorValues lowIndikatorValues = GetLowIndicatorValues();
        C_IndicatorValues highIndicatorValues = GetHighIndicatorValues();
        C_IndicatorValues closeIndicatorValues = GetCloseIndicatorValues();

        // Reset on every call. The running gap counter stays at MaxValue until the first valid
        // close, so NaNs before the first quote are not counted.
        mi_MinDayDistanceWithoutQuotes = Int32.MaxValue;
        int iDayDistanceWithoutQuotes = Int32.MaxValue;
        
        #endregion init data

        for (int iIndex=iStartIndex_;iIndex<=iEndeIndex_;iIndex++)
        {
            double dVal = closeIndicatorValues[iIndex];
            if (Double.IsNaN(dVal))
            {
                //increment dayDistanceWithoutQuotes if there are already quotes
                if (iDayDistanceWithoutQuotes != Int32.MaxValue)
                {
                    iDayDistanceWithoutQuotes++;
                }
            }
            else
            {
                // The gap just closed is compared with the minimum. For closes [NaN, 5, NaN, NaN,
                // 7] the gap at 7 is 2, so the minimum is 2. Two adjacent valid closes would give
                // 0.
                if (iDayDistanceWithoutQuotes<mi_MinDayDistanceWithoutQuotes)
                {
                    mi_MinDayDistanceWithoutQuotes = iDayDistanceWithoutQuotes;
                }

                iDayDistanceWithoutQuotes = 0;
                
                if(dVal >rdMax_)
            {
                rdMax_ = dVal;
                }
                if(dVal < rdMin_)
            {
                rdMin_ = dVal;
            }
            }

            // Any comparison with NaN is false, so a NaN low or high leaves the bounds unchanged.
            dVal = lowIndikatorValues[iIndex];
            if(dVal < rdMin_)
            {
                rdMin_ = dVal;
            }
            dVal = highIndicatorValues[iIndex];
            if(dVal > rdMax_)
            {
                rdMax_ = dVal;
            }
            }
        // With fewer than two valid closes no gap was measured, so the whole range length is used
        // instead. For example, indices 10 to 19 give 10.
        if (mi_MinDayDistanceWithoutQuotes == Int32.MaxValue)
        {
            mi_MinDayDistanceWithoutQuotes = iEndeIndex_-iStartIndex_+1;
        }
        
    }

    public int MinDayDistanceWithoutQuotes
    {
        get { return mi_MinDayDistanceWithoutQuotes; }
    }
    public Color RisingQuotesColor
    {
        get{ return m_Color;}
        set{ m_Color = value;}
    }
    public Color FallingQuotesColor
    {
        get{ return m_FallingQuotesColor;}
        set{ m_FallingQuotesColor = value;}
    }

    public E_ChartType ChartType
    {
        get{ return me_ChartType;}
        set{ me_ChartType = value;}
    }
    public bool LogScale
    {
        get{ return mb_LogScale;}
        set{ mb_LogScale = value;}
    }
    public C_RuntimeIndicatorExpression GetOpenIndicator()
    {
        return m_OpenIndicator;
    }
    public C_RuntimeIndicatorExpression GetHighIndicator()
    {
        return m_HighIndicator;
    }
    public C_RuntimeIndicatorExpression GetLowIndicator()
    {
        return m_LowIndicator;
    }
    public C_RuntimeIndicatorExpression GetCloseIndicator()
    {
        return m_CloseIndicator;
    }

    public double DisplayMin
    {
        get { return md_DisplayMin; }
        set { md_DisplayMin = value; }
    }
    public double DisplayMax
    {
        get { return md_DisplayMax; }
        set { md_DisplayMax = value; }
    }
    /// <summary>
    /// Once linked, this returns the cached result. Otherwise it links the base and then checks
    /// external references with a fresh map. IsActive follows the outcome, so a failed link turns
    /// off evaluation and drawing.
    /// </summary>
    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
        if (mb_IsLinked == true)
            return mb_LinkOK;
   
        base.Link(rFunctionAndVariableList_);
        
        if (mb_LinkOK==true)
        {
            if (IsLinkWithExternalRefsOK(new C_RuntimeItemMap()) == false)
            {
                mb_LinkOK = false;
            }
        }
        
        IsActive = mb_LinkOK;
        
        return mb_LinkOK;
    }

    /// <summary>
    /// The close array is assigned last and stays null if any earlier expression throws. A non-null
    /// close array therefore means all four arrays come from the same successful CalcValues call.
    /// </summary>
    public override bool GetValuesValid()
    {
        return mp_CloseIndicatorValues != null;
    }
   
    public override void CalcValues(C_IndicatorSource rIndicatorSource_)
    {
        // The caches are cleared first, so arrays from an earlier source never survive an inactive
        // or failed evaluation.
        mp_OpenIndicatorValues  = null;
        mp_HighIndicatorValues = null;
        mp_LowIndicatorValues = null;
        mp_CloseIndicatorValues = null;

        if (IsActive == true)
        {
            try
            {
                mp_OpenIndicatorValues  = GetOpenIndicator().GetValues(rIndicatorSource_);
                mp_HighIndicatorValues  = GetHighIndicator().GetValues(rIndicatorSource_);
                mp_LowIndicatorValues = GetLowIndicator().GetValues(rIndicatorSource_);
                mp_CloseIndicatorValues = GetCloseIndicator().GetValues(rIndicatorSource_);
            }
            catch (Exception e)
            {
                m_InterpreterErrorText = e.Message;
                IsActive = false;
            }

        }
    }

    /// <summary>
    /// Hit-tests the mouse against a price bar. The X position is rounded to the nearest bar index,
    /// which must lie in the visible range and be within 2 pixels of that bar. Y must fall between
    /// the high and low of the bar with 2 pixels of tolerance, and a NaN low or high is replaced by
    /// the close. Screen Y grows downward, so for yHigh=100 and yLow=140 a hit needs Y from 98 to
    /// 142. On a hit it returns true, even when the list is null. Only non-NaN values are added,
    /// with group separators and two decimals.
    /// </summary>
    public override bool AppendToolTipText(C_ChartPanel rQuoteChartView_, System.Drawing.Point rPoint_, List<string> pToolTipTextList_, ref int riNameY_Pos_)
    {
        if (IsActive == false)
        {    
            return base.AppendToolTipText(rQuoteChartView_,rPoint_,pToolTipTextList_,ref riNameY_Pos_);
        }
        if (GetValuesValid() == false)
        {
            return false;
        }
            
        int iStartIndex = rQuoteChartView_.StartIndex;
        int iEndIndex = rQuoteChartView_.EndIndex;

        //go back from xPixelPos to daypos
        int nIndex = (int)(rQuoteChartView_.XPosToIndex(rPoint_.X) + 0.5);
        
        if (nIndex >= iStartIndex && nIndex <= iEndIndex)
        {
            if(Math.Abs((double)rQuoteChartView_.IndexToXPos(nIndex) - (double)rPoint_.X) <= 2.0D)
            {
                //test if mouse is on a price bar
                rQuoteChartView_.ChartForm.GetQuotes();

                C_IndicatorValues lowIndikatorValues = GetLowIndicatorValues();
                C_IndicatorValues highIndicatorValues = GetHighIndicatorValues ();
                C_IndicatorValues closeIndicatorValues = GetCloseIndicatorValues();

                int yLow = rQuoteChartView_.ValueToYPos(Double.IsNaN(lowIndikatorValues[nIndex]) ? closeIndicatorValues[nIndex] : lowIndikatorValues[nIndex],LogScale);
                int yHigh = rQuoteChartView_.ValueToYPos(Double.IsNaN(highIndicatorValues[nIndex]) ? closeIndicatorValues[nIndex] : highIndicatorValues[nIndex],LogScale);

                if (rPoint_.Y <= yLow + 2 && rPoint_.Y >= yHigh - 2)
                {
                    if (pToolTipTextList_ != null)
                    {
                        C_IndicatorValues pOpenValues = GetOpenIndicatorValues();
                        if (!Double.IsNaN(pOpenValues[nIndex]))
                        {
                            pToolTipTextList_.Add(GetOpenIndicator().Name + ": " + string.Format("{0:#,0.00}", pOpenValues[nIndex]));
                        }

                        if (!Double.IsNaN(highIndicatorValues[nIndex]))
                        {
                            pToolTipTextList_.Add(GetHighIndicator().Name + ": " + string.Format("{0:#,0.00}", highIndicatorValues[nIndex]));
                        }
                        if (!Double.IsNaN(lowIndikatorValues[nIndex]))
                        {
                            pToolTipTextList_.Add(GetLowIndicator().Name + ": " + string.Format("{0:#,0.00}", lowIndikatorValues[nIndex]));
                        }
                        if (!Double.IsNaN(closeIndicatorValues[nIndex]))
                        {
                            pToolTipTextList_.Add(GetCloseIndicator().Name + ": " + string.Format("{0:#,0.00}", closeIndicatorValues[nIndex]));
                        }


                    }
                    return true;
                }
            }
        }
        return false;
    }

    public C_IndicatorValues GetOpenIndicatorValues()
    {
        return mp_OpenIndicatorValues;
    }
    public C_IndicatorValues GetHighIndicatorValues()
    {
        return mp_HighIndicatorValues;
    }
    public C_IndicatorValues GetLowIndicatorValues()
    {
        return mp_LowIndicatorValues;
    }
    public C_IndicatorValues GetCloseIndicatorValues()
    {
        return mp_CloseIndicatorValues;
    }
    #endregion virtual functions

}
}//namespace eu
