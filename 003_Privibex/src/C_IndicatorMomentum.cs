/*
 * Interpreter indicator Momentum: for each day it returns the indicator value minus the value a
 * given number of periods earlier. Each result is cached per input series and period count.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_IndicatorMomentum : C_RuntimeIndicator
	{
		public C_IndicatorMomentum()
			: base("Momentum")
		{ Parameter.Add(new C_RuntimeVariableIndicator(C_RM.GetString("IDS_INDICATOR_VALUES"))) ;
			Parameter.Add(new C_RuntimeVariableInt(C_RM.GetString("IDS_PERIODS"))) ;
			CalcName() ;
		}
		// internal functions -----------------------------------------------------------------------------------
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{	rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_) ;
			rProcedureCall_.GetResult().SetIndicatorValues(this.GetValues(Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue())) ;
		}
		// class functions --------------------------------------------------------------------------------------
		public C_IndicatorValues GetValues(C_IndicatorValues rIndicatorValues_, int iPeriods_)
		// iPeriods_ = Perioden zurück
		{	if(iPeriods_<1)
			{	throw new Exception(C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1")) ;
			}
			// The cache key is the input series' HashCode followed by the period count, so a
			// series with the same periods is computed only once.
			C_MemorySerialisator rKey = new C_MemorySerialisator() ;
			rKey.Write(rIndicatorValues_.HashCode) ;
			rKey.Write(iPeriods_) ;
			C_IndicatorValues devResult = GetIndicatorValues(rKey) ;		// zuerst nachschauen ob in der Liste vorhanden ist
			if(devResult == null)
			{	devResult = CalcValues(rIndicatorValues_, iPeriods_) ;
				mp_ValuesAndParameter.Add(rKey, devResult) ;
			}
			return devResult ;
		}

		/// <summary>
		/// Leading NaNs are copied through, and the first iPeriods_ real values also give NaN. For
		/// example, with [NaN, NaN, 1, 2, 3, 5] and 2 periods, index 4 first looks at 4-2-2=0,
		/// steps iIiE down past the NaNs to index 2, and yields 3-1=2; index 5 then yields 5-2=3.
		/// </summary>
		public static C_IndicatorValues CalcValues(C_IndicatorValues rIndicatorValues_, int iPeriods_)
		{	C_IndicatorValues ret = new C_IndicatorValues(rIndicatorValues_.Length) ;
			int iTrueValue=0 ;
			int iIiE=0 ;					// Anzahl nicht errechenbarer Werte
			for(int i=0; i<rIndicatorValues_.Length; i++)
			{	if(double.IsNaN(rIndicatorValues_[i]))		// Anfang nicht errechenbar
				{	iIiE++ ;
					ret[i] = double.NaN ;
				}
				else if(++iTrueValue > iPeriods_)
				{	for(;double.IsNaN(rIndicatorValues_[i - iPeriods_ - iIiE]);iIiE--) ;		// einige nicht errechenbare gleich nochmal (bis zum Ende)
					double rTemp = rIndicatorValues_[i - iPeriods_ - iIiE] ;
					ret[i] = rIndicatorValues_[i] - rTemp ;
				}
				else
				{	ret[i] = double.NaN ;
				}
			}
			return ret ;
		}
	}
}
