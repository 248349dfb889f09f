using System;
using Privibex.Resources;

namespace Privibex
{
	#region doku
	/// <summary>
	/// liefert die MDI-Werte eines C_IndicatorSource-Objektes zurück (nach Welles Wilder).
	/// Wobei MDI:=100*(EMA(-DM,N)/(EMA(-DM,N)+EMA(TR,N))); -DM:= LowToday-LowYesterday; wenn(-DM>0, -DM,0). TR siehe C_ATR
	/// </summary>
	#endregion
	public sealed class C_IndicatorMDI : C_RuntimeIndicator
	{
		//ConstructorenDestructorenPublic
		#region Doku
		/// <summary>
		/// Konstruktur
		/// </summary>
		#endregion
		public C_IndicatorMDI() : base("MDI")
		{
			Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS")));

			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetIndicatorValues(GetValues(rIndicatorSource_, Parameter[0].GetIntValue()));
		}

		#region doku
		/// <summary>
		/// Gibt die MDI-Werte des angegebenen C_IndicatorSource-Objektes zurück
		/// </summary>
		/// <param name="rIndicatorSource_"></param>
		/// <param name="iPeriods_">Anzahl der Perioden</param>
		/// <returns>Zeiger auf eine MDI-Objekr</returns>
		#endregion
		public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, int iPeriods_)
		{
			// Fehlerprüfungen
			if(iPeriods_ < 1)
			{
				throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
			}

			C_MemorySerialisator Serialisator = new C_MemorySerialisator();
			Serialisator.Write(iPeriods_);
			Serialisator.Write(rIndicatorSource_.GetCloseArray().HashCode);
			
			C_IndicatorValues ip_Values = GetIndicatorValues(Serialisator);
		
			// 4. Wenn keine vorhanden sind, eigene Werte berechnen 
			// und speichern
			if (ip_Values == null)
			{
				ip_Values = rIndicatorSource_.GetPDI_MDI(iPeriods_).GetMDI_Array();

				mp_ValuesAndParameter.Add(Serialisator, ip_Values);
			}
		
			// 5. Rückgabe der Daten
			return ip_Values;
		}
	}
}
