/*
 * Trading-system value made from a free-text interpreter expression. It keeps the source text and
 * the parsed expression, which sits in an absorber registered as this item's only child. The
 * expression can be rebuilt from a parse tree or restored through ISerializable or the buffer
 * methods. The item can be shown in a properties dialog, and the caret of that open dialog can be
 * moved to a line and column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;
using Antlr.Runtime;
using System.Windows.Forms;

namespace Privibex
{
	[Serializable]
	internal sealed class C_ValueInterpreterExpression : C_Value, ISerializable
	{
		private string m_InterpreterText;
		private C_Interpreter_ExpressionAbsorber m_Expression;

		[NonSerialized]
		internal C_WindowSizeAndPosition mp_FormSizeAndPosition;

		public C_ValueInterpreterExpression() : base(E_TradingSystemType.InterpreterExpression_Value)
		{
			m_Expression = new C_Interpreter_ExpressionAbsorber(this);

			// Both constructors register the absorber as a child before the expression is set.
			m_Childs.Add(m_Expression);
		}

		internal C_ValueInterpreterExpression(ITree ast_, C_IndicatorParser rParser_) : this()
		{
			m_Expression.SetInterpreter_Expression(C_ValueFactory.CreateExpressionFromAST(ast_, rParser_));
		}

		public C_ValueInterpreterExpression(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
		{
			m_Expression = new C_Interpreter_ExpressionAbsorber(this);
			m_Childs.Add(m_Expression);

			m_Expression.SetInterpreter_Expression((C_Interpreter_Expression)C_Type.GetValue("m_Expression", info_));

			m_InterpreterText = info_.GetString("m_InterpreterText");

			// The return type is taken from the restored expression, so the expression must be set
			// before this line.
			me_ReturnType = m_Expression.GetInterpreter_Expression().ReturnType;
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			C_Type.AddValue("m_Expression", m_Expression.GetInterpreter_Expression(), info_);
			info_.AddValue("m_InterpreterText", m_InterpreterText);
		}

		internal override void Dispose(int iLevel_)
		{
			base.Dispose(iLevel_);
			// The absorber is one level deeper in the tree, so it gets iLevel_ + 1.
			m_Expression.Dispose(iLevel_ + 1);
		}

		internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{
			C_ValueInterpreterExpressionPropertiesDlg.PropertiesDlg(this, eTradingSystemItemEditorFunction_);
		}

		internal void GotoLineCol(S_LineCol LineCol_)
		{
			// Only the properties form bound to this exact item moves its caret; the loop stops at
			// the first match.
			foreach (I_TradingSystemItemEditor p in m_Editors)
			{
				if (p is C_InterpreterItemPropertiesForm)
				{
					C_InterpreterItemPropertiesForm pEditor = (C_InterpreterItemPropertiesForm)p;
					if (Object.ReferenceEquals(pEditor.GetTradingSystemItemPtr(), this))
					{
						pEditor.GotoLineCol(LineCol_);
						break;
					}
				}
			}
		}


		// serialisation
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_);

			// Without an absorber an empty prefix is written, so the field is always present in
			// the buffer.
			rBuffer_.Write(mp_TradingSystemItemAbsorber != null ? mp_TradingSystemItemAbsorber.TreePrefix : "");

			rBuffer_.Write(m_InterpreterText);

			m_Expression.GetInterpreter_Expression().TypeAndDataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			base.DataFromBuffer(rBuffer_);

			// tree prefix
			rBuffer_.ReadString();

			m_InterpreterText = rBuffer_.ReadString();

			// The expression was written with its type tag, so the factory can build the right
			// subclass here.
			m_Expression.SetInterpreter_Expression(C_ValueFactory.GetNewValue(rBuffer_));
		}

		internal override List<C_TradingSystemItemAbsorber> GetChildList()
		{
			return null;
		}

		internal override string GetInterpreterText()
		{
			return m_InterpreterText;
		}
		internal override void SetInterpreterText(string rText_)
		{
			m_InterpreterText = rText_;
			// The display name is the text on one line. Where Environment.NewLine is "\r\n", the
			// text "a\r\nb\nc" first becomes "a b\nc" and then "a b c".
			m_Name = m_InterpreterText.Replace(Environment.NewLine, " ");
			m_Name = m_Name.Replace("\n", " ");
		}
	}
}
