/*
 * Holds trading signals for the formula interpreter, whose base function list is given a resource
 * key and the Interpreter_SignalList system type. Runtime signals are wrapped one by one into
 * interpreter signals and added to the list. Lookup by name reuses the base function lookup and
 * casts the result to a signal.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    /// <summary>
    /// Interpreter signallist
    /// </summary>
    [Serializable()]
    internal sealed class C_Interpreter_SignalList:
        C_Interpreter_FunctionList,
        ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C_Interpreter_SignalList"/> class.
        /// </summary>
        public C_Interpreter_SignalList()
            :
            base(
            "IDS_INTERPRETER_SIGNAL_LIST",
            E_TradingSystemType.Interpreter_SignalList
            )
        {
            // The item list is built here with this object as its owner; the serialization
            // constructor leaves its setup to the base class.
            m_TradingSystemItemList =
                new C_SignalList(
                this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="C_Interpreter_SignalList"/> class.
        /// </summary>
        /// <param name="info_">The info_.</param>
        /// <param name="context_">The context_.</param>
        public C_Interpreter_SignalList(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
        }

        /// <summary>
        /// Adds the runtime signal list.
        /// </summary>
        /// <param name="rRuntimeSignalList_">The r runtime signal list_.</param>
        public void AddRuntimeSignalList(
            C_RuntimeSignalList rRuntimeSignalList_)
        {
            // Walks the runtime list by index in order, so entries are added in the runtime list's
            // order; an empty runtime list adds nothing.
            for (
                int Index = 0;
                Index
                    < rRuntimeSignalList_.Count;
                Index++)
            {
                Add(
                    new C_Interpreter_Signal(
                        rRuntimeSignalList_[Index]));
            }

        }

        /// <summary>
        /// Gets the signal.
        /// </summary>
        /// <param name="rName_">The r name_.</param>
        /// <returns></returns>
        public C_Interpreter_Signal GetSignal(
            string
                rName_)
        {
            // A result that is not a C_Interpreter_Signal throws InvalidCastException here, while
            // a null result passes through the cast unchanged.
            return (C_Interpreter_Signal)GetFunction(rName_);
        }

        /// <summary>
        /// Gets the trading system item factory.
        /// </summary>
        /// <value>The trading system item factory.</value>
        internal override C_TradingSystemItemFactory GetFactory()
        {
            // Returns whatever the static factory accessor supplies, which this override hands to
            // the base class.
            return C_Interpreter_SignalListFactory.GetFactory();
        }
    }
}
