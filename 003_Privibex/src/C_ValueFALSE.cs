/*
 * Models the constant false as a value of boolean type, created empty or from a parsed tree node;
 * restoring saved data is left to the base constructor.
 */
using System;
using Antlr.Runtime.Tree;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    sealed class C_ValueFALSE : C_Value, ISerializable
    {
        public C_ValueFALSE()
            : base(E_TradingSystemType.FALSE_Value)
        {
            me_ReturnType = E_VariableTyp.BooleanTyp;
        }

        internal C_ValueFALSE(ITree ast_, C_IndicatorParser rParser_) :
            base(E_TradingSystemType.FALSE_Value)
        {
            me_ReturnType = E_VariableTyp.BooleanTyp;
            // Keeps the tree node's source line and column.
            m_LineCol.Set(ast_);
        }

        public C_ValueFALSE(SerializationInfo info_,
            StreamingContext context_)
            :base(info_, context_)
        {
        }
    }
}
