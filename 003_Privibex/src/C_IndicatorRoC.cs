/*
 * Computes the rate of change of an indicator series as a percentage against the value a given
 * number of valid periods earlier. The constructor registers two runtime parameters, the series
 * and the period count; ExecuteFunction fills them and hands them to GetValues. GetValues caches
 * each result in the base class dictionary under a key built from the series hash and the period
 * count, and calculates only on a cache miss.
 */
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_IndicatorRoC.
	/// </summary>
	public sealed class C_IndicatorRoC : C_RuntimeIndicator
	{
		public C_IndicatorRoC()
			: base( "RoC" )
		{
			// Parameter order matters: ExecuteFunction reads the series as Parameter[0] and the
			// period count as Parameter[1].
			Parameter.Add( new C_RuntimeVariableIndicator( C_RM.GetString(
				"IDS_INDICATOR_VALUES" ) ) );
			Parameter.Add( new C_RuntimeVariableInt( C_RM.GetString(
				"IDS_PERIODS" ) ) );
			CalcName();
		}

		public override void ExecuteFunction(
			C_IndicatorSource rIndicatorSource_, int iDayIndex_,
			C_RuntimeProcedureCall rProcedureCall_ )
		{
			rProcedureCall_.FillParameter( rIndicatorSource_, iDayIndex_ );

			rProcedureCall_.GetResult().SetIndicatorValues( GetValues( rIndicatorSource_
				, Parameter[0].GetIndicatorValues(), Parameter[1].GetIntValue() ) );
		}
		public C_IndicatorValues GetValues( C_IndicatorSource rIndicatorSource_,
			C_IndicatorValues rIndicatorValues_, int iPeriods_ )
		{
			if( iPeriods_ < 1 )
				throw new System.Exception( C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1") );
			C_MemorySerialisator memParameter = new C_MemorySerialisator();
			memParameter.Write( rIndicatorValues_.HashCode );
			memParameter.Write( iPeriods_ );
			// GetIndicatorValues also creates the dictionary if needed, so the Add below always
			// has one to write into.
			C_IndicatorValues rValues_ = GetIndicatorValues( memParameter );
			if( rValues_ != null )
				return rValues_;
			C_IndicatorValues ciReturn = CalculateValues( rIndicatorValues_, iPeriods_ );
			mp_ValuesAndParameter.Add( memParameter, ciReturn );
			return ciReturn;
		}
		public static C_IndicatorValues CalculateValues( C_IndicatorSource rIndicatorSource_,
			C_IndicatorValues rIndicatorValues_, int iPeriods_ )
		{
			int iValues = rIndicatorValues_.Length;
			C_IndicatorValues ciReturn = new C_IndicatorValues( iValues );
			// Entries before iPeriods_ keep whatever the new C_IndicatorValues holds; the lookback
			// value comes from the source's Past.
			for( int i = iPeriods_; i < iValues; i++ )
			{
				double d0 = rIndicatorSource_.Past( i, rIndicatorValues_, iPeriods_ );
				// A d0 of zero gives infinity or NaN under double division.
				ciReturn[i] = ( rIndicatorValues_[i] - d0 ) / d0 * 100;
			}
			return ciReturn;
		}
		public static C_IndicatorValues CalculateValues(
			C_IndicatorValues rIndicatorValues_, int iPeriods_ )
		{
			int iValuesCount = rIndicatorValues_.Length;
			C_IndicatorValues rIndicatorValues = new C_IndicatorValues( iValuesCount );
			// iCountNAN counts the NaN inputs so the lookback can skip past them.
			int iCountTmp = 0, iCountNAN = 0;
			for( int i = 0; i < iValuesCount; i++ )
			{
				double dValueNow = rIndicatorValues_[i];
				if( double.IsNaN( dValueNow ) )
				{
					iCountNAN++;
					rIndicatorValues[i] = double.NaN;
					continue;
				}
				// The first iPeriods_ non-NaN inputs have no earlier value to compare with, so
				// they yield NaN.
				if( iCountTmp++ < iPeriods_ ) // Am Anfang sind nun die ersten 
				{ // IR_PERIODS_COUNT Werte nicht nützlich, weil Vergangenheit-werte fehlen
					rIndicatorValues[i] = double.NaN;
					continue;
				}
				// Decrementing iCountNAN moves the lookback index forward until it lands on a real
				// value. For example, with periods 2 and input 10, NaN, 11, 12, 15, index 3 looks
				// back to index 0 (10) and gives 20; index 4 first hits the NaN at index 1, then
				// moves on to index 2 (11) and gives about 36.36.
				while( double.IsNaN( rIndicatorValues_[i - iPeriods_ - iCountNAN] ) ) // danach kommt zuviel-Tage-Filter
				{
					iCountNAN--;
				}
				double d0 = rIndicatorValues_[i - iPeriods_ - iCountNAN]; // der Wert vor iPeriods-Tagen
				rIndicatorValues[i] = ( dValueNow - d0 ) / d0 * 100;
			}
			return rIndicatorValues;
		}
	}
}
