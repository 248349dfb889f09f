/*
 * Represents the addition of two operands, numeric or string, in the trading-system tree, each
 * built from one of the first two children of the parse-tree node.
 */
using System;
using System.Runtime.Serialization;

using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueValueAddValue : C_ValueTwoValues,ISerializable
	{
		public C_ValueValueAddValue() : base(E_TradingSystemType.ValueAddValue_Value)
		{
		}

		public C_ValueValueAddValue(ITree ast_ ,C_IndicatorParser rParser_) : base(E_TradingSystemType.ValueAddValue_Value)
		{
			ITree pFirstChild=ast_.GetChild(0);
			// The source position is taken from the first operand.
			m_LineCol.Set(pFirstChild);
	
			m_FirstValue.SetValue(C_ValueFactory.CreateNumericOrStringFromAST(pFirstChild,rParser_,true),null);

			ITree pSecondChild = ast_.GetChild(1);
			m_SecondValue.SetValue(C_ValueFactory.CreateNumericOrStringFromAST(pSecondChild,rParser_,true),null);
		}

		public C_ValueValueAddValue(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
		{
			// The value is read and discarded, while GetObjectData still writes it from ReturnType
			// so stored data keeps the field.
			info_.GetInt32("me_VarTyp");	// only for compatibility
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("me_VarTyp",(int)ReturnType);
		}
	}
}
