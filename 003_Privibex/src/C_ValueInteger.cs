/*
 * Integer constant value, built from a parse tree node or restored from either kind of
 * serialization; its return type is always IntegerTyp.
 */
using System;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueInteger : C_Value, ISerializable
	{
		private Int32 mi_Value;

		public C_ValueInteger() : base(E_TradingSystemType.Integer_Value)
		{
			mi_Value = 0;
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		public C_ValueInteger(ITree ast_) : base(E_TradingSystemType.Integer_Value)
		{
			mi_Value = 0;
			m_LineCol.Set(ast_);
			// indicatorParser.g: integerConstNegativ=>^('-' POINT_INTEGER) | integerConstPositiv=>POINT_INTEGER;
			if (ast_.Type == 54)
			{
				// Int32.Parse throws on text outside the Int32 range.
				mi_Value = Int32.Parse(ast_.Text);
			}
			else
			{
				// case -INT
				ast_.GetChild(0);
				ITree pPointIntegerAST = ast_.GetChild(1);
				mi_Value = -(Int32.Parse(pPointIntegerAST.Text));
			}
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		public C_ValueInteger(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			mi_Value = info_.GetInt32("mi_Value");
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			info_.AddValue("mi_Value", mi_Value);
		}

		// serialisation
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_);

			rBuffer_.Write(mi_Value);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			base.DataFromBuffer(rBuffer_);

			// Must mirror DataToBuffer: base data first, then the integer.
			mi_Value = rBuffer_.ReadInt();
		}
	}
}
