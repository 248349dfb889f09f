/*
 * Holds trading-system items under a parent, leaving storage and serialization to the base list
 * and naming the factory for new entries.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    /// <summary>
    /// ISerializable needs the SerializationInfo constructor kept for deserialization.
    /// </summary>
    [Serializable()]
    //' collection of C_Function items
    internal sealed class C_FunctionList : C_TradingSystemItemList, ISerializable
    {
        public C_FunctionList(C_TradingSystemItem Parent_)
            : base(Parent_)
        {
        }
        //
        // constructor, deserialization
        //
        public C_FunctionList(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
        }
        #region implementation of virtual functions

        //
        // get item factory for C_FunctionList
        //
        internal override C_TradingSystemItemFactory GetListFactory()
        {
            // Fetched on each call, so the list stores no factory to serialize.
            return (C_Interpreter_FunctionFactory.GetFactory());
        }

        #endregion // implementation of virtual functions
    }
}
