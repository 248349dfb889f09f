using System;

using System.Runtime.Serialization;

namespace Privibex
{
    /// <summary>
    ///     Defines a C_FilterAND object.
    /// </summary>
    [Serializable]
    internal sealed class C_FilterAND : C_FilterTwoFilter, ISerializable
    {
        /// <summary>
        ///     Initializes the instance to a default state.
        /// </summary>
        public C_FilterAND() :
            base(E_TradingSystemType.Filter_AND)
        {
        }

        /// <summary>
        ///     Initializes the instance from a text.
        /// </summary>
        public C_FilterAND(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_) :
            base(E_TradingSystemType.Filter_AND, ast_, rParser_)
        {
        }


        //
        // ------------------------- Serialization stuff -------------------------
        //
        #region Serialization stuff

        /// <summary>
        ///     Initializes a new instance of the C_FilterAND class that can be serialized.
        /// </summary>
        /// <remarks>
        ///     This constructor is used for deserialization.
        /// </remarks>
        public C_FilterAND(SerializationInfo info_, StreamingContext context_) :
            base(info_, context_)
        {
        }

        #endregion
    }
}
