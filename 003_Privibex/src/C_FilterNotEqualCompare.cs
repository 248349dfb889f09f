/*
 * Tags the base value-to-value comparison with the not-equal filter type; it declares no fields,
 * so deserializing simply hands the saved data to the base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{

    /// <summary>
    /// Being sealed, no subclass needs the serialization constructor, so public access suffices.
    /// </summary>
    [Serializable()]
    internal sealed class C_FilterNotEqualCompare : C_FilterValueValueCompare, ISerializable
    {

        /// <summary>Constructor</summary>
        public C_FilterNotEqualCompare() : base(E_TradingSystemType.Filter_NotEqual)
        {
        }

        /// <summary>Konstruktor</summary>
        public C_FilterNotEqualCompare(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
        {
        }
    }
}
