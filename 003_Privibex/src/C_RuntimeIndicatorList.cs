/*
 * A function list for indicators: both constructors pass the list's resource key and type to the
 * base. GetIndicator casts the base lookup result to C_RuntimeIndicator.
 */
using Privibex.Resources;

namespace Privibex {
    internal sealed class C_RuntimeIndicatorList : C_RuntimeFunctionList {
        #region constructor
        public C_RuntimeIndicatorList(I_SerializeRead rBuffer_) : base(rBuffer_, "IDS_INTERPRETER_INDICATOR_LIST", E_TradingSystemType.Interpreter_IndicatorList) {
        }

        public C_RuntimeIndicatorList() : base("IDS_INTERPRETER_INDICATOR_LIST", E_TradingSystemType.Interpreter_IndicatorList) {
        }
        #endregion constructor
        #region methodes
        /// <summary>
        /// A non-null result of another function type makes the cast throw InvalidCastException,
        /// while a null result passes through.
        /// </summary>
        public C_RuntimeIndicator GetIndicator(string rName_) {
            return (C_RuntimeIndicator)GetFunction(rName_);
        }
        #endregion methodes
    }
}
