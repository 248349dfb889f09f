/*
 * Interpreter indicator MA computes a moving average of an indicator series over a given number of
 * periods, and stores each result under a key built from its inputs.
 */
using System;

namespace Privibex
{
    public sealed class C_IndicatorMA : C_RuntimeIndicator
    {
        public C_IndicatorMA() : base ("MA")
        {
            Parameter.Add(new C_RuntimeVariableIndicator(Privibex.Resources.C_RM.GetString("IDS_INDICATOR_VALUES")));
            Parameter.Add(new C_RuntimeVariableInt(Privibex.Resources.C_RM.GetString("IDS_PERIODS")));

            CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			// The parameters must be filled for this day before Parameter[0] and Parameter[1] are
			// read.
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetIndicatorValues(GetValues(Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue()));
		}

        public C_IndicatorValues GetValues(C_IndicatorValues rIndicatorValues_, int iPeriods_)
		{
			if(iPeriods_ < 1)
			{
				throw new Exception(Privibex.Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
			}

			// The key is the source hash code plus the periods. For example, the same series with
			// 20 periods finds the stored result instead of being recomputed.
			C_MemorySerialisator buffer = new C_MemorySerialisator();
			buffer.Write(rIndicatorValues_.HashCode);
			buffer.Write(iPeriods_);
			
			C_IndicatorValues values = GetIndicatorValues(buffer);
			
			if(values == null)
			{
				values = C_MovingAverage.MA(rIndicatorValues_, iPeriods_);
				mp_ValuesAndParameter.Add(buffer, values);
			}

			return values;
		}
    }
}
