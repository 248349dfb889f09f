/*
 * Number formatter that renders a value with one fixed .NET format string and gives no exponent
 * label.
 */
namespace Privibex
{
	internal class C_SimpleNumberFormatter : C_NumberFormatter
	{
		private string mr_FormatString;

		public C_SimpleNumberFormatter(string rFormatString_)
		{
			mr_FormatString = rFormatString_;
		}

		public override void Format(double dNumber_, out string rBaseLabel_, out string rExponentLabel_)
		{
			rBaseLabel_ = dNumber_.ToString(mr_FormatString);
			rExponentLabel_ = null;
		}
	}
}
