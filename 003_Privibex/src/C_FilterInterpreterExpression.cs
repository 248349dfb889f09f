/*
 * Filter defined by free interpreter text together with the expression parsed from it. The
 * expression is held in an absorber child. `SetInterpreterText` also sets the display name as a
 * single line. The filter saves through both .NET serialization and the buffer format. It opens
 * its own properties dialog and can move an open editor to a source position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex {
	[Serializable()]
	sealed class C_FilterInterpreterExpression : C_Filter, ISerializable {
		/// <summary>
		/// The window size and position are not part of either serialized form.
		/// </summary>
		[NonSerialized()]
		internal C_WindowSizeAndPosition mp_FormSizeAndPosition;
		public string m_InterpreterText;
		C_Interpreter_ExpressionAbsorber m_Expression;

		public C_FilterInterpreterExpression() : base(E_TradingSystemType.Filter_Expression) {
			m_Expression = new C_Interpreter_ExpressionAbsorber(this);
			m_Childs.Add(m_Expression);
		}

		public C_FilterInterpreterExpression(ITree ast_, C_IndicatorParser rParser_) : this() {
			// The whole node is parsed as the expression, unlike operator filters that read a
			// sibling.
			m_Expression.SetInterpreter_Expression(C_ValueFactory.CreateExpressionFromAST(ast_, rParser_));
		}

		/*
		 * for deserialisation
		*/
		public C_FilterInterpreterExpression(SerializationInfo info_, StreamingContext context_) : base(info_, context_) {
			m_InterpreterText = info_.GetString("m_InterpreterText");
			m_Expression = new C_Interpreter_ExpressionAbsorber(this);
			m_Expression.SetInterpreter_Expression((C_Interpreter_Expression)C_Type.GetValue("m_Expression", info_));
			m_Childs.Add(m_Expression);
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_) {
			base.GetObjectData(info_, context_);
			info_.AddValue("m_InterpreterText", m_InterpreterText);
			C_Type.AddValue("m_Expression", m_Expression.GetInterpreter_Expression(), info_);
		}

		internal override void Dispose(int iLevel_) {
			base.Dispose(iLevel_);
			// The absorber is disposed one level deeper than this item.
			m_Expression.Dispose(iLevel_ + 1);
		}

		internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_) {
			C_FilterInterpreterExpressionPropertiesDlg.PropertiesDlg(this, eTradingSystemItemEditorFunction_);
		}

		public void GotoLineCol(S_LineCol LineCol_) {
			C_InterpreterItemPropertiesForm pEditor;
			// Only the first interpreter editor bound to this item is moved; if none is open,
			// nothing happens.
			foreach (I_TradingSystemItemEditor pIt in m_Editors) {
				if (pIt is C_InterpreterItemPropertiesForm) {
					pEditor = (C_InterpreterItemPropertiesForm)pIt;
					if (ReferenceEquals(pEditor.GetTradingSystemItemPtr(), this)) {
						pEditor.GotoLineCol(LineCol_);
						break;
					}
				}
			}
		}

		internal override void DataToBuffer(I_SerializeWrite rBuffer_) {
			base.DataToBuffer(rBuffer_);

			// Buffer layout: base data, tree prefix (empty without an absorber), text, and then
			// the typed expression. `DataFromBuffer` reads back in the same order.
			rBuffer_.Write(mp_TradingSystemItemAbsorber == null ? "" : mp_TradingSystemItemAbsorber.TreePrefix);
			rBuffer_.Write(m_InterpreterText);
			m_Expression.GetInterpreter_Expression().TypeAndDataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_) {
			base.DataFromBuffer(rBuffer_);

			// The prefix is read only to advance the buffer past it; the value is discarded.
			var m_TreePrefix = rBuffer_.ReadString();
			m_InterpreterText = rBuffer_.ReadString();
			m_Expression.SetInterpreter_Expression(C_ValueFactory.GetNewValue(rBuffer_));
		}

		// There is no use of the childs
		internal override List<C_TradingSystemItemAbsorber> GetChildList() {
			// Callers must handle null here rather than an empty list.
			return null;
		}

		internal override string GetInterpreterText() {
			return m_InterpreterText;
		}

		internal override void SetInterpreterText(string rText_) {
			m_InterpreterText = rText_;
			// Example on Windows: "A > B\r\nAND C" becomes "A > B AND C". The second replacement
			// catches bare "\n", while a lone "\r" is kept.
			m_Name = m_InterpreterText.Replace(Environment.NewLine, " ");
			m_Name = m_Name.Replace("\n", " ");
		}
	}
}
