/*
 * Turns a double into a display label that is split into a base string and an optional exponent
 * string. The base class uses plain ToString and never returns an exponent. The ten-exponent
 * subclass builds the label from the number's significant digits and its decimal power, using the
 * current culture's currency separators. For large or small values it returns a base times a power
 * of ten whose exponent is a multiple of three.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Privibex
{
	public class C_NumberFormatter
	{
		public C_NumberFormatter()
		{
		}
		public virtual void Format(double dNumber_, out string rBaseLabel_, out string rExponentLabel_)
		{
			rBaseLabel_ = dNumber_.ToString();
			rExponentLabel_ = null;
		}
	}

	class C_TenExpNumberFormatter : C_NumberFormatter
	{
		public C_TenExpNumberFormatter()
		{
		}
		public override void Format(double dNumber_, out string rBaseLabel_, out string rExponentLabel_)
		{
			bool bSign = dNumber_ >= 0;
			double dAbs = bSign ? dNumber_ : -dNumber_;
			int dExp = 0;
			if (dAbs != 0)
				dExp = (int)Math.Floor(Math.Log10(dAbs));
			StringBuilder rBuffer = new StringBuilder();
			// The default E format gives seven significant digits. Only the digits before E are
			// kept, which drops the culture's separator and the exponent part.
			string sAbs = dAbs.ToString("E");
			for (int i = 0; i < sAbs.Length; i++ )
			{
				if (Char.IsDigit(sAbs[i]))
				{
					rBuffer.Append(sAbs[i]);
				}
				else if (sAbs[i] == 'E')
				{
					break;
				}
			}
			// Trailing zeros are trimmed but the first digit is always kept, so zero yields "0".
			for (int i = rBuffer.Length - 1; i >= 1; i--)
			{
				if (rBuffer[i] != '0')
					break;
				rBuffer.Remove(i, 1);
			}
			if (dExp != 0)
			{
				if (dExp > 0)
				{
					// For example, 1234.5 has dExp 3 and digits 12345; a decimal separator goes
					// after four digits and a group separator after the first, giving 1,234.5.
					if (dExp < 6)
					{
						while (rBuffer.Length <= dExp)
							rBuffer.Append("0");
						if (rBuffer.Length > dExp + 1)
							rBuffer.Insert(dExp + 1, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
						if (dExp >= 3)
							rBuffer.Insert(dExp - 2, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator);
						rExponentLabel_ = null;
					}
					else
					{
						// For example, 12345678 has dExp 7 and rest 1, giving base 12.34568·10 and
						// exponent 6.
						int dExpRest = dExp % 3;

						while (rBuffer.Length < dExpRest + 1)
							rBuffer.Append("0");
						if (rBuffer.Length > dExpRest + 1)
							rBuffer.Insert(dExpRest + 1, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
						rBuffer.Append("·10");
						rExponentLabel_ = ((int)(dExp - dExpRest)).ToString();
					}
				}
				else
				{
					if (dExp > -3)
					{
						for(int i = 0;i>dExp;i--)
							rBuffer.Insert(0, "0");
						rBuffer.Insert(1, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
						rExponentLabel_ = null;
					}
					else
					{
						// In C#, the remainder of a negative number is negative, so -2 and -1 are
						// mapped to 1 and 2. For example, 0.000123 has dExp -4 and rest 2, giving
						// base 123·10 and exponent -6.
						int dExpRest = dExp % 3;
						switch (dExpRest)
						{
							case - 2:
								dExpRest = 1;
								break;
							case -1:
								dExpRest = 2;
								break;
							default:
								break;
						}
						while (rBuffer.Length < dExpRest + 1)
							rBuffer.Append("0");
						if (rBuffer.Length > dExpRest + 1)
							rBuffer.Insert(dExpRest + 1, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
						rBuffer.Append("·10");
						rExponentLabel_ = ((int)(dExp - dExpRest)).ToString();
					}
				}
			}
			else
			{
				if (rBuffer.Length > 1)
					rBuffer.Insert(1, Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
				rExponentLabel_ = null;
			}
			if (!bSign)
				rBuffer.Insert(0, "-");
			rBaseLabel_ = rBuffer.ToString();
		}
	}
}
