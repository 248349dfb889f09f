/*
 * Computes the plus and minus directional indicators and DX from an indicator source's
 * directional-movement and true-range arrays. The constructor does all the work. It smooths each
 * input with `EMA` using factor 1/periods (bNachElder false), divides PDI and MDI by the smoothed
 * true range, and scales them to percent. It then derives DX = 100·|PDI−MDI|/(PDI+MDI). The
 * getters return the same stored arrays.
 */
using System;

namespace Privibex;

internal sealed class C_PDI_MDI {
	private C_IndicatorValues m_PDI_Array;
	private C_IndicatorValues m_MDI_Array;
	private C_IndicatorValues m_DX_Array;
	private int mi_Periods;
	public C_PDI_MDI(int iPeriods_, C_IndicatorSource rIndicatorSource_) {
		mi_Periods = iPeriods_;
		m_MDI_Array = C_MovingAverage.EMA(rIndicatorSource_.GetMDM_Array(), mi_Periods, false);
		m_PDI_Array = C_MovingAverage.EMA(rIndicatorSource_.GetPDM_Array(), mi_Periods, false);
		var pTREMA = C_MovingAverage.EMA(rIndicatorSource_.GetTR_Array(), mi_Periods, false);
		m_DX_Array = new C_IndicatorValues(pTREMA.Length);
		for (int ii = 0; ii < pTREMA.Length; ii++) {
			// A zero smoothed range yields 0 instead of a division by zero, while a NaN range
			// still yields NaN.
			m_PDI_Array[ii] = pTREMA[ii] == 0D ? 0D : m_PDI_Array[ii] / pTREMA[ii];
			m_MDI_Array[ii] = pTREMA[ii] == 0D ? 0D : m_MDI_Array[ii] / pTREMA[ii];
			m_PDI_Array[ii] *= 100F;
			m_MDI_Array[ii] *= 100F;
		}
		for (int ii = 0; ii < pTREMA.Length; ii++) {
			// Only MDI is checked for NaN, so warm-up positions stay NaN in DX. Example: PDI 30
			// and MDI 10 give h 20 and z 40, so DX is 50.
			if (double.IsNaN(m_MDI_Array[ii])) {
				m_DX_Array[ii] = double.NaN;
			} else {
				var h = Math.Abs(m_PDI_Array[ii] - m_MDI_Array[ii]);
				var z = m_PDI_Array[ii] + m_MDI_Array[ii];
				if (z == 0D) {
					m_DX_Array[ii] = 0D;
				} else {
					m_DX_Array[ii] = 100D * h / z;
				}
			}
		}
	}
	public C_IndicatorValues GetPDI_Array() {
		return m_PDI_Array;
	}

	public C_IndicatorValues GetMDI_Array() {
		return m_MDI_Array;
	}

	public C_IndicatorValues GetDX_Array() {
		return m_DX_Array;
	}

	/// <summary>
	/// Orders by period count and accepts either an int or another C_PDI_MDI, e.g. periods 14
	/// against 10 returns 4.
	/// </summary>
	public int Compare(object o_) {
		return o_ is int p_Compare ? mi_Periods - p_Compare : mi_Periods - ((C_PDI_MDI)o_).mi_Periods;
	}

	public int Compare(object o1_, object o2_) {
		return (o1_ is int p_Compare1 ? p_Compare1 : ((C_PDI_MDI)o1_).mi_Periods) - (o2_ is int ? (int)o2_ : ((C_PDI_MDI)o2_).mi_Periods);
	}
}
