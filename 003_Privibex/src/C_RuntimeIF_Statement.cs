/*
 * Runtime if-statement read from a serialized buffer in this order: condition, then-branch, and a
 * flag that says whether an else-branch follows. Link accepts the statement only when the
 * condition has a boolean return type. Execute evaluates the condition for the given day index and
 * runs at most one branch.
 */
using System;

namespace Privibex
{
    internal sealed class C_RuntimeIF_Statement : C_RuntimeStatement
    {
        private C_RuntimeExpression m_Condition;
        private C_RuntimeStatement m_Then;
        private C_RuntimeStatement mp_ElseStatement;

        public C_RuntimeIF_Statement(I_SerializeRead rBuffer_)
            : base(rBuffer_, E_TradingSystemType.IF_Statement)
        {
            m_Condition = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_Then = C_Interpreter_StatementFactory.GetNewStatementRuntime(rBuffer_);
            m_Childs.Add(m_Condition);
            m_Childs.Add(m_Then);

            // When the flag is false, mp_ElseStatement stays null and is not added as a child.
            Boolean bReadElseStatement = rBuffer_.ReadBoolean();
            if (bReadElseStatement)
            {
                mp_ElseStatement = C_Interpreter_StatementFactory.GetNewStatementRuntime(rBuffer_);
                m_Childs.Add(mp_ElseStatement);
            }
        }

        public C_RuntimeExpression GetCondition()
        {
            return m_Condition;
        }

        public C_RuntimeStatement GetThenStatement()
        {
            return m_Then;
        }

        public C_RuntimeStatement GetElseStatement()
        {
            return mp_ElseStatement;
        }

        #region Overrides of C_InterpreterStatement

        #region Linking

        /// <summary>
        /// Keeps the base result but fails if the condition is not boolean. In that case an error
        /// is recorded at the condition's position, and false is returned even if the base link
        /// succeeded.
        /// </summary>
        public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
        {
            bool bRet = base.Link(rFunctionAndVariableList_);
            mb_LinkOK = false;

            if (!C_Interpreter_Expression.IsBooleanTyp(GetCondition().ReturnType))
            {
                S_LineCol lc = GetCondition().GetLineCol();
                String text = global::Privibex.Resources.C_RM.GetString("IDS_NO_BOOL_EXPRESSION");

                new C_Interpreter_Error(lc, text, rFunctionAndVariableList_);
                bRet = false;
            }

            mb_LinkOK = bRet;
            return mb_LinkOK;
        }

        #endregion

        #region Function calls

        /// <summary>
        /// Base execution runs first. When the condition is false and there is no else-branch,
        /// nothing more is done.
        /// </summary>
        internal override void Execute(C_IndicatorSource rIndicatorSource_, Int32 iDayIndex_)
        {
            base.Execute(rIndicatorSource_, iDayIndex_);

            if (GetCondition().GetBoolValue(rIndicatorSource_, iDayIndex_))
            {
                GetThenStatement().Execute(rIndicatorSource_, iDayIndex_);
            }
            else
            {
                if (mp_ElseStatement != null)
                {
                    GetElseStatement().Execute(rIndicatorSource_, iDayIndex_);
                }
            }       
        }

        #endregion

        #endregion

    }
}
