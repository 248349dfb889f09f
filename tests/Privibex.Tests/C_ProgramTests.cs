/*
 * End-to-end tests that drive the program's trading-system windows, quotes source, indicator
 * factory and file handling against the shared state in C_ProgramFixture: its symbols, dates,
 * closes, volumes, working directory and main form. Most tests build the two-rule system from
 * BuyAndSellSystem and run it with RunBackTest, which starts the test and blocks until it
 * finishes. They then inspect private controls and handlers through the fixture's Field and Call
 * helpers. Tests that switch a global setting, such as the quotes import source or an environment
 * variable, restore it in a finally block and rebuild the quotes source with Destroy. The Program
 * collection attribute makes xUnit run these tests one after another rather than in parallel.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace Privibex.Tests
{
    [Collection("Program")]
    public class C_ProgramTests
    {
        /// <summary>
        /// Supplied by xUnit through the constructor and shared across the tests; the expected
        /// dates, closes and volumes and the scratch directory all come from it.
        /// </summary>
        private readonly C_ProgramFixture m_Fixture;

        public C_ProgramTests(C_ProgramFixture rFixture_)
        {
            m_Fixture = rFixture_;
        }

        [Fact]
        public void StartLoadsTheAddInsIntoTheIndicatorList()
        {
            // Only the display names are kept, so the checks below can match them by prefix.
            string[] aNames = C_IndicatorFactory.GetFactory().GetNamesAndKeys().Select(p => p.Name).ToArray();
            // Each prefix ends with the opening bracket, so a name matches whatever parameter list
            // follows it and a longer name that merely starts with the same letters does not.
            foreach (string rAddIn in new[] { "CCI (", "CMO (", "UpperRaffRegressionChannel (", "LowerRaffRegressionChannel (", "SI (", "TRIN (", "Close (" })
                Assert.Contains(aNames, n => n.StartsWith(rAddIn));
        }

        [Fact]
        public void MetaStockQuotesReadBackAsWritten()
        {
            foreach (string rSymbol in new[] { C_ProgramFixture.Symbol, C_ProgramFixture.XSymbol })
            {
                C_Security rSecurity = C_QuotesSource.GetQuotesSource().GetSecurity(rSymbol);
                // The market name ends in the folder that holds each symbol's data: msdata for
                // Symbol and xmaster-markt for XSymbol.
                Assert.EndsWith(rSymbol == C_ProgramFixture.Symbol ? "msdata" : "xmaster-markt", rSecurity.GetMarket().Name);
                C_Quotes rQuotes = rSecurity.GetQuotes(0);
                // Checking the length first keeps the indexed comparisons below from running past
                // the end of either array.
                Assert.Equal(m_Fixture.m_Dates.Length, rQuotes.DateArray.Length);
                for (int i = 0; i < m_Fixture.m_Dates.Length; i++)
                {
                    Assert.Equal(m_Fixture.m_Dates[i], rQuotes.DateArray[i]);
                    // The fixture writes one price per day, so open, high, low and close must all
                    // read back as that day's close.
                    Assert.Equal(m_Fixture.m_Closes[i], rQuotes.OpenArray[i]);
                    Assert.Equal(m_Fixture.m_Closes[i], rQuotes.HighArray[i]);
                    Assert.Equal(m_Fixture.m_Closes[i], rQuotes.LowArray[i]);
                    Assert.Equal(m_Fixture.m_Closes[i], rQuotes.CloseArray[i]);
                    Assert.Equal(m_Fixture.m_Volumes[i], rQuotes.VolumeArray[i]);
                }
            }
        }

        [Fact]
        public void SymbolMissingFromTheSourceGoesToTheDeletedSecurities()
        {
            // the MetaStock folder MSSMART is not read
            foreach (string rSymbol in new[] { "FEHLT", "SMART" })
            {
                // A symbol the source cannot find is still returned, filed under the market named
                // below, rather than as null or an exception.
                C_Security rSecurity = C_QuotesSource.GetQuotesSource().GetSecurity(rSymbol);
                Assert.Equal("Gelöschte Wertpapiere", rSecurity.GetMarket().Name);
                // Such a security has an empty quotes series instead of throwing.
                Assert.Equal(0, rSecurity.GetQuotes(0).DateArray.Length);
            }
        }

        [Fact]
        public void QuotesSourceThatCannotBeReadStaysWithoutMarkets()
        {
            // Tai-Pan without its folder: the program says so and goes on with no markets
            string sTaiPanDirectory = System.Environment.GetEnvironmentVariable("TAIPAN_DIR");
            // Clearing the variable leaves the Tai-Pan import with no folder to read.
            System.Environment.SetEnvironmentVariable("TAIPAN_DIR", null);
            Privibex.Resources.C_Properties.GetProperties().SetQuotesImportFrom(Privibex.Resources.E_QuotesImportFrom.TaiPan);
            // Destroy drops the current source so that the next GetQuotesSource builds a new one
            // under the Tai-Pan setting.
            C_QuotesSource.Destroy();
            try
            {
                // The timer closes the message the program shows, so GetMarkets does not stay
                // blocked on a modal box.
                using (System.Windows.Forms.Timer pTimer = C_EditorTests.CloseModalForms(new System.Collections.Generic.List<string>()))
                    Assert.Empty(C_QuotesSource.GetQuotesSource().GetMarkets());
            }
            finally
            {
                // The variable, the import setting and a fresh source are all restored, so later
                // tests read the MetaStock data again.
                System.Environment.SetEnvironmentVariable("TAIPAN_DIR", sTaiPanDirectory);
                Privibex.Resources.C_Properties.GetProperties().SetQuotesImportFrom(Privibex.Resources.E_QuotesImportFrom.MetaStock);
                C_QuotesSource.Destroy();
            }
        }

        [Fact]
        public void BackTestGivesTheProfitWorkedOutByHand()
        {
            C_TradingSystemData pData = BuyAndSellSystem();
            C_TradingSystemForm pForm = RunBackTest(pData);

            Assert.Empty(Errors(pForm));
            // The summary uses German number format, with a dot for thousands and a comma for
            // decimals; the 3720 profit is worked out in the RunBackTest summary.
            Assert.StartsWith("Gewinn: 3.720,00 ", pData.GetTradingSummary());
            // Two transactions share 3720, so each one makes 1860.
            Assert.EndsWith(" Trans.: 2 Gewinn/Trans.: 1.860,00", pData.GetTradingSummary());
            C_SecurityAndTradingActions rActions = pData.GetSecurities().GetSecurity(C_ProgramFixture.Symbol);
            // Each trading action must carry the same security count as the signal that produced
            // it.
            for (int i = 0; i < rActions.Count; i++)
                Assert.Equal(rActions[i].SecurityCount, rActions[i].GetSignal().SecuritiesCount);
            pForm.Dispose();
        }

        [Fact]
        public void SavedSystemReopensAndTestsToTheSameSummary()
        {
            // The summary is read from the data the window tested and kept before the window is
            // disposed, so it can be compared after reopening.
            C_TradingSystemForm pForm = RunBackTest(BuyAndSellSystem());
            string sPath = System.IO.Path.Combine(m_Fixture.m_Directory, "Kauf und Verkauf.tsy");
            C_TradingSystemData rData = pForm.GetTradingSystemData();
            Save(rData, sPath);
            string sSummary = rData.GetTradingSummary();
            pForm.Dispose();

            // Opening goes through the main form's recent-file list, the same path a user takes.
            C_TradingSystemForm rReopened = (C_TradingSystemForm)m_Fixture.MainForm.RecentFileList.OpenTradingSystem(m_Fixture.MainForm, sPath, false);
            Assert.Equal("Kauf und Verkauf", rReopened.GetTradingSystemData().Name);
            // Loading alone must not mark the system as changed.
            Assert.False(rReopened.DataChanged);
            Assert.True(rReopened.StartTest(false));
            C_ProgramFixture.WaitFor(rReopened.IsTestFinished);
            // Loading and testing again has to give exactly the same summary text as the run
            // before saving.
            Assert.Equal(sSummary, rReopened.GetTradingSystemData().GetTradingSummary());
            rReopened.Close();
        }

        [Fact]
        public void ResultsListTheTradesAndExportThemAsCsv()
        {
            C_TradingSystemForm pForm = RunBackTest(BuyAndSellSystem());
            C_TradingResultsForm pResults = new C_TradingResultsForm(pForm);
            // The list is private, so it is read by reflection; one row for the buy and one for
            // the sell.
            System.Windows.Forms.ListView rList = C_ProgramFixture.Field<System.Windows.Forms.ListView>(pResults, "m_ResultsListView");
            Assert.Equal(2, rList.Items.Count);

            string sPath = System.IO.Path.Combine(m_Fixture.m_Directory, "ergebnisse.csv");
            // SaveCSVReport is private and is called by reflection with the path and two null
            // arguments.
            C_ProgramFixture.Call(pResults, "SaveCSVReport", sPath, null, null);
            string[] aLines = System.IO.File.ReadAllLines(sPath);
            // One header line plus one line for each of the two trades.
            Assert.Equal(3, aLines.Length);
            // The lines are joined so the test holds whichever order the open and close rows are
            // written in.
            Assert.Contains("Long eröffnen", aLines[1] + aLines[2]);
            Assert.Contains("Long schließen", aLines[1] + aLines[2]);
            Assert.All(aLines.Skip(1), l => Assert.Contains(C_ProgramFixture.Symbol, l));
            pResults.Dispose();
            pForm.Dispose();
        }

        [Fact]
        public void ChartIndicatorKeepsItsSettingsAndValuesAfterReopening()
        {
            C_TradingSystemData pData = C_LanguageTests.NewData();
            C_ChartAdjustmentsIndicator pElement = new C_ChartAdjustmentsIndicator();
            // The absorber turns the interpreter text into an indicator; the same text must come
            // back from GetInterpreterText after reopening.
            pElement.SetIndicator(new C_IndicatorAbsorber("CCI (3)", null).GetIndicator(), null);
            pElement.Color = System.Drawing.Color.Red;
            pElement.PenStyle = E_ChartPenStyle.Dot;
            pElement.GetHorizontalLines().Add(new C_ChartHorizontalLine(System.Drawing.Drawing2D.DashStyle.Dash, System.Drawing.Color.Blue, 100));
            // Appended after the element already at index 0, so the reopened element is read from
            // index 1.
            pData.ChartProperties[0].GetChartAdjustmentsList().Append(pElement, E_Source.Editor);
            string sPath = System.IO.Path.Combine(m_Fixture.m_Directory, "Chart.tsy");
            Save(pData, sPath);

            C_TradingSystemForm rReopened = (C_TradingSystemForm)m_Fixture.MainForm.RecentFileList.OpenTradingSystem(m_Fixture.MainForm, sPath, false);
            C_TradingSystemData rData = rReopened.GetTradingSystemData();
            C_ChartAdjustmentsIndicator rElement = (C_ChartAdjustmentsIndicator)rData.ChartProperties[0].GetChartAdjustmentsList()[1];
            Assert.Equal("CCI (3)", rElement.GetIndicator().GetInterpreterText());
            // Colours are compared by ARGB value, since a loaded colour can differ from the named
            // Color.Red while having the same value.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), rElement.Color.ToArgb());
            Assert.Equal(E_ChartPenStyle.Dot, rElement.PenStyle);
            Assert.Equal(100.0, rElement.GetHorizontalLines().Single().GetValue());

            // the chart computes the element from the runtime copy, as C_ChartForm does
            C_Interpreter_Context pContext = new C_Interpreter_Context(null, rData);
            // The context works on its own copy of the data, so the runtime element is read from
            // the context and not from rData.
            pContext.SetChartAdjustmentsSplitterProps(rData.ChartProperties);
            // Link has to succeed before the runtime elements exist.
            Assert.True(pContext.Link(false));
            C_RuntimeChartAdjustmentsIndicator rRuntime = (C_RuntimeChartAdjustmentsIndicator)pContext.GetTradingSystemData().ChartProperties[0][1];
            rRuntime.CalcValues(new C_IndicatorSource(pContext, false, C_QuotesSource.GetQuotesSource().GetSecurity(C_ProgramFixture.Symbol), 0));
            // The fourth computed value must equal 100 to nine decimal places.
            Assert.Equal(100.0, rRuntime.GetIndicatorValues()[3], 9);
            rReopened.Close();

            // the element's dialog stays open on a line value it cannot read and then takes a good one
            C_ChartAdjustmentsList rList = pData.ChartProperties[0].GetChartAdjustmentsList();
            C_ChartAdjustmentsIndicator pNew = new C_ChartAdjustmentsIndicator();
            pNew.SetIndicator(new C_IndicatorAbsorber("CCI (3)", null).GetIndicator(), null);
            // The first value cannot be read as a number and the second can, so the dialog is
            // expected to open only once and be confirmed twice.
            System.Collections.Generic.Queue<string> aValues = new System.Collections.Generic.Queue<string>(new[] { "abc", "55" });
            // Guards against the timer firing again while a click posted by the previous tick has
            // not yet run.
            bool bClicking = false;
            using (System.Windows.Forms.Timer pTimer = C_EditorTests.OnModalForms(f =>
            {
                if (bClicking || aValues.Count == 0)
                    return;
                bClicking = true;
                // Only on the first tick, while both values remain, the add-line handler is called
                // so there is a line whose value the text box edits.
                if (aValues.Count == 2)
                    C_ProgramFixture.Call(f, "HLineAddButton_Click", null, null);
                C_ProgramFixture.Field<System.Windows.Forms.TextBox>(f, "m_HLineValueTextBox").Text = aValues.Dequeue();
                // The click is posted with BeginInvoke so it runs after this timer callback
                // returns; the flag is cleared only once the click has run.
                f.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate { C_ProgramFixture.Field<System.Windows.Forms.Button>(f, "m_OK_Button").PerformClick(); bClicking = false; });
            }))
                pNew.Properties(rList, E_TradingSystemItemEditorFunction.CreateNewItem);
            // An empty queue shows the dialog stayed open after the rejected value and needed the
            // second click.
            Assert.Empty(aValues);
            Assert.Equal(55.0, ((C_ChartAdjustmentsIndicator)rList[2]).GetHorizontalLines().Single().GetValue());
        }

        [Fact]
        public void AbortStopsARunningTestAndLeavesNothingOfTheRunBefore()
        {
            C_TradingSystemData pData = BuyAndSellSystem();
            // The function never ends, which keeps the test running until it is aborted; it is
            // inserted at position 1.
            pData.GetTradingSystemUserItems().GetFunctionList().Append(C_LanguageTests.Compile(
                "function endless : real;\nbegin\n  while true do\n    endless := 1.0;\nend;"), 1);
            C_TradingSystemForm pForm = RunBackTest(pData);
            // The first run uses the plain system, so there is a summary that the aborted run must
            // clear.
            Assert.NotEqual("", pData.GetTradingSummary());
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 0, "endless () > 0", false);
            Assert.True(pForm.StartTest(true));
            // After 300 ms the endless rule must still be running, so the abort below really
            // interrupts a live test.
            System.Threading.Thread.Sleep(300);
            Assert.False(pForm.IsTestFinished());
            pForm.AbortTest();
            C_ProgramFixture.WaitFor(pForm.IsTestFinished);
            // Aborting clears the summary, the transactions and the label rather than leaving the
            // earlier run's results.
            Assert.Equal("", pData.GetTradingSummary());
            Assert.Equal(0, pData.GetSecurities().GetTransactionCount());
            Assert.Equal("", C_ProgramFixture.Field<System.Windows.Forms.Label>(pForm, "m_SummaryLabel").Text);
            // Starting and aborting straight away must also finish without hanging.
            Assert.True(pForm.StartTest(false));
            pForm.AbortTest();
            C_ProgramFixture.WaitFor(pForm.IsTestFinished);
            pForm.Dispose();
        }

        [Fact]
        public void ResultsArePrintedToThePrinterQueue()
        {
            // the printer is the PDF queue that .ci/run sets up: cups-pdf writes each job to ~/PDF
            string sPdfDirectory = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "PDF");
            System.IO.Directory.CreateDirectory(sPdfDirectory);
            // Files already in the folder are noted so that only the new job's file is picked up.
            string[] aBefore = System.IO.Directory.GetFiles(sPdfDirectory);
            C_TradingSystemForm pForm = RunBackTest(BuyAndSellSystem());
            C_TradingResultsForm pResults = new C_TradingResultsForm(pForm);

            // Each modal form is answered by clicking its OK button, so the print dialog does not
            // block the test.
            using (System.Windows.Forms.Timer pTimer = C_EditorTests.OnModalForms(
                f => C_EditorTests.Controls(f).OfType<System.Windows.Forms.Button>().First(b => b.Text == "OK").PerformClick()))
                C_Print.Print(pResults);

            string sPdf = null;
            // The wait lasts until a new file appears and its text ends with the PDF trailer
            // marker, so the file is read only once fully written.
            C_ProgramFixture.WaitFor(() => (sPdf = System.IO.Directory.GetFiles(sPdfDirectory).Except(aBefore).FirstOrDefault()) != null
                && System.IO.File.ReadAllText(sPdf).TrimEnd().EndsWith("%%EOF"));
            // In a PDF page tree, Count gives the number of pages, so the results fit on one page.
            Assert.Contains("/Count 1", System.IO.File.ReadAllText(sPdf));
            pResults.Dispose();
            pForm.Dispose();
        }

        [Fact]
        public void LinkErrorIsReportedInsteadOfTesting()
        {
            C_TradingSystemData pData = C_LanguageTests.NewData();
            // Item 0 is the open-long rule; an unknown function makes linking fail before any test
            // runs.
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 0, "Unbekannt () > 1", false);
            C_TradingSystemForm pForm = RunBackTest(pData);
            // The message names the item, the position (1; 1) and the missing function.
            Assert.Contains("Fehler In den Werten Long eröffnen. (1; 1) Die Funktion Unbekannt ist nicht vorhanden.", Errors(pForm));
            System.Windows.Forms.TreeNode rValues = C_ProgramFixture.Field<System.Windows.Forms.TreeView>(pForm, "m_ValuesTreeCtrl").Nodes[0];
            // The values tree still shows the item with its faulty text.
            Assert.Equal(new[] { "Werte des Handelssystems", "Long eröffnen: Unbekannt () > 1" }, new[] { rValues.Text, rValues.Nodes[0].Text });
            Assert.Equal("", pData.GetTradingSummary());
            pForm.Dispose();

            // an error of the start value of a security stops the test with a message
            pData = C_LanguageTests.NewData();
            // Item 13, set with the true flag, is the start value checked per security, so the
            // error comes up during the test of the security.
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 13, "HighValue (Close (), 0)", true);
            pForm = RunBackTest(pData);
            Assert.Contains("Fehler beim Test des Wertpapiers Testaktie:", Errors(pForm));
            pForm.Dispose();
        }

        [Fact]
        public void FileOlderThanFourteenDaysIsRefusedWhileNotRegistered()
        {
            C_TradingSystemData pData = C_LanguageTests.NewData();
            // The creation date is private; setting it to 15 days ago makes the file older than
            // the fourteen days allowed while not registered.
            typeof(C_TradingSystemData).GetField("mi_CreationDate", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(pData, C_Date.DateTime2int(System.DateTime.Now.AddDays(-15)));
            string sPath = System.IO.Path.Combine(m_Fixture.m_Directory, "alt.tsy");
            Save(pData, sPath);

            // the question to register is answered by closing it
            using (System.Windows.Forms.Timer pTimer = C_EditorTests.CloseModalForms(new System.Collections.Generic.List<string>()))
            {
                Assert.False(C_Shareware.GetShareware().Registered);
                // Opening returns null when the file is refused, once the registration question
                // has been closed.
                Assert.Null(m_Fixture.MainForm.RecentFileList.OpenTradingSystem(m_Fixture.MainForm, sPath, false));
            }
        }

        [Fact]
        public void SummaryErrorsAndProgressBarLieOnTheGeneralPage()
        {
            C_TradingSystemForm pForm = new C_TradingSystemForm(C_LanguageTests.NewData(), true);
            System.Windows.Forms.TabPage rPage = C_ProgramFixture.Field<System.Windows.Forms.TabPage>(pForm, "m_GeneralTabPage");
            // Checked both at the form's own size and at a large size, so the layout must hold as
            // the form grows.
            foreach (System.Drawing.Size size in new[] { pForm.Size, new System.Drawing.Size(1280, 1000) })
            {
                pForm.Size = size;
                // PerformLayout applies the new size before the bounds are read.
                pForm.PerformLayout();
                foreach (string rName in new[] { "m_SecuritiesListView", "m_SummaryLabel", "m_ErrorsListBox", "m_TestProgressBar" })
                    Assert.True(rPage.ClientRectangle.Contains(C_ProgramFixture.Field<System.Windows.Forms.Control>(pForm, rName).Bounds), rName + " at " + size);
            }
            pForm.Dispose();
        }

        [Fact]
        public void ChartOfATestedSystemComputesTheRaffChannelAndClosesTwice()
        {
            C_TradingSystemData pData = BuyAndSellSystem();
            C_ChartAdjustmentsIndicator pElement = new C_ChartAdjustmentsIndicator();
            // The text holds the fourth fixture date, then 3 and 0.
            pElement.SetIndicator(new C_IndicatorAbsorber("UpperRaffRegressionChannel (Close (), " + m_Fixture.m_Dates[3] + ", 3, 0)", null).GetIndicator(), null);
            pData.ChartProperties[0].GetChartAdjustmentsList().Append(pElement, E_Source.Editor);
            // This sets the chart period to 3, which the scroll bar below reflects.
            pData.ChartProperties.SetBeginAndEndDate(null, -1, 3);
            C_TradingSystemForm pForm = RunBackTest(pData);

            C_ChartForm pChart = new C_ChartForm(pForm, null);
            // The chart computes in the background; its values are read only once it stops
            // calculating.
            C_ProgramFixture.WaitFor(() => !pChart.IsCalculating);
            // The runtime element comes from the interpreter context of the window's process unit,
            // the copy the chart computed.
            C_RuntimeChartAdjustmentsIndicator rRuntime = (C_RuntimeChartAdjustmentsIndicator)pForm.GetProcessUnitPointer()
                .Interpreter_Context.GetTradingSystemData().ChartProperties[0][1];
            Assert.Equal(14.0, rRuntime.GetIndicatorValues()[2], 9);
            // the chart shows the saved number of days
            Assert.Equal(3, C_ProgramFixture.Field<System.Windows.Forms.HScrollBar>(pChart, "m_hScrollBar").LargeChange);
            // Mono disposes a closed MDI child twice
            pChart.Dispose();
            // The second Dispose must not throw.
            pChart.Dispose();
            pForm.Dispose();
        }

        /// <summary> The errors and warnings the window shows after a test </summary>
        private static string[] Errors(C_TradingSystemForm rForm_)
        {
            // Each entry of the private error list is turned into its text.
            return C_ProgramFixture.Field<System.Windows.Forms.ListBox>(rForm_, "m_ErrorsListBox").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary> Saves the system as the trading-system window does </summary>
        internal static void Save(C_TradingSystemData rData_, string rPath_)
        {
            // The version record tags the content as TradingSystemData with the current time; Save
            // must report success.
            Assert.True(C_File.Save(rPath_, rData_, new C_VersionExtended(rData_.Version, "TradingSystemData", System.DateTime.Now)));
        }

        /// <summary> Buys when the close is below 11 (day 0) and sells when it is above 13 (day 2) </summary>
        internal static C_TradingSystemData BuyAndSellSystem()
        {
            C_TradingSystemData pData = C_LanguageTests.NewData();
            // Item 0 opens a long position and item 1 closes it, each written as a plain
            // comparison on the close.
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 0, "Close () < 11", false);
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 1, "Close () > 13", false);
            return pData;
        }

        /// <summary>
        /// Tests the system in its window. Each order is carried out the next day: 1000 bought at 12,
        /// sold at 16, costs 120 and 160, so the profit is 4000 - 280 = 3720 over 2 transactions.
        /// </summary>
        internal static C_TradingSystemForm RunBackTest(C_TradingSystemData rData_)
        {
            // The true flag is passed in the same way as in every other full run in these tests.
            C_TradingSystemForm pForm = new C_TradingSystemForm(rData_, true);
            Assert.True(pForm.StartTest(true));
            // WaitFor repeats the check until the test reports it has finished, so the caller gets
            // a window whose results are complete.
            C_ProgramFixture.WaitFor(pForm.IsTestFinished);
            return pForm;
        }
    }
}
