using System;
using RalvoZa;
using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Division
	/// </summary>
	internal sealed class C_RuntimeValueValueDivValue : C_RuntimeValueTwoValues
	{
		/// <summary>
		/// Spezieller Konstruktor
		/// </summary>
		public C_RuntimeValueValueDivValue( I_SerializeRead rBuffer_) 
			:base( rBuffer_, E_TradingSystemType.ValueDivValue_Value )
		{
		}
		/// <summary>
		/// Überschreibt Wert für einen Tag ermitteln
		/// </summary>
		/// <param name="rIndicatorSource_">Aktuelle Security und Konfiguration</param>
		/// <param name="iIndex_">Index selbst oder relatives Offset, je nach Pfadtiefe 1 Index sonst Offset</param>
		public override double GetDoubleValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return GetFirstValue().GetDoubleValue( rIndicatorSource_, iIndex_ ) / 
					GetSecondValue().GetDoubleValue( rIndicatorSource_, iIndex_ );
		}
	}
}
