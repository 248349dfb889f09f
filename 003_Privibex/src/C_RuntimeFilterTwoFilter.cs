/*
 * Runtime filter with two sub-expressions, read in order from the serialized buffer right after
 * the base data. Both are registered as children, so logic that walks m_Childs reaches them. Link
 * first runs the base linking, then requires each operand to return a boolean and reports an
 * interpreter error for each one that does not.
 */
namespace Privibex
{
	/// <summary>
	///  Zwei Filter (2-Operanden), Laufzeitgegenstück zu C_FilterTwoFilter.
	/// </summary>
	internal class C_RuntimeFilterTwoFilter : C_RuntimeFilter
	{
		private C_RuntimeExpression	m_FirstFilter;			// Erster Filter
		private C_RuntimeExpression	m_SecondFilter;			// Zweiter Filter

		#region Deserialisierung
		public C_RuntimeFilterTwoFilter(I_SerializeRead rBuffer_, E_TradingSystemType eKey_) : base(rBuffer_, eKey_)
		{
			m_FirstFilter	= C_ValueFactory.GetNewValueRuntime(rBuffer_);
			m_SecondFilter	= C_ValueFactory.GetNewValueRuntime(rBuffer_);

			// Als Childs bekanntgeben
			m_Childs.Add(m_FirstFilter);
			m_Childs.Add(m_SecondFilter);
		}
		#endregion Deserialisierung

		public override bool IsConstant()
		{
			return GetFirstFilter().IsConstant() && GetSecondFilter().IsConstant();
		}

		protected C_RuntimeExpression GetFirstFilter()
		{
			return m_FirstFilter;
		}

		protected C_RuntimeExpression GetSecondFilter()
		{
			return m_SecondFilter;
		}

		#region Verbindung
		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			// Once linked, later calls return the stored outcome without checking again or
			// reporting errors a second time.
			if(mb_IsLinked)
				return mb_LinkOK;

			bool returnValue = base.Link(rFunctionAndVariableList_);
			mb_LinkOK = false;

			if(returnValue)
			{
				// Both operands are checked even after the first one fails, so each non-boolean
				// operand produces its own error entry.
				foreach(C_RuntimeExpression rFilter in new C_RuntimeExpression[] { GetFirstFilter(), GetSecondFilter() })
				{
					if(!IsBooleanTyp(rFilter.ReturnType))
					{
						new C_Interpreter_Error(rFilter.GetLineCol(), Privibex.Resources.C_RM.GetString("IDS_NO_BOOL_EXPRESSION"), rFunctionAndVariableList_);
						returnValue = false;
					}
				}
			}

			mb_LinkOK = returnValue;
			return mb_LinkOK;
		}
		#endregion Verbindung
	}
}
