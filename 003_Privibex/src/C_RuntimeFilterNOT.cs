/*
 * Runtime NOT filter that reads one sub-expression from the buffer, registers it as its only child
 * and returns its negated truth value. It counts as constant whenever the child does.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	internal sealed class C_RuntimeFilterNOT : C_RuntimeFilter
	{											  
		C_RuntimeExpression m_Filter;

		#region Deserialisierung
		public C_RuntimeFilterNOT(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Filter_NOT)
		{							 		
			// The child expression is read directly after the base data, so the writer must store
			// it in that position.
			m_Filter = C_ValueFactory.GetNewValueRuntime(rBuffer_);
			m_Childs.Add(m_Filter);
		}
		#endregion Deserialisierung

		public override bool IsConstant()
		{
			return GetFilter().IsConstant();
		}

		public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			//Negiert den Wahrheitswert des untergeordneten Filters
			return !GetFilter().GetBoolValue(rIndicatorSource_, iDayIndex_);
		}

		public C_RuntimeExpression GetFilter()
		{
			return m_Filter;
		}
  		#region Verbindung
		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			// Linking is done once; later calls return the stored result.
			if(mb_IsLinked)
				return mb_LinkOK;
			
			bool returnValue = base.Link(rFunctionAndVariableList_);
			mb_LinkOK = false;

			if(returnValue)
			{
				// The child must return a Boolean. Otherwise an error is recorded at the child's
				// line and column and the link fails.
				if(!IsBooleanTyp(GetFilter().ReturnType))
				{
					S_LineCol lineCol = GetFilter().GetLineCol();
					string pMessage = Privibex.Resources.C_RM.GetString("IDS_NO_BOOL_EXPRESSION");
					new C_Interpreter_Error(lineCol, pMessage, rFunctionAndVariableList_);
					returnValue = false;
				}
			}

			mb_LinkOK = returnValue;
			return mb_LinkOK;
		}
		#endregion Verbindung
	}
}
