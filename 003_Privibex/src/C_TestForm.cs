/*
 * Runs regression checks of the backtest engine from a grid of buttons. Each handler passes a
 * stored trading-system file name and the exact summary text it must produce to TestSystem, which
 * opens the system through the main form, starts its test, pumps window messages until the test
 * finishes, compares the summary and closes the form. TestSystemInternal is the shared core, and
 * the profit check calls it directly so its forms stay open for charting. The mb_AbortTest flag is
 * shared state: a Cancel in any failure dialog sets it, after which every later TestSystemInternal
 * call returns at once. The all-tests button clears the flag before and after chaining the
 * handlers in a fixed order.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.IO;

namespace Privibex
{
	/// <summary>
	/// The test form to start test tradingsystems.
	/// </summary>
	internal class C_TestForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs only the f2s3 string-formatting checks. It opens no trading system, and the
		/// all-tests chain does not call its handler.
		/// </summary>
		private System.Windows.Forms.Button m_f2s3_Button;
		/// <summary>
		/// Holds designer-created components. Dispose releases it only when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button m_HelpButton;

		/// <summary>
		/// Each button field below is created, placed and wired to a same-named _Click handler in
		/// InitializeComponent. Most of those handlers run one or more stored systems through
		/// TestSystem.
		/// </summary>
		private System.Windows.Forms.Button m_TransactionsButton;
		private System.Windows.Forms.Button m_EnterLongAtEndButton;
		/// <summary>
		/// Chains the backtest handlers one after another. See m_TestAllButton_Click for how a
		/// Cancel shortens the run.
		/// </summary>
		private System.Windows.Forms.Button m_TestAllButton;
		private System.Windows.Forms.Button m_ShortAtEndButton;
		private System.Windows.Forms.Button m_ForceIndexButton;
		private System.Windows.Forms.Button m_MA_Button;
		private System.Windows.Forms.Button m_AD_Button;
		private System.Windows.Forms.Button m_StochastikButton;
		private System.Windows.Forms.Button m_OBV_Button;
		private System.Windows.Forms.Button m_ExtendButton;
		private System.Windows.Forms.Button m_VarVariableButton;
		private System.Windows.Forms.Button m_OverloadButton;
		private System.Windows.Forms.Button m_TrendChannelsButton;
		private System.Windows.Forms.Button m_CharButton;
		private System.Windows.Forms.Button m_IdicatorsButton;
		private System.Windows.Forms.Button m_SignalsButton;
		private System.Windows.Forms.Button m_ValuesButton;
		private System.Windows.Forms.Button m_ConditionsButton;
		private System.Windows.Forms.Button m_LongEnterButton;
		private System.Windows.Forms.Button m_LongExitButton;
		private System.Windows.Forms.Button m_ShortEnterButton;
		private System.Windows.Forms.Button m_ShortExitButton;
		/// <summary>
		/// Its handler runs two systems, a long and a short variant, each against its own expected
		/// summary.
		/// </summary>
		private System.Windows.Forms.Button m_SecurityCountButton;
		private System.Windows.Forms.Button m_ProjectionOscillatorButton;
		private System.Windows.Forms.Button m_TRIX_Button;
		private System.Windows.Forms.Button m_VIDYA_Button;
		private System.Windows.Forms.Button m_CCI_Button;
		private System.Windows.Forms.Button m_KAMA_Button;
		private System.Windows.Forms.Button m_RMI_Button;
		private System.Windows.Forms.Button m_PoB_Button;
		private System.Windows.Forms.Button m_PFE_Button;
		private System.Windows.Forms.Button m_TD_REI_Button;
		private System.Windows.Forms.Button m_CMO_Button;
		private System.Windows.Forms.Button m_DSS_Button;
		private System.Windows.Forms.Button m_HV_Button;
		private System.Windows.Forms.Button m_VHF_Button;
		private System.Windows.Forms.Button m_DMI_Button;
		private System.Windows.Forms.Button m_RAVI_Button;
		private System.Windows.Forms.Button m_RWI_Button;
		private System.Windows.Forms.Button m_AROON_Button;
		private System.Windows.Forms.Button m_FractalEfficiencyButton;
		private System.Windows.Forms.Button m_FractalVolatilityButton;
		private System.Windows.Forms.Button m_r_squared_Button;
		private System.Windows.Forms.Button m_LogPowButton;
		private System.Windows.Forms.Button m_FractalDimensionButton;
		/// <summary>
		/// Its handler runs a long and a short quote-entry system, each with its own expected
		/// summary.
		/// </summary>
		private System.Windows.Forms.Button m_EnterLeaveQuoteButton;
		/// <summary>
		/// Its handler is the only one that keeps its system forms open and charts them after the
		/// comparison.
		/// </summary>
		private System.Windows.Forms.Button m_ProfitButton;
		private System.Windows.Forms.Button m_WMA_Button;
		private System.Windows.Forms.Button m_MACD_Button;
		private System.Windows.Forms.Button m_CoppockButton;
		private System.Windows.Forms.Button m_MFI_Button;
		private System.Windows.Forms.Button m_MACDMomentumOscillatorButton;
		private System.Windows.Forms.Button m_PriceOscillatorButton;
		private System.Windows.Forms.Button m_TBI_Button;
		private System.Windows.Forms.Button m_PVI_NVI_Button;
		private System.Windows.Forms.Button m_WilliamsAD_Button;
		private System.Windows.Forms.Button m_WVAD_Button;
		private System.Windows.Forms.Button m_PringsKST_Button;
		private System.Windows.Forms.Button m_PVT_Button;
		private System.Windows.Forms.Button m_VolumeOscillatorButton;
		private System.Windows.Forms.Button m_UltimateOscillatorButton;
		private System.Windows.Forms.Button m_ElderRayButton;
		private System.Windows.Forms.Button m_CloseFromButton;
		private System.Windows.Forms.Button m_SaveLoadIndicatorButton;
		private System.Windows.Forms.Button m_SaveLoadSignalButton;
		/// <summary>
		/// The Tai-Pan quotes test can be started only from its own button, because the all-tests
		/// chain does not call its handler.
		/// </summary>
		private System.Windows.Forms.Button m_TaiPanQuotesButton;
		private System.Windows.Forms.Button m_InvalidItemsButton;
		/// <summary>
		/// Its handler runs five depot/account systems in a fixed order: long, short, long to end,
		/// short to end, then long and short together.
		/// </summary>
		private System.Windows.Forms.Button m_DepotAccountButton;
		private System.Windows.Forms.Button m_WeekMonthButton;
		private System.Windows.Forms.Button m_RSL_Button;
		private System.Windows.Forms.Button m_DepotAccountValueButton;
		private System.Windows.Forms.Button m_OrdersButton;
		private System.Windows.Forms.Button m_DarvasButton;
		private System.Windows.Forms.Button m_ValueFunctionsButton;
		/// <summary>
		/// Its handler runs a long list of systems whose file names end in _WithNaNs. Most of them
		/// must reproduce one common summary.
		/// </summary>
		private System.Windows.Forms.Button m_NaN_DaysButton;
		private System.Windows.Forms.Button m_LinearRegSlopeButton;
		private System.Windows.Forms.Button m_RegressionChannelWidthButton;
		private System.Windows.Forms.Button m_TSF_Button;
		private System.Windows.Forms.Button m_SwingDailyButton;
		private System.Windows.Forms.Button m_SwingWeeklyButton;
		private System.Windows.Forms.Button m_TrendlinieButton;
		private System.Windows.Forms.Button m_IMI_Button;
		private System.Windows.Forms.Button m_QstickButton;
		private System.Windows.Forms.Button m_SWMA_Button;
		private System.Windows.Forms.Button m_VK_Button;
		private System.Windows.Forms.Button m_CoppockAnnualButton;
		private System.Windows.Forms.Button m_ATR_Button;
		private System.Windows.Forms.Button m_CTI_Button;
		private System.Windows.Forms.Button m_TRI_Button;
		private System.Windows.Forms.Button m_CMF_Button;
		private System.Windows.Forms.Button m_KeltnerChannelButton;
		private System.Windows.Forms.Button m_UpperLowerShadowButton;
		private System.Windows.Forms.Button m_EnvelopesButton;
		private System.Windows.Forms.Button m_STARC_BandsButton;
		/// <summary>
		/// Starts the reflective call of System.Math.Cos instead of a backtest. The all-tests chain
		/// does not call its handler.
		/// </summary>
		private System.Windows.Forms.Button m_LateBindingButton;

		/// <summary>
		/// Set to true when the user answers a failure dialog with anything other than OK. While it
		/// is true, TestSystemInternal returns null without opening a file, so the remaining calls
		/// of a chain do nothing. Only m_TestAllButton_Click clears it. After a Cancel during a
		/// single-button run, every later single-button test is skipped until the all-tests button
		/// has run.
		/// </summary>
		private bool mb_AbortTest; // test was interrupted


		/// <summary>
		/// Standard constructor.
		/// </summary>
		public C_TestForm()
		{
			// InitializeComponent must run first: it creates every button and attaches the Click
			// handlers, so nothing on the form responds before it.
			InitializeComponent();

			// Passes this form and a help-topic file name to C_HelpProvider, once the controls
			// exist.
			C_HelpProvider.SetHelpKeyword(this, "chart_form.htm");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The disposing check keeps managed cleanup out of finalizer-driven calls. The null
			// check covers a form whose component container was never created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Base disposal runs last in both cases, so the form's own window and controls are
			// released after the container.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Test a tradingsystem, internal version.
		/// </summary>
		private C_TradingSystemForm TestSystemInternal(string pPath_, string pResult_)
		{
			// Exits early once an earlier failure dialog was cancelled. Returning null makes
			// TestSystem skip its Close and makes the profit handler skip its chart call, so an
			// aborted chain opens no further forms.
			if (mb_AbortTest)
			return null;

			// Handlers pass only a bare file name, which is appended to a fixed absolute test
			// directory. For example, "MA.tsy" becomes that directory followed by MA.tsy. The
			// tests therefore find their files only on a machine with that folder layout.
			string lPath = @"C:\Source\DevelopTradingSystems\TestView\" + pPath_;

			// Opens the system through the main form's recent-file list, with the main form as
			// owner. The returned Form is null when the file cannot be opened, and the next block
			// handles that case.
			Form lForm = C_MainForm.m_MainForm.RecentFileList.OpenTradingSystem(C_MainForm.m_MainForm, lPath, true);

			// A missing file is reported separately from a summary mismatch. The method returns
			// before any test is started, so nothing needs closing.
			if (lForm == null) // file not found
			{
				// Both the message and the parameter become the file name followed by " not
				// found!", for example "MA.tsy not found!".
				string lError = pPath_ = pPath_ + " not found!";
				// OK moves on to the next test. Any other answer, including closing the box, sets
				// the abort flag for the rest of the chain.
				if (MessageBox.Show(lError, "Eusdoni", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop)
					!= DialogResult.OK)
					mb_AbortTest = true;
            
				// Null tells callers there is no form to close or chart.
				return null;
			}

			// Direct cast: any other Form subtype returned by the open call would throw
			// InvalidCastException here instead of being reported as a failed test.
			C_TradingSystemForm lSystem = (C_TradingSystemForm)lForm;

			// The start result is kept for the comparison below. The wait loop runs even when the
			// start reports false, so it depends on IsTestFinished becoming true in that case too.
			bool lOk = lSystem.StartTest(true);

			// Waits on the UI thread. The button handler does not return until the backtest has
			// finished, which is what makes the all-tests chain run strictly one system at a time.
			while (!lSystem.IsTestFinished())
			{
				// DoEvents keeps the window painting and lets message-driven work of the running
				// test go on. It also dispatches clicks, so pressing another test button during
				// the wait starts a nested run inside this loop.
				Application.DoEvents();
				// Polls every 200 ms. A test that takes 3 seconds costs about 15 passes through
				// this loop, and the finish is noticed up to 200 ms late.
				Thread.Sleep(200);
			}

			// compare the result
			string lSummary = lSystem.GetTradingSystemData().GetTradingSummary();
			// Compares the summary by exact string equality. Any change in wording, spacing,
			// rounding or the thousands and decimal separators fails the test. Example for the
			// transactions system: a profit of 21.850,93 over 134 transactions is 163,066…, which
			// must appear as "Gewinn/Trans.: 163,07".
			if (!lOk || lSummary != pResult_)
			{
				// The message holds only the file name and " - Test error", for example "MA.tsy -
				// Test error". Neither the expected nor the actual summary is included.
				string lError = pPath_;
				lError += " - Test error";
				// Offers the same continue-or-abort choice as for a missing file.
				if (MessageBox.Show(lError, "Eusdoni", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop)
					!= DialogResult.OK)
					mb_AbortTest = true;
			}

			// Returns the form whether the comparison passed or failed, so callers close or chart
			// it in both cases. From here on the caller is responsible for the open form.
			return lSystem;
		}

		/// <summary>
		/// Test a tradingsystem and close the test form.
		/// </summary>
		private void TestSystem(string pPath_, string pResult_)
		{
			// The result is null when the chain is aborted or the file was missing. Otherwise it
			// is the opened form, pass or fail.
			C_TradingSystemForm lSystem = TestSystemInternal(pPath_, pResult_);
	
			// Nothing was opened, so there is nothing to close.
			if (lSystem == null)
				return;

			// Closing after every check keeps only one system form open at a time during the
			// all-tests chain. The summary has already been read, so closing cannot change the
			// result.
			lSystem.Close();
		}

		/// <summary>
		/// Test the f2s3 function.
		/// </summary>
		private bool f2s3_Test()
		{
			// Returns false at the first mismatch, so later cases are not evaluated. It returns
			// true only when all eight expectations hold.
			string lS;

			// small negative number
			lS = C_Math.f2s3(-1.0);
			// Whole numbers must come out without a decimal part: -1.0 must give "-1", not
			// "-1.00".
			if (lS != "-1")
				return false;

			// small positive number
			lS = C_Math.f2s3(1.0);
			// The positive case must carry no plus sign: 1.0 gives "1".
			if (lS != "1")
				return false;

			// large negative number
			lS = C_Math.f2s3(-1e9);
			// Large magnitudes must stay in plain digits, with no exponent and no group
			// separators: -1e9 gives "-1000000000".
			if (lS != "-1000000000")
				return false;

			// large positive number
			lS = C_Math.f2s3(1e9);
			// Same rule for the positive side: 1e9 gives ten digits, "1000000000".
			if (lS != "1000000000")
				return false;

			// small negative number
			lS = C_Math.f2s3(-1e-10);
			// Values this close to zero must collapse to "0", with no minus sign kept for the
			// negative input.
			if (lS != "0")
				return false;

			// small positive number
			lS = C_Math.f2s3(1e-10);
			// A tiny positive input also gives plain "0".
			if (lS != "0")
				return false;

			// additional tests
			lS = C_Math.f2s3(-1.234567);
			// Fractions must be rounded to two decimals: -1.234567 becomes "-1.23". The separator
			// is a point, unlike the comma in the backtest summaries.
			if (lS != "-1.23")
				return false;

			// Rounding goes to the nearer value: 12.3567 must become "12.36", not the truncated
			// "12.35".
			lS = C_Math.f2s3(12.3567);
			if (lS != "12.36")
				return false;

			// success
			return true;
		}

		/// <summary>
		/// Builds the form's layout. It creates all buttons, places them in columns at x = 8, 120,
		/// 246, 372, 498 and 624 with rows 24 pixels apart, and puts help, all tests, late binding,
		/// Tai-Pan quotes and invalid items at the right edge. It then wires each Click event to
		/// its handler and adds the buttons to the form. SuspendLayout and ResumeLayout(false)
		/// bracket the work so layout is computed once rather than after every property change.
		/// Captions are German, for example "Hilfe" for help and "Alle Tests" for run-all.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_f2s3_Button = new System.Windows.Forms.Button();
			this.m_HelpButton = new System.Windows.Forms.Button();
			this.m_TransactionsButton = new System.Windows.Forms.Button();
			this.m_EnterLongAtEndButton = new System.Windows.Forms.Button();
			this.m_TestAllButton = new System.Windows.Forms.Button();
			this.m_ShortAtEndButton = new System.Windows.Forms.Button();
			this.m_ForceIndexButton = new System.Windows.Forms.Button();
			this.m_MA_Button = new System.Windows.Forms.Button();
			this.m_AD_Button = new System.Windows.Forms.Button();
			this.m_StochastikButton = new System.Windows.Forms.Button();
			this.m_OBV_Button = new System.Windows.Forms.Button();
			this.m_ExtendButton = new System.Windows.Forms.Button();
			this.m_VarVariableButton = new System.Windows.Forms.Button();
			this.m_OverloadButton = new System.Windows.Forms.Button();
			this.m_TrendChannelsButton = new System.Windows.Forms.Button();
			this.m_CharButton = new System.Windows.Forms.Button();
			this.m_IdicatorsButton = new System.Windows.Forms.Button();
			this.m_SignalsButton = new System.Windows.Forms.Button();
			this.m_ValuesButton = new System.Windows.Forms.Button();
			this.m_ConditionsButton = new System.Windows.Forms.Button();
			this.m_LongEnterButton = new System.Windows.Forms.Button();
			this.m_LongExitButton = new System.Windows.Forms.Button();
			this.m_ShortEnterButton = new System.Windows.Forms.Button();
			this.m_ShortExitButton = new System.Windows.Forms.Button();
			this.m_SecurityCountButton = new System.Windows.Forms.Button();
			this.m_ProjectionOscillatorButton = new System.Windows.Forms.Button();
			this.m_TRIX_Button = new System.Windows.Forms.Button();
			this.m_VIDYA_Button = new System.Windows.Forms.Button();
			this.m_CCI_Button = new System.Windows.Forms.Button();
			this.m_KAMA_Button = new System.Windows.Forms.Button();
			this.m_RMI_Button = new System.Windows.Forms.Button();
			this.m_PoB_Button = new System.Windows.Forms.Button();
			this.m_PFE_Button = new System.Windows.Forms.Button();
			this.m_TD_REI_Button = new System.Windows.Forms.Button();
			this.m_CMO_Button = new System.Windows.Forms.Button();
			this.m_DSS_Button = new System.Windows.Forms.Button();
			this.m_HV_Button = new System.Windows.Forms.Button();
			this.m_VHF_Button = new System.Windows.Forms.Button();
			this.m_DMI_Button = new System.Windows.Forms.Button();
			this.m_RAVI_Button = new System.Windows.Forms.Button();
			this.m_RWI_Button = new System.Windows.Forms.Button();
			this.m_AROON_Button = new System.Windows.Forms.Button();
			this.m_FractalEfficiencyButton = new System.Windows.Forms.Button();
			this.m_FractalVolatilityButton = new System.Windows.Forms.Button();
			this.m_r_squared_Button = new System.Windows.Forms.Button();
			this.m_LogPowButton = new System.Windows.Forms.Button();
			this.m_FractalDimensionButton = new System.Windows.Forms.Button();
			this.m_EnterLeaveQuoteButton = new System.Windows.Forms.Button();
			this.m_ProfitButton = new System.Windows.Forms.Button();
			this.m_WMA_Button = new System.Windows.Forms.Button();
			this.m_MACD_Button = new System.Windows.Forms.Button();
			this.m_CoppockButton = new System.Windows.Forms.Button();
			this.m_MFI_Button = new System.Windows.Forms.Button();
			this.m_MACDMomentumOscillatorButton = new System.Windows.Forms.Button();
			this.m_PriceOscillatorButton = new System.Windows.Forms.Button();
			this.m_TBI_Button = new System.Windows.Forms.Button();
			this.m_PVI_NVI_Button = new System.Windows.Forms.Button();
			this.m_WilliamsAD_Button = new System.Windows.Forms.Button();
			this.m_WVAD_Button = new System.Windows.Forms.Button();
			this.m_PringsKST_Button = new System.Windows.Forms.Button();
			this.m_PVT_Button = new System.Windows.Forms.Button();
			this.m_VolumeOscillatorButton = new System.Windows.Forms.Button();
			this.m_UltimateOscillatorButton = new System.Windows.Forms.Button();
			this.m_ElderRayButton = new System.Windows.Forms.Button();
			this.m_CloseFromButton = new System.Windows.Forms.Button();
			this.m_LateBindingButton = new System.Windows.Forms.Button();
			this.m_SaveLoadIndicatorButton = new System.Windows.Forms.Button();
			this.m_SaveLoadSignalButton = new System.Windows.Forms.Button();
			this.m_TaiPanQuotesButton = new System.Windows.Forms.Button();
			this.m_InvalidItemsButton = new System.Windows.Forms.Button();
			this.m_DepotAccountButton = new System.Windows.Forms.Button();
			this.m_WeekMonthButton = new System.Windows.Forms.Button();
			this.m_RSL_Button = new System.Windows.Forms.Button();
			this.m_DepotAccountValueButton = new System.Windows.Forms.Button();
			this.m_OrdersButton = new System.Windows.Forms.Button();
			this.m_DarvasButton = new System.Windows.Forms.Button();
			this.m_ValueFunctionsButton = new System.Windows.Forms.Button();
			this.m_NaN_DaysButton = new System.Windows.Forms.Button();
			this.m_LinearRegSlopeButton = new System.Windows.Forms.Button();
			this.m_RegressionChannelWidthButton = new System.Windows.Forms.Button();
			this.m_TSF_Button = new System.Windows.Forms.Button();
			this.m_SwingDailyButton = new System.Windows.Forms.Button();
			this.m_SwingWeeklyButton = new System.Windows.Forms.Button();
			this.m_TrendlinieButton = new System.Windows.Forms.Button();
			this.m_IMI_Button = new System.Windows.Forms.Button();
			this.m_QstickButton = new System.Windows.Forms.Button();
			this.m_SWMA_Button = new System.Windows.Forms.Button();
			this.m_VK_Button = new System.Windows.Forms.Button();
			this.m_CoppockAnnualButton = new System.Windows.Forms.Button();
			this.m_ATR_Button = new System.Windows.Forms.Button();
			this.m_CTI_Button = new System.Windows.Forms.Button();
			this.m_TRI_Button = new System.Windows.Forms.Button();
			this.m_CMF_Button = new System.Windows.Forms.Button();
			this.m_KeltnerChannelButton = new System.Windows.Forms.Button();
			this.m_UpperLowerShadowButton = new System.Windows.Forms.Button();
			this.m_EnvelopesButton = new System.Windows.Forms.Button();
			this.m_STARC_BandsButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_f2s3_Button
			// 
			this.m_f2s3_Button.Location = new System.Drawing.Point(8, 8);
			this.m_f2s3_Button.Name = "m_f2s3_Button";
			this.m_f2s3_Button.Size = new System.Drawing.Size(104, 23);
			this.m_f2s3_Button.TabIndex = 0;
			this.m_f2s3_Button.Text = "f2s3";
			this.m_f2s3_Button.Click += new System.EventHandler(this.m_f2s3_Button_Click);
			// 
			// m_HelpButton
			// 
			this.m_HelpButton.Location = new System.Drawing.Point(851, 8);
			this.m_HelpButton.Name = "m_HelpButton";
			this.m_HelpButton.Size = new System.Drawing.Size(75, 23);
			this.m_HelpButton.TabIndex = 1;
			this.m_HelpButton.Text = "Hilfe";
			this.m_HelpButton.Click += new System.EventHandler(this.m_HelpButton_Click);
			// 
			// m_TransactionsButton
			// 
			this.m_TransactionsButton.Location = new System.Drawing.Point(8, 32);
			this.m_TransactionsButton.Name = "m_TransactionsButton";
			this.m_TransactionsButton.Size = new System.Drawing.Size(104, 23);
			this.m_TransactionsButton.TabIndex = 2;
			this.m_TransactionsButton.Text = "Transaktionen";
			this.m_TransactionsButton.Click += new System.EventHandler(this.m_TransactionsButton_Click);
			// 
			// m_EnterLongAtEndButton
			// 
			this.m_EnterLongAtEndButton.Location = new System.Drawing.Point(8, 56);
			this.m_EnterLongAtEndButton.Name = "m_EnterLongAtEndButton";
			this.m_EnterLongAtEndButton.Size = new System.Drawing.Size(104, 23);
			this.m_EnterLongAtEndButton.TabIndex = 3;
			this.m_EnterLongAtEndButton.Text = "Enter Long at End";
			this.m_EnterLongAtEndButton.Click += new System.EventHandler(this.m_EnterLongAtEndButton_Click);
			// 
			// m_TestAllButton
			// 
			this.m_TestAllButton.Location = new System.Drawing.Point(851, 37);
			this.m_TestAllButton.Name = "m_TestAllButton";
			this.m_TestAllButton.Size = new System.Drawing.Size(75, 23);
			this.m_TestAllButton.TabIndex = 4;
			this.m_TestAllButton.Text = "Alle Tests";
			this.m_TestAllButton.Click += new System.EventHandler(this.m_TestAllButton_Click);
			// 
			// m_ShortAtEndButton
			// 
			this.m_ShortAtEndButton.Location = new System.Drawing.Point(8, 80);
			this.m_ShortAtEndButton.Name = "m_ShortAtEndButton";
			this.m_ShortAtEndButton.Size = new System.Drawing.Size(104, 23);
			this.m_ShortAtEndButton.TabIndex = 5;
			this.m_ShortAtEndButton.Text = "Enter Short at End";
			this.m_ShortAtEndButton.Click += new System.EventHandler(this.m_ShortAtEndButton_Click);
			// 
			// m_ForceIndexButton
			// 
			this.m_ForceIndexButton.Location = new System.Drawing.Point(246, 8);
			this.m_ForceIndexButton.Name = "m_ForceIndexButton";
			this.m_ForceIndexButton.Size = new System.Drawing.Size(120, 23);
			this.m_ForceIndexButton.TabIndex = 6;
			this.m_ForceIndexButton.Text = "Force Index";
			this.m_ForceIndexButton.Click += new System.EventHandler(this.m_ForceIndexButton_Click);
			// 
			// m_MA_Button
			// 
			this.m_MA_Button.Location = new System.Drawing.Point(246, 320);
			this.m_MA_Button.Name = "m_MA_Button";
			this.m_MA_Button.Size = new System.Drawing.Size(120, 23);
			this.m_MA_Button.TabIndex = 7;
			this.m_MA_Button.Text = "Moving Average";
			this.m_MA_Button.Click += new System.EventHandler(this.m_MA_Button_Click);
			// 
			// m_AD_Button
			// 
			this.m_AD_Button.Location = new System.Drawing.Point(120, 8);
			this.m_AD_Button.Name = "m_AD_Button";
			this.m_AD_Button.Size = new System.Drawing.Size(120, 23);
			this.m_AD_Button.TabIndex = 8;
			this.m_AD_Button.Text = "A/D";
			this.m_AD_Button.Click += new System.EventHandler(this.m_AD_Button_Click);
			// 
			// m_StochastikButton
			// 
			this.m_StochastikButton.Location = new System.Drawing.Point(498, 104);
			this.m_StochastikButton.Name = "m_StochastikButton";
			this.m_StochastikButton.Size = new System.Drawing.Size(120, 23);
			this.m_StochastikButton.TabIndex = 9;
			this.m_StochastikButton.Text = "Stochastik";
			this.m_StochastikButton.Click += new System.EventHandler(this.m_StochastikButton_Click);
			// 
			// m_OBV_Button
			// 
			this.m_OBV_Button.Location = new System.Drawing.Point(246, 344);
			this.m_OBV_Button.Name = "m_OBV_Button";
			this.m_OBV_Button.Size = new System.Drawing.Size(120, 23);
			this.m_OBV_Button.TabIndex = 10;
			this.m_OBV_Button.Text = "OBV";
			this.m_OBV_Button.Click += new System.EventHandler(this.m_OBV_Button_Click);
			// 
			// m_ExtendButton
			// 
			this.m_ExtendButton.Location = new System.Drawing.Point(120, 440);
			this.m_ExtendButton.Name = "m_ExtendButton";
			this.m_ExtendButton.Size = new System.Drawing.Size(120, 23);
			this.m_ExtendButton.TabIndex = 11;
			this.m_ExtendButton.Text = "Extend";
			this.m_ExtendButton.Click += new System.EventHandler(this.m_ExtendButton_Click);
			// 
			// m_VarVariableButton
			// 
			this.m_VarVariableButton.Location = new System.Drawing.Point(8, 416);
			this.m_VarVariableButton.Name = "m_VarVariableButton";
			this.m_VarVariableButton.Size = new System.Drawing.Size(104, 23);
			this.m_VarVariableButton.TabIndex = 12;
			this.m_VarVariableButton.Text = "Var Variable";
			this.m_VarVariableButton.Click += new System.EventHandler(this.m_VarVariableButton_Click);
			// 
			// m_OverloadButton
			// 
			this.m_OverloadButton.Location = new System.Drawing.Point(8, 224);
			this.m_OverloadButton.Name = "m_OverloadButton";
			this.m_OverloadButton.Size = new System.Drawing.Size(104, 23);
			this.m_OverloadButton.TabIndex = 13;
			this.m_OverloadButton.Text = "Überladen";
			this.m_OverloadButton.Click += new System.EventHandler(this.m_OverloadButton_Click);
			// 
			// m_TrendChannelsButton
			// 
			this.m_TrendChannelsButton.Location = new System.Drawing.Point(624, 56);
			this.m_TrendChannelsButton.Name = "m_TrendChannelsButton";
			this.m_TrendChannelsButton.Size = new System.Drawing.Size(120, 23);
			this.m_TrendChannelsButton.TabIndex = 14;
			this.m_TrendChannelsButton.Text = "Trendkanäle";
			this.m_TrendChannelsButton.Click += new System.EventHandler(this.m_TrendChannelsButton_Click);
			// 
			// m_CharButton
			// 
			this.m_CharButton.Location = new System.Drawing.Point(8, 200);
			this.m_CharButton.Name = "m_CharButton";
			this.m_CharButton.Size = new System.Drawing.Size(104, 23);
			this.m_CharButton.TabIndex = 15;
			this.m_CharButton.Text = "Char";
			this.m_CharButton.Click += new System.EventHandler(this.m_CharButton_Click);
			// 
			// m_IdicatorsButton
			// 
			this.m_IdicatorsButton.Location = new System.Drawing.Point(8, 176);
			this.m_IdicatorsButton.Name = "m_IdicatorsButton";
			this.m_IdicatorsButton.Size = new System.Drawing.Size(104, 23);
			this.m_IdicatorsButton.TabIndex = 16;
			this.m_IdicatorsButton.Text = "Indikatoren";
			this.m_IdicatorsButton.Click += new System.EventHandler(this.m_IdicatorsButton_Click);
			// 
			// m_SignalsButton
			// 
			this.m_SignalsButton.Location = new System.Drawing.Point(8, 152);
			this.m_SignalsButton.Name = "m_SignalsButton";
			this.m_SignalsButton.Size = new System.Drawing.Size(104, 23);
			this.m_SignalsButton.TabIndex = 17;
			this.m_SignalsButton.Text = "Signale";
			this.m_SignalsButton.Click += new System.EventHandler(this.m_SignalsButton_Click);
			// 
			// m_ValuesButton
			// 
			this.m_ValuesButton.Location = new System.Drawing.Point(8, 128);
			this.m_ValuesButton.Name = "m_ValuesButton";
			this.m_ValuesButton.Size = new System.Drawing.Size(104, 23);
			this.m_ValuesButton.TabIndex = 18;
			this.m_ValuesButton.Text = "Werte";
			this.m_ValuesButton.Click += new System.EventHandler(this.m_ValuesButton_Click);
			// 
			// m_ConditionsButton
			// 
			this.m_ConditionsButton.Location = new System.Drawing.Point(8, 104);
			this.m_ConditionsButton.Name = "m_ConditionsButton";
			this.m_ConditionsButton.Size = new System.Drawing.Size(104, 23);
			this.m_ConditionsButton.TabIndex = 19;
			this.m_ConditionsButton.Text = "Bedingungen";
			this.m_ConditionsButton.Click += new System.EventHandler(this.m_ConditionsButton_Click);
			// 
			// m_LongEnterButton
			// 
			this.m_LongEnterButton.Location = new System.Drawing.Point(8, 248);
			this.m_LongEnterButton.Name = "m_LongEnterButton";
			this.m_LongEnterButton.Size = new System.Drawing.Size(104, 23);
			this.m_LongEnterButton.TabIndex = 20;
			this.m_LongEnterButton.Text = "Long Enter";
			this.m_LongEnterButton.Click += new System.EventHandler(this.m_LongEnterButton_Click);
			// 
			// m_LongExitButton
			// 
			this.m_LongExitButton.Location = new System.Drawing.Point(8, 272);
			this.m_LongExitButton.Name = "m_LongExitButton";
			this.m_LongExitButton.Size = new System.Drawing.Size(104, 23);
			this.m_LongExitButton.TabIndex = 21;
			this.m_LongExitButton.Text = "Long Exit";
			this.m_LongExitButton.Click += new System.EventHandler(this.m_LongExitButton_Click);
			// 
			// m_ShortEnterButton
			// 
			this.m_ShortEnterButton.Location = new System.Drawing.Point(8, 296);
			this.m_ShortEnterButton.Name = "m_ShortEnterButton";
			this.m_ShortEnterButton.Size = new System.Drawing.Size(104, 23);
			this.m_ShortEnterButton.TabIndex = 22;
			this.m_ShortEnterButton.Text = "Short Enter";
			this.m_ShortEnterButton.Click += new System.EventHandler(this.m_ShortEnterButton_Click);
			// 
			// m_ShortExitButton
			// 
			this.m_ShortExitButton.Location = new System.Drawing.Point(8, 320);
			this.m_ShortExitButton.Name = "m_ShortExitButton";
			this.m_ShortExitButton.Size = new System.Drawing.Size(104, 23);
			this.m_ShortExitButton.TabIndex = 24;
			this.m_ShortExitButton.Text = "Short Exit";
			this.m_ShortExitButton.Click += new System.EventHandler(this.m_ShortExitButton_Click);
			// 
			// m_SecurityCountButton
			// 
			this.m_SecurityCountButton.Location = new System.Drawing.Point(498, 56);
			this.m_SecurityCountButton.Name = "m_SecurityCountButton";
			this.m_SecurityCountButton.Size = new System.Drawing.Size(120, 23);
			this.m_SecurityCountButton.TabIndex = 25;
			this.m_SecurityCountButton.Text = "Security Count";
			this.m_SecurityCountButton.Click += new System.EventHandler(this.m_SecurityCountButton_Click);
			// 
			// m_ProjectionOscillatorButton
			// 
			this.m_ProjectionOscillatorButton.Location = new System.Drawing.Point(372, 128);
			this.m_ProjectionOscillatorButton.Name = "m_ProjectionOscillatorButton";
			this.m_ProjectionOscillatorButton.Size = new System.Drawing.Size(120, 23);
			this.m_ProjectionOscillatorButton.TabIndex = 26;
			this.m_ProjectionOscillatorButton.Text = "Projection Oscillator";
			this.m_ProjectionOscillatorButton.Click += new System.EventHandler(this.m_ProjectionOscillatorButton_Click);
			// 
			// m_TRIX_Button
			// 
			this.m_TRIX_Button.Location = new System.Drawing.Point(624, 128);
			this.m_TRIX_Button.Name = "m_TRIX_Button";
			this.m_TRIX_Button.Size = new System.Drawing.Size(120, 23);
			this.m_TRIX_Button.TabIndex = 27;
			this.m_TRIX_Button.Text = "TRIX";
			this.m_TRIX_Button.Click += new System.EventHandler(this.m_TRIX_Button_Click);
			// 
			// m_VIDYA_Button
			// 
			this.m_VIDYA_Button.Location = new System.Drawing.Point(624, 248);
			this.m_VIDYA_Button.Name = "m_VIDYA_Button";
			this.m_VIDYA_Button.Size = new System.Drawing.Size(120, 23);
			this.m_VIDYA_Button.TabIndex = 28;
			this.m_VIDYA_Button.Text = "VIDYA";
			this.m_VIDYA_Button.Click += new System.EventHandler(this.m_VIDYA_Button_Click);
			// 
			// m_CCI_Button
			// 
			this.m_CCI_Button.Location = new System.Drawing.Point(120, 80);
			this.m_CCI_Button.Name = "m_CCI_Button";
			this.m_CCI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_CCI_Button.TabIndex = 29;
			this.m_CCI_Button.Text = "CCI";
			this.m_CCI_Button.Click += new System.EventHandler(this.m_CCI_Button_Click);
			// 
			// m_KAMA_Button
			// 
			this.m_KAMA_Button.Location = new System.Drawing.Point(246, 152);
			this.m_KAMA_Button.Name = "m_KAMA_Button";
			this.m_KAMA_Button.Size = new System.Drawing.Size(120, 23);
			this.m_KAMA_Button.TabIndex = 30;
			this.m_KAMA_Button.Text = "KAMA";
			this.m_KAMA_Button.Click += new System.EventHandler(this.m_KAMA_Button_Click);
			// 
			// m_RMI_Button
			// 
			this.m_RMI_Button.Location = new System.Drawing.Point(372, 296);
			this.m_RMI_Button.Name = "m_RMI_Button";
			this.m_RMI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_RMI_Button.TabIndex = 31;
			this.m_RMI_Button.Text = "RMI";
			this.m_RMI_Button.Click += new System.EventHandler(this.m_RMI_Button_Click);
			// 
			// m_PoB_Button
			// 
			this.m_PoB_Button.Location = new System.Drawing.Point(372, 8);
			this.m_PoB_Button.Name = "m_PoB_Button";
			this.m_PoB_Button.Size = new System.Drawing.Size(120, 23);
			this.m_PoB_Button.TabIndex = 32;
			this.m_PoB_Button.Text = "PoB";
			this.m_PoB_Button.Click += new System.EventHandler(this.m_PoB_Button_Click);
			// 
			// m_PFE_Button
			// 
			this.m_PFE_Button.Location = new System.Drawing.Point(372, 32);
			this.m_PFE_Button.Name = "m_PFE_Button";
			this.m_PFE_Button.Size = new System.Drawing.Size(120, 23);
			this.m_PFE_Button.TabIndex = 33;
			this.m_PFE_Button.Text = "PFE";
			this.m_PFE_Button.Click += new System.EventHandler(this.m_PFE_Button_Click);
			// 
			// m_TD_REI_Button
			// 
			this.m_TD_REI_Button.Location = new System.Drawing.Point(624, 32);
			this.m_TD_REI_Button.Name = "m_TD_REI_Button";
			this.m_TD_REI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_TD_REI_Button.TabIndex = 34;
			this.m_TD_REI_Button.Text = "TD_REI";
			this.m_TD_REI_Button.Click += new System.EventHandler(this.m_TD_REI_Button_Click);
			// 
			// m_CMO_Button
			// 
			this.m_CMO_Button.Location = new System.Drawing.Point(120, 128);
			this.m_CMO_Button.Name = "m_CMO_Button";
			this.m_CMO_Button.Size = new System.Drawing.Size(120, 23);
			this.m_CMO_Button.TabIndex = 35;
			this.m_CMO_Button.Text = "CMO";
			this.m_CMO_Button.Click += new System.EventHandler(this.m_CMO_Button_Click);
			// 
			// m_DSS_Button
			// 
			this.m_DSS_Button.Location = new System.Drawing.Point(120, 344);
			this.m_DSS_Button.Name = "m_DSS_Button";
			this.m_DSS_Button.Size = new System.Drawing.Size(120, 23);
			this.m_DSS_Button.TabIndex = 36;
			this.m_DSS_Button.Text = "DSS";
			this.m_DSS_Button.Click += new System.EventHandler(this.m_DSS_Button_Click);
			// 
			// m_HV_Button
			// 
			this.m_HV_Button.Location = new System.Drawing.Point(246, 104);
			this.m_HV_Button.Name = "m_HV_Button";
			this.m_HV_Button.Size = new System.Drawing.Size(120, 23);
			this.m_HV_Button.TabIndex = 37;
			this.m_HV_Button.Text = "HV";
			this.m_HV_Button.Click += new System.EventHandler(this.m_HV_Button_Click);
			// 
			// m_VHF_Button
			// 
			this.m_VHF_Button.Location = new System.Drawing.Point(624, 224);
			this.m_VHF_Button.Name = "m_VHF_Button";
			this.m_VHF_Button.Size = new System.Drawing.Size(120, 23);
			this.m_VHF_Button.TabIndex = 38;
			this.m_VHF_Button.Text = "VHF";
			this.m_VHF_Button.Click += new System.EventHandler(this.m_VHF_Button_Click);
			// 
			// m_DMI_Button
			// 
			this.m_DMI_Button.Location = new System.Drawing.Point(120, 320);
			this.m_DMI_Button.Name = "m_DMI_Button";
			this.m_DMI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_DMI_Button.TabIndex = 39;
			this.m_DMI_Button.Text = "DMI";
			this.m_DMI_Button.Click += new System.EventHandler(this.m_DMI_Button_Click);
			// 
			// m_RAVI_Button
			// 
			this.m_RAVI_Button.Location = new System.Drawing.Point(372, 248);
			this.m_RAVI_Button.Name = "m_RAVI_Button";
			this.m_RAVI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_RAVI_Button.TabIndex = 40;
			this.m_RAVI_Button.Text = "RAVI";
			this.m_RAVI_Button.Click += new System.EventHandler(this.m_RAVI_Button_Click);
			// 
			// m_RWI_Button
			// 
			this.m_RWI_Button.Location = new System.Drawing.Point(372, 344);
			this.m_RWI_Button.Name = "m_RWI_Button";
			this.m_RWI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_RWI_Button.TabIndex = 41;
			this.m_RWI_Button.Text = "RWI";
			this.m_RWI_Button.Click += new System.EventHandler(this.m_RWI_Button_Click);
			// 
			// m_AROON_Button
			// 
			this.m_AROON_Button.Location = new System.Drawing.Point(120, 32);
			this.m_AROON_Button.Name = "m_AROON_Button";
			this.m_AROON_Button.Size = new System.Drawing.Size(120, 23);
			this.m_AROON_Button.TabIndex = 42;
			this.m_AROON_Button.Text = "AROON";
			this.m_AROON_Button.Click += new System.EventHandler(this.m_AROON_Button_Click);
			// 
			// m_FractalEfficiencyButton
			// 
			this.m_FractalEfficiencyButton.Location = new System.Drawing.Point(246, 56);
			this.m_FractalEfficiencyButton.Name = "m_FractalEfficiencyButton";
			this.m_FractalEfficiencyButton.Size = new System.Drawing.Size(120, 23);
			this.m_FractalEfficiencyButton.TabIndex = 43;
			this.m_FractalEfficiencyButton.Text = "Fractal Efficiency";
			this.m_FractalEfficiencyButton.Click += new System.EventHandler(this.m_FractalEfficiencyButton_Click);
			// 
			// m_FractalVolatilityButton
			// 
			this.m_FractalVolatilityButton.Location = new System.Drawing.Point(246, 80);
			this.m_FractalVolatilityButton.Name = "m_FractalVolatilityButton";
			this.m_FractalVolatilityButton.Size = new System.Drawing.Size(120, 23);
			this.m_FractalVolatilityButton.TabIndex = 44;
			this.m_FractalVolatilityButton.Text = "Fractal Volatility";
			this.m_FractalVolatilityButton.Click += new System.EventHandler(this.m_FractalVolatilityButton_Click);
			// 
			// m_r_squared_Button
			// 
			this.m_r_squared_Button.Location = new System.Drawing.Point(372, 224);
			this.m_r_squared_Button.Name = "m_r_squared_Button";
			this.m_r_squared_Button.Size = new System.Drawing.Size(120, 23);
			this.m_r_squared_Button.TabIndex = 45;
			this.m_r_squared_Button.Text = "r_squared";
			this.m_r_squared_Button.Click += new System.EventHandler(this.m_r_squared_Button_Click);
			// 
			// m_LogPowButton
			// 
			this.m_LogPowButton.Location = new System.Drawing.Point(246, 224);
			this.m_LogPowButton.Name = "m_LogPowButton";
			this.m_LogPowButton.Size = new System.Drawing.Size(120, 23);
			this.m_LogPowButton.TabIndex = 46;
			this.m_LogPowButton.Text = "Log ; Pow";
			this.m_LogPowButton.Click += new System.EventHandler(this.m_LogPowButton_Click);
			// 
			// m_FractalDimensionButton
			// 
			this.m_FractalDimensionButton.Location = new System.Drawing.Point(246, 32);
			this.m_FractalDimensionButton.Name = "m_FractalDimensionButton";
			this.m_FractalDimensionButton.Size = new System.Drawing.Size(120, 23);
			this.m_FractalDimensionButton.TabIndex = 47;
			this.m_FractalDimensionButton.Text = "FractalDimension";
			this.m_FractalDimensionButton.Click += new System.EventHandler(this.m_FractalDimensionButton_Click);
			// 
			// m_EnterLeaveQuoteButton
			// 
			this.m_EnterLeaveQuoteButton.Location = new System.Drawing.Point(120, 392);
			this.m_EnterLeaveQuoteButton.Name = "m_EnterLeaveQuoteButton";
			this.m_EnterLeaveQuoteButton.Size = new System.Drawing.Size(120, 23);
			this.m_EnterLeaveQuoteButton.TabIndex = 48;
			this.m_EnterLeaveQuoteButton.Text = "Enter-Leave-Quote";
			this.m_EnterLeaveQuoteButton.Click += new System.EventHandler(this.m_EnterLeaveQuoteButton_Click);
			// 
			// m_ProfitButton
			// 
			this.m_ProfitButton.Location = new System.Drawing.Point(372, 104);
			this.m_ProfitButton.Name = "m_ProfitButton";
			this.m_ProfitButton.Size = new System.Drawing.Size(120, 23);
			this.m_ProfitButton.TabIndex = 49;
			this.m_ProfitButton.Text = "Profit";
			this.m_ProfitButton.Click += new System.EventHandler(this.m_ProfitButton_Click);
			// 
			// m_WMA_Button
			// 
			this.m_WMA_Button.Location = new System.Drawing.Point(624, 344);
			this.m_WMA_Button.Name = "m_WMA_Button";
			this.m_WMA_Button.Size = new System.Drawing.Size(120, 23);
			this.m_WMA_Button.TabIndex = 50;
			this.m_WMA_Button.Text = "WMA";
			this.m_WMA_Button.Click += new System.EventHandler(this.m_WMA_Button_Click);
			// 
			// m_MACD_Button
			// 
			this.m_MACD_Button.Location = new System.Drawing.Point(246, 272);
			this.m_MACD_Button.Name = "m_MACD_Button";
			this.m_MACD_Button.Size = new System.Drawing.Size(120, 23);
			this.m_MACD_Button.TabIndex = 51;
			this.m_MACD_Button.Text = "MACD";
			this.m_MACD_Button.Click += new System.EventHandler(this.m_MACD_Button_Click);
			// 
			// m_CoppockButton
			// 
			this.m_CoppockButton.Location = new System.Drawing.Point(120, 176);
			this.m_CoppockButton.Name = "m_CoppockButton";
			this.m_CoppockButton.Size = new System.Drawing.Size(120, 23);
			this.m_CoppockButton.TabIndex = 52;
			this.m_CoppockButton.Text = "Coppock";
			this.m_CoppockButton.Click += new System.EventHandler(this.m_CoppockButton_Click);
			// 
			// m_MFI_Button
			// 
			this.m_MFI_Button.Location = new System.Drawing.Point(246, 296);
			this.m_MFI_Button.Name = "m_MFI_Button";
			this.m_MFI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_MFI_Button.TabIndex = 53;
			this.m_MFI_Button.Text = "MFI";
			this.m_MFI_Button.Click += new System.EventHandler(this.m_MFI_Button_Click);
			// 
			// m_MACDMomentumOscillatorButton
			// 
			this.m_MACDMomentumOscillatorButton.Location = new System.Drawing.Point(246, 248);
			this.m_MACDMomentumOscillatorButton.Name = "m_MACDMomentumOscillatorButton";
			this.m_MACDMomentumOscillatorButton.Size = new System.Drawing.Size(120, 23);
			this.m_MACDMomentumOscillatorButton.TabIndex = 54;
			this.m_MACDMomentumOscillatorButton.Text = "MACD-Mom.-Os";
			this.m_MACDMomentumOscillatorButton.Click += new System.EventHandler(this.m_MACDMomentumOscillatorButton_Click);
			// 
			// m_PriceOscillatorButton
			// 
			this.m_PriceOscillatorButton.Location = new System.Drawing.Point(372, 80);
			this.m_PriceOscillatorButton.Name = "m_PriceOscillatorButton";
			this.m_PriceOscillatorButton.Size = new System.Drawing.Size(120, 23);
			this.m_PriceOscillatorButton.TabIndex = 55;
			this.m_PriceOscillatorButton.Text = "Price-Oscillator";
			this.m_PriceOscillatorButton.Click += new System.EventHandler(this.m_PriceOscillatorButton_Click);
			// 
			// m_TBI_Button
			// 
			this.m_TBI_Button.Location = new System.Drawing.Point(624, 8);
			this.m_TBI_Button.Name = "m_TBI_Button";
			this.m_TBI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_TBI_Button.TabIndex = 56;
			this.m_TBI_Button.Text = "TBI";
			this.m_TBI_Button.Click += new System.EventHandler(this.m_TBI_Button_Click);
			// 
			// m_PVI_NVI_Button
			// 
			this.m_PVI_NVI_Button.Location = new System.Drawing.Point(372, 152);
			this.m_PVI_NVI_Button.Name = "m_PVI_NVI_Button";
			this.m_PVI_NVI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_PVI_NVI_Button.TabIndex = 57;
			this.m_PVI_NVI_Button.Text = "PVI ; NVI";
			this.m_PVI_NVI_Button.Click += new System.EventHandler(this.m_PVI_NVI_Button_Click);
			// 
			// m_WilliamsAD_Button
			// 
			this.m_WilliamsAD_Button.Location = new System.Drawing.Point(624, 320);
			this.m_WilliamsAD_Button.Name = "m_WilliamsAD_Button";
			this.m_WilliamsAD_Button.Size = new System.Drawing.Size(120, 23);
			this.m_WilliamsAD_Button.TabIndex = 58;
			this.m_WilliamsAD_Button.Text = "WilliamsAD ";
			this.m_WilliamsAD_Button.Click += new System.EventHandler(this.m_WilliamsAD_Button_Click);
			// 
			// m_WVAD_Button
			// 
			this.m_WVAD_Button.Location = new System.Drawing.Point(624, 368);
			this.m_WVAD_Button.Name = "m_WVAD_Button";
			this.m_WVAD_Button.Size = new System.Drawing.Size(120, 23);
			this.m_WVAD_Button.TabIndex = 59;
			this.m_WVAD_Button.Text = "WVAD";
			this.m_WVAD_Button.Click += new System.EventHandler(this.m_WVAD_Button_Click);
			// 
			// m_PringsKST_Button
			// 
			this.m_PringsKST_Button.Location = new System.Drawing.Point(372, 56);
			this.m_PringsKST_Button.Name = "m_PringsKST_Button";
			this.m_PringsKST_Button.Size = new System.Drawing.Size(120, 23);
			this.m_PringsKST_Button.TabIndex = 60;
			this.m_PringsKST_Button.Text = "Pring's KST";
			this.m_PringsKST_Button.Click += new System.EventHandler(this.m_PringsKST_Button_Click);
			// 
			// m_PVT_Button
			// 
			this.m_PVT_Button.Location = new System.Drawing.Point(372, 176);
			this.m_PVT_Button.Name = "m_PVT_Button";
			this.m_PVT_Button.Size = new System.Drawing.Size(120, 23);
			this.m_PVT_Button.TabIndex = 61;
			this.m_PVT_Button.Text = "PVT";
			this.m_PVT_Button.Click += new System.EventHandler(this.m_PVT_Button_Click);
			// 
			// m_VolumeOscillatorButton
			// 
			this.m_VolumeOscillatorButton.Location = new System.Drawing.Point(624, 296);
			this.m_VolumeOscillatorButton.Name = "m_VolumeOscillatorButton";
			this.m_VolumeOscillatorButton.Size = new System.Drawing.Size(120, 23);
			this.m_VolumeOscillatorButton.TabIndex = 62;
			this.m_VolumeOscillatorButton.Text = "Volume Oscillator";
			this.m_VolumeOscillatorButton.Click += new System.EventHandler(this.m_VolumeOscillatorButton_Click);
			// 
			// m_UltimateOscillatorButton
			// 
			this.m_UltimateOscillatorButton.Location = new System.Drawing.Point(624, 176);
			this.m_UltimateOscillatorButton.Name = "m_UltimateOscillatorButton";
			this.m_UltimateOscillatorButton.Size = new System.Drawing.Size(120, 23);
			this.m_UltimateOscillatorButton.TabIndex = 63;
			this.m_UltimateOscillatorButton.Text = "Ultimate Oscillator";
			this.m_UltimateOscillatorButton.Click += new System.EventHandler(this.m_UltimateOscillatorButton_Click);
			// 
			// m_ElderRayButton
			// 
			this.m_ElderRayButton.Location = new System.Drawing.Point(120, 368);
			this.m_ElderRayButton.Name = "m_ElderRayButton";
			this.m_ElderRayButton.Size = new System.Drawing.Size(120, 23);
			this.m_ElderRayButton.TabIndex = 64;
			this.m_ElderRayButton.Text = "Elder Ray";
			this.m_ElderRayButton.Click += new System.EventHandler(this.m_ElderRayButton_Click);
			// 
			// m_CloseFromButton
			// 
			this.m_CloseFromButton.Location = new System.Drawing.Point(120, 104);
			this.m_CloseFromButton.Name = "m_CloseFromButton";
			this.m_CloseFromButton.Size = new System.Drawing.Size(120, 23);
			this.m_CloseFromButton.TabIndex = 65;
			this.m_CloseFromButton.Text = "Close From";
			this.m_CloseFromButton.Click += new System.EventHandler(this.m_CloseFromButton_Click);
			// 
			// m_LateBindingButton
			// 
			this.m_LateBindingButton.Location = new System.Drawing.Point(851, 464);
			this.m_LateBindingButton.Name = "m_LateBindingButton";
			this.m_LateBindingButton.Size = new System.Drawing.Size(75, 23);
			this.m_LateBindingButton.TabIndex = 66;
			this.m_LateBindingButton.Text = "Late Binding";
			this.m_LateBindingButton.Click += new System.EventHandler(this.m_LateBindingButton_Click);
			// 
			// m_SaveLoadIndicatorButton
			// 
			this.m_SaveLoadIndicatorButton.Location = new System.Drawing.Point(498, 8);
			this.m_SaveLoadIndicatorButton.Name = "m_SaveLoadIndicatorButton";
			this.m_SaveLoadIndicatorButton.Size = new System.Drawing.Size(120, 23);
			this.m_SaveLoadIndicatorButton.TabIndex = 67;
			this.m_SaveLoadIndicatorButton.Text = "Save/Load-Indicator";
			this.m_SaveLoadIndicatorButton.Click += new System.EventHandler(this.m_SaveLoadIndicatorButton_Click);
			// 
			// m_SaveLoadSignalButton
			// 
			this.m_SaveLoadSignalButton.Location = new System.Drawing.Point(498, 32);
			this.m_SaveLoadSignalButton.Name = "m_SaveLoadSignalButton";
			this.m_SaveLoadSignalButton.Size = new System.Drawing.Size(120, 23);
			this.m_SaveLoadSignalButton.TabIndex = 68;
			this.m_SaveLoadSignalButton.Text = "Save/Load-Signal";
			this.m_SaveLoadSignalButton.Click += new System.EventHandler(this.m_SaveLoadSignalButton_Click);
			// 
			// m_TaiPanQuotesButton
			// 
			this.m_TaiPanQuotesButton.Location = new System.Drawing.Point(838, 488);
			this.m_TaiPanQuotesButton.Name = "m_TaiPanQuotesButton";
			this.m_TaiPanQuotesButton.Size = new System.Drawing.Size(88, 23);
			this.m_TaiPanQuotesButton.TabIndex = 69;
			this.m_TaiPanQuotesButton.Text = "Tai-Pan Kurse";
			this.m_TaiPanQuotesButton.Click += new System.EventHandler(this.m_TaiPanQuotesButton_Click);
			// 
			// m_InvalidItemsButton
			// 
			this.m_InvalidItemsButton.Location = new System.Drawing.Point(810, 512);
			this.m_InvalidItemsButton.Name = "m_InvalidItemsButton";
			this.m_InvalidItemsButton.Size = new System.Drawing.Size(116, 23);
			this.m_InvalidItemsButton.TabIndex = 70;
			this.m_InvalidItemsButton.Text = "Ungültige Elemente";
			this.m_InvalidItemsButton.Click += new System.EventHandler(this.m_InvalidItemsButton_Click);
			// 
			// m_DepotAccountButton
			// 
			this.m_DepotAccountButton.Location = new System.Drawing.Point(120, 272);
			this.m_DepotAccountButton.Name = "m_DepotAccountButton";
			this.m_DepotAccountButton.Size = new System.Drawing.Size(120, 23);
			this.m_DepotAccountButton.TabIndex = 71;
			this.m_DepotAccountButton.Text = "Depot; Account";
			this.m_DepotAccountButton.Click += new System.EventHandler(this.m_DepotAccountButton_Click);
			// 
			// m_WeekMonthButton
			// 
			this.m_WeekMonthButton.Location = new System.Drawing.Point(8, 392);
			this.m_WeekMonthButton.Name = "m_WeekMonthButton";
			this.m_WeekMonthButton.Size = new System.Drawing.Size(104, 23);
			this.m_WeekMonthButton.TabIndex = 72;
			this.m_WeekMonthButton.Text = "Woche Monat";
			this.m_WeekMonthButton.Click += new System.EventHandler(this.m_WeekMonthButton_Click);
			// 
			// m_RSL_Button
			// 
			this.m_RSL_Button.Location = new System.Drawing.Point(372, 320);
			this.m_RSL_Button.Name = "m_RSL_Button";
			this.m_RSL_Button.Size = new System.Drawing.Size(120, 23);
			this.m_RSL_Button.TabIndex = 73;
			this.m_RSL_Button.Text = "RSL";
			this.m_RSL_Button.Click += new System.EventHandler(this.m_RSL_Button_Click);
			// 
			// m_DepotAccountValueButton
			// 
			this.m_DepotAccountValueButton.Location = new System.Drawing.Point(120, 296);
			this.m_DepotAccountValueButton.Name = "m_DepotAccountValueButton";
			this.m_DepotAccountValueButton.Size = new System.Drawing.Size(120, 23);
			this.m_DepotAccountValueButton.TabIndex = 74;
			this.m_DepotAccountValueButton.Text = "Depot/Account Value";
			this.m_DepotAccountValueButton.Click += new System.EventHandler(this.m_DepotAccountValueButton_Click);
			// 
			// m_OrdersButton
			// 
			this.m_OrdersButton.Location = new System.Drawing.Point(8, 344);
			this.m_OrdersButton.Name = "m_OrdersButton";
			this.m_OrdersButton.Size = new System.Drawing.Size(104, 23);
			this.m_OrdersButton.TabIndex = 75;
			this.m_OrdersButton.Text = "Aufträge";
			this.m_OrdersButton.Click += new System.EventHandler(this.m_OrdersButton_Click);
			// 
			// m_DarvasButton
			// 
			this.m_DarvasButton.Location = new System.Drawing.Point(120, 248);
			this.m_DarvasButton.Name = "m_DarvasButton";
			this.m_DarvasButton.Size = new System.Drawing.Size(120, 23);
			this.m_DarvasButton.TabIndex = 76;
			this.m_DarvasButton.Text = "Darvas";
			this.m_DarvasButton.Click += new System.EventHandler(this.m_DarvasButton_Click);
			// 
			// m_ValueFunctionsButton
			// 
			this.m_ValueFunctionsButton.Location = new System.Drawing.Point(8, 368);
			this.m_ValueFunctionsButton.Name = "m_ValueFunctionsButton";
			this.m_ValueFunctionsButton.Size = new System.Drawing.Size(104, 23);
			this.m_ValueFunctionsButton.TabIndex = 77;
			this.m_ValueFunctionsButton.Text = "ValueFunctions";
			this.m_ValueFunctionsButton.Click += new System.EventHandler(this.m_ValueFunctionsButton_Click);
			// 
			// m_NaN_DaysButton
			// 
			this.m_NaN_DaysButton.Location = new System.Drawing.Point(8, 440);
			this.m_NaN_DaysButton.Name = "m_NaN_DaysButton";
			this.m_NaN_DaysButton.Size = new System.Drawing.Size(104, 23);
			this.m_NaN_DaysButton.TabIndex = 78;
			this.m_NaN_DaysButton.Text = "NaN Days";
			this.m_NaN_DaysButton.Click += new System.EventHandler(this.m_NaN_DaysButton_Click);
			// 
			// m_LinearRegSlopeButton
			// 
			this.m_LinearRegSlopeButton.Location = new System.Drawing.Point(246, 200);
			this.m_LinearRegSlopeButton.Name = "m_LinearRegSlopeButton";
			this.m_LinearRegSlopeButton.Size = new System.Drawing.Size(120, 23);
			this.m_LinearRegSlopeButton.TabIndex = 79;
			this.m_LinearRegSlopeButton.Text = "LinearRegSlope";
			this.m_LinearRegSlopeButton.Click += new System.EventHandler(this.m_LinearRegSlopeButton_Click);
			// 
			// m_RegressionChannelWidthButton
			// 
			this.m_RegressionChannelWidthButton.Location = new System.Drawing.Point(372, 272);
			this.m_RegressionChannelWidthButton.Name = "m_RegressionChannelWidthButton";
			this.m_RegressionChannelWidthButton.Size = new System.Drawing.Size(120, 23);
			this.m_RegressionChannelWidthButton.TabIndex = 81;
			this.m_RegressionChannelWidthButton.Text = "Reg.ChannelWidth";
			this.m_RegressionChannelWidthButton.Click += new System.EventHandler(this.m_RegressionChannelWidthButton_Click);
			// 
			// m_TSF_Button
			// 
			this.m_TSF_Button.Location = new System.Drawing.Point(624, 152);
			this.m_TSF_Button.Name = "m_TSF_Button";
			this.m_TSF_Button.Size = new System.Drawing.Size(120, 23);
			this.m_TSF_Button.TabIndex = 82;
			this.m_TSF_Button.Text = "TSF";
			this.m_TSF_Button.Click += new System.EventHandler(this.m_TSF_Button_Click);
			// 
			// m_SwingDailyButton
			// 
			this.m_SwingDailyButton.Location = new System.Drawing.Point(498, 128);
			this.m_SwingDailyButton.Name = "m_SwingDailyButton";
			this.m_SwingDailyButton.Size = new System.Drawing.Size(120, 23);
			this.m_SwingDailyButton.TabIndex = 83;
			this.m_SwingDailyButton.Text = "Swing Daily";
			this.m_SwingDailyButton.Click += new System.EventHandler(this.m_SwingDailyButton_Click);
			// 
			// m_SwingWeeklyButton
			// 
			this.m_SwingWeeklyButton.Location = new System.Drawing.Point(498, 152);
			this.m_SwingWeeklyButton.Name = "m_SwingWeeklyButton";
			this.m_SwingWeeklyButton.Size = new System.Drawing.Size(120, 23);
			this.m_SwingWeeklyButton.TabIndex = 84;
			this.m_SwingWeeklyButton.Text = "Swing Weekly";
			this.m_SwingWeeklyButton.Click += new System.EventHandler(this.m_SwingWeeklyButton_Click);
			// 
			// m_TrendlinieButton
			// 
			this.m_TrendlinieButton.Location = new System.Drawing.Point(624, 80);
			this.m_TrendlinieButton.Name = "m_TrendlinieButton";
			this.m_TrendlinieButton.Size = new System.Drawing.Size(120, 23);
			this.m_TrendlinieButton.TabIndex = 85;
			this.m_TrendlinieButton.Text = "Trendline";
			this.m_TrendlinieButton.Click += new System.EventHandler(this.m_TrendlinieButton_Click);
			// 
			// m_IMI_Button
			// 
			this.m_IMI_Button.Location = new System.Drawing.Point(246, 128);
			this.m_IMI_Button.Name = "m_IMI_Button";
			this.m_IMI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_IMI_Button.TabIndex = 86;
			this.m_IMI_Button.Text = "IMI";
			this.m_IMI_Button.Click += new System.EventHandler(this.m_IMI_Button_Click);
			// 
			// m_QstickButton
			// 
			this.m_QstickButton.Location = new System.Drawing.Point(372, 200);
			this.m_QstickButton.Name = "m_QstickButton";
			this.m_QstickButton.Size = new System.Drawing.Size(120, 23);
			this.m_QstickButton.TabIndex = 87;
			this.m_QstickButton.Text = "Qstick";
			this.m_QstickButton.Click += new System.EventHandler(this.m_QstickButton_Click);
			// 
			// m_SWMA_Button
			// 
			this.m_SWMA_Button.Location = new System.Drawing.Point(498, 176);
			this.m_SWMA_Button.Name = "m_SWMA_Button";
			this.m_SWMA_Button.Size = new System.Drawing.Size(120, 23);
			this.m_SWMA_Button.TabIndex = 88;
			this.m_SWMA_Button.Text = "SWMA";
			this.m_SWMA_Button.Click += new System.EventHandler(this.m_SWMA_Button_Click);
			// 
			// m_VK_Button
			// 
			this.m_VK_Button.Location = new System.Drawing.Point(624, 272);
			this.m_VK_Button.Name = "m_VK_Button";
			this.m_VK_Button.Size = new System.Drawing.Size(120, 23);
			this.m_VK_Button.TabIndex = 89;
			this.m_VK_Button.Text = "VK";
			this.m_VK_Button.Click += new System.EventHandler(this.m_VK_Button_Click);
			// 
			// m_CoppockAnnualButton
			// 
			this.m_CoppockAnnualButton.Location = new System.Drawing.Point(120, 200);
			this.m_CoppockAnnualButton.Name = "m_CoppockAnnualButton";
			this.m_CoppockAnnualButton.Size = new System.Drawing.Size(120, 23);
			this.m_CoppockAnnualButton.TabIndex = 90;
			this.m_CoppockAnnualButton.Text = "CoppockAnnual";
			this.m_CoppockAnnualButton.Click += new System.EventHandler(this.m_CoppockAnnualButton_Click);
			// 
			// m_ATR_Button
			// 
			this.m_ATR_Button.Location = new System.Drawing.Point(120, 56);
			this.m_ATR_Button.Name = "m_ATR_Button";
			this.m_ATR_Button.Size = new System.Drawing.Size(120, 23);
			this.m_ATR_Button.TabIndex = 91;
			this.m_ATR_Button.Text = "ATR";
			this.m_ATR_Button.Click += new System.EventHandler(this.m_ATR_Button_Click);
			// 
			// m_CTI_Button
			// 
			this.m_CTI_Button.Location = new System.Drawing.Point(120, 224);
			this.m_CTI_Button.Name = "m_CTI_Button";
			this.m_CTI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_CTI_Button.TabIndex = 92;
			this.m_CTI_Button.Text = "CTI";
			this.m_CTI_Button.Click += new System.EventHandler(this.m_CTI_Button_Click);
			// 
			// m_TRI_Button
			// 
			this.m_TRI_Button.Location = new System.Drawing.Point(624, 104);
			this.m_TRI_Button.Name = "m_TRI_Button";
			this.m_TRI_Button.Size = new System.Drawing.Size(120, 23);
			this.m_TRI_Button.TabIndex = 93;
			this.m_TRI_Button.Text = "TRI";
			this.m_TRI_Button.Click += new System.EventHandler(this.m_TRI_Button_Click);
			// 
			// m_CMF_Button
			// 
			this.m_CMF_Button.Location = new System.Drawing.Point(120, 152);
			this.m_CMF_Button.Name = "m_CMF_Button";
			this.m_CMF_Button.Size = new System.Drawing.Size(120, 23);
			this.m_CMF_Button.TabIndex = 94;
			this.m_CMF_Button.Text = "CMF";
			this.m_CMF_Button.Click += new System.EventHandler(this.m_CMF_Button_Click);
			// 
			// m_KeltnerChannelButton
			// 
			this.m_KeltnerChannelButton.Location = new System.Drawing.Point(246, 176);
			this.m_KeltnerChannelButton.Name = "m_KeltnerChannelButton";
			this.m_KeltnerChannelButton.Size = new System.Drawing.Size(120, 23);
			this.m_KeltnerChannelButton.TabIndex = 95;
			this.m_KeltnerChannelButton.Text = "KeltnerChannel";
			this.m_KeltnerChannelButton.Click += new System.EventHandler(this.m_KeltnerChannelButton_Click);
			// 
			// m_UpperLowerShadowButton
			// 
			this.m_UpperLowerShadowButton.Location = new System.Drawing.Point(624, 200);
			this.m_UpperLowerShadowButton.Name = "m_UpperLowerShadowButton";
			this.m_UpperLowerShadowButton.Size = new System.Drawing.Size(120, 23);
			this.m_UpperLowerShadowButton.TabIndex = 96;
			this.m_UpperLowerShadowButton.Text = "Upper-Lower-Shadow";
			this.m_UpperLowerShadowButton.Click += new System.EventHandler(this.m_UpperLowerShadowButton_Click);
			// 
			// m_EnvelopesButton
			// 
			this.m_EnvelopesButton.Location = new System.Drawing.Point(120, 416);
			this.m_EnvelopesButton.Name = "m_EnvelopesButton";
			this.m_EnvelopesButton.Size = new System.Drawing.Size(120, 23);
			this.m_EnvelopesButton.TabIndex = 97;
			this.m_EnvelopesButton.Text = "Envelopes";
			this.m_EnvelopesButton.Click += new System.EventHandler(this.m_EnvelopesButton_Click);
			// 
			// m_STARC_BandsButton
			// 
			this.m_STARC_BandsButton.Location = new System.Drawing.Point(498, 80);
			this.m_STARC_BandsButton.Name = "m_STARC_BandsButton";
			this.m_STARC_BandsButton.Size = new System.Drawing.Size(120, 23);
			this.m_STARC_BandsButton.TabIndex = 98;
			this.m_STARC_BandsButton.Text = "STARC-Bands";
			this.m_STARC_BandsButton.Click += new System.EventHandler(this.m_STARC_BandsButton_Click);
			// 
			// C_TestForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(938, 568);
			this.Controls.Add(this.m_STARC_BandsButton);
			this.Controls.Add(this.m_EnvelopesButton);
			this.Controls.Add(this.m_UpperLowerShadowButton);
			this.Controls.Add(this.m_KeltnerChannelButton);
			this.Controls.Add(this.m_CMF_Button);
			this.Controls.Add(this.m_TRI_Button);
			this.Controls.Add(this.m_CTI_Button);
			this.Controls.Add(this.m_ATR_Button);
			this.Controls.Add(this.m_CoppockAnnualButton);
			this.Controls.Add(this.m_VK_Button);
			this.Controls.Add(this.m_SWMA_Button);
			this.Controls.Add(this.m_QstickButton);
			this.Controls.Add(this.m_IMI_Button);
			this.Controls.Add(this.m_TrendlinieButton);
			this.Controls.Add(this.m_SwingWeeklyButton);
			this.Controls.Add(this.m_SwingDailyButton);
			this.Controls.Add(this.m_TSF_Button);
			this.Controls.Add(this.m_RegressionChannelWidthButton);
			this.Controls.Add(this.m_LinearRegSlopeButton);
			this.Controls.Add(this.m_NaN_DaysButton);
			this.Controls.Add(this.m_ValueFunctionsButton);
			this.Controls.Add(this.m_DarvasButton);
			this.Controls.Add(this.m_OrdersButton);
			this.Controls.Add(this.m_DepotAccountValueButton);
			this.Controls.Add(this.m_RSL_Button);
			this.Controls.Add(this.m_WeekMonthButton);
			this.Controls.Add(this.m_DepotAccountButton);
			this.Controls.Add(this.m_InvalidItemsButton);
			this.Controls.Add(this.m_TaiPanQuotesButton);
			this.Controls.Add(this.m_SaveLoadSignalButton);
			this.Controls.Add(this.m_SaveLoadIndicatorButton);
			this.Controls.Add(this.m_LateBindingButton);
			this.Controls.Add(this.m_CloseFromButton);
			this.Controls.Add(this.m_ElderRayButton);
			this.Controls.Add(this.m_UltimateOscillatorButton);
			this.Controls.Add(this.m_VolumeOscillatorButton);
			this.Controls.Add(this.m_PVT_Button);
			this.Controls.Add(this.m_PringsKST_Button);
			this.Controls.Add(this.m_WVAD_Button);
			this.Controls.Add(this.m_WilliamsAD_Button);
			this.Controls.Add(this.m_PVI_NVI_Button);
			this.Controls.Add(this.m_TBI_Button);
			this.Controls.Add(this.m_PriceOscillatorButton);
			this.Controls.Add(this.m_MACDMomentumOscillatorButton);
			this.Controls.Add(this.m_MFI_Button);
			this.Controls.Add(this.m_CoppockButton);
			this.Controls.Add(this.m_MACD_Button);
			this.Controls.Add(this.m_WMA_Button);
			this.Controls.Add(this.m_ProfitButton);
			this.Controls.Add(this.m_EnterLeaveQuoteButton);
			this.Controls.Add(this.m_FractalDimensionButton);
			this.Controls.Add(this.m_LogPowButton);
			this.Controls.Add(this.m_r_squared_Button);
			this.Controls.Add(this.m_FractalVolatilityButton);
			this.Controls.Add(this.m_FractalEfficiencyButton);
			this.Controls.Add(this.m_AROON_Button);
			this.Controls.Add(this.m_RWI_Button);
			this.Controls.Add(this.m_RAVI_Button);
			this.Controls.Add(this.m_DMI_Button);
			this.Controls.Add(this.m_VHF_Button);
			this.Controls.Add(this.m_HV_Button);
			this.Controls.Add(this.m_DSS_Button);
			this.Controls.Add(this.m_CMO_Button);
			this.Controls.Add(this.m_TD_REI_Button);
			this.Controls.Add(this.m_PFE_Button);
			this.Controls.Add(this.m_PoB_Button);
			this.Controls.Add(this.m_RMI_Button);
			this.Controls.Add(this.m_KAMA_Button);
			this.Controls.Add(this.m_CCI_Button);
			this.Controls.Add(this.m_VIDYA_Button);
			this.Controls.Add(this.m_TRIX_Button);
			this.Controls.Add(this.m_ProjectionOscillatorButton);
			this.Controls.Add(this.m_SecurityCountButton);
			this.Controls.Add(this.m_ShortExitButton);
			this.Controls.Add(this.m_ShortEnterButton);
			this.Controls.Add(this.m_LongExitButton);
			this.Controls.Add(this.m_LongEnterButton);
			this.Controls.Add(this.m_ConditionsButton);
			this.Controls.Add(this.m_ValuesButton);
			this.Controls.Add(this.m_SignalsButton);
			this.Controls.Add(this.m_IdicatorsButton);
			this.Controls.Add(this.m_CharButton);
			this.Controls.Add(this.m_TrendChannelsButton);
			this.Controls.Add(this.m_OverloadButton);
			this.Controls.Add(this.m_VarVariableButton);
			this.Controls.Add(this.m_ExtendButton);
			this.Controls.Add(this.m_OBV_Button);
			this.Controls.Add(this.m_StochastikButton);
			this.Controls.Add(this.m_AD_Button);
			this.Controls.Add(this.m_MA_Button);
			this.Controls.Add(this.m_ForceIndexButton);
			this.Controls.Add(this.m_ShortAtEndButton);
			this.Controls.Add(this.m_TestAllButton);
			this.Controls.Add(this.m_EnterLongAtEndButton);
			this.Controls.Add(this.m_TransactionsButton);
			this.Controls.Add(this.m_HelpButton);
			this.Controls.Add(this.m_f2s3_Button);
			this.Name = "C_TestForm";
			this.Text = "C_TestForm";
			this.Load += new System.EventHandler(this.C_TestForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Runs the eight formatting checks in f2s3_Test.
		/// </summary>
		private void m_f2s3_Button_Click(object sender, System.EventArgs e)
		{
			if (!f2s3_Test())
				MessageBox.Show("f2s3 - Test error", "Eusdoni", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		private void m_HelpButton_Click(object sender, System.EventArgs e)
		{
		}

		private void m_TestAllButton_Click(object sender, System.EventArgs e)
		{
			// Clears the abort flag so that a Cancel from an earlier run does not skip this one.
			mb_AbortTest = false;

			// run all tests

			m_TransactionsButton_Click(sender, e);
			// Calls the handlers directly with the all-tests button's sender; none of them reads
			// sender or e. Each call returns only after its systems have finished, because
			// TestSystemInternal waits for completion, so the tests run strictly in this order.
			m_EnterLongAtEndButton_Click(sender, e);
			m_ShortAtEndButton_Click(sender, e);
			m_ForceIndexButton_Click(sender, e);
			// Handlers that run several systems still make every call after a Cancel, but each
			// call returns at once through the abort check.
			m_MA_Button_Click(sender, e);
			m_AD_Button_Click(sender, e);
			m_StochastikButton_Click(sender, e);
			m_OBV_Button_Click(sender, e);
			m_ExtendButton_Click(sender, e);
			m_VarVariableButton_Click(sender, e);
			m_OverloadButton_Click(sender, e);
			m_TrendChannelsButton_Click(sender, e);
			m_CharButton_Click(sender, e);
			m_IdicatorsButton_Click(sender, e);
			m_SignalsButton_Click(sender, e);
			m_ValuesButton_Click(sender, e);
			m_ConditionsButton_Click(sender, e);
			m_LongEnterButton_Click(sender, e);
			m_LongExitButton_Click(sender, e);
			m_ShortEnterButton_Click(sender, e);
			m_ShortExitButton_Click(sender, e);
			// From here on several handlers run two or more systems each, one after another.
			m_SecurityCountButton_Click(sender, e);
			m_ProjectionOscillatorButton_Click(sender, e);
			m_TRIX_Button_Click(sender, e);
			m_VIDYA_Button_Click(sender, e);
			m_CCI_Button_Click(sender, e);
			m_KAMA_Button_Click(sender, e);
			m_RMI_Button_Click(sender, e);
			m_PoB_Button_Click(sender, e);
			m_PFE_Button_Click(sender, e);
			m_TD_REI_Button_Click(sender, e);
			m_CMO_Button_Click(sender, e);
			m_DSS_Button_Click(sender, e);
			m_HV_Button_Click(sender, e);
			m_VHF_Button_Click(sender, e);
			m_DMI_Button_Click(sender, e);
			m_RAVI_Button_Click(sender, e);
			m_RWI_Button_Click(sender, e);
			m_AROON_Button_Click(sender, e);
			m_FractalEfficiencyButton_Click(sender, e);
			m_FractalVolatilityButton_Click(sender, e);
			m_r_squared_Button_Click(sender, e);
			m_LogPowButton_Click(sender, e);
			m_FractalDimensionButton_Click(sender, e);
			m_EnterLeaveQuoteButton_Click(sender, e);
			// The profit handler leaves its two system forms open with charts, so they are still
			// open when the chain finishes.
			m_ProfitButton_Click(sender, e);
			m_WMA_Button_Click(sender, e);
			m_MACD_Button_Click(sender, e);
			m_CoppockButton_Click(sender, e);
			m_MFI_Button_Click(sender, e);
			m_MACDMomentumOscillatorButton_Click(sender, e);
			m_PriceOscillatorButton_Click(sender, e);
			m_TBI_Button_Click(sender, e);
			m_PVI_NVI_Button_Click(sender, e);
			m_WilliamsAD_Button_Click(sender, e);
			m_WVAD_Button_Click(sender, e);
			m_PringsKST_Button_Click(sender, e);
			m_PVT_Button_Click(sender, e);
			m_VolumeOscillatorButton_Click(sender, e);
			m_UltimateOscillatorButton_Click(sender, e);
			m_ElderRayButton_Click(sender, e);
			m_CloseFromButton_Click(sender, e);
			m_SaveLoadIndicatorButton_Click(sender, e);
			m_SaveLoadSignalButton_Click(sender, e);
			// The Tai-Pan quotes handler is not among these calls; the chain goes straight from
			// the signal save/load checks to the invalid-items check.
			m_InvalidItemsButton_Click(sender, e);
			m_DepotAccountButton_Click(sender, e);
			m_WeekMonthButton_Click(sender, e);
			m_RSL_Button_Click(sender, e);
			m_DepotAccountValueButton_Click(sender, e);
			m_OrdersButton_Click(sender, e);
			m_DarvasButton_Click(sender, e);
			m_ValueFunctionsButton_Click(sender, e);
			// This single call runs the long list of _WithNaNs systems, far more systems than any
			// other handler.
			m_NaN_DaysButton_Click(sender, e);
			m_RegressionChannelWidthButton_Click(sender, e);
			m_LinearRegSlopeButton_Click(sender, e);
			m_TSF_Button_Click(sender, e);
			m_SwingDailyButton_Click(sender, e);
			m_SwingWeeklyButton_Click(sender, e);
			m_TrendlinieButton_Click(sender, e);
			m_IMI_Button_Click(sender, e);
			m_QstickButton_Click(sender, e);
			m_SWMA_Button_Click(sender, e);
			m_VK_Button_Click(sender, e);
			m_CoppockAnnualButton_Click(sender, e);
			m_ATR_Button_Click(sender, e);
			m_CTI_Button_Click(sender, e);
			m_TRI_Button_Click(sender, e);
			m_CMF_Button_Click(sender, e);
			m_KeltnerChannelButton_Click(sender, e);
			m_UpperLowerShadowButton_Click(sender, e);
			m_EnvelopesButton_Click(sender, e);
			// Last call in the chain. The flag is then cleared again, so a Cancel during this run
			// does not block later single-button tests.
			m_STARC_BandsButton_Click(sender, e);

			// end
			mb_AbortTest = false;
		}

		private void m_TransactionsButton_Click(object sender, System.EventArgs e)
		{
			// The expected fields, in order, are total profit, account maximum/minimum, profit
			// maximum/minimum, number of transactions and profit per transaction, using German
			// grouping and decimal separators. Check: 21.850,93 / 134 = 163,07 after rounding.
			TestSystem(
				"Transaktionen.tsy", 
				"Gewinn: 21.850,93 Konto Max./Min: 49.217,65/-57.287,95 Gewinn Max./Min: 93.974,10/-7.995,79 Trans.: 134 Gewinn/Trans.: 163,07"
				);
		}

		private void m_EnterLongAtEndButton_Click(object sender, System.EventArgs e)
		{
			// The expected text is consistent with itself: -217,42 over 2 transactions gives
			// -108,71 per transaction.
			TestSystem(
				"EnterLongAtEnd.tsy", 
				"Gewinn: -217,42 Konto Max./Min: 0,00/-2.508,42 Gewinn Max./Min: 0,00/-217,42 Trans.: 2 Gewinn/Trans.: -108,71"
				);
		}

		private void m_ShortAtEndButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -240,00 over 2 transactions gives exactly -120,00 each. The account
			// maximum is positive and the minimum is 0,00, the reverse of the long case above.
			TestSystem(
				"EnterShortAtEnd.tsy", 
				"Gewinn: -240,00 Konto Max./Min: 2.051,00/0,00 Gewinn Max./Min: 0,00/-240,00 Trans.: 2 Gewinn/Trans.: -120,00"
				);
		}

		private void m_ForceIndexButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -51.429,29 over 102 transactions gives -504,208…, expected as -504,21.
			TestSystem(
				"ForceIndex.tsy", 
				"Gewinn: -51.429,29 Konto Max./Min: 0,00/-88.125,51 Gewinn Max./Min: 10.475,62/-54.920,36 Trans.: 102 Gewinn/Trans.: -504,21"
				);
		}

		private void m_MA_Button_Click(object sender, System.EventArgs e)
		{
			// A profit of -59.007,80 over 122 transactions gives -483,67 per transaction.
			TestSystem(
				"MA.tsy", 
				"Gewinn: -59.007,80 Konto Max./Min: 0,00/-117.009,97 Gewinn Max./Min: 5.449,84/-59.420,57 Trans.: 122 Gewinn/Trans.: -483,67"
				);
		}

		private void m_AD_Button_Click(object sender, System.EventArgs e)
		{
			// A profit of -70.708,04 over 148 transactions gives -477,757…, expected as -477,76.
			TestSystem(
				"Accumulation_Distribution.tsy", 
				"Gewinn: -70.708,04 Konto Max./Min: 579,48/-129.205,33 Gewinn Max./Min: 3.711,40/-76.614,97 Trans.: 148 Gewinn/Trans.: -477,76"
				);
		}

		private void m_StochastikButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -24.342,86 over 50 transactions gives -486,857…, expected as -486,86.
			// The same summary is expected later for CMO_WithNaNs and for most _WithNaNs systems.
			TestSystem(
				"Stochastik.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
		}

		private void m_OBV_Button_Click(object sender, System.EventArgs e)
		{
			// A profit of -12.230,79 over 28 transactions gives -436,81. The profit minimum equals
			// the final profit, so the result ends at its lowest point.
			TestSystem(
				"OBV.tsy", 
				"Gewinn: -12.230,79 Konto Max./Min: 0,00/-51.231,35 Gewinn Max./Min: 2.136,06/-12.230,79 Trans.: 28 Gewinn/Trans.: -436,81"
				);
		}

		private void m_ExtendButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -16.025,74 over 38 transactions gives exactly -421,73 per transaction.
			TestSystem(
				"Extend.tsy", 
				"Gewinn: -16.025,74 Konto Max./Min: 0,00/-61.071,97 Gewinn Max./Min: 2.985,30/-16.025,74 Trans.: 38 Gewinn/Trans.: -421,73"
				);
		}

		private void m_VarVariableButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -34.628,01 over 50 transactions gives -692,56. The profit maximum of
			// 0,00 means the running profit never rose above zero.
			TestSystem(
				"VarVariable.tsy", 
				"Gewinn: -34.628,01 Konto Max./Min: 0,00/-78.094,55 Gewinn Max./Min: 0,00/-34.628,01 Trans.: 50 Gewinn/Trans.: -692,56"
				);		
		}

		private void m_OverloadButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -41.458,18 over 62 transactions gives -668,68 per transaction.
			TestSystem(
				"Overload.tsy", 
				"Gewinn: -41.458,18 Konto Max./Min: 0,00/-94.713,65 Gewinn Max./Min: 10,61/-41.458,18 Trans.: 62 Gewinn/Trans.: -668,68"
				);		
		}

		private void m_TrendChannelsButton_Click(object sender, System.EventArgs e)
		{
			// Trend channels, char, indicators, signals and conditions all expect the same
			// summary: -20.618,13 over 30 transactions, -687,27 each.
			TestSystem(
				"TrendChannels.tsy", 
				"Gewinn: -20.618,13 Konto Max./Min: 0,00/-73.873,61 Gewinn Max./Min: 0,00/-20.618,13 Trans.: 30 Gewinn/Trans.: -687,27"
				);		
		}

		private void m_CharButton_Click(object sender, System.EventArgs e)
		{
			// Same expected summary as the trend-channels system.
			TestSystem(
				"Char.tsy", 
				"Gewinn: -20.618,13 Konto Max./Min: 0,00/-73.873,61 Gewinn Max./Min: 0,00/-20.618,13 Trans.: 30 Gewinn/Trans.: -687,27"
				);		
		}

		private void m_IdicatorsButton_Click(object sender, System.EventArgs e)
		{
			// Same expected summary as the trend-channels system.
			TestSystem(
				"Indicators.tsy", 
				"Gewinn: -20.618,13 Konto Max./Min: 0,00/-73.873,61 Gewinn Max./Min: 0,00/-20.618,13 Trans.: 30 Gewinn/Trans.: -687,27"
				);		
		}

		private void m_SignalsButton_Click(object sender, System.EventArgs e)
		{
			// Same expected summary as the trend-channels system.
			TestSystem(
				"Signals.tsy", 
				"Gewinn: -20.618,13 Konto Max./Min: 0,00/-73.873,61 Gewinn Max./Min: 0,00/-20.618,13 Trans.: 30 Gewinn/Trans.: -687,27"
				);		
		}

		private void m_ValuesButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -73,28 over 8 transactions gives -9,16. The final profit equals the
			// account and profit minimum.
			TestSystem(
				"Values.tsy", 
				"Gewinn: -73,28 Konto Max./Min: 1.733,66/-73,28 Gewinn Max./Min: 564,82/-73,28 Trans.: 8 Gewinn/Trans.: -9,16"
				);		
		}

		private void m_ConditionsButton_Click(object sender, System.EventArgs e)
		{
			// Same expected summary as the trend-channels system.
			TestSystem(
				"Conditions.tsy", 
				"Gewinn: -20.618,13 Konto Max./Min: 0,00/-73.873,61 Gewinn Max./Min: 0,00/-20.618,13 Trans.: 30 Gewinn/Trans.: -687,27"
				);		
		}

		private void m_LongEnterButton_Click(object sender, System.EventArgs e)
		{
			// A profit of 1.901,77 over 50 transactions gives 38,035…, expected as 38,04.
			TestSystem(
				"LongEnter.tsy", 
				"Gewinn: 1.901,77 Konto Max./Min: 2.507,98/-66.150,01 Gewinn Max./Min: 3.674,11/-6.239,06 Trans.: 50 Gewinn/Trans.: 38,04"
				);		
		}

		private void m_LongExitButton_Click(object sender, System.EventArgs e)
		{
			// A profit of 949,34 over 52 transactions gives 18,256…, expected as 18,26.
			TestSystem(
				"LongExit.tsy", 
				"Gewinn: 949,34 Konto Max./Min: 1.596,57/-41.222,91 Gewinn Max./Min: 2.306,93/-2.653,10 Trans.: 52 Gewinn/Trans.: 18,26"
				);		
		}

		private void m_ShortEnterButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -30.889,49 over 50 transactions gives -617,79 per transaction.
			TestSystem(
				"ShortEnter.tsy", 
				"Gewinn: -30.889,49 Konto Max./Min: 53.913,32/-28.745,62 Gewinn Max./Min: 3.778,71/-32.661,83 Trans.: 50 Gewinn/Trans.: -617,79"
				);		
		}

		private void m_ShortExitButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -15.325,68 over 52 transactions gives -294,72 per transaction.
			TestSystem(
				"ShortExit.tsy", 
				"Gewinn: -15.325,68 Konto Max./Min: 32.246,72/-14.332,09 Gewinn Max./Min: 1.322,86/-16.573,68 Trans.: 52 Gewinn/Trans.: -294,72"
				);
		}

		private void m_SecurityCountButton_Click(object sender, System.EventArgs e)
		{
			// The long system runs and is closed before the short one opens; a Cancel on its
			// dialog skips the short one. A profit of 7.259,83 over 51 transactions gives 142,35.
			TestSystem(
				"SecurityCountLong.tsy", 
				"Gewinn: 7.259,83 Konto Max./Min: 0,00/-83.823,17 Gewinn Max./Min: 10.776,72/-2.264,71 Trans.: 51 Gewinn/Trans.: 142,35"
				);
			// A profit of -34.358,77 over 51 transactions gives -673,70 per transaction.
			TestSystem(
				"SecurityCountShort.tsy", 
				"Gewinn: -34.358,77 Konto Max./Min: 147.807,23/0,00 Gewinn Max./Min: 2.463,54/-41.345,77 Trans.: 51 Gewinn/Trans.: -673,70"
				);
		}

		private void m_ProjectionOscillatorButton_Click(object sender, System.EventArgs e)
		{
			// Starts a long series of systems that all expect the same baseline: -2.208,37 over 13
			// transactions, which gives -169,87 each.
			TestSystem(
				"ProjectionOscillator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_TRIX_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"TRIX.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_VIDYA_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"VIDYA.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_CCI_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"CCI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_KAMA_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"KAMA.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_RMI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"RMI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_PoB_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"PoB.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_PFE_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"PFE.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_TD_REI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"TD_REI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_CMO_Button_Click(object sender, System.EventArgs e)
		{
			// The plain CMO system expects the common baseline.
			TestSystem(
				"CMO.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
			// The NaN variant runs second and expects the stochastic system's summary, not the
			// plain CMO one.
			TestSystem(
				"CMO_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);		
		}

		private void m_DSS_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"DSS.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_HV_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"HV.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_VHF_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"VHF.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void C_TestForm_Load(object sender, System.EventArgs e)
		{
		}

		private void m_DMI_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"DMI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_RAVI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"RAVI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_RWI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"RWI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_AROON_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"AROON.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_FractalEfficiencyButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"FractalEfficiency.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_FractalVolatilityButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"FractalVolatility.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_r_squared_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"r_squared.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_LogPowButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"Log_Pow.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_FractalDimensionButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"FractalDimension.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_EnterLeaveQuoteButton_Click(object sender, System.EventArgs e)
		{
			// Runs the long variant first: -2.679,88 over 16 transactions gives -167,49 per
			// transaction.
			TestSystem(
				"EnterQuoteLong.tsy", 
				"Gewinn: -2.679,88 Konto Max./Min: 0,00/-13.124,52 Gewinn Max./Min: 0,00/-3.462,28 Trans.: 16 Gewinn/Trans.: -167,49"
				);
			// The short variant has the same 16 transactions: -4.725,57 / 16 = -295,348…, expected
			// as -295,35.
			TestSystem(
				"EnterQuoteShort.tsy", 
				"Gewinn: -4.725,57 Konto Max./Min: 9.418,61/-4.725,57 Gewinn Max./Min: 433,96/-4.725,57 Trans.: 16 Gewinn/Trans.: -295,35"
				);
		}

		private void m_ProfitButton_Click(object sender, System.EventArgs e)
		{
			// Calls TestSystemInternal directly so the form is not closed. A profit of 45.949,29
			// over 263 transactions gives 174,71 per transaction.
			C_TradingSystemForm lSystem = TestSystemInternal(
				"ProfitLong.tsy", 
				"Gewinn: 45.949,29 Konto Max./Min: 96.843,64/-40.790,96 Gewinn Max./Min: 157.789,74/-1.262,04 Trans.: 263 Gewinn/Trans.: 174,71"
				);
			// Charts the system even after a failed comparison, because the form is returned in
			// both cases. It is null only after an abort or a missing file.
			if (lSystem != null)
				lSystem.On_Chart();

			// Opens the short system while the long one stays open. A profit of -151.371,57 over
			// 316 transactions gives -479,02.
			lSystem = TestSystemInternal(
				"ProfitShort.tsy", 
				"Gewinn: -151.371,57 Konto Max./Min: 35.737,51/-151.371,57 Gewinn Max./Min: 1.376,50/-151.371,57 Trans.: 316 Gewinn/Trans.: -479,02"
				);
			// Both profit forms stay open after this handler returns.
			if (lSystem != null)
				lSystem.On_Chart();
		}

		private void m_WMA_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"WMA.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_MACD_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"MACD.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);			
		}

		private void m_CoppockButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"Coppock.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_MFI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"MFI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_MACDMomentumOscillatorButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"MACDMomentumOscillator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_PriceOscillatorButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"PriceOscillator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_TBI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"TBI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_PVI_NVI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"PVI_NVI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_WilliamsAD_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"WilliamsAD.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_WVAD_Button_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"WVAD.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_PringsKST_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"PringsKST.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_PVT_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"PVT.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_VolumeOscillatorButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"VolumeOscillator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_UltimateOscillatorButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"UltimateOscillator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_ElderRayButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"ElderRay.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_CloseFromButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"CloseFrom.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_LateBindingButton_Click(object sender, System.EventArgs e)
		{
			// Test Late Binding - Assembly "Microsft.CSharp" not present at Mono 3.2
			Assembly asm = null;
			// Only the lookup is inside the try. Type.GetType with a namespace-qualified name
			// searches the calling assembly and the core library, where System.Math is found.
			try
			{
				asm = Assembly.GetAssembly(Type.GetType("System.Math"));
			}
			catch (System.IO.FileNotFoundException )
			{
				// assembly not found 
			}

			// asm stays null only if the exception path was taken; then the handler does nothing
			// more.
			if (asm != null) // found ?
			{
				// Looks the type up a second time through the assembly, using Assembly.GetType
				// rather than Type.GetType.
				Type classType = asm.GetType("System.Math");
				// GetMethod by name alone needs exactly one public method called Cos; an
				// overloaded name would raise AmbiguousMatchException.
				MethodInfo cosInfo = classType.GetMethod("Cos");

				if (cosInfo != null) // found ?
				{
					// Arguments are passed as an object array that matches the parameter list:
					// here one boxed double.
					object [] Params = new object[1];
					Params[0] = 0.8;

					// The cosine returned for 0.8 is discarded, so this check only shows whether
					// the reflective call completes without an exception.
					cosInfo.Invoke(null, Params); // call the static class
				}
			}
		}

		private void m_SaveLoadIndicatorButton_Click(object sender, System.EventArgs e)
		{
			// The save system runs first and the load system second, both against the common
			// baseline summary.
			TestSystem(
				"SaveIndicator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
			// Runs only if the save system's dialog, if one was shown, was not cancelled.
			TestSystem(
				"LoadIndicator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);			
		}

		private void m_SaveLoadSignalButton_Click(object sender, System.EventArgs e)
		{
			// Same save-then-load order as the indicator pair, for signals.
			TestSystem(
				"SaveSignal.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
			TestSystem(
				"LoadSignal.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);	
		}

		private void m_TaiPanQuotesButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -253,22 over 4 transactions. Only this button runs it.
			TestSystem(
				"TaiPanQuotes.tsy", 
				"Gewinn: -253,22 Konto Max./Min: 4.245,13/-253,22 Gewinn Max./Min: 1.119,58/-257,27 Trans.: 4 Gewinn/Trans.: -63,31"
				);				
		}

		private void m_InvalidItemsButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -227,93 over 9 transactions gives -25,326…, expected as -25,33.
			TestSystem(
				"InvalidItemsAtTest.tsy", 
				"Gewinn: -227,93 Konto Max./Min: 0,00/-7.365,93 Gewinn Max./Min: 0,00/-2.531,93 Trans.: 9 Gewinn/Trans.: -25,33"
				);				
		}

		private void m_DepotAccountButton_Click(object sender, System.EventArgs e)
		{
			// The first of five depot/account systems. Each runs and is closed before the next one
			// opens.
			TestSystem(
				"DepotAccountLong.tsy", 
				"Gewinn: -960,42 Konto Max./Min: 0,00/-5.580,75 Gewinn Max./Min: 133,86/-1.022,75 Trans.: 4 Gewinn/Trans.: -240,11"
				);				
			// A profit of -61,07 over 4 transactions gives -15,2675, expected as -15,27. The
			// account maximum is positive here, as in the other short cases.
			TestSystem(
				"DepotAccountShort.tsy", 
				"Gewinn: -61,07 Konto Max./Min: 4.847,53/-61,07 Gewinn Max./Min: 289,53/-348,90 Trans.: 4 Gewinn/Trans.: -15,27"
				);				
			// One transaction more than the plain long case: -1.139,30 over 5 transactions gives
			// exactly -227,86.
			TestSystem(
				"DepotAccountLongEnd.tsy", 
				"Gewinn: -1.139,30 Konto Max./Min: 0,00/-5.580,75 Gewinn Max./Min: 133,86/-1.139,30 Trans.: 5 Gewinn/Trans.: -227,86"
				);				
			// A profit of 14,51 over 5 transactions gives 2,902, expected as 2,90.
			TestSystem(
				"DepotAccountShortEnd.tsy", 
				"Gewinn: 14,51 Konto Max./Min: 4.847,53/-61,07 Gewinn Max./Min: 289,53/-348,90 Trans.: 5 Gewinn/Trans.: 2,90"
				);				
			// The combined expectation matches the two "End" cases above: -1.139,30 + 14,51 =
			// -1.124,79 and 5 + 5 = 10 transactions, giving -112,479…, expected as -112,48.
			TestSystem(
				"DepotAccountLongAndShort.tsy", 
				"Gewinn: -1.124,79 Konto Max./Min: 0,00/-1.124,79 Gewinn Max./Min: 0,00/-1.124,79 Trans.: 10 Gewinn/Trans.: -112,48"
				);				
		}

		private void m_WeekMonthButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"WeekMonth.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);				
		}

		private void m_RSL_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"RSL.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_DepotAccountValueButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -67.278,18 over 194 transactions gives -346,79 per transaction.
			TestSystem(
				"DepotAccount.tsy", 
				"Gewinn: -67.278,18 Konto Max./Min: 34.456,02/-147.340,90 Gewinn Max./Min: 0,00/-88.762,04 Trans.: 194 Gewinn/Trans.: -346,79"
				);						
		}

		private void m_OrdersButton_Click(object sender, System.EventArgs e)
		{
			// A profit of 655,33 over 12 transactions gives 54,61 per transaction.
			TestSystem(
				"Orders.tsy", 
				"Gewinn: 655,33 Konto Max./Min: 12.009,16/-9.022,05 Gewinn Max./Min: 2.014,79/-3.454,36 Trans.: 12 Gewinn/Trans.: 54,61"
				);
		}

		private void m_DarvasButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"Darvas.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_ValueFunctionsButton_Click(object sender, System.EventArgs e)
		{
			// A profit of -26.692,64 over 35 transactions gives -762,647…, expected as -762,65.
			TestSystem(
				"ValueFunctions.tsy", 
				"Gewinn: -26.692,64 Konto Max./Min: 0,00/-70.518,35 Gewinn Max./Min: 10.475,62/-33.885,02 Trans.: 35 Gewinn/Trans.: -762,65"
				);
		}

		private void m_NaN_DaysButton_Click(object sender, System.EventArgs e)
		{
			// Every system in this handler runs in sequence; a Cancel on any dialog makes the
			// remaining calls return at once. Most expect the stochastic system's summary.
			TestSystem(
				"Momentum_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"Lowest_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"Highest_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MA_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"EMA_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RoC_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"ADX_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"AROON_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"BollingerBands_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"CCI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			// This file name has no _WithNaNs suffix but expects the same summary as the
			// surrounding systems.
			TestSystem(
				"Account.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);			
			
			TestSystem(
				"Correlation_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"Depot_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"StDev_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RSI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"DMI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"DSS_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"ForceIndex_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"FractalDimension_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"FractalEfficiency_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"FractalVolatility_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"High_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			// A block of month systems (high, low, close, open, volume) followed by the matching
			// week block.
			TestSystem(
				"HighMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"LowMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"CloseMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"OpenMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"VolumeMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"HighWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"LowWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"CloseWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"OpenWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"VolumeWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"HistoricalVolatility_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"KAMA_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"Low_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MACD_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MACDHistogram_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MACDMomentumOscillator_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MassIndex_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MDI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"MFI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"NewHighNewLowIndex_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"NVI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"OBV_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"Open_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			// OpenMonth_WithNaNs runs a second time here, against the same expected text.
			TestSystem(
				"OpenMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			// OpenWeek_WithNaNs also runs a second time, against the same expected text.
			TestSystem(
				"OpenWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PDI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PFE_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PoB_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PriceOscillator_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PringsKST_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"Profit_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"ProjectionBandLower_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"ProjectionBandUpper_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"ProjectionOscillator_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PVI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"PVT_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"r_squared_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RAVI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RMI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RSL_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RVI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RWI_Down_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			TestSystem(
				"RWI_Up_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
			
			// Four stochastic variants follow: fast D, fast K, slow D and slow K.
			TestSystem(
				"StochastikFastD_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"StochastikFastK_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"StochastikSlowD_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"StochastikSlowK_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TBI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TD_REI_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TRIN_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TRIX_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TrueHigh_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TrueLow_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TrueRange_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"UltimateOscillator_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"VHF_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"VIDYA_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"Volume_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"VolumeOscillator_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"WilliamsAD_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"WilliamsPR_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"WMA_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"WVAD_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			// CloseWeek_WithNaNs runs a second time here, against the same expected text.
			TestSystem(
				"CloseWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			// A "From" series for open, high, low, close and volume, all against the common NaN
			// summary.
			TestSystem(
				"OpenFrom_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"HighFrom_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"LowFrom_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"CloseFrom_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"VolumeFrom_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"RelHigh_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"RelLow_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TempRelHigh_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"TempRelLow_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			// The first and last day of the month and of the week, in that order.
			TestSystem(
				"FirstDayOfMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"LastDayOfMonth_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"FirstDayOfWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"LastDayOfWeek_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"Darvas_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"BullishDivergence_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"BearishDivergence_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"DayIndex_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"HighValue_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"LowValue_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"OpenTomorrow_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			// This system and the next expect a different summary: -91.904,00 over 334
			// transactions gives -275,16 each.
			TestSystem(
				"DepotValue_WithNaNs.tsy", 
				"Gewinn: -91.904,00 Konto Max./Min: 85.303,64/-249.616,16 Gewinn Max./Min: 1.533,79/-116.824,82 Trans.: 334 Gewinn/Trans.: -275,16"
				);

			// Same expected summary as the depot-value system just before it.
			TestSystem(
				"Short_Long_And_SecurityCount_WithNaNs.tsy", 
				"Gewinn: -91.904,00 Konto Max./Min: 85.303,64/-249.616,16 Gewinn Max./Min: 1.533,79/-116.824,82 Trans.: 334 Gewinn/Trans.: -275,16"
				);

			TestSystem(
				"IndicatorAtSignal_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"Extend_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"Orders_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"Past_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"PastWithNaNs_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			// Extend_WithNaNs runs a second time here, against the same expected text.
			TestSystem(
				"Extend_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			TestSystem(
				"PeriodsSinceSignal_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);

			// The last system of the NaN list. The handler returns after it.
			TestSystem(
				"AD_WithNaNs.tsy", 
				"Gewinn: -24.342,86 Konto Max./Min: 0,00/-86.865,30 Gewinn Max./Min: 1.411,76/-37.611,92 Trans.: 50 Gewinn/Trans.: -486,86"
				);
		}

		private void m_RegressionChannelWidthButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"RegressionChannelWidth.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_LinearRegSlopeButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"LinearRegSlope.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_TSF_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"TSF.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_SwingDailyButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"SwingDaily.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_SwingWeeklyButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"SwingWeekly.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_TrendlinieButton_Click(object sender, System.EventArgs e)
		{
			// The button's field name and the file name differ in spelling; the file opened is
			// Trendline.tsy.
			TestSystem(
				"Trendline.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_IMI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"IMI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_QstickButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"Qstick.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_SWMA_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"SWMA.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_VK_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"VK.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_CoppockAnnualButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"CoppockAnnual.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_ATR_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"ATR.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_CTI_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"CTI.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_TRI_Button_Click(object sender, System.EventArgs e)
		{
			// The TRI button opens RangeIndicator.tsy, so the file name does not match the button
			// name.
			TestSystem(
				"RangeIndicator.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_CMF_Button_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"CMF.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);		
		}

		private void m_KeltnerChannelButton_Click(object sender, System.EventArgs e)
		{
			// Same baseline summary as the projection-oscillator system.
			TestSystem(
				"KeltnerChannel.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_UpperLowerShadowButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"UpperLowerShadow.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_EnvelopesButton_Click(object sender, System.EventArgs e)
		{
			TestSystem(
				"Envelopes.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}

		private void m_STARC_BandsButton_Click(object sender, System.EventArgs e)
		{
			// The last handler called by the all-tests chain.
			TestSystem(
				"STARC_Bands.tsy", 
				"Gewinn: -2.208,37 Konto Max./Min: 0,00/-17.769,21 Gewinn Max./Min: 0,00/-8.146,69 Trans.: 13 Gewinn/Trans.: -169,87"
				);
		}
	}
}
