/*
 * Runtime while-loop read from a serialized buffer as a condition followed by a body statement.
 * Link requires the condition to have a boolean return type. Execute re-evaluates the condition
 * before each run of the body.
 */
using System;

namespace Privibex
{
    internal sealed class C_RuntimeWhileStatement : C_RuntimeStatement
    {
        private C_RuntimeExpression m_Condition;
        private C_RuntimeStatement m_Statement;

        public C_RuntimeWhileStatement(I_SerializeRead rBuffer_)
            : base(rBuffer_,E_TradingSystemType.While_Statement)
        {
            m_Condition = C_ValueFactory.GetNewValueRuntime(rBuffer_);
            m_Statement = C_Interpreter_StatementFactory.GetNewStatementRuntime(rBuffer_);
            m_Childs.Add(m_Condition);
            m_Childs.Add(m_Statement);
        }

        public C_RuntimeExpression GetCondition()
        {
            return m_Condition;
        }

        public C_RuntimeStatement GetStatement()
        {
            return m_Statement;
        }

        #region Overrides of Object

        #region Function calls

        /// <summary>
        /// The day index never changes inside the loop, so it ends only when the body's effects
        /// make the condition false. If the condition is false at the start, the body never runs.
        /// </summary>
        internal override void Execute(C_IndicatorSource rIndicatorSource_, Int32 iDayIndex_)
        {
            base.Execute(rIndicatorSource_, iDayIndex_);
            while (GetCondition().GetBoolValue(rIndicatorSource_, iDayIndex_))
            {
                GetStatement().Execute(rIndicatorSource_, iDayIndex_);
            }
        }

        #endregion

        #endregion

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
    }
}
