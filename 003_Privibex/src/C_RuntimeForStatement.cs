/*
 * Runtime for loop that is read from a buffer, linked by name to an integer loop variable, and
 * then run counting up or down between two integer expressions. Link must run before Execute,
 * because Execute uses the variable that Link resolves. The two bound expressions and the body are
 * kept as children in the order initial, final, body.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	internal sealed class C_RuntimeForStatement : C_RuntimeStatement
	{
		/// <summary>
		/// Name of the loop variable; it is resolved against the function-and-variable list at link
		/// time.
		/// </summary>
		string m_ID;
		C_RuntimeVariable mp_Variable;

		//Initialwert
		C_RuntimeExpression m_InitialExpression;
		//Endwert
		C_RuntimeExpression m_FinalExpression;

		C_RuntimeStatement m_Statement;

		//auf- oder abwärts laufend
		bool mb_TO;
		S_LineCol m_LineCol;

		#region  Deserialisierung
		/// <summary>
		/// Fields are read in a fixed order: name, position, initial value, direction flag, final
		/// value, body. The writer must use the same order.
		/// </summary>
		public C_RuntimeForStatement(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.For_Statement)
		{
			//ID
			m_ID = rBuffer_.ReadString();
			//Zeile und Spalte     
			m_LineCol.DataFromBuffer(rBuffer_);
			//Initialwert
			m_InitialExpression = C_ValueFactory.GetNewValueRuntime(rBuffer_);

			//Aufwärts
			mb_TO = rBuffer_.ReadBoolean(); // == "to"
			//Endwert
			m_FinalExpression = C_ValueFactory.GetNewValueRuntime(rBuffer_);
	
			//Statement
			m_Statement = C_Interpreter_StatementFactory.GetNewStatementRuntime(rBuffer_);
		
			//bestimmen
			m_Childs.Add(m_InitialExpression);
			m_Childs.Add(m_FinalExpression);
			m_Childs.Add(m_Statement);
		}
		#endregion Deserialisierung

		public C_RuntimeExpression GetInitialExpression()
		{
			return m_InitialExpression;
		}

		public C_RuntimeExpression GetFinalExpression()
		{
			return m_FinalExpression;
		}

		public C_RuntimeStatement GetStatement()
		{
			return m_Statement;
		}

  		#region  Verbindung
		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			bool returnValue = base.Link(rFunctionAndVariableList_);

			mb_LinkOK = false;

			// An unknown name records one error and skips the type checks. For an integer variable
			// both bounds are checked separately, so both can be reported in one pass.
			mp_Variable = rFunctionAndVariableList_.GetVariable(m_ID);

			if(mp_Variable == null)
			{
				string pMessage = String.Format(Privibex.Resources.C_RM.GetString("IDS_LINKER_ERROR_VARIABLE_NOT_EXIST"), m_ID);
				new C_Interpreter_Error(m_LineCol, pMessage, rFunctionAndVariableList_);
				returnValue = false;
			}
			else 
			{
				E_VariableTyp typ = mp_Variable.GetVarTyp();
				if(typ == E_VariableTyp.IntegerTyp)
				{
					if(!C_Interpreter_Expression.IsNumericTyp(GetInitialExpression().ReturnType))
					{					
						string pMessage = String.Format(Privibex.Resources.C_RM.GetString("IDS_VARIABLE_TERM_TYPE_MISSMATCH"), m_ID);
						new C_Interpreter_Error(GetInitialExpression().GetLineCol(), pMessage, rFunctionAndVariableList_);
						returnValue = false;
					}
					if(!C_Interpreter_Expression.IsNumericTyp(GetFinalExpression().ReturnType))
					{					
						string pMessage = String.Format(Privibex.Resources.C_RM.GetString("IDS_VARIABLE_TERM_TYPE_MISSMATCH"), m_ID);
						new C_Interpreter_Error(GetFinalExpression().GetLineCol(), pMessage, rFunctionAndVariableList_);
						returnValue = false;
					}
				}	  
				else 
				{
					string pMessage = String.Format(Privibex.Resources.C_RM.GetString("IDS_VARIABLE_NOT_INTEGER"), m_ID);
					new C_Interpreter_Error(m_LineCol, pMessage, rFunctionAndVariableList_);
					returnValue = false;
				}
			}

			mb_LinkOK = returnValue;
			return mb_LinkOK;
		}
		#endregion Verbindung

		#region    Ausführung
		internal override void Execute(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			//Aufwärtsschleife
			if(mb_TO)
			{										 										   									
				// Counting up: for example, initial 1 and final 3 run the body for 1, 2 and 3 and
				// leave the variable at 4. If the initial value exceeds the final value, the body
				// never runs but the variable is still set.
				mp_Variable.SetIntValue(rIndicatorSource_, GetInitialExpression().GetIntValue(rIndicatorSource_, iDayIndex_));
				// The final expression and the variable are read again on every pass, so a body
				// that changes either one changes the number of passes.
				while(mp_Variable.GetIntValue(rIndicatorSource_, iDayIndex_) <= GetFinalExpression().GetIntValue(rIndicatorSource_, iDayIndex_))
				{
					GetStatement().Execute(rIndicatorSource_, iDayIndex_);
					mp_Variable.SetIntValue(rIndicatorSource_, mp_Variable.GetIntValue(rIndicatorSource_, iDayIndex_) + 1);
				}
			}
			//Abwärtsschleife
			else
			{					  
				// Counting down mirrors the up case: 3 down to 1 runs the body for 3, 2 and 1 and
				// leaves the variable at 0.
				mp_Variable.SetIntValue(rIndicatorSource_, GetInitialExpression().GetIntValue(rIndicatorSource_, iDayIndex_));
				while(mp_Variable.GetIntValue(rIndicatorSource_, iDayIndex_) >= GetFinalExpression().GetIntValue(rIndicatorSource_, iDayIndex_))
				{
					GetStatement().Execute(rIndicatorSource_, iDayIndex_);
					mp_Variable.SetIntValue(rIndicatorSource_, mp_Variable.GetIntValue(rIndicatorSource_, iDayIndex_) - 1);
				}
			}
		}
		#endregion Ausführung
	}
}
