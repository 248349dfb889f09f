/*
 * Expression node for dividing one value by another; the base class handles the two operands, and
 * every constructor tags the node with ValueDivValue_Value.
 */
using Antlr.Runtime.Tree;
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    sealed class C_ValueValueDivValue : C_ValueTwoValues, ISerializable {
        public C_ValueValueDivValue() : base(E_TradingSystemType.ValueDivValue_Value) { }

        /// <summary>
        /// Used when building from a parsed ANTLR tree; the subtree and parser go unchanged to the
        /// base.
        /// </summary>
        internal C_ValueValueDivValue(ITree ast_, C_IndicatorParser rParser_)
            : base(E_TradingSystemType.ValueDivValue_Value, ast_, rParser_) { }

        public C_ValueValueDivValue(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_) { }
    }
}
