/*
 * Represents a function-call value in the trading-system tree by wrapping an interpreter procedure
 * call in an absorber that is added to the node's children. The node can be built empty, from a
 * parse-tree node, or from serialisation info. Both serialisation paths store the inner procedure
 * call after the base data.
 */
using System;
using System.Runtime.Serialization;

using Antlr.Runtime.Tree;
using Antlr.Runtime;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueFunctionCall : C_Value,ISerializable
	{
		private C_Interpreter_ProcedureCallAbsorber m_FunctionCall;

		public C_ValueFunctionCall() : base(E_TradingSystemType.FunctionCall_Value)
		{
			m_FunctionCall = new C_Interpreter_ProcedureCallAbsorber(this);
			m_Childs.Add(m_FunctionCall);
		}

		public C_ValueFunctionCall(ITree ast_,C_IndicatorParser rParser_) : base(E_TradingSystemType.FunctionCall_Value)
		{
			m_FunctionCall = new C_Interpreter_ProcedureCallAbsorber(this,ast_,rParser_);
			m_LineCol.Set(ast_);
			m_Childs.Add(m_FunctionCall);
		}

		public C_ValueFunctionCall(SerializationInfo info_, StreamingContext context_) : base (info_,context_)
		{
			// Only the procedure call is stored, so it is wrapped again in a new absorber owned by
			// this node.
			m_FunctionCall = new C_Interpreter_ProcedureCallAbsorber
				(this,(C_Interpreter_ProcedureCall)info_.GetValue("m_FunctionCall",typeof(C_Interpreter_ProcedureCall)));
			m_Childs.Add(m_FunctionCall);
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
		   base.GetObjectData(info_,context_);
			info_.AddValue("m_FunctionCall",m_FunctionCall.GetInterpreter_ProcedureCall());
		}

		public C_Interpreter_ProcedureCall GetProcedureCall()
		{
			return m_FunctionCall.GetInterpreter_ProcedureCall();
		}

		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_);

			GetProcedureCall().DataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			base.DataFromBuffer(rBuffer_);

			// Runs after the base read so that it matches the write order in DataToBuffer.
			m_FunctionCall.GetInterpreter_ProcedureCall().DataFromBuffer(rBuffer_);
		}
	}
}
