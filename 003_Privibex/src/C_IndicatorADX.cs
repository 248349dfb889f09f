/*
 * Provides the ADX indicator to scripts: ExecuteFunction fills the single periods parameter and
 * GetValues returns the series. GetValues caches results under a key built from the period count
 * and the close array's hash code, and on a miss smooths the DX array of the source's shared
 * PDI/MDI object with an EMA over the same period count.
 */
using System;
using System.Text;

namespace Privibex
{
/// <summary>
/// Zusammenfassung für IndicatorADX.
/// </summary>
public sealed class C_IndicatorADX : C_RuntimeIndicator
{
	public	C_IndicatorADX()
		:	base("ADX")
	{
		Parameter.Add(new C_RuntimeVariableInt(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS")));
		CalcName();
	}

	public	override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	{
		rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

		rProcedureCall_.GetResult().SetIndicatorValues
					(GetValues(rIndicatorSource_, Parameter[0].GetIntValue()));
	}
		
	public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, int iPeriods_)
	{
		if(iPeriods_ < 1)
			throw	new Exception(global::Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));

		// The key combines periods with the close series, so equal periods on a different series
		// miss the cache.
		C_MemorySerialisator	p_Mem	= new C_MemorySerialisator();
		p_Mem.Write(iPeriods_);
		p_Mem.Write(rIndicatorSource_.GetCloseArray().HashCode);

		C_IndicatorValues	r_VAL	= GetIndicatorValues(p_Mem);
		if(r_VAL == null)
		{
			// GetPDI_MDI reuses one object per period count, so ADX and PDI with equal periods
			// share the directional-movement work.
			r_VAL = C_MovingAverage.EMA(rIndicatorSource_.GetPDI_MDI(iPeriods_).GetDX_Array(), iPeriods_, false);
			mp_ValuesAndParameter.Add(p_Mem, r_VAL);
		}

		return r_VAL;
	}
}
}
