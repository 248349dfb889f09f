/*
 * A sealed filter whose only behaviour is passing the Filter_LittlerEqual type tag to
 * C_FilterValueValueCompare.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex {
  [Serializable()]
  sealed class C_FilterLittlerEqualCompare : C_FilterValueValueCompare, ISerializable {
    public C_FilterLittlerEqualCompare() : base(E_TradingSystemType.Filter_LittlerEqual) {}
    /// <summary>
    /// Deserialization constructor for ISerializable; the class declares no fields, so restoring is
    /// left entirely to the base.
    /// </summary>
    public C_FilterLittlerEqualCompare(SerializationInfo info_, StreamingContext context_) : base(info_, context_) {}
  } // C_FilterLittlerEqualCompare
} // Eusdoni
