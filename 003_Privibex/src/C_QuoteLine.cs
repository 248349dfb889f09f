/*
 * A straight line through two chart points (bar index, quote). It computes the quote at any index
 * by linear interpolation and tells on which side of the line a point lies. The line owns private
 * copies of its two points. The setters copy values into those copies, so a point the caller
 * passes in is never shared.
 */
using System;

namespace Privibex
{
  internal sealed class C_QuoteLine
  {
    public C_QuoteLine(C_QuoteLine rSrc_)
    {
      m_StartPoint = new C_QuotePoint(rSrc_.m_StartPoint);
      m_EndPoint = new C_QuotePoint(rSrc_.m_EndPoint);
    }
    
    public C_QuoteLine(C_QuotePoint rStartPoint_, C_QuotePoint rSecondPoint_)
    {
      m_StartPoint = new C_QuotePoint(rStartPoint_);
      m_EndPoint = new C_QuotePoint(rSecondPoint_);
    }
    
    public C_QuoteLine(int iStartIndex_, double dStartQuote_, int iSecondIndex_, double dSecondQuote_)
    {
      m_StartPoint = new C_QuotePoint(iStartIndex_, dStartQuote_);
			m_EndPoint = new C_QuotePoint(iSecondIndex_, dSecondQuote_);
    }
    
    public void SetValues(C_QuoteLine rSrc_)
    {
      // The values are copied into the existing point objects, so references obtained earlier from
      // StartPoint or EndPoint stay valid and show the new values.
      m_StartPoint.SetValues(rSrc_.m_StartPoint);
      m_EndPoint.SetValues(rSrc_.m_EndPoint);
    }

		public C_QuotePoint StartPoint
    {
			get
      {
        return m_StartPoint;
			}
      set
      {
        m_StartPoint.SetValues(value);
			}
		}
		
    public void SetStartPoint(int iIndex_, double dQuote_)
    {
      m_StartPoint.SetValues(iIndex_, dQuote_);
    }

		public C_QuotePoint EndPoint
    {
			get
      {
        return m_EndPoint;
			}
      set
      {
        m_EndPoint.SetValues(value);
			}
		}

    public void SetEndPoint(int iIndex_, double dQuote_)
    {
      m_EndPoint.SetValues(iIndex_, dQuote_);
    }

    public bool IsPointAbove(C_QuotePoint rPoint_)
    {
		  // The point is compared with the line's quote at the point's own index. The other three
		  // tests differ only in the operator.
		  return rPoint_.Quote > GetQuote(rPoint_.Index);
    }
    
    public bool IsPointAboveOrOnLine(C_QuotePoint rPoint_)
    {
		  return rPoint_.Quote >= GetQuote(rPoint_.Index);
    }
    
    public bool IsPointBelow(C_QuotePoint rPoint_)
    {
			return rPoint_.Quote < GetQuote(rPoint_.Index);
    }
    
    public bool IsPointBelowOrOnLine(C_QuotePoint rPoint_)
    {
			return rPoint_.Quote <= GetQuote(rPoint_.Index);
    }
    
    public double GetQuote(int iIndex_)
    {
      // Example: with start (10, 100) and end (20, 120) the gradient is 2, so index 15 gives 100 +
      // 2 * 5 = 110.
      return m_StartPoint.Quote + GetGradient() * (iIndex_ - m_StartPoint.Index);
    }
    
    public double GetGradient()
    {
      // The index difference is an int that is promoted to double. Equal start and end indices
      // therefore give Infinity or NaN, not an exception.
      return (m_EndPoint.Quote - m_StartPoint.Quote) / (m_EndPoint.Index - m_StartPoint.Index);
    }
    
    public int GetLength()
    {
      return Math.Abs(m_StartPoint.Index - m_EndPoint.Index);
    }
    
    public C_QuotePoint GetPoint(int iIndex_)
    {
      return new C_QuotePoint(iIndex_, GetQuote(iIndex_));
    }


		private C_QuotePoint m_StartPoint;
		private C_QuotePoint m_EndPoint;
  }
}
