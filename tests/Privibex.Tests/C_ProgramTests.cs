using System.Linq;
using Xunit;

namespace Privibex.Tests
{
    [Collection("Program")]
    public class C_ProgramTests
    {
        private readonly C_ProgramFixture m_Fixture;

        public C_ProgramTests(C_ProgramFixture rFixture_)
        {
            m_Fixture = rFixture_;
        }

        [Fact]
        public void StartLoadsTheAddInsIntoTheIndicatorList()
        {
            string[] aNames = C_IndicatorFactory.GetFactory().GetNamesAndKeys().Select(p => p.Name).ToArray();
            foreach (string rAddIn in new[] { "CCI (", "CMO (", "UpperRaffRegressionChannel (", "LowerRaffRegressionChannel (", "SI (", "TRIN (", "Close (" })
                Assert.Contains(aNames, n => n.StartsWith(rAddIn));
        }

        [Fact]
        public void MetaStockQuotesReadBackAsWritten()
        {
            C_Quotes rQuotes = C_QuotesSource.GetQuotesSource().GetSecurity(C_ProgramFixture.Symbol).GetQuotes(0);
            Assert.Equal(m_Fixture.m_Dates.Length, rQuotes.DateArray.Length);
            for (int i = 0; i < m_Fixture.m_Dates.Length; i++)
            {
                Assert.Equal(m_Fixture.m_Dates[i], rQuotes.DateArray[i]);
                Assert.Equal(m_Fixture.m_Closes[i], rQuotes.OpenArray[i]);
                Assert.Equal(m_Fixture.m_Closes[i], rQuotes.HighArray[i]);
                Assert.Equal(m_Fixture.m_Closes[i], rQuotes.LowArray[i]);
                Assert.Equal(m_Fixture.m_Closes[i], rQuotes.CloseArray[i]);
                Assert.Equal(m_Fixture.m_Volumes[i], rQuotes.VolumeArray[i]);
            }
        }

        [Fact]
        public void BackTestGivesTheProfitWorkedOutByHand()
        {
            C_TradingSystemData pData = new C_TradingSystemData("Test");
            pData.GetSecurities().InsertSecurity(C_ProgramFixture.Symbol);
            C_TradingSystemValues rValues = pData.GetTradingSystemValues();
            // buy when the close is below 11 (day 0), sell when it is above 13 (day 2); each order
            // is carried out the next day: 1000 bought at 12, sold at 16, costs 120 and 160
            C_LanguageTests.SetItem(rValues, 0, "Close () < 11", false);
            C_LanguageTests.SetItem(rValues, 1, "Close () > 13", false);

            C_TradingSystemForm pForm = new C_TradingSystemForm(pData, true);
            Assert.True(pForm.StartTest(true));
            C_ProgramFixture.WaitFor(pForm.IsTestFinished);

            Assert.Equal(0, pForm.GetErrorAndWarningContainer().Count);
            Assert.StartsWith("Gewinn: 3.720,00 ", pData.GetTradingSummary());
            Assert.EndsWith(" Trans.: 2 Gewinn/Trans.: 1.860,00", pData.GetTradingSummary());
            pForm.Dispose();
        }
    }
}
