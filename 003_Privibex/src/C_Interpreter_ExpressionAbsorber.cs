/*
 * Holds a single interpreter expression for a trading system item and links it back to this
 * absorber whenever one is set. Disposing the absorber releases the held expression.
 */
namespace Privibex
{
	sealed class C_Interpreter_ExpressionAbsorber : C_TradingSystemItemAbsorber
	{	C_Interpreter_Expression m_Interpreter_Expression ;

		public C_Interpreter_ExpressionAbsorber(C_TradingSystemItem rTradingSystemItem_)
		: base(rTradingSystemItem_)
		{ m_Interpreter_Expression=null ;
		}

		public override void Dispose(int iLevel_)
		{ if(m_Interpreter_Expression!=null)
			{ m_Interpreter_Expression.Dispose(iLevel_) ;
				m_Interpreter_Expression=null ;
			}
		}

		public override C_TradingSystemItem GetTradingSystemItem()
		{ return GetInterpreter_Expression() ;
		}

		/// <summary>
		/// Expects a C_Interpreter_Expression: the as cast gives null for anything else, and the
		/// following call then throws.
		/// </summary>
		public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
		{ m_Interpreter_Expression=rTradingSystemItem_ as C_Interpreter_Expression ;
			m_Interpreter_Expression.SetTradingSystemItemAbsorber(this) ;
		}

		public C_Interpreter_Expression GetInterpreter_Expression()
		{ return m_Interpreter_Expression ;
		}

		/// <summary>
		/// The previous expression is disposed at level 1 before the new one takes its place; a
		/// null argument throws when linking.
		/// </summary>
		public void SetInterpreter_Expression(C_Interpreter_Expression pNewInterpreter_Expression_)
		{ if(m_Interpreter_Expression!=null)
			{ m_Interpreter_Expression.Dispose(1) ;
			}
			m_Interpreter_Expression=pNewInterpreter_Expression_ ;
			m_Interpreter_Expression.SetTradingSystemItemAbsorber(this) ;
		}
	}
}
