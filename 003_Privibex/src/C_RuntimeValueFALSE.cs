/*
 * Runtime constant false: it is read from a buffer with a Boolean return type, and its
 * GetBoolValue ignores source and day and always returns false.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	internal sealed class C_RuntimeValueFALSE : C_RuntimeValue
	{	  							
		#region Deserialisierung
		public C_RuntimeValueFALSE(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.FALSE_Value)
		{							
			me_ReturnType = E_VariableTyp.BooleanTyp;
		}
		#endregion Deserialisierung

		#region  Auswertung
		public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			return false;
		}
		#endregion Auswertung
	}
}
