/*
 * A lazily created singleton factory whose drop type is C_TradingSystemValues; GetFactory returns
 * the same instance on every later call.
 */
using System;

namespace Privibex
{
	internal sealed class C_TradingSystemValuesFactory : C_TradingSystemItemFactory
	{
		private static C_TradingSystemValuesFactory mp_Factory;

		private C_TradingSystemValuesFactory()
		{
		}

		public static C_TradingSystemValuesFactory GetFactory()
		{
			if (mp_Factory==null)
				mp_Factory=new C_TradingSystemValuesFactory();

			return mp_Factory;
		}

		public override Type GetDropType()
		{
			return typeof(C_TradingSystemValues);
		}
	}
}
