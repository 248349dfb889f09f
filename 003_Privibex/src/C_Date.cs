/*
 * Converts between DateTime and dates packed into an int as year*10000 + month*100 + day, and
 * steps such an int forward by one calendar day. Add1Day works on the packed fields directly,
 * applies the Gregorian leap-year rules for February and rolls 31 December into the next year
 * before repacking with YearMonthDay2int.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_Date.
	/// </summary>
	public class C_Date {
		public static System.DateTime Int2DateTime(int iDate_) {
			// Years below 200 are read as offsets from 1900, so 990315 gives 1999-03-15 and
			// 1050315 gives 2005-03-15. GetYear does not apply this shift.
			int iYear  = iDate_ / 10000; if (iYear < 200) iYear += 1900;
			int iMonth = (iDate_ / 100) % 100;
			int iDay   = iDate_ % 100;

			DateTime Date = new DateTime(iYear, iMonth, iDay);

			return Date;
		}

		public static int DateTime2int(System.DateTime Date_) {
			return Date_.Year * 10000 + Date_.Month * 100 + Date_.Day;
		}

		public static int OADate2int(double dDate_) {
			System.DateTime Date = System.DateTime.FromOADate(dDate_);
			
			return DateTime2int(Date);
		}

		public static int Add1Day(int iMSDate_) {
			int iDay   = C_Date.GetDay(iMSDate_) + 1;
			int iMonth = C_Date.GetMonth(iMSDate_);
			int iYear  = C_Date.GetYear(iMSDate_);

			// Only a day past 28 can overflow. For example, 20230430 becomes day 31, and the
			// 30-day branch turns that into 20230501.
			if (iDay > 28) {
				if (iMonth == 2) {
					// Century years roll over after day 28 unless they divide by 400, so 19000228
					// becomes 19000301 but 20000228 becomes 20000229.
					if ((iYear % 400) == 0) {
						if (iDay > 29) {
							iDay = 1;
							iMonth = 3;
						}
					} else if ((iYear % 100) == 0) {
						iDay = 1;
						iMonth = 3;
					} else if ((iYear % 4) == 0) {
						if (iDay > 29) {
							iDay = 1;
							iMonth = 3;
						}
					} else {
						iDay = 1;
						iMonth = 3;
					}
				} else {
					if (iDay > 31) {
						iDay = 1;
						switch (iMonth) {
							case 1:
							case 3:
							case 5:
							case 7:
							case 8:
							case 10: iMonth++;  break;
							case 12: iMonth = 1; iYear++; break;
						}
					} else if (iDay > 30) {
						switch (iMonth) {
							case  4:
							case  6:
							case  9:
							case 11: iDay = 1; iMonth++; break;
						}
					}
				}
			}

			return C_Date.YearMonthDay2int(iYear, iMonth, iDay);
		}

		public static int GetYear(int iMSDate_) {
			return iMSDate_ / 10000;
		}

		public static int GetMonth(int iMSDate_) {
			return (iMSDate_ / 100) % 100;
		}

		public static int GetDay(int iMSDate_) {
			return iMSDate_ % 100;
		}

		public static int YearMonthDay2int(int iYear_, int iMonth_, int iDay_) {
			return iYear_ * 10000 + iMonth_ * 100 + iDay_;
		}

	} // public class C_Date
} // namespace Eusdoni
