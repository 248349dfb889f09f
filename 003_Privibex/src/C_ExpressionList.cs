/*
 * Item list whose entries come from the value factory; all other behaviour is the base list's.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable]
		internal sealed class C_ExpressionList : 
		C_TradingSystemItemList, 
		ISerializable
	{
		public C_ExpressionList( C_TradingSystemItem Parent_ ) : 
			base( Parent_ )
		{

		}

		/// <summary>
		/// Restores from serialized data; the base list reads all state.
		/// </summary>
		public C_ExpressionList( SerializationInfo info_, 
			StreamingContext context_ ) : base( info_, context_ )
		{

		}


		internal override C_TradingSystemItemFactory GetListFactory()
		{
			return C_ValueFactory.GetFactory();
		}
	}
}
