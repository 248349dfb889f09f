/*
 * A string-kind interpreter variable with no state of its own: each constructor passes the base
 * class the string type tags, with or without a name.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    public sealed class C_Interpreter_VariableChar : C_Interpreter_Variable, ISerializable
    {
        public C_Interpreter_VariableChar() : base(E_TradingSystemType.Variable_String, E_VariableTyp.StringTyp) { }
        public C_Interpreter_VariableChar(string pVarName_) : base(pVarName_, E_TradingSystemType.Variable_String, E_VariableTyp.StringTyp) { }

        /// <summary>
        /// Used when deserializing; the base constructor restores all state from info_.
        /// </summary>
        public C_Interpreter_VariableChar(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
        }
    }
}
