/*
 * Interpreter signal CloseLong returns the day indices that carry a CloseLong signal in the
 * indicator source.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Close long l‰ngen Position
	/// </summary>
	public class C_SignalCloseLong : C_RuntimeSignal
	{
		
		public C_SignalCloseLong()
		: base("CloseLong")	
		{ CalcName();
		}
		//	internal functions -----------------------------------------------------------------------------------
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{	rProcedureCall_.GetResult().SetSignalIndices(rIndicatorSource_, GetIndexArray(rIndicatorSource_));
		}
		
		/// <summary>
		/// Throws when called during an indicator calculation, that is, when IndicatorCalcLevel is
		/// above zero; signals can only be read outside of indicators.
		/// </summary>
		public static C_IndexArray GetIndexArray(C_IndicatorSource rIndicatorSource_)
		{	if(rIndicatorSource_.IndicatorCalcLevel > 0)
			{	throw new Exception(C_RM.GetString("IDS_INDICATOR_SIGNAL_INVALID_FUNCTION_CALL"));
			}
			return rIndicatorSource_.GetRuntimeSignalIndizes(E_RuntimeSignalType.CloseLong_Signal);
		}
	}
}
