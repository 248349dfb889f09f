/*
 * Rebuilds interpreter statements from a serialized buffer. Each record starts with an int type
 * tag. The tag selects either the editor-side C_Interpreter_* class or, through
 * GetNewStatementRuntime, the C_Runtime* class. The chosen constructor then reads the rest of the
 * record from the same buffer. GetFactory creates one factory instance on first use and returns it
 * after that.
 */
using System.Windows.Forms;

using Privibex.Controls;

namespace Privibex
{
	internal sealed class C_Interpreter_StatementFactory : C_TradingSystemItemFactory
	{
		private static C_Interpreter_StatementFactory mp_Factory = null;
		public static C_Interpreter_StatementFactory GetFactory()
		{
			if (mp_Factory == null)
			{
				mp_Factory = new C_Interpreter_StatementFactory();
			}
			return mp_Factory;
		}
		/// <summary>
		/// Sends base-factory callers to the same tag-first reader as the static methods.
		/// </summary>
		public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead Buffer_)
		{
			return GetNewStatement(Buffer_);
		}
		public static C_Interpreter_Statement GetNewStatement(I_SerializeRead rBuffer_)
		{
			// The tag is read first, so the constructor starts right after it in the buffer.
			E_TradingSystemType eType = (E_TradingSystemType)rBuffer_.ReadInt();
			C_Interpreter_Statement pStatement = GetNewStatement(eType,rBuffer_);

			return pStatement;
		}

		public static C_RuntimeStatement  GetNewStatementRuntime(I_SerializeRead rBuffer_)
		{
			E_TradingSystemType eType = (E_TradingSystemType)rBuffer_.ReadInt();
			C_RuntimeStatement pStatement =  null;
			// Seven statement kinds are handled. Any other tag returns null, and the tag has
			// already been consumed from the buffer.
			switch(eType)
			{
				case E_TradingSystemType.Assignment_Statement:
					pStatement = new C_RuntimeAssignmentStatement (rBuffer_);
					break;
				case E_TradingSystemType.Compound_Statement:
					pStatement = new C_RuntimeCompoundStatement (rBuffer_);
					break;
				case E_TradingSystemType.IF_Statement:
					pStatement = new C_RuntimeIF_Statement (rBuffer_);
					break;
				case E_TradingSystemType.Procedure_Call:
					pStatement = new C_RuntimeProcedureCall (rBuffer_); 
					break;
				case E_TradingSystemType.While_Statement:
					pStatement = new C_RuntimeWhileStatement (rBuffer_); 
					break;
				case E_TradingSystemType.Empty_Statement:
					// Empty statements have no runtime class of their own, so the base
					// C_RuntimeStatement is built and given the Empty_Statement kind.
					pStatement = new C_RuntimeStatement(rBuffer_,E_TradingSystemType.Empty_Statement); 
					break;
				case E_TradingSystemType.For_Statement:
					pStatement = new C_RuntimeForStatement(rBuffer_);
					break;
				
			}

			return pStatement;
		}
		
		/// <summary>
		/// Overload for callers that have already read the tag. It handles the same seven kinds and
		/// returns null for any other tag.
		/// </summary>
		public static C_Interpreter_Statement GetNewStatement(E_TradingSystemType eType_, I_SerializeRead rBuffer_)
		{
			C_Interpreter_Statement pStatement = null;
			switch(eType_)
			{
				case E_TradingSystemType.Assignment_Statement:
					pStatement = new C_Interpreter_AssignmentStatement (rBuffer_);
					break;
				case E_TradingSystemType.Compound_Statement:
					pStatement = new C_Interpreter_CompoundStatement (rBuffer_);
					break;
				case E_TradingSystemType.IF_Statement:
					pStatement = new C_Interpreter_IF_Statement (rBuffer_);
					break;
				case E_TradingSystemType.Procedure_Call:
					pStatement = new C_Interpreter_ProcedureCall (rBuffer_); 
					break;
				case E_TradingSystemType.While_Statement:
					pStatement = new C_Interpreter_WhileStatement (rBuffer_); 
					break;
				case E_TradingSystemType.Empty_Statement:
					pStatement = new C_Interpreter_EmptyStatement (rBuffer_); 
					break;
				case E_TradingSystemType.For_Statement:
					pStatement = new C_Interpreter_ForStatement(rBuffer_);
					break;
				
			}
			return pStatement;
		}

		private C_Interpreter_StatementFactory()
			: base()
		{

		}
	}
}
