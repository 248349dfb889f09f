using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Privibex
{
    /// <summary> Array containing Quote Data </summary>
    internal struct S_Quote
    {
        /// <summary> Is this Quote valid, meaning does it contain actual trading data?</summary>
        public bool mb_Valid;

        /// <summary> Open value </summary>
        public double md_Open;

        /// <summary> High value </summary>
        public double md_High;

        /// <summary> Low value </summary>
        public double md_Low;

        /// <summary> Volume value </summary>
        public double md_Volume;

        /// <summary> Close value </summary>
        public double md_Close;
    }
    /// <summary>
    /// Describes what real data a quote holds.
    /// </summary>
    public enum KursTyp
    {        
        /// <summary> Unknown</summary>
        ktUnbekannt = 0x00,
        /// <summary> Open </summary>
        ktEroeffnung = 0x01,
        /// <summary> High </summary>
        ktHoch = 0x02,
        /// <summary> Low </summary>
        ktTief = 0x03,
        /// <summary> Volume </summary>
        ktVolumen = 0x04,
        /// <summary> Close </summary>
        ktSchluss = 0x05,
        /// <summary> Open in millions </summary>
        ktEroeffnungML = 0x09,
        /// <summary> High in millions </summary>
        ktHochML = 0x0a,
        /// <summary> Low in millions </summary>
        ktTiefML = 0x0b,
        /// <summary> Volume in millions </summary>
        ktVolumenML = 0x0c,
        /// <summary> Close in millions </summary>
        ktSchlussML = 0x0d,
        /// <summary> Open in thousands </summary>
        ktEroeffnungOL = 0x11,
        /// <summary> High in thousands </summary>
        ktHochOL = 0x12,
        /// <summary> Low in thousands </summary>
        ktTiefOL = 0x13,
        /// <summary> Volume in thousands </summary>
        ktVolumenOL = 0x14,
        /// <summary> Close in thousands </summary>
        ktSchlussOL = 0x15,
    };
    /// <summary> A generic delegate type to be used with menuitem events</summary>
    public delegate void MenuDelegate();
    /// <summary> A MetaStock quote value, readable either as raw 32 bit integer or as 32 bit float</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct S_MetaStockQuote
    {
        /// <summary> Integer IEEE type </summary>
        [FieldOffset(0)]
        public UInt32 m_UInt;

        /// <summary> Float IEEE type </summary>
        [FieldOffset(0)]
        public float m_Float;
    }
    /// <summary> The identifier of a variable's type</summary>
    public enum E_VariableTyp
    {
        /// <summary> A boolean variable</summary>
        BooleanTyp,

        /// <summary> An integer variable</summary>
        IntegerTyp,

        /// <summary> A real variable</summary>
        RealTyp,

        /// <summary> An indicator variable</summary>
        IndicatorTyp,

        /// <summary> A signal variable</summary>
        SignalTyp,

        /// <summary> A string variable</summary>
        StringTyp,

        /// <summary> Kinds without a value type of their own</summary>
        NoTyp,
        VariableTyp,
        VarTyp,
        InterpreterTyp,
        ConstTyp
    }
    /// <summary> Used to specify the kind of signal</summary>
    [Serializable]
    public enum E_TradingSignal { EnterLong, EnterLongAtEnd, CloseLong, EnterShort, EnterShortAtEnd, CloseShort, CloseLongAtEnd, CloseShortAtEnd, NoTradingSignal }
    /// <remarks>This constitutes the trading system's internal object type classification system. It is the way that a trading system
    /// item knows what type each object is in the tree. Gaps of one million are left between classifications to allow for additional
    /// indicator and signal escape types</remarks>
    public enum E_TradingSystemType
    {
        /// <summary> Any object not stored in this list</summary>
        InvalidTradingSystemItem = 0,

        /// <summary> Any trading system's constant value is an value</summary>
        Const_Value = 1,

        /// <summary> Enter quote value is an value</summary>
        EnterQuote_Value,

        /// <summary> Value factor value is an value</summary>
        ValueFactor_Value,

        /// <summary> Value add value value is an value</summary>
        ValueAddValue_Value,

        /// <summary> Value divide value value is an value</summary>
        ValueDivValue_Value,

        /// <summary> Value substract value value is an value</summary>
        ValueSubValue_Value,

        /// <summary> Variable value is an value</summary>
        Variable_Value,

        /// <summary> Day value is an value</summary>
        Day_Value,

        /// <summary> Month value is an value</summary>
        Month_Value,

        /// <summary> Year value is an value</summary>
        Year_Value,

        /// <summary> Date value is an value</summary>
        Date_Value,

        /// <summary> Entry count value is an value</summary>
        EnterCount_Value,

        /// <summary> Leave quote value is an value</summary>
        LeaveQuote_Value,

        /// <summary> Leave count value is an value</summary>
        LeaveCount_Value,

        /// <summary> Function call 'value' is value</summary>
        FunctionCall_Value,

        /// <summary> Interpreter "directly" is value</summary>
        InterpreterExpression_Value,

        /// <summary> Nan value is an value</summary>
        NAN_Value,

        /// <summary> Integer value value is an value</summary>
        Integer_Value,

        /// <summary> True value is an value</summary>
        TRUE_Value,

        /// <summary> False value is an value</summary>
        FALSE_Value,

        /// <summary> String value is an value</summary>
        String_Value,

        /// <summary> Or filter is a logical filter</summary>
        Filter_OR = 1000000,

        /// <summary> And filter is a logical filter</summary>
        Filter_AND,

        /// <summary> Not filter is a logical filter</summary>
        Filter_NOT,

        /// <summary> ValueValueCompare filter is a logical filter</summary>
        Filter_ValueValueCompare,

        /// <summary> True filter is a logical filter</summary>
        Filter_True,

        /// <summary> False filter is a logical filter</summary>
        Filter_False,

        /// <summary> FunctionCall filter is a logical filter</summary>
        Filter_FunctionCall,

        /// <summary> Expression filter is a logical filter</summary>
        Filter_Expression,

        /// <summary> FromVariable filter is a logical filter</summary>
        Filter_FromVariable,

        /// <summary> Isnan filter is a logical filter</summary>
        Filter_IsNan,

        /// <summary> Littler filter is a logical filter</summary>
        Filter_Littler,

        /// <summary> LittlerEqual filter is a logical filter</summary>
        Filter_LittlerEqual,

        /// <summary> Equal filter is a logical filter</summary>
        Filter_Equal,

        /// <summary> GreaterEqual filter is a logical filter</summary>
        Filter_GreaterEqual,

        /// <summary> Greater filter is a logical filter</summary>
        Filter_Greater,

        /// <summary> NotEqual filter is a logical Filter</summary>
        Filter_NotEqual,

        /// <summary> Quotes ChartAdjustments is a ChartAdjustment</summary>
        Quotes_ChartAdjustments = 2000000,

        /// <summary> Signal ChartAdjustments is a ChartAdjustment</summary>
        Signal_ChartAdjustments,

        /// <summary> Indicator ChartAdjutments is a ChartAdjustment</summary>
        Indicator_ChartAdjutments,
        
        /// <summary> CustomIndicator indicators are indicators </summary>
        Custom_Indicator = 3000000,
        
        /// <summary> CustomSignal indicators are signals </summary>
        Custom_Signal = 4000000,
        
        /// <summary> Value in base folder</summary>
        TradingSystemValue = 5000000,
        
        /// <summary> Assignment is a statement </summary>
        Assignment_Statement = 6000000,
        
        /// <summary> Control Structures: Compound statement. </summary>
        Compound_Statement,
        
        /// <summary> Control Structures: IF statement. </summary>
        IF_Statement,
        
        /// <summary> Function Call is a statement. Functions without return value </summary>
        Procedure_Call,
        
        /// <summary> While loop is a statement </summary>
        While_Statement,
        
        /// <summary> Empty command is a statement </summary>
        Empty_Statement,
        
        /// <summary> For statement is a statement </summary>
        For_Statement,
        
        /// <summary> UserItems is a organizational unit</summary>
        TradingSystemUserItems = 7000000,

        /// <summary> ChartAdjustmentsSplitterProps is a organizational unit</summary>
        ChartAdjustmentsSplitterProps,
        
        /// <summary> ChartAdjustmentsList is a organizational unit</summary>
        ChartAdjustmentsList,
        
        /// <summary> TradingSystemData is a organizational unit</summary>
        TradingSystemData,
        
        /// <summary> Interpreter_VariableList is a organizational unit</summary>
        Interpreter_VariableList,
        
        /// <summary> ChartAdjustments is a organizational unit</summary>
        ChartAdjustments,
        
        /// <summary> NetADDIn is a organizational unit</summary>
        NetADDIn,
        
        /// <summary> Interpreter_VariableGlobalList is a organizational unit</summary>
        Interpreter_VariableGlobalList,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_Boolean = 8000000,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_Integer,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_Real,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_Indicator,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_Signal,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_String,
        
        /// <summary> Interpreter_Variable is a variable</summary>
        Variable_Var,
        
        /// <summary> Interpreter_Function is a function</summary>
        Interpreter_Function = 9000000,
        
        /// <summary> Interpreter_Indicator is an indicator</summary>
        Interpreter_Indicator,
        
        /// <summary> Interpreter_Signal is a signal</summary>
        Interpreter_Signal,
        
        /// <summary> Local list of local functions and indicators</summary>
        Interpreter_FunctionList,

        /// <summary> Local list of local indicatorus</summary>
        Interpreter_IndicatorList,
        
        /// <summary> Local list of local signals</summary>
        Interpreter_SignalList,

        /// <summary> Allows user to configure all output columns for each trading result</summary>
        TradingResultsConfig = 10000000
    }
}
