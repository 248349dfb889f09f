/*
 * Compares two runtime expressions read from a serialized buffer and, at link time, checks that
 * the operand types suit the comparison operator, reporting interpreter errors at the operand
 * positions.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
internal class C_RuntimeFilterValueValueCompare : C_RuntimeFilter
{
	private C_RuntimeExpression m_FirstValue;
	private E_Compare me_Compare;
	private C_RuntimeExpression m_SecondValue;

	public C_RuntimeFilterValueValueCompare(I_SerializeRead rBuffer_, E_TradingSystemType eKey_)
		: base(rBuffer_, eKey_)
	{
		// Reads the operator first and then the two operands; this must match the order in which
		// the buffer was written.
		me_Compare = (E_Compare)rBuffer_.ReadInt();
		m_FirstValue = C_ValueFactory.GetNewValueRuntime(rBuffer_);
		m_SecondValue = C_ValueFactory.GetNewValueRuntime(rBuffer_);
		// The operands are also added to the inherited child list, besides being kept in their own
		// fields.
		m_Childs.Add(m_FirstValue);
		m_Childs.Add(m_SecondValue);
	}
       
	public override bool IsConstant()
	{
		return (GetFirstValue().IsConstant() && GetSecondValue().IsConstant());
	}

	public C_RuntimeExpression GetFirstValue()
	{
		return m_FirstValue;
	}

	public C_RuntimeExpression GetSecondValue()
	{
		return m_SecondValue;
	}
	
	public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
	{
		// Once linked, the stored result is returned without repeating the checks or their errors.
		if (mb_IsLinked) return mb_LinkOK;
		bool bMatch = base.Link(rFunctionAndVariableList_);
		// Stays false until the checks below finish and store the final result.
		mb_LinkOK = false;
		if (bMatch)
		{
			switch (me_Compare)
			{
				case E_Compare.Equal:
				case E_Compare.NotEqual:
					// Equality needs both or neither operand to be boolean: bool against number
					// gives an error, while bool against bool passes. The same rule then applies
					// to strings.
					if ((C_RuntimeExpression.IsBooleanTyp(GetFirstValue().ReturnType)) ^ (C_RuntimeExpression.IsBooleanTyp(GetSecondValue().ReturnType)))
					{
						S_LineCol LineCol = GetFirstValue().GetLineCol();
						string rDescription = C_RM.GetString("IDS_NO_COMPARE_POSSIBLE");
						new C_Interpreter_Error(LineCol, rDescription, rFunctionAndVariableList_);
						bMatch = false;
					}
					else if (GetFirstValue().ReturnType == E_VariableTyp.StringTyp ^ GetSecondValue().ReturnType == E_VariableTyp.StringTyp)
					{
						S_LineCol LineCol = GetFirstValue().GetLineCol();
						string rDescription = C_RM.GetString("IDS_NO_COMPARE_POSSIBLE");
						new C_Interpreter_Error(LineCol, rDescription, rFunctionAndVariableList_);
						bMatch = false;
					}
					break;

				case E_Compare.GreaterOrEqual:
				case E_Compare.Greater:
				case E_Compare.LittlerOrEqual:
				case E_Compare.Littler:
					// Ordering comparisons need two numeric operands; each is checked separately
					// so every bad operand reports its own error at its own position.
					if (!C_RuntimeExpression.IsNumericTyp(GetFirstValue().ReturnType))
					{
						S_LineCol LineCol = GetFirstValue().GetLineCol();
						string rDescription = String.Format (C_RM.GetString("IDS_FIRST_OPERAND_NOT_NUMERIC"),1);
						new C_Interpreter_Error(LineCol, rDescription, rFunctionAndVariableList_);
						bMatch = false;
					}
					if (!C_RuntimeExpression.IsNumericTyp(GetSecondValue().ReturnType))
					{
						S_LineCol LineCol = GetSecondValue().GetLineCol();
						string rDescription = String.Format (C_RM.GetString("IDS_SECOND_OPERAND_NOT_NUMERIC"),1);
						new C_Interpreter_Error(LineCol, rDescription, rFunctionAndVariableList_);
						bMatch = false;
					}
					break;
			}
		}
		mb_LinkOK = bMatch;
		return mb_LinkOK;
		}

		}
}
