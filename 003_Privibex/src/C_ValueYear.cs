/*
 * A Year value node whose result type is integer. The default, syntax-tree and deserialization
 * constructors each set that type after the base constructor has run, so every way of creating the
 * node ends with the same type.
 */
using System;
using System.Windows.Forms;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueYear : C_Value, ISerializable
	{
		public C_ValueYear() : base(E_TradingSystemType.Year_Value) 
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		internal C_ValueYear(ITree ast_, C_IndicatorParser rParser_) :
			base(E_TradingSystemType.Year_Value, ast_, rParser_)
				{
					me_ReturnType = E_VariableTyp.IntegerTyp;
				}
		public C_ValueYear(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}
	}
}
