/*
 * Provides one shared C_EmptyTradingSystemItemFactory, created on the first GetFactory call and
 * returned by every later call; the private constructor blocks other instances.
 */
namespace Privibex
{
	internal class C_EmptyTradingSystemItemFactory : C_TradingSystemItemFactory
	{
		private static C_EmptyTradingSystemItemFactory mp_Factory = null;

		#region Static
		public static C_EmptyTradingSystemItemFactory GetFactory()
		{
			if (mp_Factory == null)
			{
				mp_Factory = new C_EmptyTradingSystemItemFactory();
			}
      
			return mp_Factory;
		}
		#endregion

		#region Construction
    private C_EmptyTradingSystemItemFactory()
		{
		}
		#endregion
	}

}
