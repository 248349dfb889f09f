using System;
using Privibex.Resources;

namespace Privibex
{
	#region Doku
	/// <summary>
	/// Gibt den Gradienten einer Trendlinie zurück
	/// </summary>
	#endregion
	public sealed class C_FunctionTrendChannelGradient : C_RuntimeFunction
	{
		//ConstructorenDestructorenPublic
		#region Doku
		/// <summary>
		/// Konstruktor
		/// </summary>
		#endregion
		public C_FunctionTrendChannelGradient(): base("TrendChannelGradient", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			Parameter.Add(new C_RuntimeVariableIndicator("aIndicator"));
			Parameter.Add(new C_RuntimeVariableInt("Periods"));
			Parameter.Add(new C_RuntimeVariableReal("Width"));
			Parameter.Add(new C_RuntimeVariableInt("Index"));
		}

		#region Doku
		/// <summary>
		/// Arbeitsmethode der Funktion
		/// </summary>
		/// <param name="rIndicatorSource_">Der zu überprüfende Chart</param>
		/// <param name="iDayIndex_">Die Tages-Nummer innerhalb des Charts</param>
		/// <param name="rProcedureCall_">Die Parameterliste, welche im Vorwege der Interpreter mit den Werten zu den einzelnen Parameter gefüllt hat</param>
		#endregion
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, iDayIndex_, Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue(), Parameter[2].GetDoubleValue(), Parameter[3].GetIntValue()));
		}

		#region Doku
		/// <summary>
		/// Berechnung des Gradienten einer Trendlinie
		/// </summary>
		/// <param name="rIndicatorSource_">Der Chart für welchen der Aufruf erfolgt</param>
		/// <param name="iDayIndex_">Der Index-Wert innerhalb des Charts</param>
		/// <param name = "rIndicator_">Der Zeiger auf den Indikator anhand dessen der Trendkanal gebildet werden soll.</param>
		/// <param name="iPeriods_">Anzahl der Perioden</param>
		/// <param name="dWidth_">Breite</param>
		/// <param name="iIndex_">Der Index der Trendlinie, deren Gradient zurückgeliefert werden soll.</param>
		/// <returns>Der Gradient der Trendlinie MINIMUM, MITTE ODER MAKXINUM</returns>
		#endregion
		public static double GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_IndicatorValues rIndicator_, int iPeriods_, double dWidth_, int iIndex_)
		{
			if(iPeriods_ <= 0)
			{
				throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
			}

			if(dWidth_ <= 0)
			{
				throw new Exception(C_RM.GetString("IDS_WIDTH_LITTLER_OR_EQUAL_0"));
			}
			
			if(iIndex_ < 0)
			{
				throw new Exception(C_RM.GetString("IDS_INDEX_LITTLER_0"));
			}

			C_QuoteLines rQuoteLines = rIndicatorSource_.GetTrendChannels(rIndicator_, iDayIndex_, iPeriods_, 1 + dWidth_ / 100);

			if(iIndex_ < 0 || iIndex_ >= rQuoteLines.Count)
			{
				return double.NaN;
			}
			else
			{
				return rQuoteLines[iIndex_].GetGradient();
			}
		}
	}
}
