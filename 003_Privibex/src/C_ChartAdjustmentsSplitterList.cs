/*
 * Splitter item list that behaves exactly like its base list, except that it reports having no
 * factory for creating entries.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Privibex
{
	[Serializable]
		internal sealed class C_ChartAdjustmentsSplitterList : 
		C_TradingSystemItemList, 
		ISerializable
	{
		public C_ChartAdjustmentsSplitterList( C_TradingSystemItem rParent_ ) : 
			base( rParent_ )
		{

		}

		/// <summary>
		/// Deserialization path; all saved state is read by the base list.
		/// </summary>
		public C_ChartAdjustmentsSplitterList( SerializationInfo info_, 
			StreamingContext context_ ) : base( info_, context_ )
		{

		}

		public override void Append( C_TradingSystemItem pTradingSystemItem_, int iLevel_ )
		{
			base.Append( pTradingSystemItem_, iLevel_ );
		}

		public override void Insert( int iIndex_, C_TradingSystemItem pPtr_ )
		{
			base.Insert( iIndex_, pPtr_ );
		}

		/// <summary>
		/// Always null, so this list offers no factory for its entries.
		/// </summary>
		internal override C_TradingSystemItemFactory GetListFactory()
		{
			return null;
		}
	}
}
