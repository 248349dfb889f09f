/*
 * Serializable base for interpreter statements, plus a factory that turns one ANTLR parse-tree
 * node into the matching statement object by its token type. Each subclass builds itself from the
 * node and the parser, and the factory is the single place that chooses which subclass to create.
 */
using System;
using System.Runtime;
using System.Runtime.Serialization;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	[Serializable]
	public class C_Interpreter_Statement : C_TradingSystemItem, ISerializable
	{
		/// <summary>
		/// The cast to string selects the base constructor overload that takes a string, so the
		/// null is not ambiguous.
		/// </summary>
		internal C_Interpreter_Statement(E_TradingSystemType eType_)
			: base ((string)null, eType_)
		{
		}

		internal C_Interpreter_Statement(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
		{
		}

		/// <summary>
		/// At this level nothing is written to or read from the buffer.
		/// </summary>
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
		}

		/// <summary>
		/// Maps a node to a statement: a null node gives an empty statement, and an unrecognised
		/// token type gives null, so callers must check the result.
		/// </summary>
		internal static C_Interpreter_Statement CreateStaticFromAST(ITree ast_, C_IndicatorParser rParser_)
		{
			if (ast_ == null)
			{
				return new C_Interpreter_EmptyStatement();
			}

			switch (ast_.Type)
			{
				case IndicatorLexer.IF:
					{
						return new C_Interpreter_IF_Statement(ast_, rParser_);
					}
				case IndicatorLexer.WHILE:
					{
						return new C_Interpreter_WhileStatement(ast_, rParser_);
					}
				case IndicatorLexer.BEGIN:
					{
						return new C_Interpreter_CompoundStatement(ast_, rParser_);
					}
				// A statement list builds an assignment from its first child only; any further
				// children are not read here.
				case IndicatorLexer.STATEMENT_LIST:
					{
						return new C_Interpreter_AssignmentStatement(ast_.GetChild(0), rParser_);
					}
				case IndicatorLexer.FOR:
					{
						return new C_Interpreter_ForStatement(ast_, rParser_);
					}
				case IndicatorLexer.ASSIGNMENT:
					{
						return new C_Interpreter_AssignmentStatement(ast_, rParser_);
					}
				case IndicatorLexer.PROCEDURE_CALL:
					{
						return new C_Interpreter_ProcedureCall(ast_, rParser_);
					}
				case IndicatorLexer.EMPTY_STATEMENT:
					{
						return new C_Interpreter_EmptyStatement();
					}
				default:
					{
						return null;
					}
			}
		}
	}
}
