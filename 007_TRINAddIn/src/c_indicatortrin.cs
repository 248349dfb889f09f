/*
 * Computes a per-bar TRIN series over a set of securities: issue-count ratio of advancers to
 * decliners, divided by their close-times-volume ratio. GetValues builds the series once and
 * caches it, and ExecuteFunction passes it to the call's result.
 */
using Privibex;
using System;

namespace TRINAddIn
{


	public class C_IndicatorTRIN : C_RuntimeIndicator
	{
		private C_IndicatorValues mp_IndicatorValues;
		public C_IndicatorTRIN()
			: base("TRIN")
		{
			this.CalcName();
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetIndicatorValues(this.GetValues(rIndicatorSource_));
		}
		public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_)
		{
			// After the first computation the cached series is returned for any source.
			if (this.mp_IndicatorValues != null)
			{
				return this.mp_IndicatorValues;
			}
			var securities = this.GetSecurities(rIndicatorSource_);

			C_IndicatorValues[] closes = new C_IndicatorValues[securities.Count];
			C_IndicatorValues[] volumes = new C_IndicatorValues[securities.Count];

			for (int i = 0; i < securities.Count; i++)
			{
				closes[i] = securities[i].CloseArray;
				volumes[i] = securities[i].IndicatorSource.GetVolumeArray();
			}

			double[] lastCloses = new double[closes.Length];
			for (int i = 0; i < lastCloses.Length; i++)
			{
				// NaN fails both comparisons, so no security advances or declines on the first
				// bar.
				lastCloses[i] = Double.NaN;
			}

			this.mp_IndicatorValues = new C_IndicatorValues(closes[0].Length);

			for (int i = 0; i < this.mp_IndicatorValues.Length; i++)
			{
				double advances = 0;
				double declines = 0;
				double advVol = 0;
				double decVol = 0;
				for (int j = 0; j < closes.Length; j++)
				{
					if (!(Double.IsNaN(closes[j][i]) || Double.IsNaN(volumes[j][i])))
					{
						if (closes[j][i] > lastCloses[j])
						{
							advances += 1;
							advVol += closes[j][i] * volumes[j][i];
						}
						else if (closes[j][i] < lastCloses[j])
						{
							declines += 1;
							decVol += closes[j][i] * volumes[j][i];
						}
					}
					// Also stored when NaN, so the following bar counts neither way.
					lastCloses[j] = closes[j][i];
				}
				// For example, 3 advances with 6000 and 2 declines with 2000 give 3*2000/(2*6000)
				// = 0.5.
				this.mp_IndicatorValues[i] = ((advances * decVol) / (declines * advVol));
			}

			return mp_IndicatorValues;
		}
	}
}
