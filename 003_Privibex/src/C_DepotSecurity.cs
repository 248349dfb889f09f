/*
 * Tracks one security held in a depot as two dated change lists, one for long and one for short
 * positions, plus running long and short totals. Entering appends a positive change and raises the
 * total. Closing first works out the realized result through CalcProfit and EliminateClose, then
 * appends a negative change and lowers the total. Counts for a given date sum a list up to that
 * date and rely on changes having been appended in date order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Privibex
{
  [Serializable]
  internal sealed class C_DepotSecurity : ISerializable
  {
    #region Attribute

    C_Security mp_Security = null;
    String m_Symbol;
    List<S_DepotChange> m_LongChanges = new List<S_DepotChange>();
    List<S_DepotChange> m_ShortChanges = new List<S_DepotChange>();
    double md_LongCount = 0.0;
    double md_ShortCount = 0.0;
    /// <summary>
    /// Net position value stored by the previous UpdateValue call; it starts at 0, so the first
    /// call returns the whole current value.
    /// </summary>
    double md_PrevValue = 0.0;
    #endregion
    #region Construction and Destruction

    public C_DepotSecurity(int iDate_, C_Security rSecurity_, double dLongCount_, double dShortCount_, double dCosts_)
    {
      md_LongCount = dLongCount_;
      md_ShortCount = dShortCount_;
      mp_Security = rSecurity_;

      // Only one list gets the opening change: the long list when the long count is positive,
      // otherwise the short list with the short count, even if that count is zero.
      if (dLongCount_ > 0.0)
      {
        m_LongChanges.Add(new S_DepotChange(iDate_, dLongCount_, dCosts_));
      }
      else
      {
        m_ShortChanges.Add(new S_DepotChange(iDate_, dShortCount_, dCosts_));
      }
    }

    public C_DepotSecurity(C_DepotSecurity rDepotSecurity_)
    {
      // Reading Symbol resolves the source's security, but only the symbol is kept here, so the
      // copy looks its security up again in GetSecurity.
      m_Symbol = rDepotSecurity_.Symbol;
      md_LongCount = rDepotSecurity_.md_LongCount;
      md_ShortCount = rDepotSecurity_.md_ShortCount;
      for (int i = 0; i < rDepotSecurity_.m_LongChanges.Count; i++)
      {
        m_LongChanges.Add(new S_DepotChange(rDepotSecurity_.m_LongChanges[i]));
      }
      for (int i = 0; i < rDepotSecurity_.m_ShortChanges.Count; i++)
      {
        m_ShortChanges.Add(new S_DepotChange(rDepotSecurity_.m_ShortChanges[i]));
      }
    }

    public C_DepotSecurity(SerializationInfo info_, StreamingContext context_)
    {
    }

    public void GetObjectData(SerializationInfo info_, StreamingContext context_)
    {
    }

    #endregion

    #region Get Set
    public C_Security GetSecurity()
    {
      if (mp_Security == null)
      {
        mp_Security = C_Security.GetSecurity(m_Symbol);
      }
      return mp_Security;
    }

    public String Name
    {
      get { return GetSecurity().Name; }
    }
    public String Symbol
    {
      get { return GetSecurity().Symbol; }
    }
    public double LongCount
    {
      get { return md_LongCount; }
    }
    public double ShortCount
    {
      get { return md_ShortCount; }
    }
    public double AbsCount
    {
      get { return Math.Abs(md_LongCount - md_ShortCount); }
    }
    internal List<S_DepotChange> LongChanges
    {
      get
      {
        return m_LongChanges;
      }
    }
    internal List<S_DepotChange> ShortChanges
    {
      get
      {
        return m_ShortChanges;
      }
    }

    /// <summary>
    /// Closes are stored as negative counts, so they subtract here. The loop stops at the first
    /// entry dated after iDate_. Example: +10 on day 1, -4 on day 3 and +5 on day 7, asked for day
    /// 5, gives 6.
    /// </summary>
    public double GetLongCount(int iDate_)
    {
      double dCount = 0.0;

      for(int i = 0; i < m_LongChanges.Count; i++)
      {
        if (m_LongChanges[i].mi_Date > iDate_)
        {
          break;
        }
        dCount += m_LongChanges[i].md_Count;
      }

      return Math.Abs(dCount);
    }

    public double GetShortCount(int iDate_)
    {
      double dCount = 0.0;

      for (int i = 0; i < m_ShortChanges.Count; i++)
      {
        if (m_ShortChanges[i].mi_Date > iDate_)
        {
          break;
        }
        dCount += m_ShortChanges[i].md_Count;
      }

      return Math.Abs(dCount);
    }
    /// <summary>
    /// Net size regardless of direction: 8 long and 3 short at that date gives 5.
    /// </summary>
    public double GetCount(int iDate_)
    {
      return Math.Abs(GetLongCount(iDate_) - GetShortCount(iDate_));
    }

    public double GetLastValue()
    {
      C_Security pSec = GetSecurity();
      double dRes;

      dRes = pSec.GetLastClose() * (LongCount - ShortCount);
      if (double.IsNaN(dRes))
      {
        dRes = 0.0;
      }
      return dRes;
    }

    #endregion

    #region Control Transactions

    public void EnterLong(int iDate_, double dCount_, double dValue_)
    {
      m_LongChanges.Add(new S_DepotChange(iDate_, dCount_, dValue_));
      md_LongCount += dCount_;
    }
    /// <summary>
    /// The profit is computed before the closing change is appended; otherwise CalcProfit would net
    /// this close against the lots it is meant to measure.
    /// </summary>
    public double CloseLong(int iDate_, double dCount_, double dValue_, out double dEnterValue_)
    {
      double dRes = CalcProfit(m_LongChanges, iDate_,  dCount_, dValue_, out dEnterValue_);

      m_LongChanges.Add(new S_DepotChange(iDate_, -dCount_, dValue_));
      md_LongCount -= dCount_;
      return dRes;
    }

    public void EnterShort(int iDate_, double dCount_, double dValue_)
    {
      m_ShortChanges.Add(new S_DepotChange(iDate_, dCount_, dValue_));
      md_ShortCount += dCount_;
    }
    public double CloseShort(int iDate_, double dCount_, double dValue_, out double dEnterValue_)
    {
      double dRes = CalcProfit(m_ShortChanges, iDate_, dCount_, dValue_, out dEnterValue_);

      m_ShortChanges.Add(new S_DepotChange(iDate_, -dCount_, dValue_));
      md_ShortCount -= dCount_;
      return dRes;
    }

    /// <summary>
    /// Example: a net count of 10 at a close of 5, after a previous value of 40, returns 10 and
    /// stores 50.
    /// </summary>
    public double UpdateValue(double dClose_)
    {
      double dValue = (LongCount - ShortCount) * dClose_;
      double dRes = dValue - md_PrevValue;

      md_PrevValue = dValue;
      return dRes;
    }
    public int GetTransactionCount()
    {
      return m_LongChanges.Count + m_ShortChanges.Count;
    }


    #endregion

    #region Internal private helper

    /// <summary>
    /// Works on copies of the entries dated on or before iDate_, so the stored list is unchanged.
    /// Every earlier close is netted against the lots first in, first out. Lots are then taken from
    /// the oldest until dCount_ is covered, and the last one is prorated. dEnterValue_ gets the
    /// summed entry amounts, and the result is dValue_ plus that sum. Example: +10 for 100, +10 for
    /// 120 and then -5; closing 8 leaves (5, 50) and (10, 120), and takes 50 + 3*120/10 = 86.
    /// </summary>
    private static double CalcProfit(List<S_DepotChange> rDepotChanges_,
                                     int iDate_,
                                     double dCount_,
                                     double dValue_,
                                     out double dEnterValue_)
    {
      double dRes = dValue_;
      double dCount = dCount_;
      List<S_DepotChange> changes = new List<S_DepotChange>();

      dEnterValue_ = 0.0;

      for (int i = 0; i < rDepotChanges_.Count; i++)
      {
        if (rDepotChanges_[i].mi_Date <= iDate_)
        {
          changes.Add(new S_DepotChange(rDepotChanges_[i]));
        }
      }

      for (int i = 0; i < changes.Count; i++)
      {
        if (changes[i].md_Count < 0)
        {
          EliminateClose(changes, i);
        }
      }

      for (int i = changes.Count - 1; i >= 0; i--)
      {
        // Uses a tolerance so that floating-point residue from netting does not leave a near-empty
        // lot in the matching loop.
        if (Math.Abs(changes[i].md_Count) < 0.00001)
        {
          changes.RemoveAt(i);
        }
      }

      for (int i = 0; i < changes.Count; i++)
      {
        if (dCount >= changes[i].md_Count)
        {
          dCount -= changes[i].md_Count;
          dEnterValue_ += changes[i].md_Amount;
          dRes += changes[i].md_Amount;
        }
        else
        {
          dEnterValue_ += dCount * changes[i].md_Amount / changes[i].md_Count;
          dRes += dCount * changes[i].md_Amount / changes[i].md_Count;
          dCount = 0.0;
          break;
        }
      }

      return dRes;
    }

    /// <summary>
    /// Whole positive entries are zeroed while the close exceeds them, working in list order. The
    /// entry that covers the rest loses a proportional part of its amount and count. The close
    /// itself is then zeroed, so CalcProfit does not net it again. Each changed entry is written
    /// back into the list.
    /// </summary>
    private static void EliminateClose(List<S_DepotChange> rChanges_, int iSellIndex_)
    {
      S_DepotChange sellChange = rChanges_[iSellIndex_];
      double count = -sellChange.md_Count;

      for (int i = 0; i < rChanges_.Count; i++)
      {
        S_DepotChange change = rChanges_[i];

        if (change.md_Count >= 0)
        {
          if (count > change.md_Count)
          {
            count -= change.md_Count;
            change.SetCount(0);
            rChanges_[i] = change;
          }
          else
          {
            change.SubAmount((change.md_Amount * count) / change.md_Count);
            change.SubCount(count);
            rChanges_[i] = change;
            break;
          }
        }
      }
      sellChange.SetCount(0.0);
      rChanges_[iSellIndex_] = sellChange;
    }

    #endregion
  }
}
