/*
 * Ties the generic item list to the interpreter's statement factory and passes deserialization
 * data to the base list.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable()]
	internal sealed class C_StatementList : C_TradingSystemItemList, ISerializable
	{
		public C_StatementList(C_TradingSystemItem Parent_) : base(Parent_)
		{
		}

		/// <summary>
		/// ISerializable deserialization calls this constructor; restoring the entries is left
		/// entirely to the base list.
		/// </summary>
		public C_StatementList(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
		}

		internal override C_TradingSystemItemFactory GetListFactory()
		{
			return C_Interpreter_StatementFactory.GetFactory();
		}
	}
}
