namespace Privibex
{
  /// <summary>
  ///   Each indicator has one instance of this class.
  ///   The array of indices represents the values of the same day
  /// </summary>
  public sealed class C_IndicatorValues
  {
    static int mi_HashCodeCounter;
    int mi_HashCode;
    double[] mr_Values;

    public C_IndicatorValues(double[] rValues_)
    {
      mi_HashCode = mi_HashCodeCounter++;
      mr_Values = rValues_;
    }

    public C_IndicatorValues(int iCount_)
    {
      mi_HashCode = mi_HashCodeCounter++;
      mr_Values = new double[iCount_];
      for (int i = 0; i < iCount_; ++i) mr_Values[i] = double.NaN;
    }

    public C_IndicatorValues(C_IndicatorValues rSrc_)
    {
      mi_HashCode = mi_HashCodeCounter++;
      mr_Values = (double[])rSrc_.mr_Values.Clone();
    }

    public void Resize(int iNewSize_)
    {
      System.Array.Resize(ref mr_Values, iNewSize_);
    }

    /// <summary>
    ///   Get a copy of indicator value at index
    /// </summary>
    public double this[int iIndex_]
    {
      get
      {
        return mr_Values[iIndex_];
      }
      set
      {
        mr_Values[iIndex_] = value;
      }
    }

    public int Length
    {
      get { return mr_Values.Length; }
    }

    public double[] ValuesArray
    {
      get { return mr_Values; }
    }

    public int HashCode
    {
      get { return mi_HashCode; }
    }

    public override int GetHashCode()
    {
      return mi_HashCode;
    }
  }
}
