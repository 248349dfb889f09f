/*
 * A single shared factory, created on the first GetFactory call, that builds
 * C_Interpreter_Indicator items. It either reads them back from a buffer or creates them new
 * through the item's properties dialog, and it supplies the menu text and drop type for them.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	sealed class C_Interpreter_IndicatorFactory : C_TradingSystemItemFactory
	{	static C_Interpreter_IndicatorFactory mp_Factory=null;
		// class functions --------------------------------------------------------------------------------------
		public static C_Interpreter_IndicatorFactory GetFactory()
		{ if(mp_Factory == null)
			{ mp_Factory = new C_Interpreter_IndicatorFactory();
			}
			return mp_Factory;
		}
		// constructor ------------------------------------------------------------------------------------------
		C_Interpreter_IndicatorFactory()
		{
		}
		// inherited functions ----------------------------------------------------------------------------------
		public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_)
		{	return GetNewInterpreter_Indicator(rBuffer_) ;
		}

		/// <summary>
		/// Nothing is returned; the new indicator is handed to Properties with CreateNewItem, and
		/// what becomes of it is left to that call.
		/// </summary>
		public override void GetNewTradingSystemItem(C_TradingSystemItem pParent_)
		{	C_Interpreter_Indicator pC_Interpreter_Indicator = new C_Interpreter_Indicator() ;
			pC_Interpreter_Indicator.Properties(pParent_, E_TradingSystemItemEditorFunction.CreateNewItem) ;
		}

		public override string GetNewMenuName()
		{	return C_RM.GetString("IDS_NEW_INDICATOR") ;
		}

		public override Type GetDropType()
		{	return typeof(C_Interpreter_Indicator) ;
		}
		// class functions === === === === === === === === === === === === === === === === === === === === === ==
		public static C_Interpreter_Indicator GetNewInterpreter_Indicator(I_SerializeRead rBuffer_)
		{	C_Interpreter_Indicator pC_Interpreter_Indicator=null ;
			// Reads and discards one leading int before the indicator's own data, so the buffer
			// must be positioned at that int.
			rBuffer_.ReadInt() ;
			pC_Interpreter_Indicator = new C_Interpreter_Indicator() ;
			pC_Interpreter_Indicator.DataFromBuffer(rBuffer_) ;
			return pC_Interpreter_Indicator ;
		}
	}
}
