/*
 * Defines a sealed formula node with no behavior of its own: every constructor forwards to
 * C_ValueTwoValues, and the first two tag the node as ValueFactor_Value.
 */
using System;
using System.Runtime.Serialization;

using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
    [System.SerializableAttribute()]
    internal sealed class C_ValueValueFactor : C_ValueTwoValues, System.Runtime.Serialization.ISerializable
    {
        public C_ValueValueFactor() :
            base(E_TradingSystemType.ValueFactor_Value)
        {
        }

        internal C_ValueValueFactor(ITree ast_, C_IndicatorParser rParser_) :
            base(E_TradingSystemType.ValueFactor_Value, ast_, rParser_)
        {
        }

        /// <summary>
        /// Deserialization of an ISerializable type calls this constructor; the class declares no
        /// fields, so the base reads all restored state.
        /// </summary>
        public C_ValueValueFactor(SerializationInfo info_, StreamingContext context_) :
            base(info_, context_)
        {
        }
    }
}  // namespace Eusdoni
