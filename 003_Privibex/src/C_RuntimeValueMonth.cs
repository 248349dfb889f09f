/*
 * Exposes an integer derived from the date array entry at a given index, as an integer-typed
 * runtime value.
 */
using Antlr.Runtime.Tree;

namespace Privibex
{
	#region Runtime-Classes
	/// <summary>
	/// Class of value of a month
	/// </summary>
	internal sealed class C_RuntimeValueMonth : C_RuntimeValue
	{
		public C_RuntimeValueMonth(I_SerializeRead rBuffer_)
			: base(rBuffer_, E_TradingSystemType.Month_Value)
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			// Drops the last two digits and keeps the next two, e.g. 123456 / 100 = 1234, then %
			// 100 = 34.
			return (int)((rIndicatorSource_.GetDateArray()[iIndex_] / 100) % 100);
		}
	}
	#endregion
}
