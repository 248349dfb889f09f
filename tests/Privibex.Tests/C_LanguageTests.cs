/*
 * Compiles and runs texts of the program's language on the fixture's quotes. Compile parses a
 * function text, builds its item and fails on any parse error. Value and Filter write a text into
 * a fresh system through SetItem: Value uses back-test value 4 and Filter uses filter 0. SetItem
 * parses the text and loads it into that item through a buffer. Link then links the system and
 * builds an indicator source on the fixture's symbol, and the item is evaluated for one day. Days
 * count from the first quote, so days 0 to 3 have closes 10, 12, 14 and 16.
 */
using System;
using Antlr.Runtime.Tree;
using Xunit;

namespace Privibex.Tests
{
    /// <summary>
    /// The program's language: texts compiled by C_IndicatorParser and the walkers as the item editors
    /// call them, linked and executed by C_Interpreter_Context on the fixture's quotes as a back-test does
    /// (closes 10, 12, 14, 16)
    /// </summary>
    [Collection("Program")]
    public class C_LanguageTests
    {
        /// <summary>
        /// A signal template used by two tests; it sets its result to true only when its argument
        /// is true.
        /// </summary>
        private const string c_SignalTemplate = "function s1 (b:boolean) : signal;\nbegin\n  if b = true then\n    s1 := true;\nend;";

        [Fact]
        public void TemplatesCompileIntoTheirItems()
        {
            C_Interpreter_Function rFunction = Compile("function x (b:boolean; i:integer) : real;\nvar\n  v : real;\nbegin\n  x := 0.0;\nend;");
            // A function returning real compiles to the base class itself, not a subclass, so the
            // exact type is checked.
            Assert.Equal(typeof(C_Interpreter_Function), rFunction.GetType());
            Assert.Equal("x", rFunction.FunctionName);
            // A return type of indicator gives an indicator item, and one of signal gives a signal
            // item.
            Assert.IsType<C_Interpreter_Indicator>(Compile("function i1 (b:boolean; i:integer) : indicator;\nvar\n  v : real;\nbegin\n  i1 := 1.0;\nend;"));
            Assert.IsType<C_Interpreter_Signal>(Compile(c_SignalTemplate));
        }

        [Fact]
        public void SyntaxErrorIsReportedWithLineAndColumn()
        {
            C_IndicatorParser pParser = C_IndicatorParser.CreateParser("function f : real;\nbegin\n  f := 1 +;\nend;");
            // On a syntax error the builder returns null, and the error stays in the parser.
            Assert.Null(C_Interpreter_FunctionPropertiesDlg.CreateStaticFromAST(pParser));
            Assert.Equal(1, pParser.ErrorCount);
            Privibex.Controls.C_Error rError = pParser.GetErrorArray()[0];
            Assert.Equal(3, rError.GetLine());
            // The unexpected semicolon is the eleventh character of "  f := 1 +;", counting from
            // one.
            Assert.Equal(11, rError.GetCol());

            // a parameter given to a built-in that takes none; a string as a first argument is none such
            pParser = C_IndicatorParser.CreateParser("Day (1) > 0 and Left ('abc', 2) = 'ab'");
            // Building the filter walks the parsed tree, and any errors the walk finds are added
            // to the parser's count.
            new C_FilterInterpreterExpression(pParser.expression().Tree, pParser);
            Assert.Equal(1, pParser.ErrorCount);
            // Column 6 is the 1 in "Day (1)", counted from one; Left with a string first argument
            // adds no error.
            Assert.Equal(6, pParser.GetErrorArray()[0].GetCol());
        }

        [Fact]
        public void LexerErrorIsReported()
        {
            C_IndicatorParser pParser = C_IndicatorParser.CreateParser("Close () @");
            pParser.expression();
            // The stray @ after a complete expression gives exactly one error.
            Assert.Equal(1, pParser.ErrorCount);
        }

        [Fact]
        public void ExpressionsFollowPrecedenceUnaryMinusFloatsAndComparisons()
        {
            Assert.Equal(7.0, Value("1 + 2 * 3", 0));
            Assert.Equal(9.0, Value("(1 + 2) * 3", 0));
            // Minus groups left to right: (2 - 3) - 4 is -5, whereas 2 - (3 - 4) would be 3.
            Assert.Equal(-5.0, Value("2 - 3 - 4", 0));
            // Unary minus applies to both factors: -2 times -1.5 is 3.
            Assert.Equal(3.0, Value("-2 * -1.5", 0));
            // Two integers divide to 2.5, so this is not integer division.
            Assert.Equal(2.5, Value("10 / 4", 0));
            Assert.Equal(0.01, Value("0.01", 0));
            // 1 < 2 and not (2 <= 1) is true, and or false keeps it true.
            Assert.True(Filter("1 < 2 and not (2 <= 1) or false", 0));
            // <> means not equal; both comparisons are false, so the result is false.
            Assert.False(Filter("1 <> 1 or 2 >= 3", 0));
        }

        [Fact]
        public void TradingSystemDefaultsEvaluate()
        {
            // Floor (10000.0 / Close ()) at a close of 16; false; the costs of 625 securities at 16
            Assert.Equal(625.0, Value("Floor (10000.0 / Close ())", 3));
            Assert.False(Filter("false", 3));
            Assert.True(double.IsNaN(Value("NaN", 3)));
            foreach (string rDefault in new[] { "SecurityCount ()", "Max (10.0, EnterCount () * EnterQuote () * 0.01)", "RelHigh (Close (), 8)" })
            {
                // These three are only parsed, which checks that they are valid expressions
                // without evaluating them.
                C_IndicatorParser pParser = C_IndicatorParser.CreateParser(rDefault);
                pParser.expression();
                Assert.Equal(0, pParser.ErrorCount);
            }
        }

        [Fact]
        public void SavedIndicatorsAndSignalsLoadBack()
        {
            // A unique base name in the temp folder; the .ind and .sig files made from it are
            // deleted in finally.
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "privibex-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The filter is true only if both save calls returned true.
                Assert.True(Filter("SaveIndicator (High (), '" + sFile + ".ind') and SaveSignal (NewHigh (Close (), 2), '" + sFile + ".sig')", 3));
                // Day 2's high equals its close of 14, since the fixture writes open, high, low
                // and close as the same value.
                Assert.Equal(14.0, Value("LoadIndicator ('" + sFile + ".ind')", 2));
                // a new high of two days from the third day on
                Assert.False(Filter("LoadSignal ('" + sFile + ".sig')", 1));
                Assert.True(Filter("LoadSignal ('" + sFile + ".sig')", 2));

                // a file that holds a type of another program is refused before that type is made
                Assert.Null(C_File.SaveReturnEx(sFile + ".ind", new System.Text.StringBuilder("14"), new C_VersionExtended(new C_Version(2, 0), "IndicatorValues", DateTime.Now), null));
                C_File pFile = new C_File();
                // Load refuses the file, returns null and keeps the reason in LastException; the
                // message is in German.
                Assert.Null(pFile.Load(sFile + ".ind", "IndicatorValues", 2));
                Assert.Equal("Die Datei " + sFile + ".ind hat ein unbekanntes Format.", pFile.LastException.Message);
            }
            finally
            {
                // File.Delete does not throw for a missing file, so the cleanup also works when a
                // save failed earlier.
                System.IO.File.Delete(sFile + ".ind");
                System.IO.File.Delete(sFile + ".sig");
            }
        }

        [Fact]
        public void ValueStoreKeepsValuesPerSecurity()
        {
            // Stores day 3's close of 16 under "wert" for TST, reads it back by symbol, counts one
            // entry and finds TST at index 1, so that index counts from one.
            Assert.True(Filter("ValueStore ('wert', Close ()) and ValueGet ('wert', 'TST') = 16 and ValueCount ('wert') = 1 and ValueSymbolGetByIndex ('wert', 1) = 'TST'", 3));
            // A symbol with nothing stored under the name gives NaN.
            Assert.True(double.IsNaN(Value("ValueGet ('wert', 'TSD')", 3)));
        }

        [Fact]
        public void UserFunctionsIndicatorsAndSignalsGiveTheirValues()
        {
            C_TradingSystemData pData = NewData();
            // For sum3 (3), s is 1 + 2 + 3 = 6; the while loop does not run, and since s = 6 the
            // result is 12.
            pData.GetTradingSystemUserItems().GetFunctionList().Append(Compile(
                "function sum3 (n : integer) : real;\nvar\n  i : integer;\n  s : real;\nbegin\n" +
                "  s := 0.0;\n  for i := 1 to n do\n    s := s + i;\n  while s > 100 do\n    s := s - 100;\n" +
                "  if s = 6 then\n    sum3 := s * 2\n  else\n    sum3 := s;\nend;"), 1);
            // up (Close ()) on day 2 is 14 + 1 = 15.
            pData.GetTradingSystemUserItems().GetIndicatorList().Append(Compile(
                "function up (a : indicator) : indicator;\nbegin\n  up := a + 1;\nend;"), 1);
            // above (Close (), 13) is false on day 1 with a close of 12 and true on day 2 with 14.
            pData.GetTradingSystemUserItems().GetSignalList().Append(Compile(
                "function above (a : indicator; limit : real) : signal;\nbegin\n  if a > limit then\n    above := true;\nend;"), 1);

            Assert.Equal(12.0, Value(pData, "sum3 (3)", 0));
            Assert.Equal(15.0, Value(pData, "up (Close ())", 2));
            Assert.False(Filter(pData, "above (Close (), 13)", 1));
            Assert.True(Filter(pData, "above (Close (), 13)", 2));
        }

        [Fact]
        public void NewBuiltInsComputeWhatTheirNamesSay()
        {
            // On day 3 the last three closes are 12, 14 and 16: the highest is 16 and the lowest
            // is 12.
            Assert.Equal(16.0, Value("HighValue (Close (), 3)", 3));
            Assert.Equal(12.0, Value("LowValue (Close (), 3)", 3));
            // One day back from day 3 is 14; three days back is day 0's 10.
            Assert.Equal(14.0, Value("Past (Close (), 1)", 3));
            Assert.Equal(10.0, Value("PastWithNaNs (Close (), 3)", 3));
            // The closes rise by 2 each day, so the regression slope over four days is 2.
            Assert.Equal(2.0, Value("LinearRegression_b (Close (), 4)", 3), 10);
            Assert.Equal(13.0, Value("Low () - 1", 2));
            Assert.True(Filter("Tolower ('AbC') = 'abc' and Toupper ('AbC') = 'ABC'", 0));
            // Left with a length past the end gives the whole string; Mid from position 5, counted
            // from one, gives "ef" even though 4 characters are asked for.
            Assert.True(Filter("Left ('abc', 5) = 'abc' and Mid ('abcdef', 5, 4) = 'ef'", 0));
        }

        [Fact]
        public void ItemSavedToABufferReadsBackEqual()
        {
            C_Interpreter_Function rFunction = Compile(c_SignalTemplate);
            C_MemorySerialisator pBuffer = new C_MemorySerialisator();
            // The buffer carries enough for the factory to rebuild the right subclass; writing the
            // copy again and comparing the buffers shows that nothing was lost.
            rFunction.TypeAndDataToBuffer(pBuffer);
            C_Interpreter_Function rCopy = C_Interpreter_FunctionFactory.GetNewInterpreter_Function(pBuffer.Reader);
            C_MemorySerialisator pCopyBuffer = new C_MemorySerialisator();
            rCopy.TypeAndDataToBuffer(pCopyBuffer);
            Assert.IsType<C_Interpreter_Signal>(rCopy);
            Assert.Equal(pBuffer, pCopyBuffer);
        }

        internal static C_Interpreter_Function Compile(string rText_)
        {
            C_IndicatorParser pParser = C_IndicatorParser.CreateParser(rText_);
            C_Interpreter_Function rFunction = C_Interpreter_FunctionPropertiesDlg.CreateStaticFromAST(pParser);
            // The count is checked after building, so a text with errors fails here instead of
            // passing a null on.
            Assert.Equal(0, pParser.ErrorCount);
            return rFunction;
        }

        internal static C_TradingSystemData NewData()
        {
            C_TradingSystemData pData = new C_TradingSystemData("Test");
            // A system named Test that holds only the fixture's symbol.
            pData.GetSecurities().InsertSecurity(C_ProgramFixture.Symbol);
            return pData;
        }

        internal static double Value(string rText_, int iDay_, bool bSystemTest_ = true)
        {
            return Value(NewData(), rText_, iDay_, bSystemTest_);
        }

        private static bool Filter(string rText_, int iDay_)
        {
            return Filter(NewData(), rText_, iDay_);
        }

        /// <summary> The back-test value "securities to buy" set to the text, linked and run for one day </summary>
        private static double Value(C_TradingSystemData rData_, string rText_, int iDay_, bool bSystemTest_ = true)
        {
            SetItem(rData_.GetTradingSystemValues(), 4, rText_, true);
            C_IndicatorSource pSource = Link(rData_, bSystemTest_);
            // Index 4, set above, is the item read here through GetEnterSecuritiesCountValue.
            return pSource.Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetEnterSecuritiesCountValue().GetDoubleValue(pSource, iDay_);
        }

        /// <summary> The back-test filter "enter long" set to the text, linked and run for one day </summary>
        private static bool Filter(C_TradingSystemData rData_, string rText_, int iDay_)
        {
            SetItem(rData_.GetTradingSystemValues(), 0, rText_, false);
            C_IndicatorSource pSource = Link(rData_);
            return pSource.Interpreter_Context.GetTradingSystemData().GetTradingSystemValues().GetEnterLongFilter().GetBoolValue(pSource, iDay_);
        }

        /// <summary> Links the system; its indicator source is a back-test's, or with bSystemTest_ false a chart's </summary>
        private static C_IndicatorSource Link(C_TradingSystemData rData_, bool bSystemTest_ = true)
        {
            C_Interpreter_Context pContext = new C_Interpreter_Context(null, rData_);
            // Link(true) must succeed; on failure the link errors are joined into the assertion
            // message.
            bool bLinked = pContext.Link(true);
            Assert.True(bLinked, string.Join(Environment.NewLine, pContext.GetLinkErrorList()));
            // The source takes the fixture's symbol from the quotes source, which reads the
            // MetaStock files the fixture wrote.
            C_IndicatorSource pSource = new C_IndicatorSource(pContext, bSystemTest_, C_QuotesSource.GetQuotesSource().GetSecurity(C_ProgramFixture.Symbol), 0);
            pSource.SetSecurityNumber(0, 1);
            return pSource;
        }

        /// <summary> Sets a back-test value's or filter's text as its editor does </summary>
        internal static void SetItem(C_TradingSystemValues rValues_, int iIndex_, string rText_, bool bValue_)
        {
            C_IndicatorParser pParser = C_IndicatorParser.CreateParser(rText_);
            ITree pTree = pParser.expression().Tree;
            Assert.Equal(0, pParser.ErrorCount);
            // The same tree becomes a value item or a filter item, depending on bValue_.
            C_Interpreter_Expression pItem = bValue_ ? (C_Interpreter_Expression)new C_ValueInterpreterExpression(pTree, pParser) : new C_FilterInterpreterExpression(pTree, pParser);
            pItem.SetInterpreterText(rText_);
            C_MemorySerialisator pBuffer = new C_MemorySerialisator();
            // Going through a buffer fills the system's existing child at iIndex_ instead of
            // replacing it.
            pItem.DataToBuffer(pBuffer);
            rValues_.m_Childs[iIndex_].GetTradingSystemItem().DataFromBuffer(pBuffer.Reader);
        }
    }
}
