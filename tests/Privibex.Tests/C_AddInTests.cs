using System;
using Xunit;

namespace Privibex.Tests
{
    /// <summary>
    /// The add-ins' indicators computed through the program's runtime on the fixture's quotes:
    /// closes 10, 12, 14, 16 with open = high = low = close
    /// </summary>
    [Collection("Program")]
    public class C_AddInTests
    {
        private readonly C_ProgramFixture m_Fixture;

        public C_AddInTests(C_ProgramFixture rFixture_)
        {
            m_Fixture = rFixture_;
        }

        [Fact]
        public void CCIAndCMOGiveTheValuesWorkedOutByHand()
        {
            // typical prices 12, 14, 16: mean 14, mean deviation 4/3, CCI = (16 - 14) / (0.015 * 4/3) = 100
            Assert.Equal(100.0, C_LanguageTests.Value("CCI (3)", 3), 9);
            Assert.True(double.IsNaN(C_LanguageTests.Value("CCI (3)", 1)));
            // momenta +2, +2: (4 - 0) / (4 + 0) * 100
            Assert.Equal(100.0, C_LanguageTests.Value("CMO (Close (), 2)", 3), 9);
            Assert.Throws<Exception>(() => C_LanguageTests.Value("CCI (0)", 3));
        }

        [Fact]
        public void RaffChannelsLieOnTheLineAndAreRefusedInABackTest()
        {
            // a straight course: the regression line is the course, the largest deviation 0
            string sArguments = "(Close (), " + m_Fixture.m_Dates[3] + ", 3, 0)";
            Assert.Equal(14.0, C_LanguageTests.Value("UpperRaffRegressionChannel " + sArguments, 2, false), 9);
            Assert.Equal(14.0, C_LanguageTests.Value("LowerRaffRegressionChannel " + sArguments, 2, false), 9);
            Exception e = Assert.ThrowsAny<Exception>(() => C_LanguageTests.Value("UpperRaffRegressionChannel " + sArguments, 2, true));
            Assert.Contains("darf nur im Chart benutzt werden", e.Message);
        }

        [Fact]
        public void SIAndTRINCombineTheSystemsSecurities()
        {
            // day 1: TST 12 * 200 risen from 10, TSD 18 * 200 fallen from 20
            // SI = (12 * 12 * 200 + 18 * 18 * 200) / ((12 * 200 + 18 * 200) * 2) = 7.8; TRIN = (1 * 3600) / (1 * 2400)
            Assert.Equal(7.8, TwoSecuritiesValue("SI ()", 1), 9);
            Assert.Equal(1.5, TwoSecuritiesValue("TRIN ()", 1), 9);
            Assert.True(double.IsNaN(TwoSecuritiesValue("TRIN ()", 0)));
        }

        /// <summary> A value over the securities TST and TSD, prepared as a back-test prepares them </summary>
        private static double TwoSecuritiesValue(string rText_, int iDay_)
        {
            C_TradingSystemData pData = C_LanguageTests.NewData();
            pData.GetSecurities().InsertSecurity(C_ProgramFixture.SecondSymbol);
            C_LanguageTests.SetItem(pData.GetTradingSystemValues(), 4, rText_, true);
            using (C_TradingSystemForm pForm = new C_TradingSystemForm(pData, true))
            {
                C_ProcessUnit pUnit = new C_ProcessUnit(true, pForm);
                Assert.True(pUnit.Interpreter_Context.Link(true));
                pUnit.PrepareTestSecurities(new C_ErrorAndWarningContainer());
                Assert.Equal(2, pUnit.m_TestSecurities.Count);
                C_IndicatorSource rSource = pUnit.m_TestSecurities[0].IndicatorSource;
                return pUnit.Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetEnterSecuritiesCountValue().GetDoubleValue(rSource, iDay_);
            }
        }
    }
}
