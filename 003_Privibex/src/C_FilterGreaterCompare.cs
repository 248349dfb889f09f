using System;
using System.Runtime.Serialization;

namespace Privibex {
  [Serializable()]
  sealed class C_FilterGreaterCompare : C_FilterValueValueCompare, ISerializable {
    public C_FilterGreaterCompare() : base(E_TradingSystemType.Filter_Greater) {}
    /// <summary>
    /// Restoring goes only through the base constructor, so all saved state belongs to
    /// C_FilterValueValueCompare.
    /// </summary>
    public C_FilterGreaterCompare(SerializationInfo info_, StreamingContext context_) : base(info_, context_) {}
  } // C_FilterGreaterCompare
} // Eusdoni
