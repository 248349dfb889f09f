/*
 * Month value node with an integer return type. Each constructor sets that type after its base
 * constructor runs: the default one, the one from a parse tree, and the one from serialization
 * data.
 */
using System;
using System.Windows.Forms;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueMonth : C_Value, ISerializable
	{
		public C_ValueMonth() : base(E_TradingSystemType.Month_Value) 
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		internal C_ValueMonth(ITree ast_, C_IndicatorParser rParser_) :
			base(E_TradingSystemType.Month_Value, ast_, rParser_)
				{
					me_ReturnType = E_VariableTyp.IntegerTyp;
				}
		public C_ValueMonth(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}
	}
}
