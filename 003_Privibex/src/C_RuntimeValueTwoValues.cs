/*
 * Base for two-operand runtime values. It reads two subexpressions after the base fields and
 * registers them as children. It counts as constant only when both operands are constant. During
 * linking it requires both operands to be numeric, except that a C_RuntimeValueValueAddValue with
 * two string operands is accepted.
 */
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	///  Zwei Wert (2-Operanden).
	/// </summary>
	internal class C_RuntimeValueTwoValues : C_RuntimeValue {
		internal C_RuntimeExpression	m_FirstValue;			// Erster Wert
		internal C_RuntimeExpression	m_SecondValue;			// Zweiter Wert

		#region constructor
		public C_RuntimeValueTwoValues(I_SerializeRead rBuffer_, E_TradingSystemType eKey_) : base(rBuffer_, eKey_) {
			// The first operand is read before the second; swapping the reads would swap the
			// operands.
			m_FirstValue	= C_ValueFactory.GetNewValueRuntime(rBuffer_);
			m_SecondValue	= C_ValueFactory.GetNewValueRuntime(rBuffer_);

			// Als Childs bekanntgeben
			m_Childs.Add(m_FirstValue);
			m_Childs.Add(m_SecondValue);
		}
		#endregion constructor
		#region methodes

		/// <summary>
		/// A single non-constant operand makes the whole value non-constant.
		/// </summary>
		public override bool	IsConstant() {
			if (GetFirstValue().IsConstant() && GetSecondValue().IsConstant())	{
				return true;
			}
			return false;
		}

		public C_RuntimeExpression GetFirstValue()	{
			return m_FirstValue;
		}

		public C_RuntimeExpression GetSecondValue() {
			return m_SecondValue;
		}

		// Algorithmus mita allem Vorgaengern verbinden und auf Validitaet pruefen
		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) {
			bool bResult = base.Link(rFunctionAndVariableList_);
			mb_LinkOK = false;
			// The string case needs both operands to be strings; a string mixed with a number
			// falls through to the numeric checks and fails on the string side.
			if ((this is C_RuntimeValueValueAddValue) && GetFirstValue().ReturnType == E_VariableTyp.StringTyp && GetSecondValue().ReturnType == E_VariableTyp.StringTyp) {
				mb_LinkOK = bResult;
				return mb_LinkOK;
			}

			// Ist das Argument numerisch ?
			if (!C_RuntimeExpression.IsNumericTyp(GetFirstValue().ReturnType)) {
				// Each operand is checked separately, so both can be reported at their own
				// positions in one pass.
				S_LineCol LineCol = GetFirstValue().GetLineCol();
				string ErrorMess = string.Format(C_RM.GetString("IDS_FIRST_OPERAND_NOT_NUMERIC"), 1);

				new C_Interpreter_Error(LineCol, ErrorMess, rFunctionAndVariableList_);
				bResult = false;
			}

			// Ist das Argument numerisch ?
			if (!C_RuntimeExpression.IsNumericTyp(GetSecondValue().ReturnType)) {
				S_LineCol LineCol = GetSecondValue().GetLineCol();
				string ErrorMess = string.Format(C_RM.GetString("IDS_SECOND_OPERAND_NOT_NUMERIC"), 1);

				new C_Interpreter_Error(LineCol, ErrorMess, rFunctionAndVariableList_);
				bResult = false;
			}

			// A failed base link also makes the result false, even when both operands are numeric.
			mb_LinkOK = bResult;
			return mb_LinkOK;
		}
		#endregion methodes
	}
}
