/*
 * Returns the number of direction runs among the trend channels found for an indicator on a given
 * day. ExecuteFunction fills the parameters from the call and passes the indicator, the period
 * count and the percent width to the static GetValue, whose integer becomes the call's result.
 */
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_FunctionCombinedTrendChannelCount : C_RuntimeFunction
	{
		public C_FunctionCombinedTrendChannelCount() : base( "CombinedTrendChannelCount", E_TradingSystemType.Interpreter_Function, E_VariableTyp.IntegerTyp )
		{
			Parameter.Add( new C_RuntimeVariableIndicator( "aIndicator" ) );
			Parameter.Add( new C_RuntimeVariableInt( "Periods" ) );
			Parameter.Add( new C_RuntimeVariableReal( "Width" ) );
		}

		public override void ExecuteFunction( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
		{
			rProcedureCall_.FillParameter( rIndicatorSource_, iDayIndex_ );

			rProcedureCall_.GetResult().SetIntValue( C_FunctionCombinedTrendChannelCount.GetValue( rIndicatorSource_,
																								   iDayIndex_,
																								   Parameter[ 0 ].GetIndicatorValues(),
																								   Parameter[ 1 ].GetIntValue(), // periods
																								   Parameter[ 2 ].GetDoubleValue() ) ); // width
		}

		//---------------------------------------------------------------------------

		public static int GetValue( C_IndicatorSource rIndicatorSource_,
									int				  iDayIndex_,
									C_IndicatorValues rIndicator_,
									int				  iPeriods_,
									double			  dWidth_ )
		{
			if( iPeriods_ <= 0 )
				throw new System.Exception( C_RM.GetString( "IDS_PERIODS_LITTLER_THEN_1" ) );

			if( dWidth_ <= 0 )
				throw new System.Exception( C_RM.GetString( "IDS_WIDTH_LITTLER_OR_EQUAL_0" ) );

			// The width is a percentage turned into a factor, so 5 gives 1.05.
			C_QuoteLines rTrendChannels = rIndicatorSource_.GetTrendChannels( rIndicator_, iDayIndex_, iPeriods_, 1 + dWidth_ / 100 );

			int iCount = 0;

			if( rTrendChannels.Count > 0 )
			{
				// A zero gradient counts as rising.
				bool bPositive = rTrendChannels[ 0 ].GetGradient() >= 0;

				iCount = 1;

				for( int i = 1; i < rTrendChannels.Count; i++ )
				{
					// The XOR is 1 only when this channel's direction differs from the current
					// run's direction. For example, gradients +, +, −, + give a count of 3.
					if( ( ( rTrendChannels[ i ].GetGradient() >= 0 ? 1 : 0 ) ^ ( bPositive ? 1 : 0 ) ) == 1 )
					{
						iCount++;
						bPositive = !bPositive;
					}
				}
			}

			// An empty channel list returns 0.
			return iCount;
		}
	}
}
