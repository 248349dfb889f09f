namespace Privibex
{
	#region doku
	/// <summary>
	/// liefert den Open-Attribut eines C_IndicatorSource-Objektes zurück.
	/// </summary>
	#endregion
	public sealed class C_IndicatorOpen : C_RuntimeIndicator
	{
		//ConstructorenDestructorenPublic
		#region Doku
		/// <summary>
		/// Konstruktur
		/// </summary>
		#endregion
		public C_IndicatorOpen() : base("Open")
		{
			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, rIndicatorSource_.GetOpenArray());
		}

		#region doku
		/// <summary>
		/// Gibt die OpenArray-Werte des angegebenen C_IndicatorSource-Objektes zurück
		/// </summary>
		/// <param name="rIndicatorSource_"></param>
		/// <returns>Zeiger auf das OpenArray-Objekt</returns>
		#endregion
		public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
		{
			return rIndicatorSource_.GetOpenArray();
		}
	}
}
