/*
 * Design-time Boolean constant TRUE, which can be built directly, from a parse tree node with its
 * position, or by .NET serialization.
 */
using System;
using System.Runtime.Serialization;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	//Boolscher Wert TRUE
	[Serializable]
	internal sealed class C_ValueTRUE : C_Value, ISerializable
	{	  								
		#region Konstruktion
		public C_ValueTRUE() : base(E_TradingSystemType.TRUE_Value)
		{							
			me_ReturnType = E_VariableTyp.BooleanTyp;
		}

		internal C_ValueTRUE(ITree ast_, C_IndicatorParser rParser_) : this()
		{
			m_LineCol.Set(ast_);
		}
		//Konstruktor für (De-)Serialisierung
		public C_ValueTRUE(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			// The serialization constructor chains to the base rather than to this(), so the
			// return type has to be set here as well.
			me_ReturnType = E_VariableTyp.BooleanTyp;
		}
		#endregion Konstruktion
	}
}
