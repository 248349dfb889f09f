/*
 * Keeps one cash balance during a test run and records it, day by day, into an indicator series
 * sized to the security's date array, so the balance history can be read like any other indicator.
 * Deposit and Withdraw change the balance, write it at the given day index and also pass the
 * amount to the security's indicator source. UpdateValue writes the unchanged balance for other
 * days.
 */
namespace Privibex {
	/// <summary>
	/// C_Account
	/// </summary>
	public sealed class C_Account {
		double md_AccountBalance;

		C_IndicatorValues mp_AccountIndicator;
		
		public C_Account() {}

		public double AccountBalance {
			get {
				return md_AccountBalance;
			}
		}

		public C_IndicatorValues GetIndicator(C_IndicatorSource rIndicatorSource_) {
			// The series is created on first use from the source's date count. UpdateValue and
			// Transaction do the same from the security's DateArray, and Indicator returns null
			// until one of these has run.
			if (mp_AccountIndicator == null) mp_AccountIndicator = new C_IndicatorValues(rIndicatorSource_.GetDateArray().Length);
			return mp_AccountIndicator;
		}

		public C_IndicatorValues Indicator {
			get {
				return mp_AccountIndicator;
			}
		}
		
		internal void Deposit(C_TestSecurity rTestSecurity_, double dAmount_, int iDayIndex_) {
			Transaction(rTestSecurity_, dAmount_, iDayIndex_);
			rTestSecurity_.IndicatorSource.Deposit(dAmount_);
		}

		internal void Withdraw(C_TestSecurity rTestSecurity_, double dAmount_, int iDayIndex_) {
			Transaction(rTestSecurity_, -dAmount_, iDayIndex_);
			rTestSecurity_.IndicatorSource.Withdraw(dAmount_);
		}

		/// <summary>
		/// Only the balance is copied; the recorded series stays as it was.
		/// </summary>
		internal void CopyData(C_Account rAccount_) {
			md_AccountBalance = rAccount_.md_AccountBalance;
		}

		internal void UpdateValue(C_TestSecurity rTestSecurity_, int iDayIndex_) {
			if (mp_AccountIndicator == null) mp_AccountIndicator = new C_IndicatorValues(rTestSecurity_.DateArray.Length);
			mp_AccountIndicator[iDayIndex_] = md_AccountBalance;
		}

		void Transaction(C_TestSecurity rTestSecurity_, double dAmount_, int iDayIndex_) {
			md_AccountBalance += dAmount_;

			if (mp_AccountIndicator == null) mp_AccountIndicator = new C_IndicatorValues(rTestSecurity_.DateArray.Length);
			mp_AccountIndicator[iDayIndex_] = md_AccountBalance;
		}
	} // public sealed class C_Account
} // namespace Eusdoni
