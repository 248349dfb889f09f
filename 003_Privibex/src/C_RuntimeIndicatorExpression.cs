/*
 * Holds an indicator expression read from a buffer: a display name, a source position, one
 * procedure call and an interpreter text. GetValues evaluates that call against an indicator
 * source. Link runs the base linking first and then checks that the call resolved to an indicator.
 * The outcome is stored, so later Link calls return it directly.
 */
using Privibex.Resources;

namespace Privibex {
    public sealed class C_RuntimeIndicatorExpression : C_RuntimeItem {
        private S_LineCol m_LineCol;
        private string m_InterpreterText;
        private C_RuntimeProcedureCall m_ProcedureCall;

        #region constructor
        public C_RuntimeIndicatorExpression(I_SerializeRead rBuffer_)
            : base(null, E_TradingSystemType.Custom_Indicator) {

            // Name kommt nur zur Anzeige.
            m_Name = rBuffer_.ReadString();
            // The read order here (name, position, procedure call, interpreter text) must match
            // the order in which the data was written.
            m_LineCol.DataFromBuffer(rBuffer_);

            m_ProcedureCall = new C_RuntimeProcedureCall(rBuffer_);
            m_InterpreterText = rBuffer_.ReadString();

            // The procedure call is registered as this item's only child.
            m_Childs.Add(m_ProcedureCall);
        }
        #endregion constructor
        #region methodes
        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_) {
            return GetProcedureCall().GetIndicatorValues(rIndicatorSource_);
        }

        public C_RuntimeProcedureCall GetProcedureCall() {
            return m_ProcedureCall;
        }

        // Algorithmus mit allen Vorgaengern verbinden und auf Validitaet pruefen
        public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) {
            // If mb_IsLinked is already set, the stored result is returned without running the
            // indicator check again.
            if (mb_IsLinked) {
                return mb_LinkOK;
            }
            bool bResult = base.Link(rFunctionAndVariableList_);

            // Cleared during the check and set to the final result below.
            mb_LinkOK = false;

            // Pruefen, ob der Name auch wirklich zu einem Indikator geht
            if (bResult && (!(GetProcedureCall().GetFunction() is C_RuntimeIndicator))) {
                // A name that resolves to some other function kind is reported at the call's
                // position with the call's ID, and the link fails.
                S_LineCol LineCol = GetProcedureCall().GetLineCol();
                string ErrorMess = string.Format(C_RM.GetString("IDS_NO_INDICATOR"), GetProcedureCall().GetID());
                // The error object is created with the function list and is not kept here.
                new C_Interpreter_Error(LineCol, ErrorMess, rFunctionAndVariableList_);
                bResult = false;
            }
            mb_LinkOK = bResult;
            return mb_LinkOK;
        }
        #endregion methodes
    }
}
