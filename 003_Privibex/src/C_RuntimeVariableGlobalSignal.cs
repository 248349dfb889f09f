using System;
using RalvoZa;
using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Globale Variable mit Typ Signal
	/// </summary>
	/// <remarks>
	/// Jeder Aufruf einer globale Variable vom Typ Signal liefert eine
	/// Wertung für den aktuellen Tag, ob das Signal im Tag 
	/// gekommen ist, oder nicht.
	/// 
	/// Wird in einem Programm, ein Wert für eine solche Variable gesetzt, werden die
	/// Signale für das aktuelle Wertpapier gespeichert.
	/// </remarks>
	public sealed class C_RuntimeVariableGlobalSignal : C_RuntimeVariableGlobal
	{
		private C_IndexArray[]	mp_GlobalSignalIndices;		//!< Signale je Wertpapier

		/// <summary>
		/// Spezieller Konstruktor
		/// </summary>
		public C_RuntimeVariableGlobalSignal( I_SerializeRead rBuffer_)
			: base( rBuffer_, E_TradingSystemType.Variable_Signal )
		{
			mb_ReadOnly = true;
		}

		/// <summary>
		/// Gibt den Wert eines Signals aus.
		/// </summary>
		/// <param name="rIndicatorSource_">Aktuelle Security und Konfiguration</param>
		/// <param name="iDayIndex_">Gibt den Tagesindex des Datums an</param>
		/// <returns>true, falls das Datum in der Liste ist, false für andere Tage</returns>
		/// <remarks>Die Datumsliste muß schon sortiert sein, suchen mit binäre Suche.</remarks>
		public override bool GetBoolValue( C_IndicatorSource	rIndicatorSource_, int iDayIndex_ )
		{
			C_IndexArray	rSignalIndices	= GetSignalIndices( rIndicatorSource_ );
			int iFoundIndex = rSignalIndices.FindEqualOrLittler( iDayIndex_);

			return iFoundIndex >= 0 && iFoundIndex < rSignalIndices.Length && rSignalIndices[iFoundIndex] == iDayIndex_;
		}
		/// <summary>
		/// Setzt die Signale aus einem Ausdruck, nur Ausdrücke vom Typ Signal sind erlaubt
		/// </summary>
		public override void SetSignalValue( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_ )
		{
			switch( rExpression_.ReturnType )
			{
				case E_VariableTyp.BooleanTyp:
				{
					string rError = string.Format( C_RM.GetString("IDS_NO_SIGNAL_VAR_ASSIGNMENT"), GetVarName() );
					throw new Exception( rError );
				}
				case E_VariableTyp.SignalTyp:
				{
					SetSignalIndices( rIndicatorSource_, rExpression_.GetSignalIndices( rIndicatorSource_ ) );
					break;
				}
			}
		}
		/// <summary>
		/// Speichert die Signale für das aktuelle Wertpapier
		/// </summary>
		public override void SetSignalIndices( C_IndicatorSource rIndicatorSource_, C_IndexArray rIndices_ )
		{
			if( mp_GlobalSignalIndices == null )
			{
				mp_GlobalSignalIndices = new C_IndexArray[ rIndicatorSource_.SecurityCount ];
			}
			mp_GlobalSignalIndices[ rIndicatorSource_.SecurityNumber ] = rIndices_;
		}
		/// <summary>
		/// Liefert die Signale für das aktuelle Wertpapier
		/// </summary>
		public override C_IndexArray GetSignalIndices( C_IndicatorSource rIndicatorSource_ )
		{
			C_IndexArray rIndices = null;
			if( mp_GlobalSignalIndices != null )
			{
				rIndices = mp_GlobalSignalIndices[ rIndicatorSource_.SecurityNumber ];
			}
			if( rIndices == null )
			{
				string rError = string.Format( C_RM.GetString("IDS_SIGNAL_VAR_NO_VALUE_ASSIGNMENT"), GetVarName() );
				throw new Exception( rError );
			}
			return rIndices;
		}
	}
}
