/*
 * A single shared factory, created on the first GetFactory call and otherwise not constructible
 * from outside. Its only override reports C_Interpreter_IndicatorList as the drop type; everything
 * else comes from C_TradingSystemItemFactory.
 */
using System;

namespace Privibex
{
	sealed class C_Interpreter_IndicatorListFactory : C_TradingSystemItemFactory
	{	static C_Interpreter_IndicatorListFactory mp_Factory=null;
		// class functions --------------------------------------------------------------------------------------
		public static C_Interpreter_IndicatorListFactory GetFactory()
		{ if(mp_Factory == null)
			{ mp_Factory = new C_Interpreter_IndicatorListFactory();
			}
			return mp_Factory;
		}
		// constructor ------------------------------------------------------------------------------------------
		C_Interpreter_IndicatorListFactory()
		{
		}
		// inherited functions ----------------------------------------------------------------------------------
		public override Type GetDropType()
		{	return typeof(C_Interpreter_IndicatorList) ;
		}
	}
}
