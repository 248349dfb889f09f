/*
 * A statement that does nothing, tagged Empty_Statement. It can be created fresh, read from a
 * custom buffer, or restored through ISerializable.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable]
	sealed class C_Interpreter_EmptyStatement : C_Interpreter_Statement, ISerializable
	{
		public C_Interpreter_EmptyStatement()
			: base(E_TradingSystemType.Empty_Statement)
		{
		}

		public C_Interpreter_EmptyStatement(I_SerializeRead rBuffer_)
			: this()
		{
			// Runs after this() has set the type; the inherited DataFromBuffer reads nothing.
			DataFromBuffer(rBuffer_);
		}

		public C_Interpreter_EmptyStatement(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
		{
		}
	}
}
