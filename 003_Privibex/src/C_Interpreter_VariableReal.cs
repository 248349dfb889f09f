/*
 * Declares the real-number script variable, which passes its item kind and RealTyp to the base
 * class and adds only a deserialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_Interpreter_VariableReal.
	/// </summary>
	[Serializable()]
	public sealed class C_Interpreter_VariableReal : C_Interpreter_Variable, System.Runtime.Serialization.ISerializable
	{
		public C_Interpreter_VariableReal() : base( E_TradingSystemType.Variable_Real, E_VariableTyp.RealTyp)
		{
		}

		public C_Interpreter_VariableReal( string pVarName_ )
			: base( pVarName_, E_TradingSystemType.Variable_Real, E_VariableTyp.RealTyp )
		{
		}

		/// <summary>
		/// Used when the variable is deserialized; all stored state is read by the base class.
		/// </summary>
		public C_Interpreter_VariableReal( SerializationInfo info_, StreamingContext context_ )
			: base( info_, context_ )
		{
		}

	}
}
