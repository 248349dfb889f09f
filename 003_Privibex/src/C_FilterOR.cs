/*
 * Every constructor defers to C_FilterTwoFilter: the first two tag the base with Filter_OR, one
 * also passing the parse tree and parser to it.
 */
namespace Privibex {
    [System.Serializable]
    internal sealed class C_FilterOR : C_FilterTwoFilter, System.Runtime.Serialization.ISerializable {
        public C_FilterOR() : base(E_TradingSystemType.Filter_OR) {}

        internal C_FilterOR(Antlr.Runtime.Tree.ITree rTree_, C_IndicatorParser rParser_) :
            base(E_TradingSystemType.Filter_OR, rTree_,rParser_) {}

        /// <summary>
        /// Deserialization constructor used by ISerializable; unlike the other two, it passes no
        /// Filter_OR tag and hands the saved data straight to the base.
        /// </summary>
        public C_FilterOR(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_) :
            base(info_, context_) {
        }
    }
}
