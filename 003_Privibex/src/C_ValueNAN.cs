/*
 * A sealed C_Value node with the NAN type tag; it has a default constructor, a syntax-tree
 * constructor and a deserialization constructor that defers to C_Value.
 */
using System;
using System.Runtime.Serialization;

using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
#region NANVALUE
	[Serializable()] internal sealed class C_ValueNAN : C_Value, System.Runtime.Serialization.ISerializable
	{
		public C_ValueNAN() : base(E_TradingSystemType.NAN_Value)
		{
		}
		
		internal C_ValueNAN(ITree ast_,C_IndicatorParser rParser_):base(E_TradingSystemType.NAN_Value)
		{
			// The base gets only the type tag here, so the position is copied from the tree
			// directly.
			m_LineCol.Set(ast_);
		}

		// deserialization constructor
		public C_ValueNAN(SerializationInfo info_,StreamingContext context_) : base(info_,context_){}
	}
#endregion
}
