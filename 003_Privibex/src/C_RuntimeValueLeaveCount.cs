using System;
using RalvoZa;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Ausgabebedingungen mit Wert ermitteln
	/// </summary>
	/// <remarks>
	/// Meldet die Ausgabebedingung mit Wert, die für das jeweilige Indicator getroffen wurde
	/// </remarks>
	internal sealed class C_RuntimeValueLeaveCount : C_RuntimeValue
	{
		/// <summary>
		/// Spezieller Konstruktor
		/// </summary>
		public C_RuntimeValueLeaveCount( I_SerializeRead rBuffer_) 
			:base( rBuffer_, E_TradingSystemType.LeaveCount_Value )
		{
		}
		/// <summary>
		/// Überschreibt Wert für einen Tag ermitteln
		/// </summary>
		/// <param name="rIndicatorSource_">Aktuelle Security und Konfiguration</param>
		/// <param name="iIndex_">Index selbst oder relatives Offset, je nach Pfadtiefe 1 Index sonst Offset</param>
		public override double GetDoubleValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			if( rIndicatorSource_.IndicatorCalcLevel > 0 )
			{
				throw new Exception( C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL") );
			}
			return rIndicatorSource_.GetLeaveCount( iIndex_ );
		}
	}
}
