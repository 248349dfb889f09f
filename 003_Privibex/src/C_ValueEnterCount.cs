/*
 * Each constructor delegates to C_Value: one creates an empty value, one builds it from the ANTLR
 * tree ast_ with rParser_, and one restores it from serialized data.
 */
namespace Privibex {
    [System.Serializable]
    internal sealed class C_ValueEnterCount : C_Value, System.Runtime.Serialization.ISerializable {
        public C_ValueEnterCount() : base(E_TradingSystemType.EnterCount_Value) {}

        internal C_ValueEnterCount(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_) :
            base(E_TradingSystemType.EnterCount_Value, ast_, rParser_) {}

        /// <summary>
        /// Restores the value during deserialization; it forwards info_ and context_ only, passing
        /// no EnterCount_Value tag as the other constructors do.
        /// </summary>
        public C_ValueEnterCount(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_) :
            base(info_, context_) {
        }
    }
}
