/*
 * Tests the program's global items on the shared program fixture. An indicator added to the
 * factory's custom items is compared byte for byte after the factory is closed and reopened, and
 * then drives a back-test. Pointing the settings at another folder lists that folder's items until
 * the old folder is set back. A .NET add-in assembly adds its indicators, while a second add of it
 * or an assembly without add-in code is refused. The variable dialog is driven by a timer that
 * types names and clicks OK.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Privibex.Resources;
using Xunit;

namespace Privibex.Tests
{
    /// <summary> The global items: Eusdoni.gie, .NET add-ins and the variable dialog </summary>
    [Collection("Program")]
    public class C_GlobalItemsTests
    {
        private readonly C_ProgramFixture m_Fixture;

        public C_GlobalItemsTests(C_ProgramFixture rFixture_)
        {
            m_Fixture = rFixture_;
        }

        [Fact]
        public void GlobalIndicatorIsSavedReadBackAndUsedByABackTest()
        {
            // The indicator appended here is never removed by this test, so it stays in the
            // factory's items after it.
            C_TradingSystemUserItems rItems = C_IndicatorFactory.GetFactory().GetCustomItems();
            rItems.GetIndicatorList().Append(C_LanguageTests.Compile("function halb (a : indicator) : indicator;\nbegin\n  halb := a / 2;\nend;"), 1);
            // The items' serialized form before the close, kept for comparison with what the
            // reopened factory reads back.
            C_MemorySerialisator pWritten = new C_MemorySerialisator();
            rItems.DataToBuffer(pWritten);

            // closing the factory saves Eusdoni.gie, the next one reads it as a restart does
            C_IndicatorFactory.CloseFactory();
            C_MemorySerialisator pRead = new C_MemorySerialisator();
            C_IndicatorFactory.GetFactory().GetCustomItems().DataToBuffer(pRead);
            // The buffers compare by content, so any field lost or changed by the save and reload
            // fails here.
            Assert.Equal(pWritten, pRead);
            // Listed names start with the function name and an opening bracket, so StartsWith
            // matches whatever parameter text follows.
            Assert.Contains(C_IndicatorFactory.GetFactory().GetNamesAndKeys(), i => i.Name.StartsWith("halb ("));

            // the buy and sell system of the program tests, on half the closes
            C_TradingSystemData pData = C_LanguageTests.NewData();
            // The closes 10, 12, 14 and 16 halve to 5, 6, 7 and 8, so this condition holds only on
            // the first day.
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 0, "halb (Close ()) < 5.5", false);
            // Above 6.5 holds on the third and fourth days, whose halved closes are 7 and 8.
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 1, "halb (Close ()) > 6.5", false);
            C_TradingSystemForm pForm = C_ProgramTests.RunBackTest(pData);
            // The summary is formatted for the de-DE culture the fixture sets, so thousands are
            // separated by a point and decimals by a comma.
            Assert.StartsWith("Gewinn: 3.720,00 ", pData.GetTradingSummary());
            pForm.Dispose();
        }

        [Fact]
        public void ChangingTheGlobalItemsFolderSwitchesToItsItems()
        {
            // A separate item set is used, not the factory's, so the quarter indicator can only
            // appear by switching folders.
            C_TradingSystemUserItems pItems = new C_TradingSystemUserItems();
            pItems.GetIndicatorList().Append(C_LanguageTests.Compile("function viertel (a : indicator) : indicator;\nbegin\n  viertel := a / 4;\nend;"), 1);
            string sOther = Path.Combine(m_Fixture.m_Directory, "andere");
            Directory.CreateDirectory(sOther);
            C_ProgramFixture.SaveGlobalItems(sOther, pItems);
            // The folder in use is kept and set back in finally, so a failed assert does not leave
            // later tests of the collection on the other folder.
            string sOld = C_Properties.GetProperties().GetGlobalItemsDirectory();
            try
            {
                // Only the setting is changed here: no close and reopen of the factory is done
                // before the new items are listed.
                C_Properties.GetProperties().SetGlobalItemsDirectory(sOther);
                Assert.Contains(C_IndicatorFactory.GetFactory().GetNamesAndKeys(), i => i.Name.StartsWith("viertel ("));
                // On day 3 the close is 16, and a quarter of it is 4; the last argument asks for 9
                // decimal places.
                Assert.Equal(4.0, C_LanguageTests.Value("viertel (Close ())", 3), 9);
            }
            finally
            {
                C_Properties.GetProperties().SetGlobalItemsDirectory(sOld);
            }
            // Once the old folder is set back, the quarter indicator is no longer listed.
            Assert.DoesNotContain(C_IndicatorFactory.GetFactory().GetNamesAndKeys(), i => i.Name.StartsWith("viertel ("));
        }

        [Fact]
        public void AddInAssemblyGivesItsIndicatorsAndOtherFilesAreRefused()
        {
            C_NET_AddIns rAddIns = C_IndicatorFactory.GetFactory().GetCustomItems().NET_AddIns;
            // Add-in assemblies are loaded from an AddIns folder beside the program's assembly.
            string sAddIns = Path.Combine(Path.GetDirectoryName(typeof(C_MainForm).Assembly.Location), "AddIns");
            C_Interpreter_LinkErrors pErrors = new C_Interpreter_LinkErrors();
            C_NET_AddIn rAddIn = rAddIns.Add(Path.Combine(sAddIns, "002_CMO.dll"), pErrors);
            try
            {
                // The indicator appears both in the add-in's own list and in the list of all
                // add-ins.
                Assert.Contains(rAddIn.Indicators, i => i.Name.StartsWith("CMO ("));
                Assert.Contains(rAddIns.IndicatorList.Cast<C_Interpreter_Indicator>(), i => i.Name.StartsWith("CMO ("));
                // Adding the same file a second time returns null instead of a second add-in.
                Assert.Null(rAddIns.Add(Path.Combine(sAddIns, "002_CMO.dll"), pErrors));

                // The ANTLR runtime is a .NET assembly without the program's add-in code, so it is
                // refused with the resource message whose {0} is filled with its path.
                string sNoAddIn = typeof(Antlr.Runtime.Parser).Assembly.Location;
                Assert.Null(rAddIns.Add(sNoAddIn, pErrors));
                Assert.Contains(C_RM.GetString("IDS_NO_EUSDONI_NET_CODE_AVAILABLE").Replace("{0}", sNoAddIn), pErrors.GetLinkErrorList().Select(e => e.ToString()));
            }
            finally
            {
                // rAddIn is null when the first Add failed, and then there is nothing to remove.
                if (rAddIn != null)
                    rAddIns.Remove(rAddIn);
            }
        }

        [Fact]
        public void VariableDialogStaysOpenOnARefusedNameAndClosesOnAGoodOne()
        {
            C_Interpreter_VariableList rVariables = C_LanguageTests.NewData().GetTradingSystemUserItems().GetVariableList();
            // The names are used in this order: the first two are refused, each with a message
            // box, and the third is accepted.
            Queue<string> aNames = new Queue<string>(new[] { "mein wert", "begin", "wert" });
            List<string> aShown = new List<string>();
            // Stops a later tick from typing the next name while the click from an earlier tick is
            // still pending.
            bool bClicking = false;
            // the message boxes are closed; the dialog gets the next name and its OK is clicked
            using (Timer pTimer = C_EditorTests.OnModalForms(f =>
            {
                // Any other modal window is treated as the refusal message box: its caption is
                // recorded and it is closed.
                if (!(f is C_Interpreter_VariablePropertiesDlg))
                {
                    aShown.Add(f.Text);
                    f.Close();
                }
                else if (!bClicking)
                {
                    // clicked after the timer's tick, whose handler a message box would hold up
                    bClicking = true;
                    C_ProgramFixture.Field<TextBox>(f, "m_NameTextBox").Text = aNames.Dequeue();
                    f.BeginInvoke((MethodInvoker)delegate { C_ProgramFixture.Field<Button>(f, "m_OK_Button").PerformClick(); bClicking = false; });
                }
            }))
                C_Interpreter_VariablePropertiesDlg.PropertiesDlg(new C_Interpreter_VariableReal("x"), rVariables, E_TradingSystemItemEditorFunction.CreateNewItem);
            // All three names were used, so the dialog stayed open after both refusals.
            Assert.Empty(aNames);
            Assert.Equal(2, aShown.Count(s => s == C_RM.GetString("IDS_EUSDONI")));
            Assert.Equal(1, rVariables.Count);
            // The variable, created under the name x, is listed with the typed name and its type.
            Assert.Equal("wert : real", rVariables[0].Name);
        }
    }
}
