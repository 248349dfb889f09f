/*
 * Serializable list of trading-system variables that reuses the base list's normal and
 * deserialization constructors and only supplies the interpreter variable factory for creating its
 * items.
 */
using System;

namespace Privibex
{
	[Serializable]
	sealed class C_VariableList : C_TradingSystemItemList
	{
		public C_VariableList(C_TradingSystemItem Parent_)
				: base(Parent_)
		{
		}

		public C_VariableList(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
				: base(info_, context_)
		{
		}

		internal override C_TradingSystemItemFactory GetListFactory()
		{
			return C_Interpreter_VariableFactory.GetFactory();
		}
	}
}
