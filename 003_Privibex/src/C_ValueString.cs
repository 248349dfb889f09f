/*
 * A string literal node of the syntax tree. It keeps the literal's text without the enclosing
 * quotes and always reports a string result type. The text is saved and restored both through
 * SerializationInfo and through the program's own buffer interfaces.
 */
using System;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueString : C_Value, ISerializable
	{
		private string m_Value;

		public C_ValueString() : base(E_TradingSystemType.String_Value)
		{
			m_Value = "";
			me_ReturnType = E_VariableTyp.StringTyp;
		}

		/// <summary>
		/// ast_ is a STRING token: 'text' in single quotes, a quote inside written twice
		/// </summary>
		internal C_ValueString(ITree ast_, C_IndicatorParser rParser_) : base(E_TradingSystemType.String_Value, ast_, rParser_)
		{
			m_LineCol.Set(ast_);
			string strText = ast_.Text;
			// For the token 'it''s', Substring drops the outer quotes to give it''s, and Replace
			// turns that into it's; the literal '' gives an empty string.
			m_Value = strText.Substring(1, strText.Length - 2).Replace("''", "'");
			me_ReturnType = E_VariableTyp.StringTyp;
		}

		public C_ValueString(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			m_Value = info_.GetString("m_Value");
			me_ReturnType = E_VariableTyp.StringTyp;
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			info_.AddValue("m_Value", m_Value);
		}

		// serialisation
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_);

			rBuffer_.Write(m_Value);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			base.DataFromBuffer(rBuffer_);

			// Reads in the same order DataToBuffer writes: the base data first, then the text.
			m_Value = rBuffer_.ReadString();
		}
	}
}
