/*
 * Wraps a procedure call item so that it can be placed in a statement list. Every constructor
 * passes the owning item to the base class, stores the call and registers itself as the call's
 * absorber. The call is either supplied directly, created empty, or built from an ANTLR tree and
 * parser. SetTradingSystemItem ignores its argument, so the wrapped call stays fixed after
 * construction.
 */
using Antlr.Runtime.Tree;

namespace Privibex
{
	/// <summary>
	/// Dieser Mittler stellt vor allem Interpreter_ProcedureCalls in einer StatementList dar.
	/// </summary>
	sealed class C_Interpreter_ProcedureCallAbsorber : C_TradingSystemItemAbsorber
	{
		public C_Interpreter_ProcedureCallAbsorber( C_TradingSystemItem rTradingSystemItem_, C_Interpreter_ProcedureCall rNewInterpreter_ProcedureCall_)
			: base( rTradingSystemItem_)
		{
			m_Interpreter_ProcedureCall = rNewInterpreter_ProcedureCall_;
			// The other two constructors delegate here, so every wrapped call gets this back-link.
			m_Interpreter_ProcedureCall.SetTradingSystemItemAbsorber( this );
		}

		public C_Interpreter_ProcedureCallAbsorber( C_TradingSystemItem rTradingSystemItem_)
			: this( rTradingSystemItem_, new C_Interpreter_ProcedureCall())
		{
		}

		public C_Interpreter_ProcedureCallAbsorber( C_TradingSystemItem rTradingSystemItem_, ITree ast_, C_IndicatorParser rParser_)
			: this( rTradingSystemItem_, new C_Interpreter_ProcedureCall( ast_, rParser_ ))
		{
		}


		#region Overrides of C_TradingSystemItemAbsorber

		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return m_Interpreter_ProcedureCall;
		}

		public override void SetTradingSystemItem( C_TradingSystemItem rTradingSystemItem_)
		{
		}

		#endregion

		#region Trading system access
		public C_Interpreter_ProcedureCall GetInterpreter_ProcedureCall()
		{
			return m_Interpreter_ProcedureCall;
		}
		#endregion

		#region My data
		private C_Interpreter_ProcedureCall m_Interpreter_ProcedureCall;
		#endregion
	}
}
