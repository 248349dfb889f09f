/*
 * Simple and exponential moving averages over value arrays that may contain NaN gaps. Both write
 * NaN wherever the input is NaN, and they skip that input. They also write NaN during warm-up
 * until iPeriods non-NaN values have been seen. Example for MA with 3 periods: values 1, 2, 3, 4
 * give NaN, NaN, 2, 3.
 */
namespace Privibex;

public sealed class C_MovingAverage {
	public static C_IndicatorValues MA(C_IndicatorValues rValues_, int iPeriods_) {
		var dSum = 0D;
		var iNrOfValues = 0;
		var iNanCount = 0;
		var pMovingAverage_Array = new C_IndicatorValues(rValues_.Length);
		for (int ii = 0; ii < rValues_.Length; ii++) {
			var dValue = rValues_[ii];
			if (double.IsNaN(dValue)) {
				iNanCount++;
				pMovingAverage_Array[ii] = double.NaN;
				continue;
			}
			iNrOfValues++;
			if (iNrOfValues <= iPeriods_) {
				if (iNrOfValues == 1) {
					dSum = dValue;
				} else {
					dSum += dValue;
				}
				if (iNrOfValues == iPeriods_) {
					pMovingAverage_Array[ii] = dSum / iPeriods_;
				} else {
					pMovingAverage_Array[ii] = double.NaN;
				}
			} else {
				// The position of the value leaving the window is offset by the NaNs counted so
				// far, and it is adjusted while that position holds a NaN.
				while (double.IsNaN(rValues_[(ii - iPeriods_) - iNanCount]))
					iNanCount--;
				dSum += dValue - rValues_[(ii - iPeriods_) - iNanCount];
				pMovingAverage_Array[ii] = dSum / iPeriods_;
			}
		}
		return pMovingAverage_Array;
	}

	public static C_IndicatorValues EMA(C_IndicatorValues rValues_, double dPeriods_, bool bNachElder_) {
		var pEMA_Array = new C_IndicatorValues(rValues_.Length);
		// Elder's factor is 2/(n+1) and the other is 1/n; for n = 14 these are about 0.133 and
		// 0.071.
		var dAktExpFactor = bNachElder_ ? 2 / (dPeriods_ + 1D) : 1D / dPeriods_;
		var iNrOfValues = 0;
		var dLastEMA = 0D;
		for (int ii = 0; ii < pEMA_Array.Length; ii++) {
			var dValue = rValues_[ii];
			if (double.IsNaN(dValue)) {
				pEMA_Array[ii] = double.NaN;
			} else if (++iNrOfValues <= dPeriods_) {
				if (iNrOfValues == 1) {
					dLastEMA = dValue;
				} else {
					dLastEMA += dValue;
				}
				if (iNrOfValues >= dPeriods_) {
					dLastEMA /= dPeriods_;
					pEMA_Array[ii] = dLastEMA;
				} else {
					pEMA_Array[ii] = double.NaN;
				}
			} else {
				// Each later value moves the average by the factor times its distance from the
				// last EMA.
				dLastEMA = dValue * dAktExpFactor + dLastEMA * (1D - dAktExpFactor);
				pEMA_Array[ii] = dLastEMA;
			}
		}
		return pEMA_Array;
	}
}
