using System;
using System.Runtime.Serialization;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_Interpreter_VariableInt.
	/// </summary>
	[Serializable()]
	public sealed class C_Interpreter_VariableInt : C_Interpreter_Variable, System.Runtime.Serialization.ISerializable
	{
		public C_Interpreter_VariableInt() : base( E_TradingSystemType.Variable_Integer, E_VariableTyp.IntegerTyp)
		{
		}

		public C_Interpreter_VariableInt( string pVarName_ )
			: base( pVarName_, E_TradingSystemType.Variable_Integer, E_VariableTyp.IntegerTyp )
		{
		}

		/// <summary>
		/// Used when the variable is deserialized; all stored state is read by the base class.
		/// </summary>
		public C_Interpreter_VariableInt( SerializationInfo info_, StreamingContext context_ )
			: base( info_, context_ )
		{
		}

	}
}
