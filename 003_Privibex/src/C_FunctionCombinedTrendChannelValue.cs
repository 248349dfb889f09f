/*
 * Script function CombinedTrendChannelValue. ExecuteFunction fills its four parameters and stores
 * the result of the static GetValue. GetValue gets the trend channels of the indicator from the
 * indicator source, groups neighbouring channels that slope the same way, and sums the quote
 * change of every channel in the requested group.
 */
using Privibex.Resources;

namespace Privibex
{
	public sealed class C_FunctionCombinedTrendChannelValue : C_RuntimeFunction
	{
		public C_FunctionCombinedTrendChannelValue() : base( "CombinedTrendChannelValue", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp )
		{
			// ExecuteFunction reads the parameters by position, so this order (indicator, periods,
			// width, index) must not change.
			Parameter.Add( new C_RuntimeVariableIndicator( "aIndicator" ) );
			Parameter.Add( new C_RuntimeVariableInt( "Periods" ) );
			Parameter.Add( new C_RuntimeVariableReal( "Width" ) );
			Parameter.Add( new C_RuntimeVariableInt( "Index" ) );
		}

		public override void ExecuteFunction( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
		{
			// Must come before the Parameter reads, which would otherwise see the values of the
			// previous call.
			rProcedureCall_.FillParameter( rIndicatorSource_, iDayIndex_ );

			rProcedureCall_.GetResult().SetDoubleValue( C_FunctionCombinedTrendChannelValue.GetValue( rIndicatorSource_,
																								   iDayIndex_,
																								   Parameter[ 0 ].GetIndicatorValues(),
																								   Parameter[ 1 ].GetIntValue(), // periods
																								   Parameter[ 2 ].GetDoubleValue(), // width
																								   Parameter[ 3 ].GetIntValue() ) ); // index
		}

		//---------------------------------------------------------------------------

		/// <summary>
		/// The change of the indicator over the combined trend channel iIndex_: neighbouring trend channels
		/// that go the same way form one combined channel, the newest first (as CombinedTrendChannelCount
		/// counts them). NaN where there is no such channel.
		/// </summary>
		public static double GetValue( C_IndicatorSource rIndicatorSource_,
									int				  iDayIndex_,
									C_IndicatorValues rIndicator_,
									int				  iPeriods_,
									double			  dWidth_,
									int				  iIndex_ )
		{
			if( iPeriods_ <= 0 )
				throw new System.Exception( C_RM.GetString( "IDS_PERIODS_LITTLER_THEN_1" ) );

			if( dWidth_ <= 0 )
				throw new System.Exception( C_RM.GetString( "IDS_WIDTH_LITTLER_OR_EQUAL_0" ) );

			// Width is a percentage: a width of 5 gives a factor of 1.05. A negative index is
			// rejected only after the channels are fetched.
			C_QuoteLines rTrendChannels = rIndicatorSource_.GetTrendChannels( rIndicator_, iDayIndex_, iPeriods_, 1 + dWidth_ / 100 );

			if( iIndex_ < 0 )
				throw new System.Exception( C_RM.GetString( "IDS_INDEX_LITTLER_0" ) );

			// iCombined is the group number of the current channel and rises by one at each change
			// of direction.
			int iCombined = 0;
			double dChange = double.NaN;

			for( int i = 0; i < rTrendChannels.Count; i++ )
			{
				// A gradient of 0 or more counts as rising. Gradients +1, +2, -1, +3 give groups
				// 0, 0, 1, 2, so index 0 sums the changes of the first two channels.
				if( i > 0 && ( rTrendChannels[ i ].GetGradient() >= 0 ) != ( rTrendChannels[ i - 1 ].GetGradient() >= 0 ) )
					iCombined++;

				if( iCombined == iIndex_ )
				{
					double dLineChange = rTrendChannels[ i ].EndPoint.Quote - rTrendChannels[ i ].StartPoint.Quote;
					// The first channel of the group replaces NaN and later ones are added. An
					// index past the last group, or an empty channel list, returns NaN.
					dChange = double.IsNaN( dChange ) ? dLineChange : dChange + dLineChange;
				}
			}

			return dChange;
		}
	}
}
