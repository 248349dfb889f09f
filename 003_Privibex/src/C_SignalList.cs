/*
 * Holds a list of signals: it passes its parent, or its serialized data, straight to the base list
 * and supplies the signal factory from which the base list builds its entries.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
  /// <summary>
  /// Teilmenge des VS
  /// </summary>
  [Serializable]
  internal sealed class C_SignalList : C_TradingSystemItemList, ISerializable
  {
    public C_SignalList(C_TradingSystemItem rParent_)
      : base(rParent_) { }

    public C_SignalList(SerializationInfo info_, StreamingContext context_)
      : base(info_, context_) { 
    }

    internal override C_TradingSystemItemFactory GetListFactory()
    {
      return C_Interpreter_SignalFactory.GetFactory();
    }
  }
}
