/*
 * Indicator list whose list behaviour comes from the base class; this type only supplies the
 * indicator factory and forwards both construction paths.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    sealed class C_IndicatorList : C_TradingSystemItemList, ISerializable {
        public C_IndicatorList(C_TradingSystemItem Parent_) 
            : base (Parent_) { }

        /// <summary>
        /// The runtime calls this constructor when deserializing an ISerializable type; all
        /// restoring is left to the base.
        /// </summary>
        public C_IndicatorList(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_) { }

        internal override C_TradingSystemItemFactory GetListFactory() {
            return C_Interpreter_IndicatorFactory.GetFactory();
        }
    }
}
