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
    }
}
