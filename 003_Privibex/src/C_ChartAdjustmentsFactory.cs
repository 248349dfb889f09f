/*
 * Builds chart-adjustment items for quotes, indicators and signals. It wraps new or dropped
 * indicators and signals that the indicator and signal factories produce. It also rebuilds saved
 * items from a buffer by reading a leading type tag and passing the rest of the buffer to the
 * matching constructor. One shared instance is created lazily and handed out by GetFactory; the
 * two buffer readers are static and need no instance.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
	internal sealed class C_ChartAdjustmentsFactory : C_TradingSystemItemFactory
	{
		/// <summary>
		/// Holds the single shared instance; it stays null until GetFactory is first called.
		/// </summary>
		private static C_ChartAdjustmentsFactory mp_Factory = null;

		private C_ChartAdjustmentsFactory()
		{
		}

		public static C_ChartAdjustmentsFactory GetFactory()
		{
			if(mp_Factory == null)
			{
				mp_Factory = new C_ChartAdjustmentsFactory();
			}
			
			return mp_Factory;
		}

		public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_)
		{
			return GetNewChartAdjustments(rBuffer_);
		}

		/// <summary>
		/// Only interpreter indicators and signals are accepted. The matching factory creates the
		/// inner item, which is then wrapped with a null second argument. Any other input, or a
		/// null from the inner factory, gives null.
		/// </summary>
		public override C_TradingSystemItem GetNew(C_TradingSystemItem rTradingSystemItem_)
		{
			if(rTradingSystemItem_ is C_Interpreter_Indicator)
			{
				C_TradingSystemItem newIndicator = C_IndicatorFactory.GetFactory().GetNew(rTradingSystemItem_);
				if(newIndicator == null)
				{
					return null;
				}

				C_Indicator indicator = newIndicator as C_Indicator;
				C_ChartAdjustmentsIndicator chartAdjustment = new C_ChartAdjustmentsIndicator();
				chartAdjustment.SetIndicator(indicator, null);

				return chartAdjustment;
			}
			else if(rTradingSystemItem_ is C_Interpreter_Signal)
			{
				C_TradingSystemItem newSignal = C_SignalFactory.GetFactory().GetNew(rTradingSystemItem_);
				if(newSignal == null)
				{
					return null;
				}

				C_Signal signal = newSignal as C_Signal;

				C_ChartAdjustmentsSignal chartAdjustment = new C_ChartAdjustmentsSignal();
				chartAdjustment.SetSignal(signal, null);

				return chartAdjustment;
			}

			return null;
		}

		public static C_ChartAdjustments GetNewChartAdjustments(I_SerializeRead rBuffer_)
		{
			// The type tag is read before the switch, so on an unknown tag the buffer has already
			// moved past it and null is returned.
			E_TradingSystemType type = (E_TradingSystemType)rBuffer_.ReadInt();
			switch(type)
			{
				case E_TradingSystemType.Quotes_ChartAdjustments:
					return new C_ChartAdjustmentsQuotes(rBuffer_);
				case E_TradingSystemType.Indicator_ChartAdjutments:
					return new C_ChartAdjustmentsIndicator(rBuffer_);
				case E_TradingSystemType.Signal_ChartAdjustments:
					return new C_ChartAdjustmentsSignal(rBuffer_);
				default:
					return null;
			}
			
		}

		public static C_RuntimeChartAdjustments GetNewChartAdjustmentsRuntime(I_SerializeRead rBuffer_)
		{
			// Uses the same tags as GetNewChartAdjustments, but each tag maps to its runtime
			// counterpart class.
			E_TradingSystemType type = (E_TradingSystemType)rBuffer_.ReadInt();
			switch(type)
			{
				case E_TradingSystemType.Quotes_ChartAdjustments:
					return new C_RuntimeChartAdjustmentsQuotes(rBuffer_);
				case E_TradingSystemType.Indicator_ChartAdjutments:
					return new C_RuntimeChartAdjustmentsIndicator(rBuffer_);
				case E_TradingSystemType.Signal_ChartAdjustments:
					return new C_RuntimeChartAdjustmentsSignal(rBuffer_);
				default:
					return null;
			}
		}	

		public override object Drop(IDataObject rDataObject_)
		{
			// The indicator factory is asked first; the signal factory is only tried when that
			// call does not yield a C_Indicator.
			object s = C_IndicatorFactory.GetFactory().Drop(rDataObject_);
			if(s != null && s is C_Indicator)
			{
				C_Indicator ind = (C_Indicator)s;
				C_ChartAdjustmentsIndicator chartAdjustment = new C_ChartAdjustmentsIndicator();
				chartAdjustment.SetIndicator(ind, null);

				return chartAdjustment;
			}

			s = C_SignalFactory.GetFactory().Drop(rDataObject_);
			if(s != null )
			{
				if(s is C_Signal)
				{
					C_Signal sig = (C_Signal)s;
					C_ChartAdjustmentsSignal chartAdjustment = new C_ChartAdjustmentsSignal();
					chartAdjustment.SetSignal(sig, null);
					
					return chartAdjustment;
				}
				else 
					return null;
			}

			return null;
		}

		public override Type GetDropType()
		{
			return typeof(C_ChartAdjustments);
		}
	}
}
