/*
 * Trading-system value that refers to a variable by its name, taken from the parse tree node's
 * text. It is persisted in two ways: through ISerializable under the key "m_VariableName", and
 * through the buffer methods. Editors registered on this value are also registered on the named
 * variable.
 */
using System;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueFromVariable : C_Value, ISerializable
	{
		private string m_VariableName;

		public C_ValueFromVariable() : base(E_TradingSystemType.Variable_Value)
		{
		}

		public C_ValueFromVariable(ITree ast_) : base(E_TradingSystemType.Variable_Value)
		{
      m_VariableName = ast_.Text;
			m_LineCol.Set(ast_);
		}

		public C_ValueFromVariable(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			m_VariableName = info_.GetString("m_VariableName");
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			info_.AddValue("m_VariableName", m_VariableName);
		}

		// serialisation
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_);

      // The name comes before the line/column data; DataFromBuffer reads them back in the same
      // order.
      rBuffer_.Write(m_VariableName);
			m_LineCol.DataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			base.DataFromBuffer(rBuffer_);

			m_VariableName = rBuffer_.ReadString();
			m_LineCol.DataFromBuffer(rBuffer_);
		}

		internal override void RegisterForResultChangesRecursiv(I_TradingSystemItemEditor pEditor_, C_FunctionAndVariableList rFunctionAndVariableList_, bool bRegisterChilds_)
		{
			base.RegisterForResultChangesRecursiv (pEditor_, rFunctionAndVariableList_, bRegisterChilds_);

			// A name with no matching variable is skipped, and only the base registration applies.
			C_Interpreter_Variable pVariable = rFunctionAndVariableList_.GetVariable(m_VariableName);
			if (pVariable != null)
				pVariable.RegisterForResultChangesRecursiv(pEditor_, rFunctionAndVariableList_, true);
		}
	}
}
