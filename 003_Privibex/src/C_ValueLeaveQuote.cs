/*
 * A sealed C_Value node with the LeaveQuote type tag; it has a default constructor, a syntax-tree
 * constructor and a deserialization constructor that defers to C_Value.
 */
using System;
using System.Runtime.Serialization;

using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
#region LEAVEQUOTCURRENT
	[Serializable()] internal sealed class C_ValueLeaveQuote : C_Value, System.Runtime.Serialization.ISerializable
	{
		public C_ValueLeaveQuote() : base(E_TradingSystemType.LeaveQuote_Value)
		{
		}
		
		/// <summary>
		/// The tree and parser go to the base constructor along with the type tag.
		/// </summary>
		internal C_ValueLeaveQuote(ITree ast_,C_IndicatorParser rParser_):base(E_TradingSystemType.LeaveQuote_Value,ast_,rParser_){}

		// deserialization constructor
		public C_ValueLeaveQuote(SerializationInfo info_,StreamingContext context_) : base(info_,context_){}
	}
#endregion
}
