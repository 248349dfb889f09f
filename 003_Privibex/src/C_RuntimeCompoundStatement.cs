/*
 * Keeps an ordered list of child statements and runs them in sequence. Children come from Add or,
 * when deserialized, from a leading count followed by that many factory-built statements. Execute
 * runs the base step first, then every child for the same day index.
 */
using System;

using Antlr.Runtime.Tree;

namespace Privibex
{
	internal sealed class C_RuntimeCompoundStatement : C_RuntimeStatement
	{
		public C_RuntimeCompoundStatement()
			: base(E_TradingSystemType.Compound_Statement)
		{
		}

		public C_RuntimeCompoundStatement(I_SerializeRead rBuffer_)
			: base(rBuffer_, E_TradingSystemType.Compound_Statement)
		{
			// Statement inside the Compound_Statement
			Int32 aStatementCount = rBuffer_.ReadInt();
			for (int i = 0; i < aStatementCount; ++i)
				m_Childs.Add((C_RuntimeItem)C_Interpreter_StatementFactory.GetNewStatementRuntime(rBuffer_));
		}

		internal override void Execute(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			base.Execute(rIndicatorSource_, iDayIndex_);
			// Children run in insertion order, so later statements see earlier ones' effects.
			for (int i = 0; i < m_Childs.Count; i++)
				m_Childs[i].Execute(rIndicatorSource_, iDayIndex_);
		}

		public void Add(C_RuntimeStatement rStatement_)
		{
			m_Childs.Add(rStatement_);
		}
	}
}
