/*
 * A sealed, serializable list of trading-system items for chart adjustments. It keeps the base
 * list's append, insert and serialization behaviour unchanged. Its only difference is that it
 * supplies the chart-adjustments factory for its entries.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    sealed class C_ChartAdjustmentsArray : C_TradingSystemItemList, ISerializable
    {
        #region Constructors

        public C_ChartAdjustmentsArray(C_TradingSystemItem rParent_) : base(rParent_)
        {

        }

        /// <summary>
        /// Called by .NET serialization when a saved list is loaded; the base class restores the
        /// contents.
        /// </summary>
        public C_ChartAdjustmentsArray(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
        {

        }

        #endregion

        #region Methods

        public override void Append(C_TradingSystemItem pTradingSystemItem_, int iLevel_)
        {
            base.Append(pTradingSystemItem_, iLevel_);
        }

        public override void Insert(int iIndex_, C_TradingSystemItem pPtr_)
        {
            base.Insert(iIndex_, pPtr_);
        }

        /// <summary>
        /// Returns the shared chart-adjustments factory instead of the base list's factory.
        /// </summary>
        internal override C_TradingSystemItemFactory GetListFactory()
        {
            return C_ChartAdjustmentsFactory.GetFactory();
        }

        #endregion
    }
}
