namespace Privibex
{
	/// <summary>
	/// Holds an item that has no parent and cannot be replaced: the root of a tree of items
	/// (the user items, the back-test values, the .NET add-ins, a function's statements).
	/// </summary>
	internal sealed class C_TradingSystemItemConstTypeAbsorber : C_TradingSystemItemAbsorber
	{
		#region Construction/Destruction
		public C_TradingSystemItemConstTypeAbsorber(C_TradingSystemItem rTradingSystemItem_)
		{
			mp_TradingSystemItem = rTradingSystemItem_;
			mp_TradingSystemItem.SetTradingSystemItemAbsorber(this);
		}
		#endregion
		#region Callbacks
		public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
		{
		}
		#endregion
		#region Inquiries
		public override bool IsConstType()
		{
			return true;
		}
		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return mp_TradingSystemItem;
		}
		#endregion
		#region Data
		private C_TradingSystemItem mp_TradingSystemItem;
		#endregion
	}
}
