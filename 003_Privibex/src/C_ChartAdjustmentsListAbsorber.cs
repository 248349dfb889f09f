/*
 * Wraps a chart-adjustments list as a trading-system item absorber for a parent item. Every path
 * that stores a list also registers this absorber on it, so the list can reach its holder. Both
 * getters return that same list.
 */
namespace Privibex
{
  /// <summary>
  /// Summary description for C_ChartAdjustmentsListAbsorber.
  /// </summary>
		internal sealed class C_ChartAdjustmentsListAbsorber : C_TradingSystemItemAbsorber
		{
			private C_ChartAdjustmentsList	m_ChartAdjustmentsList = null;

			#region Construction 
			public C_ChartAdjustmentsListAbsorber(C_TradingSystemItem rParentTradingSystemItem_) : base(rParentTradingSystemItem_)
			{
				m_ChartAdjustmentsList = new C_ChartAdjustmentsList();
				m_ChartAdjustmentsList.SetTradingSystemItemAbsorber(this);
			}

			public C_ChartAdjustmentsListAbsorber(C_TradingSystemItem rParentTradingSystemItem_, C_ChartAdjustmentsList rNewChartAdjustmentsList_) : base(rParentTradingSystemItem_)
			{
				m_ChartAdjustmentsList = rNewChartAdjustmentsList_;
				m_ChartAdjustmentsList.SetTradingSystemItemAbsorber(this);
			}
			#endregion

			#region allgemein
			public override C_TradingSystemItem GetTradingSystemItem()
			{
				return GetChartAdjustmentsList();
			}

			public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
			{
				// The item must be a C_ChartAdjustmentsList. For any other type the as-cast yields
				// null, and the next call throws NullReferenceException.
				m_ChartAdjustmentsList = rTradingSystemItem_ as C_ChartAdjustmentsList;
				m_ChartAdjustmentsList.SetTradingSystemItemAbsorber(this);
			}
     
			public C_ChartAdjustmentsList GetChartAdjustmentsList()
			{
				return m_ChartAdjustmentsList;
			}
			
			#endregion
		}
}
