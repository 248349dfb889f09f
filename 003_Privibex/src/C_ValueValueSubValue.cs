/*
 * Declares a serializable expression node whose constructors all pass the ValueSubValue_Value type
 * tag, and everything else, to the C_ValueTwoValues base.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	/// <summary>
	/// Description of C_ValueValueSubValue.
	/// </summary>
	[Serializable()]
	internal sealed class C_ValueValueSubValue : C_ValueTwoValues, ISerializable
	{
		#region public definitions
		
		/// <summary>
		/// Builds the node with only its type tag.
		/// </summary>
		public C_ValueValueSubValue() : base(E_TradingSystemType.ValueSubValue_Value)
		{
		}
		
		#endregion
		#region internal definitions
		
		/// <summary>
		/// The base constructor receives the syntax tree and parser along with the tag.
		/// </summary>
		internal	C_ValueValueSubValue(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_) : base(E_TradingSystemType.ValueSubValue_Value,ast_,rParser_)
		{
		}
		
		#endregion
		#region Serialization
		// The special constructor is used to deserialize values.
		public C_ValueValueSubValue(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
		}

		#endregion
	}
}
