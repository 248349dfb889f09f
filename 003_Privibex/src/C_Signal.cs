/*
 * Custom signal item made of one interpreter procedure call, held in an absorber that is its only
 * child, plus the signal's source text. The private constructor creates an empty absorber. The
 * buffer constructor relies on it and then reads into the call that absorber holds. The tree and
 * .NET deserialization constructors build the absorber from a parse tree or from a restored call.
 * Setting the source text also sets the display name.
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
    public sealed class C_Signal : C_TradingSystemItem, ISerializable
    {
        /// <summary>
        /// Not set by the tree constructor, so it stays null there until SetInterpreterText or a
        /// load assigns it.
        /// </summary>
        private string m_InterpreterText;

        private C_Interpreter_ProcedureCallAbsorber m_ProcedureCallAbsorber;

        private C_Signal()
            : base(null, E_TradingSystemType.Custom_Signal)
        {
            m_ProcedureCallAbsorber = new C_Interpreter_ProcedureCallAbsorber(this);
            m_Childs.Add(m_ProcedureCallAbsorber);
        }

        public C_Signal(I_SerializeRead rBuffer_)
            : this()
        {
            // The chained constructor must have created the absorber first, because DataFromBuffer
            // reads into the call it holds.
            DataFromBuffer(rBuffer_);
        }

        internal C_Signal(ITree ast_, C_IndicatorParser rParser_)
             : base(null, E_TradingSystemType.Custom_Signal)
        {
            m_ProcedureCallAbsorber = new C_Interpreter_ProcedureCallAbsorber(this, ast_, rParser_);
            m_Childs.Add(m_ProcedureCallAbsorber);
        }

        public C_Signal(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
            m_InterpreterText = info_.GetString("m_InterpreterText");
            // Restores the call under the key that GetObjectData writes.
            m_ProcedureCallAbsorber = new C_Interpreter_ProcedureCallAbsorber(this, (C_Interpreter_ProcedureCall)info_.GetValue("m_Interpreter_ProcedureCall", typeof(C_Interpreter_ProcedureCall)));
            m_Childs.Add(m_ProcedureCallAbsorber);
        }

        #region ISerializable

        public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            base.GetObjectData(info_, context_);
            info_.AddValue("m_InterpreterText", m_InterpreterText);
            info_.AddValue("m_Interpreter_ProcedureCall", m_ProcedureCallAbsorber.GetInterpreter_ProcedureCall());
        }

        #endregion

        #region function calls

        internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            C_SignalFromInterpreterPropertiesDlg.PropertiesDlg(this);
        }

        internal override C_TradingSystemItemFactory GetFactory()
        {
            return C_SignalFactory.GetFactory();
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
        /// Writes name, procedure call and text. DataFromBuffer reads them back in the same order.
        /// </summary>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            rBuffer_.Write(Name);
            GetProcedureCall().DataToBuffer(rBuffer_);
            rBuffer_.Write(m_InterpreterText);
        }

        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            m_Name = rBuffer_.ReadString();
            GetProcedureCall().DataFromBuffer(rBuffer_);
            m_InterpreterText = rBuffer_.ReadString();
        }

        #endregion

        #region Interpreter members

        internal override String GetInterpreterText()
        {
            return m_InterpreterText;
        }

        /// <summary>
        /// The name is the text put on one line. Platform line breaks are replaced first and any
        /// remaining "\n" afterwards, so "x\ny" becomes the name "x y".
        /// </summary>
        internal override void SetInterpreterText(String rText_)
        {
            m_InterpreterText = rText_;
            m_Name = m_InterpreterText.Replace(Environment.NewLine, " ");
            m_Name = m_Name.Replace("\n", " ");
        }

        /// <summary>
        /// Returns null rather than a list.
        /// </summary>
        internal override List<C_TradingSystemItemAbsorber> GetChildList()
        {
            return null;
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }
}
