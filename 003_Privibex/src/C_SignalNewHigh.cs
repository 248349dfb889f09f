/*
 * Signal with two parameters, indicator values and a period count. ExecuteFunction fills them for
 * the given day and stores the signal indices from GetIndexArray. GetIndexArray keys a cache by
 * the values' hash code and the period count, and computes missing results with
 * C_SignalTempRelHigh.TempRelHigh.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public class C_SignalNewHigh : C_RuntimeSignal
	{
		public C_SignalNewHigh() : base( "NewHigh" )
		{
			Parameter.Add( new C_RuntimeVariableIndicator( C_RM.GetString( "IDS_INDICATOR_VALUES" ) ) );
			Parameter.Add( new C_RuntimeVariableInt( C_RM.GetString( "IDS_PERIODS" ) ) );
			CalcName();
		}

		public override void ExecuteFunction( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
		{
			rProcedureCall_.FillParameter( rIndicatorSource_, iDayIndex_ );
			rProcedureCall_.GetResult().SetSignalIndices( GetIndexArray( Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue() ) );
		}

		public C_IndexArray GetIndexArray( C_IndicatorValues rIndicatorValues_, int iPeriods_ )
		{
			// A period count of 0 or less throws with a localized message.
			if( iPeriods_ < 1 )
			{
				throw new Exception( C_RM.GetString( "IDS_PERIODS_LITTLER_THEN_1" ) );
			}
			
			// The same values and period count give the same key, so a repeat call reuses the
			// cached indices.
			C_MemorySerialisator rMemorySerialisator = new C_MemorySerialisator();
			rMemorySerialisator.Write( rIndicatorValues_.HashCode );
			rMemorySerialisator.Write( iPeriods_ );

			C_IndexArray rIndices = GetIndexArray( rMemorySerialisator );

			if( rIndices == null )
			{
				rIndices = C_SignalTempRelHigh.TempRelHigh( rIndicatorValues_, iPeriods_ );
				mp_IndexArrayAndParameter.Add( rMemorySerialisator, rIndices );
			}

			return rIndices;
		}

	}
}
