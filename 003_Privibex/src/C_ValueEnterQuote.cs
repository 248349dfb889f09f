/*
 * A serializable value tagged EnterQuote_Value. It is built empty, from a parsed ANTLR tree with
 * its parser, or from saved data. C_Value holds and saves all of its state.
 */
using System;
using Antlr.Runtime.Tree;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    sealed class C_ValueEnterQuote : C_Value, ISerializable
    {
        #region Variables
        #endregion
        #region Constructors

        public C_ValueEnterQuote() : base(E_TradingSystemType.EnterQuote_Value)
        {
        }
        internal C_ValueEnterQuote(ITree ast_, C_IndicatorParser rParser_) : base(E_TradingSystemType.EnterQuote_Value, ast_, rParser_)
        {
        }
        public C_ValueEnterQuote(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes only the base data, since this class declares no fields of its own.
        /// </summary>
        public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            base.GetObjectData(info_, context_);
        }
        #endregion
    }
}
