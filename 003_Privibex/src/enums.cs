/*
 * E_DragDropEffects is a flags enumeration with one bit per drop target, so several targets
 * combine into one value; E_X_AchseBeschriftung is a plain enumeration.
 */
using System;

namespace Privibex
{
	[FlagsAttribute]
	[System.Serializable]
	internal enum E_DragDropEffects
	{
		None			= 0,
		/// <summary>
		/// Each value is a separate bit, so ToChild | Indicator gives 0x28 and None (0) means no
		/// target.
		/// </summary>
		ToChild			= 0x00000008, 
		BetweenChilds	= 0x00000010, 
		Indicator		= 0x00000020,
		ChartView		= 0x00000040
	}

	internal enum E_X_AchseBeschriftung
	{
		TageLangOben,
		TageKurzOben,
		WocheLangOben,
		WocheKurzOben,
		MonateKurzOben,
		JahreUnten,
		MonateUnten
	}
}
