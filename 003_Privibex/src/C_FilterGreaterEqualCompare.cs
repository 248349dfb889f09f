/*
 * Mirrors the less-or-equal filter, differing only in passing Filter_GreaterEqual to
 * C_FilterValueValueCompare.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex {
  [Serializable()]
  sealed class C_FilterGreaterEqualCompare : C_FilterValueValueCompare, ISerializable {
    public C_FilterGreaterEqualCompare() : base(E_TradingSystemType.Filter_GreaterEqual) {}
    /// <summary>
    /// Restoring goes only through the base constructor, so all saved state belongs to
    /// C_FilterValueValueCompare.
    /// </summary>
    public C_FilterGreaterEqualCompare(SerializationInfo info_, StreamingContext context_) : base(info_, context_) {}
  } // C_FilterGreaterEqualCompare
} // Eusdoni
