using System;
using System.Runtime.Serialization;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_Interpreter_VariableVar.
	/// </summary>
	[Serializable()]
	public sealed class C_Interpreter_VariableVar : C_Interpreter_Variable, System.Runtime.Serialization.ISerializable
	{
		public C_Interpreter_VariableVar() : base( E_TradingSystemType.Variable_Var, E_VariableTyp.RealTyp)
		{
		}

		/// <summary>
		/// A var parameter: passed by reference, of the given type.
		/// </summary>
		public C_Interpreter_VariableVar( E_VariableTyp eVarTyp_, string pVarName_ )
			: base( pVarName_, E_TradingSystemType.Variable_Var, eVarTyp_ )
		{
		}

		/// <summary>
		/// Used when the variable is deserialized; all stored state is read by the base class.
		/// </summary>
		public C_Interpreter_VariableVar( SerializationInfo info_, StreamingContext context_ )
			: base( info_, context_ )
		{
		}

	}
}
