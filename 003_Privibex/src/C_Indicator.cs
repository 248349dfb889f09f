/*
 * Custom indicator item that wraps one interpreter procedure call together with the source text it
 * came from and the source position. Every constructor creates the procedure-call absorber and
 * adds it to m_Childs, so the call is always reachable as a child. The parse-tree constructor
 * builds the call from the syntax tree, the buffer constructor reads it back through
 * DataFromBuffer, and the serialization constructor takes the stored call. Two separate
 * persistence paths exist: .NET serialization through GetObjectData, and the buffer pair
 * DataToBuffer/DataFromBuffer, which must read fields in the same order they are written.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Collections.Generic;

using Antlr.Runtime.Tree;

using Privibex.Resources;

namespace Privibex
{
    [Serializable]
    public sealed class C_Indicator : C_TradingSystemItem, ISerializable
    {
        private string m_InterpreterText;

        private S_LineCol m_LineCol;

        /// <summary>
        /// Holds the indicator's procedure call; both persistence paths reach the call through this
        /// absorber.
        /// </summary>
        private C_Interpreter_ProcedureCallAbsorber m_ProcedureCallAbsorber;

        /// <summary> Size and position of the properties dialog, kept while the program runs </summary>
        [NonSerialized]
        internal C_WindowSizeAndPosition mp_FormSizeAndPosition;

        /// <summary>
        /// Used by the buffer constructor, so that the absorber already exists when DataFromBuffer
        /// calls GetProcedureCall.
        /// </summary>
        private C_Indicator()
            : base(null, E_TradingSystemType.Custom_Indicator)
        {
            m_ProcedureCallAbsorber = new C_Interpreter_ProcedureCallAbsorber(this);
            m_Childs.Add(m_ProcedureCallAbsorber);
        }

        public C_Indicator(I_SerializeRead rBuffer_)
            : this()
        {
            DataFromBuffer(rBuffer_);
        }

        internal C_Indicator(ITree ast_, C_IndicatorParser rParser_)
             : base(null, E_TradingSystemType.Custom_Indicator)
        {
            // Records the source position of the parse-tree node for later messages.
            m_LineCol = new S_LineCol(ast_);
            m_ProcedureCallAbsorber = new C_Interpreter_ProcedureCallAbsorber(this, ast_, rParser_);
            m_Childs.Add(m_ProcedureCallAbsorber);
        }

        public C_Indicator(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
            m_InterpreterText = info_.GetString("m_InterpreterText");
            m_LineCol = (S_LineCol)info_.GetValue("m_LineCol", typeof(S_LineCol));
            // The key must match the one written in GetObjectData. The stored call is handed to a
            // new absorber, which is then registered as a child, as in the other constructors.
            m_ProcedureCallAbsorber = new C_Interpreter_ProcedureCallAbsorber(this, (C_Interpreter_ProcedureCall)info_.GetValue("m_Interpreter_ProcedureCall", typeof(C_Interpreter_ProcedureCall)));
            m_Childs.Add(m_ProcedureCallAbsorber);
        }

        #region ISerializable

        public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            base.GetObjectData(info_, context_);
            info_.AddValue("m_InterpreterText", m_InterpreterText);
            info_.AddValue("m_LineCol", m_LineCol);
            info_.AddValue("m_Interpreter_ProcedureCall", m_ProcedureCallAbsorber.GetInterpreter_ProcedureCall());
        }

        #endregion

        #region function calls

        internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            // Both parameters are ignored; this always opens the dialog for interpreter
            // indicators.
            C_IndicatorFromInterpreterPropertiesDlg.PropertiesDlg(this);
        }

        internal override C_TradingSystemItemFactory GetFactory()
        {
            return C_IndicatorFactory.GetFactory();
        }

        #endregion

        #region Properties

        #region ITradingSystemItem Members

        public C_Interpreter_ProcedureCall GetProcedureCall()
        {
            return m_ProcedureCallAbsorber.GetInterpreter_ProcedureCall();
        }

        #region Access to C_InterpreterExpression

        #region Reading

        /// <summary>
        /// Layout read by C_RuntimeIndicatorExpression: name, line and column, procedure call, text
        /// </summary>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            // Writes the name, position, call and text in that order; DataFromBuffer and readers
            // of this layout depend on the order.
            rBuffer_.Write(Name);
            m_LineCol.DataToBuffer(rBuffer_);
            GetProcedureCall().DataToBuffer(rBuffer_);
            rBuffer_.Write(m_InterpreterText);
        }

        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            // The name is assigned directly rather than through SetInterpreterText, so the stored
            // name is kept as it was written.
            m_Name = rBuffer_.ReadString();
            m_LineCol.DataFromBuffer(rBuffer_);
            GetProcedureCall().DataFromBuffer(rBuffer_);
            m_InterpreterText = rBuffer_.ReadString();
        }

        #endregion

        #region Interpreter members

        internal override String GetInterpreterText()
        {
            return m_InterpreterText;
        }

        internal override void SetInterpreterText(String rText_)
        {
            m_InterpreterText = rText_;
            // The name is the text flattened to one line. Environment.NewLine is replaced first,
            // then any lone "\n". For example, "a\r\nb\nc" becomes "a b c" on Windows. rText_ must
            // not be null, because Replace is called on it.
            m_Name = m_InterpreterText.Replace(Environment.NewLine, " ");
            m_Name = m_Name.Replace("\n", " ");
        }

        internal override List<C_TradingSystemItemAbsorber> GetChildList()
        {
            // Returns null instead of a list, so callers must handle null; the absorber is held
            // only in m_Childs.
            return null;
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
