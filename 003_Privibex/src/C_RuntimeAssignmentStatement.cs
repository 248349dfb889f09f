/*
 * Runtime form of an assignment to a named variable. It is read from a buffer, then Link resolves
 * the name against the function and variable list and checks that the expression's type fits the
 * variable, reporting each problem as a C_Interpreter_Error. Execute needs a successful Link: it
 * evaluates the expression for a day, stores the result through the setter for the variable's
 * type, and wraps any failure with the statement's position.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	sealed class C_RuntimeAssignmentStatement : C_RuntimeStatement
	{
		string m_ID;
		C_RuntimeExpression m_Expression;
		S_LineCol m_LineCol ;
		C_RuntimeVariable mp_Variable ;

		//	constructors -----------------------------------------------------------------------------------------
		public C_RuntimeAssignmentStatement(I_SerializeRead rBuffer_)
		: base(rBuffer_, E_TradingSystemType.Assignment_Statement)
		{ mp_Variable = null ;
			// After what the base constructor consumes, the read order is the variable name, the
			// expression, then the line and column.
			m_ID = rBuffer_.ReadString() ;
			m_Expression = C_ValueFactory.GetNewValueRuntime(rBuffer_) ;
			m_LineCol.DataFromBuffer(rBuffer_) ;
			m_Childs.Add(m_Expression) ;
		}
		//	internal class functions -----------------------------------------------------------------------------
		public C_RuntimeVariable GetVariable()
		{	return mp_Variable ;
		}

		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{	bool ret = base.Link(rFunctionAndVariableList_) ;
			// Held false during linking, so the flag becomes true only once every check has
			// passed.
			mb_LinkOK = false ;
			mp_Variable = rFunctionAndVariableList_.GetVariable(m_ID) ;
			if(mp_Variable == null)
			{	string sInfo = string.Format(C_RM.GetString("IDS_LINKER_ERROR_VARIABLE_NOT_EXIST"), m_ID) ;
				new C_Interpreter_Error(m_LineCol, sInfo, rFunctionAndVariableList_) ;
				ret = false ;
			}
			else
			{	switch(mp_Variable.GetVarTyp())
				{	case E_VariableTyp.BooleanTyp :
					case E_VariableTyp.SignalTyp :
						// Boolean and signal variables accept only boolean expressions, and
						// integer, real and indicator variables accept any numeric type. String
						// variables need exactly a string expression, and other variable types
						// pass unchecked.
						if(C_Interpreter_Expression.IsBooleanTyp(m_Expression.ReturnType) == false)	// boolscher Typ
						{	string sInfo = string.Format(C_RM.GetString("IDS_VARIABLE_TERM_TYPE_MISSMATCH"), m_ID) ;
							new C_Interpreter_Error(m_LineCol, sInfo, rFunctionAndVariableList_) ;
							ret = false ;
						}
						break ;
					case E_VariableTyp.IntegerTyp :
					case E_VariableTyp.RealTyp :
					case E_VariableTyp.IndicatorTyp :
						if(C_Interpreter_Expression.IsNumericTyp(m_Expression.ReturnType) == false)	// numerischer Typ
						{	string sInfo = string.Format(C_RM.GetString("IDS_VARIABLE_TERM_TYPE_MISSMATCH"), m_ID) ;
							new C_Interpreter_Error(m_LineCol, sInfo, rFunctionAndVariableList_) ;
							ret = false ;
						}
						break ;
					case E_VariableTyp.StringTyp :
						if(m_Expression.ReturnType != E_VariableTyp.StringTyp)
						{	string sInfo = string.Format(C_RM.GetString("IDS_VARIABLE_TERM_TYPE_MISSMATCH"), m_ID) ;
							// Unlike the other cases, this error is placed at the expression's
							// position rather than the statement's.
							new C_Interpreter_Error(m_Expression.GetLineCol(), sInfo, rFunctionAndVariableList_) ;
							ret = false ;
						}
						break ;
				}
			}
			mb_LinkOK = ret ;
			return mb_LinkOK ;
		}
		
		// internal functions === === === === === === === === === === === === === === === === === === === === === =
		internal override void Execute(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{ base.Execute(rIndicatorSource_, iDayIndex_) ;
			try
			{	switch(mp_Variable.GetVarTyp())
				{	case E_VariableTyp.BooleanTyp :
						mp_Variable.SetBoolValue(rIndicatorSource_, m_Expression.GetBoolValue(rIndicatorSource_, iDayIndex_)) ;
						break ;
					case E_VariableTyp.IntegerTyp :
						mp_Variable.SetIntValue(rIndicatorSource_, m_Expression.GetIntValue(rIndicatorSource_, iDayIndex_)) ;
						break ;
					case E_VariableTyp.RealTyp :
						mp_Variable.SetDoubleValue(rIndicatorSource_, m_Expression.GetDoubleValue(rIndicatorSource_, iDayIndex_)) ;
						break ;
					case E_VariableTyp.IndicatorTyp :
						// Indicator and signal variables receive the expression itself, with the
						// day index, instead of an evaluated value.
						mp_Variable.SetIndicatorValue(rIndicatorSource_, iDayIndex_, m_Expression) ;
						break ;
					case E_VariableTyp.SignalTyp :
						mp_Variable.SetSignalValue(rIndicatorSource_, iDayIndex_, m_Expression) ;
						break ;
					case E_VariableTyp.StringTyp :
						mp_Variable.SetStringValue(rIndicatorSource_, m_Expression.GetStringValue(rIndicatorSource_, iDayIndex_)) ;
						break ;
				}
			}
			catch(Exception E_)
			{	string sInfo = string.Format(C_RM.GetString("IDS_BY_ASSIGNMENT_TO"), m_LineCol.mi_Line, m_LineCol.mi_Col, mp_Variable.GetVarName()) ;
				sInfo += Environment.NewLine + E_.Message ;
				throw new Exception(sInfo) ;
			}
		}
	}
}
