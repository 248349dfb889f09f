/*
 * Script variable fixed to tag Variable_Signal and kind SignalTyp; it adds no fields, so
 * serialization is entirely the base's.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable()]
	public sealed class C_Interpreter_VariableSignal: C_Interpreter_Variable, ISerializable
    {
        public C_Interpreter_VariableSignal() : base( E_TradingSystemType.Variable_Signal, E_VariableTyp.SignalTyp) { }

        /// <summary>
        /// Same tag and kind, but also passes pVarName_ to the base.
        /// </summary>
        public C_Interpreter_VariableSignal(string pVarName_) : base( pVarName_, E_TradingSystemType.Variable_Signal, E_VariableTyp.SignalTyp) { }

		// serialization
		public C_Interpreter_VariableSignal(SerializationInfo info_, StreamingContext context_): base(info_, context_)
		{
		}
	}
}
