/*
 * Keeps one shared factory for C_Interpreter_SignalList items and takes such an item out of
 * drag-and-drop data when one of the data's formats equals that type's full name.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Privibex.Controls;
namespace Privibex
{
	internal sealed class C_Interpreter_SignalListFactory : C_TradingSystemItemFactory
	{
		private static C_Interpreter_SignalListFactory mp_Factory = null;
		private C_Interpreter_SignalListFactory()
			: base()
		{
		}

		public static C_Interpreter_SignalListFactory GetFactory()
		{
			if (mp_Factory == null)
			{
				mp_Factory = new C_Interpreter_SignalListFactory();
			}
			return mp_Factory;
		}
		public override Type GetDropType()
		{
			return typeof (C_Interpreter_SignalList);
		}
		public override object Drop(IDataObject rDataObject_)
		{
			object pData = null;

			foreach (string strFormat in rDataObject_.GetFormats())
			{
				if(strFormat == typeof(C_Interpreter_SignalList).FullName)
				{
					pData = (C_Interpreter_SignalList)rDataObject_.GetData(typeof(C_Interpreter_SignalList));
					break;
				}
			}
			// Stays null when no format names the type, so a drop without a signal list gives
			// null.
			return pData;
		}
	}
}
