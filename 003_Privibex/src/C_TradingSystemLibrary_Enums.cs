using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Linq;

namespace Privibex
{
    /// <summary>
    /// Columns of the trading results list
    /// </summary>
    internal enum E_TradingResultsColumn
    {
        ActionCol,
        DateCol,
        NameCol,
        MarketCol,
        SymbolCol,
        ProfitCol,
        MaxQuoteCol,
        MinQuoteCol,
        CountCol,
        CommentCol,
        QuoteCol,
        NoCol
    }
    [Flags]
    internal enum E_X_AxisLabeling
    {
        /// <summary> Draws one tick as per default</summary>
        Nothing = 0,

        /// <summary> Tick goes to top with a long label on date felt representaion, bottom empty</summary>
        DaysLongOnTop = 0x0001,

        /// <summary> Tick goes to top with a short label on date felt representaion, bottom empty</summary>
        DaysShortOnTop = 0x0002,

        /// <summary> Tick goes to top with a long name of weekly scale representation, bottom empty</summary>
        WeeksLongOnTop = 0x0004,

        /// <summary> Tick goes to top with a short name of weekly scale representation, bottom empty</summary>
        WeeksShortOnTop = 0x0008,

        /// <summary> Tick goes to top with a short label on monthly scale representation, bottom empty</summary>
        MonthsShortOnTop = 0x0010,
        YearsDown = 0x0020,
        MonthsDown = 0x0040
    }
    /// <summary> Different view styles for trading rules and signals</summary>
    [Serializable]
    internal enum E_ChartPenStyle
    {
        /// <summary> Draws a solid line </summary>
        Solid,

        /// <summary> Draws a dotted line </summary>
        Dot,

        /// <summary> Draws a dashed line</summary>
        Dash,

        /// <summary> Draws a line with alternating dashes and dots</summary>
        DashDot,

        /// <summary> Draws a line with alternating dashes and two dots </summary>
        DashDotDot,

        /// <summary> Draws a circle</summary>
        Circle,

        /// <summary> Draws nothing </summary>
        Invisible,
        VerticalLines
    }
    /// <summary> Specifies chart type used for Display</summary>
    internal enum E_ChartType
    {
        /// <summary> Bar chart</summary>
        Bar_Chart,

        /// <summary> Candlestick chart</summary>
        Candlestick_Chart
    }
    /// <summary> Describes the kind of mark that is drawn for trading signals</summary>
    [Serializable]
    internal enum E_SignalDrawType
    {
        /// <summary> Draws a circle </summary>
        Draw_Circle,

        /// <summary> Draws a cross</summary>
        Draw_Cross,

        /// <summary> Draws a vertical line</summary>
        Draw_VerticalLine,

        /// <summary> Draws a upward arrow</summary>
        Draw_UpArrow,

        /// <summary> Draws a downward arrow </summary>
        Draw_DownArrow
    }

    public enum E_Compare
    {
        /// <summary> == </summary>
        Equal,

        /// <summary> &gt;= </summary>
        GreaterOrEqual,

        /// <summary> &gt; </summary>
        Greater,

        /// <summary> &lt;= </summary>
        LittlerOrEqual,

        /// <summary> &lt; </summary>
        Littler,

        /// <summary> != </summary>
        NotEqual
    }

    /// <summary> Environment identifier of functions or indicator </summary>
    public enum E_FunctionEnvironment
    {
        NoEnvironment,

        /// <summary> The function is buildin funciton</summary>
        InternalItem           = 0x01,

        /// <summary> The function from the global customfile</summary>
        GlobalCustomItems      = 0x02,

        /// <summary> The function from a tradingsystems customfile</summary>
        TradingSystemUserItems = 0x03,

        /// <summary> The function is a tradingsystem nDaddin</summary>
        TradingSystemNETAddIn  = 0x04,

        /// <summary> The function is a global nDaddin</summary>
        GlobalNETAddIn         = 0x05
    }
    /// <summary> Enum identifier for interpreter errors and warnings as defined within the interpreter
    /// language definition</summary>
    internal enum E_InterpreterErrorEnvironment
    {
        /// <summary> No specified environment</summary>
        NotSpecified,

        /// <summary> Interpreter error occured in a indicator</summary>
        InIndicator,

        /// <summary> Interpreter error occured in a signal</summary>
        InSignal,

        /// <summary> Interpreter error occured in a function</summary>
        InFunction,

        /// <summary> Interpreter error ocurred in values</summary>
        InValues
    }
    /// <summary> Specifies if there was an error or just a warning to the interpreter issued</summary>
    internal enum E_InterpreterErrorLevel
    {
        /// <summary> Specifies that the message is a syntax error</summary>
        SyntaxError = 0,

        /// <summary> Specifies that the message is a warning</summary>
        SyntaxWarning = 100
    }
    /// <summary>
    /// All trading signal options are stored in a enumeration here
    /// </summary>
    public enum E_RuntimeSignalType
    {
        /// <summary> Enter long</summary>
        EnterLong_Signal,

        /// <summary> Close long</summary>
        CloseLong_Signal,

        /// <summary> Enter short</summary>
        EnterShort_Signal,

        /// <summary> Close short</summary>
        CloseShort_Signal
    }
    /// <summary>
    /// Search direction
    /// </summary>
    internal enum E_SearchDirection { SearchBack, SearchForward}
    /// <summary> Trading action identifier </summary>
    internal enum E_ShowTrade
    { 
        /// <summary> Shows the trade condition when the signal was true </summary>
        Trade_Left,

        /// <summary> Shows the trade calculation </summary>
        Trade_Center,

        /// <summary> Shows the trade outcome</summary>
        Trade_Right,

        /// <summary> Show no trade </summary>
        Trade_ShowNot
    }
    /// <summary> State of the chart tooltip</summary>
    internal enum E_ToolTipState
    {
        /// <summary> Timer is to be started with the next mouse move</summary>
        StartTimer,

        /// <summary> Timer is running</summary>
        TimerStarted,

        /// <summary> ToolTip is shown</summary>
        ToolTipVisible
    }
    /// <summary> Function of a trading system item editor</summary>
    internal enum E_TradingSystemItemEditorFunction
    {
        /// <summary> Edit an item</summary>
        EditItem,

        /// <summary> Edit a sub item</summary>
        EditSubItem,

        /// <summary> Create a new item</summary>
        CreateNewItem
    }
}
