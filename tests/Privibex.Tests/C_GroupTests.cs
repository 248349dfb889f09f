/*
 * Tests trading-system groups saved as .tsg files and shown in group windows. The first test saves
 * a group of two systems and deletes one member's file. Reopening through the recent file list
 * brings back the other member, the group's settings and the missing path in OpenErrors. The
 * second test runs a back-test from the group window and reads its signals for the fixture's
 * symbol under different day counts and close-long settings. It then checks the closing question
 * and that a member removed mid-test is freed. SaveSystem and Open write and open members in the
 * fixture's temporary folder.
 */
using System.IO;
using Xunit;

namespace Privibex.Tests
{
    /// <summary> Trading-system groups: the group window over its document C_LayoutData </summary>
    [Collection("Program")]
    public class C_GroupTests
    {
        private readonly C_ProgramFixture m_Fixture;

        public C_GroupTests(C_ProgramFixture rFixture_)
        {
            m_Fixture = rFixture_;
        }

        [Fact]
        public void GroupReopensItsMembersAndNamesAMissingOne()
        {
            // Both members are default systems, saved under different names.
            string sFirst = SaveSystem("Erstes.tsy");
            string sSecond = SaveSystem("Zweites.tsy");
            C_LayoutData pGroup = new C_LayoutData();
            pGroup.Add(Open(sFirst));
            pGroup.Add(Open(sSecond));
            pGroup.Days = 7;
            pGroup.Hold = false;
            string sPath = Path.Combine(m_Fixture.m_Directory, "Gruppe.tsg");
            // The version record names the group format and carries the group's own version.
            Assert.True(C_File.Save(sPath, pGroup, new C_VersionExtended(pGroup.Version, "Group", System.DateTime.Now)));
            // Closing the member windows leaves their files as the only source the reopen can use.
            foreach (C_TradingSystemForm rForm in pGroup)
                rForm.Close();
            // Removing this file makes one member fail to open on the reopen.
            File.Delete(sSecond);

            // Opening a .tsg gives a group window, hence the cast.
            C_LayoutForm rReopened = (C_LayoutForm)m_Fixture.MainForm.RecentFileList.OpenTradingSystem(m_Fixture.MainForm, sPath, false);
            C_LayoutData rData = rReopened.LayoutData;
            // The name is the file name without its extension.
            Assert.Equal("Gruppe", rData.Name);
            Assert.Equal(1, rData.Count);
            Assert.Equal(sFirst, rData[0].GetTradingSystemData().Path);
            Assert.Equal(7, rData.Days);
            Assert.False(rData.Hold);
            // EnterLong is never set in this test and still reads true after the reload.
            Assert.True(rData.EnterLong);
            // The missing member's path is kept in OpenErrors instead of stopping the open.
            Assert.Contains(sSecond, rData.OpenErrors);
            // A group that only lost a member while opening is not marked as changed.
            Assert.False(rData.DataChanged);
            rReopened.Dispose();
        }

        [Fact]
        public void GroupShowsTheTestedSignalsThatItsFilterAndDaysLetThrough()
        {
            // The member is the buy-and-sell system, so its test gives signals on the fixture's
            // symbol.
            C_TradingSystemForm rMember = Open(SaveSystem("Mitglied.tsy", C_ProgramTests.BuyAndSellSystem()));
            C_LayoutData pGroup = new C_LayoutData();
            pGroup.Add(rMember);
            C_LayoutForm pGroupForm = new C_LayoutForm(pGroup);
            // On_StartTest starts the member's test; WaitFor then pumps messages until the member
            // reports that the test is finished.
            pGroupForm.On_StartTest();
            C_ProgramFixture.WaitFor(rMember.IsTestFinished);

            // long entered 19 days ago, closed 17 days ago
            TypeDays(pGroupForm, "30");
            Assert.Equal(30, pGroupForm.LayoutData.Days);
            // With 30 days both signals, 19 and 17 days old, are in range, and they come in date
            // order.
            Assert.Equal(new[] { E_TradingSignal.EnterLong, E_TradingSignal.CloseLong }, Signals(pGroupForm));
            pGroupForm.LayoutData.CloseLong = false;
            Assert.Equal(new[] { E_TradingSignal.EnterLong }, Signals(pGroupForm));
            pGroupForm.LayoutData.CloseLong = true;
            // With 18 days the entry from 19 days ago drops out, and only the close from 17 days
            // ago is left.
            pGroupForm.LayoutData.Days = 18;
            Assert.Equal(new[] { E_TradingSignal.CloseLong }, Signals(pGroupForm));

            // closing the changed group asks once for it and its tested member, in one list; Cancel keeps it open
            foreach (System.Windows.Forms.DialogResult eAnswer in new[] { System.Windows.Forms.DialogResult.Cancel, System.Windows.Forms.DialogResult.No })
            {
                System.Collections.Generic.List<string> aShown = new System.Collections.Generic.List<string>();
                System.ComponentModel.CancelEventArgs pClosing = new System.ComponentModel.CancelEventArgs();
                using (System.Windows.Forms.Timer pTimer = C_EditorTests.OnModalForms(f => { aShown.Add(f.Text); f.DialogResult = eAnswer; }))
                    C_ProgramFixture.Call(pGroupForm, "On_Closing", null, pClosing);
                Assert.Single(aShown);
                Assert.Equal(eAnswer == System.Windows.Forms.DialogResult.Cancel, pClosing.Cancel);
            }

            // a member taken out of the group while its test runs is freed when that test ends
            pGroupForm.On_StartTest();
            // Selects the only member, which the remove handler then takes out of the group.
            C_ProgramFixture.Field<System.Windows.Forms.ListBox>(pGroupForm, "m_LayoutTradingSystemsListBox").SetSelected(0, true);
            C_ProgramFixture.Call(pGroupForm, "m_RemoveTradingSystemButton_Click", null, System.EventArgs.Empty);
            C_ProgramFixture.WaitFor(rMember.IsTestFinished);
            // An enabled tab control on the member after its test has ended shows that it was
            // freed.
            Assert.True(C_ProgramFixture.Field<System.Windows.Forms.TabControl>(rMember, "m_TabControl").Enabled);
            pGroupForm.Dispose();
            rMember.Close();
        }

        /// <summary> Types the days into the group's Tage field key by key; reading the value validates it as leaving the field does </summary>
        private static void TypeDays(C_LayoutForm rGroupForm_, string rDays_)
        {
            System.Windows.Forms.NumericUpDown rField = C_ProgramFixture.Field<System.Windows.Forms.NumericUpDown>(rGroupForm_, "m_DaysNumericUpDown");
            // The NumericUpDown contains an inner TextBox; the first TextBox found at any depth is
            // the one that is typed into.
            System.Windows.Forms.TextBox rTextBox = System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<System.Windows.Forms.TextBox>(C_EditorTests.Controls(rField)));
            // Each prefix is set in turn, as key presses would build it: "3", then "30".
            for (int i = 1; i <= rDays_.Length; i++)
                rTextBox.Text = rDays_.Substring(0, i);
            Assert.Equal(decimal.Parse(rDays_), rField.Value);
        }

        private static E_TradingSignal[] Signals(C_LayoutForm rGroupForm_)
        {
            C_SecurityAndTradingActions rActions = rGroupForm_.GetSecuritiesAndTradingActions().GetSecurity(C_ProgramFixture.Symbol);
            // GetSecurity gives null when the group has no actions for the symbol, and that is
            // read as no signals.
            E_TradingSignal[] aSignals = new E_TradingSignal[rActions == null ? 0 : rActions.Count];
            for (int i = 0; i < aSignals.Length; i++)
                aSignals[i] = rActions[i].GetSignal().TradingSignal;
            return aSignals;
        }

        private string SaveSystem(string rName_, C_TradingSystemData pData_ = null)
        {
            string sPath = Path.Combine(m_Fixture.m_Directory, rName_);
            // Without a system given, a new default one is saved.
            C_ProgramTests.Save(pData_ ?? C_LanguageTests.NewData(), sPath);
            return sPath;
        }

        private C_TradingSystemForm Open(string rPath_)
        {
            return (C_TradingSystemForm)m_Fixture.MainForm.RecentFileList.OpenTradingSystem(m_Fixture.MainForm, rPath_, false);
        }
    }
}
