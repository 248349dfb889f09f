/*
 * Holds a mutable pair of a day index and a quote. The copy constructor and both SetValues
 * overloads copy both fields, and only getters are exposed.
 */
namespace Privibex
{
  /// <summary>
  ///   Has the quote at the specified day index.
  /// </summary>
  internal sealed class C_QuotePoint
  {
    public C_QuotePoint(int iIndex_, double dQuote_)
    {
      mi_Index = iIndex_;
      md_Quote = dQuote_;
    }
    public C_QuotePoint(C_QuotePoint rSrc_)
    {
      mi_Index = rSrc_.mi_Index;
      md_Quote = rSrc_.md_Quote;
    }

    /// <summary>
    /// Overwrites this instance in place, so every holder of the same reference sees the change.
    /// </summary>
    public void SetValues(C_QuotePoint rSrc_)
    {
      mi_Index = rSrc_.mi_Index;
      md_Quote = rSrc_.md_Quote;
    }
    public void SetValues(int iIndex_, double dQuote_)
    {
      mi_Index = iIndex_;
      md_Quote = dQuote_;
    }

    public int Index
    {
      get { return mi_Index; }
    }

    public double Quote
    {
      get { return md_Quote; }
    }

    private int mi_Index;
    private double md_Quote;
  }
}
