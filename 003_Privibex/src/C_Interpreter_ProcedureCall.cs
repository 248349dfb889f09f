/*
 * Represents a call statement in the interpreter tree: the name of the called procedure, its
 * source position and a list of argument expressions. It can be built from a parsed ANTLR node,
 * from the flat buffer format or from a binary stream, and in all three cases this item owns the
 * argument list. When result-change registration runs, the call also registers the function it
 * names, which it finds by ID in the given function list.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
namespace Privibex
{
	[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
	[Serializable()]
	public sealed class C_Interpreter_ProcedureCall : C_Interpreter_Statement, ISerializable
	{
		#region Constructors
		public C_Interpreter_ProcedureCall() : base(E_TradingSystemType.Procedure_Call)
		{
			m_ExpressionList = new C_ExpressionList(this);
			m_ID = "";
		}
		/// <summary>
		/// Chains to the default constructor first, so the expression list exists before
		/// DataFromBuffer fills it.
		/// </summary>
		public C_Interpreter_ProcedureCall(I_SerializeRead rBuffer_):this()
		{
			DataFromBuffer(rBuffer_);
		}
		internal C_Interpreter_ProcedureCall(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_):this()
		{
			m_ID = ast_.Text;
			m_LineCol.Set(ast_);
			// Each child node is one argument; it is parsed into an expression and appended in
			// source order.
			for (int i = 0;i<ast_.ChildCount;i++)
			{
				Antlr.Runtime.Tree.ITree child = ast_.GetChild(i);
				m_ExpressionList.Append(C_ValueFactory.CreateExpressionFromAST(child, rParser_), E_Source.Editor);
			}
		}
		#endregion
		#region Serializing
		public C_Interpreter_ProcedureCall(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			m_ID = info_.GetString("m_ID");
			m_LineCol = (S_LineCol) info_.GetValue("m_LineCol", typeof(S_LineCol));
			m_ExpressionList = (C_ExpressionList)info_.GetValue("m_ExpressionList", typeof(C_ExpressionList));
			m_ExpressionList.SetParent(this);
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_,context_);
			info_.AddValue("m_ID", m_ID);
			info_.AddValue("m_LineCol", m_LineCol);
			info_.AddValue("m_ExpressionList", m_ExpressionList);
		}

		#endregion

		internal override void RegisterForResultChangesRecursiv(I_TradingSystemItemEditor pEditor_, C_FunctionAndVariableList rFunctionAndVariableList_, bool bRegisterChilds_)
		{
			base.RegisterForResultChangesRecursiv(pEditor_, rFunctionAndVariableList_, bRegisterChilds_);
			// If the list holds no function with this name, nothing more is registered; a function
			// that is found is registered together with its children.
			C_Interpreter_Function function = rFunctionAndVariableList_.GetFunction(m_ID);
			if (function != null)
				function.RegisterForResultChangesRecursiv(pEditor_, rFunctionAndVariableList_, true);
		}
		public int Count
		{
			get
			{
				return m_ExpressionList.Count;
			}
		}
		internal C_Interpreter_Expression this[int iIndex_]
		{
			get
			{
				return (C_Interpreter_Expression)m_ExpressionList[iIndex_];
			}
		}
		public string GetID()
		{
			return m_ID;
		}
		private string m_ID;
		private S_LineCol m_LineCol;
		private C_ExpressionList m_ExpressionList;
		/// <summary>
		/// Writes the ID, then the argument list, then the position, and DataFromBuffer must read
		/// them in the same order.
		/// </summary>
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(m_ID);
			m_ExpressionList.ListToBuffer(rBuffer_);
			m_LineCol.DataToBuffer(rBuffer_);
		}
		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			m_ID = rBuffer_.ReadString();
			m_ExpressionList.ListFromBuffer(rBuffer_);
			m_LineCol.DataFromBuffer(rBuffer_);
		}
		internal override C_TradingSystemItemList GetTradingSystemItemList()
		{
			return m_ExpressionList;
		}
	}
}
