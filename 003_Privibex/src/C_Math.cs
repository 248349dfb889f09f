/*
 * Numeric helpers: a finiteness test, a sort comparison and two number-to-text formatters. Both
 * formatters use a '.' decimal point whatever the culture, print the IDS_NAN resource text for
 * NaN, and strip trailing zeros and a trailing point.
 */
namespace Privibex
{
  using global::Privibex.Resources;

	public class C_Math
	{
		public static bool IsFinite(double dValue_)
		{
			if (double.IsNaN(dValue_) || dValue_ == System.Double.NegativeInfinity || dValue_ == System.Double.PositiveInfinity)
				return false;
			return true;
		}

		/// <summary>
		/// Sorts in descending order with NaN last. For 3 and 5 it returns 5.CompareTo(3) = 1, so 3
		/// sorts after 5. A NaN against any number returns 1, which puts the NaN behind.
		/// </summary>
		public static int CompareNumbersForSort(double dValue1_, double dValue2_)
		{
			if (double.IsNaN(dValue1_) && double.IsNaN(dValue2_))
				return 0;
			else if (double.IsNaN(dValue1_))
				return 1;
			else if (double.IsNaN(dValue2_))
				return -1;
			return dValue2_.CompareTo(dValue1_);
		}

    public static string f2s(double dValue_)
    {
			string sValue;
			if (double.IsNaN(dValue_))
				sValue = C_RM.GetString("IDS_NAN");
			else
			{
				// The number is formatted with six decimals. The culture's comma is then turned
				// into '.', so "2,500000" becomes "2.500000".
				sValue = System.String.Format("{0:F6}", dValue_);
				sValue = sValue.Replace(",", ".");
				int i = sValue.Length-1;
				for (; i >= 0; i--)
				{
					if (sValue[i] == '.' || !char.IsDigit(sValue[i]))
						break;
				}
				if (i >= 0)
				{
					// Trailing zeros are removed back to the point, and the point goes too if
					// nothing is left after it. So "2.500000" becomes "2.5" and "3.000000" becomes
					// "3".
					for (int j = sValue.Length-1; j >= i; j--)
					{
						if (sValue[j] == '0')
							sValue = sValue.Remove(j, 1);
						else if (sValue[j] != '.')
							break;
						else
						{
							sValue = sValue.Remove(j, 1);
							break;
						}
					}
				}
      }
      return sValue;
    }
		
		public static string f2s3(double dValue_)
		{
			string sValue;
			if (double.IsNaN(dValue_))
				sValue = C_RM.GetString("IDS_NAN");
			else
			{
				// The number of decimals depends on magnitude. For example, 0.0004 is formatted
				// with F3 as "0.000" and trimmed to "0", and 1234.5 becomes "1234.50" and then
				// "1234.5". Values of 1,000,000 or more get no decimals.
				if (System.Math.Abs(dValue_) < 0.001)
          sValue = System.String.Format("{0:F3}", dValue_);
        else if (System.Math.Abs(dValue_) < 0.01)
          sValue = System.String.Format("{0:F5}", dValue_);
				else if (System.Math.Abs(dValue_) < 0.1)
          sValue = System.String.Format("{0:F4}", dValue_);
				else if (System.Math.Abs(dValue_) < 1)
          sValue = System.String.Format("{0:F3}", dValue_);
				else if (System.Math.Abs(dValue_) < 1000000)
          sValue = System.String.Format("{0:F2}", dValue_);
				else
          sValue = System.String.Format("{0:F0}", dValue_);
      
				sValue = sValue.Trim();
				sValue = sValue.Replace(",", ".");
				int i = sValue.Length-1;
				// Unlike f2s, this scan stops only at '.'. A string without a point, such as
				// "1000000", keeps its zeros because i ends at -1.
				for (; i >= 0; i--)
				{
					if (sValue[i] == '.')
						break;
				}
				if (i >= 0)
				{
					for (int j = sValue.Length-1; j >= i; j--)
					{
						if (sValue[j] == '0')
							sValue = sValue.Remove(j, 1);
						else if (sValue[j] != '.')
							break;
						else
						{
							sValue = sValue.Remove(j, 1);
							break;
						}
					}
				}
			}
			return sValue;
		}
	}
}
