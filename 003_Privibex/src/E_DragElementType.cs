/*
 * Holds two enums. E_DragElementEditorFunction selects how an element editor behaves, and
 * E_DragElementType tags each kind of drag element. The element kinds sit in numeric bands, so the
 * category can be read from the value: value elements start at 0, filters at 1000000, chart
 * adjustments at 2000000, custom indicators at 3000000, custom signals at 4000000, trading system
 * values at 5000000, statements at 6000000, containers at 7000000, interpreter variables at
 * 8000000, interpreter functions at 9000000 and the trading results configuration at 10000000.
 */
using System.Windows.Forms;
namespace Privibex
{
    /// <summary>
    /// Represents how the Drag Element Editor sholud behave 
    /// </summary>
    internal enum E_DragElementEditorFunction
    {
        /// <summary>
        /// The three modes are editing an existing item, editing a sub item and creating a new
        /// item.
        /// </summary>
        EditItem
        ,EditSubItem
        ,CreateNewItem
    };

    /// <summary>
    /// A member without an explicit value is one more than the member before it. So
    /// Assignment_Statement=6000000 makes For_Statement 6000006, and Filter_NotEqual is 1000015.
    /// TradingResultsConfig is 10000000 even though it is listed before Custom_Indicator.
    /// </summary>
    public enum E_DragElementType
    {
        #region User Elements
        #region Value Elements
        /// <summary>
        /// InvalidDragElement is 0, so Const_Value is 1 and String_Value is 21.
        /// </summary>
        InvalidDragElement
        ,Const_Value
        ,EnterQuote_Value
        ,ValueFactor_Value
        ,ValueAddValue_Value
        ,ValueDivValue_Value
        ,ValueSubValue_Value
        ,Variable_Value
        ,Day_Value
        ,Month_Value
        ,Year_Value
        ,Date_Value
        ,EnterCount_Value
        ,LeaveQuote_Value
        ,LeaveCount_Value
        , FunctionCall_Value
        , InterpreterExpression_Value
        , NAN_Value
        , Integer_Value
        , TRUE_Value
        , FALSE_Value
        , String_Value
        #endregion
        #region Filter Elements

        ,Filter_OR= 1000000
        ,Filter_AND
        ,Filter_NOT
        ,Filter_ValueValueCompare
        ,Filter_True
        ,Filter_False
        ,Filter_FunctionCall
        ,Filter_Expression
        ,Filter_FromVariable
        ,Filter_IsNan
        ,Filter_Littler
        ,Filter_LittlerEqual
        ,Filter_Equal
        ,Filter_GreaterEqual
        ,Filter_Greater
        ,Filter_NotEqual

        #endregion


        #region Charting Elements
        ,Quotes_ChartAdjustments=2000000  
        ,Signal_ChartAdjustments
        ,Indicator_ChartAdjutments
        #endregion
        #region Trading System Elements
        ,TradingResultsConfig=10000000
        ,Custom_Indicator=3000000
        ,Custom_Signal=4000000
        ,TradingSystemValue=5000000
        ,Assignment_Statement=6000000
        ,Compound_Statement
        ,IF_Statement
        ,Procedure_Call
        ,While_Statement
        ,Empty_Statement
        ,For_Statement
        #endregion
        #region Container Elemente
        ,TradingSystemUserElements=7000000
        ,ChartAdjustmentsSplitterProps
        ,ChartAdjustmentsList=7000002
        ,TradingSystemData=7000003
        ,Interpreter_VariableList
        ,ChartAdjustments
        ,NetADDIn=7000006
        ,Interpreter_VariableGlobalList=7000007
        #endregion
        #endregion

        #region Interpreter Elements
        #region Variable Elements
        ,Variable_Boolean=8000000
        , Variable_Integer = 8000001
        , Variable_Real = 8000002
        , Variable_Indicator = 8000003
        , Variable_Signal = 8000004
        , Variable_String = 8000005
        , Variable_Var = 8000006
        #endregion
        #region Function Elements
        ,Interpreter_Function=9000000
        ,Interpreter_Indicator
        ,Interpreter_Signal
        ,Interpreter_FunctionList
        ,Interpreter_IndicatorList
        ,Interpreter_SignalList
        #endregion

        #endregion

    };

}
