/*
 * Filter that tests one numeric value. Its AST constructor requires exactly one argument. It
 * records a parser error at the offending position and throws for a missing or extra argument. The
 * value lives in an absorber child, and serialization writes the base data first and then the
 * value with its type.
 */
using System;
using System.Runtime.Serialization;
using Privibex.Resources;
using Privibex.Controls;

using Antlr.Runtime.Tree;

namespace Privibex {
	[Serializable()]
	sealed class C_FilterIsNan : C_Filter, ISerializable {
		C_ValueAbsorber m_Value;

		public C_FilterIsNan() : base(E_TradingSystemType.Filter_IsNan) {
			m_Value = new C_ValueAbsorber(this);
			m_Childs.Add(m_Value);
		}

		internal C_FilterIsNan(ITree ast_, C_IndicatorParser rParser_) : this() {
			string sMsg;

			// With no argument there is nothing to parse, so the error is placed at the call node
			// itself.
			if (ast_.ChildCount == 0) {
				sMsg = C_RM.GetString("IDS_VALUE_AS_ARGUMENT_EXPECTED");
				rParser_.AddError(new S_LineCol(ast_), sMsg);
				throw new Exception("");
			}

			var pExp_0 = ast_.GetChild(0)!;
			// The first argument is parsed before the count is checked, so errors inside it are
			// reported before any extra-argument error.
			m_Value.SetValue(C_ValueFactory.CreateNumericFromAST(pExp_0, rParser_, true));
			if (ast_.ChildCount > 1) {
				ITree pExpTooMuch = ast_.GetChild(1)!;
				sMsg = string.Format(C_RM.GetString("IDS_TOO_MUCH_PARAMETER"), ast_.Text);
				// The extra-argument error points at the second argument and names the function
				// from the node text.
				rParser_.AddError(new S_LineCol(pExpTooMuch), sMsg);
				// The exception message is empty; the readable message is the one added to the
				// parser.
				throw new Exception("");
			}
		}

		/*
		 * for deserialisation
		*/
		public C_FilterIsNan(SerializationInfo info_, StreamingContext context_) : base(info_, context_) {
			m_Value = new C_ValueAbsorber(this);
			m_Value.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_Value", info_));
			m_Childs.Add(m_Value);
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_) {
			base.GetObjectData(info_, context_);

			C_Type.AddValue("m_Value", m_Value.GetValue(), info_);
		}

		internal override void DataToBuffer(I_SerializeWrite rBuffer_) {
			base.DataToBuffer(rBuffer_);
			// Writes through `GetValue`, which reads the same absorber that `DataFromBuffer`
			// fills.
			GetValue().TypeAndDataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_) {
			base.DataFromBuffer(rBuffer_);
			m_Value.SetValue(C_ValueFactory.GetNewValue(rBuffer_));
		}

		public C_Interpreter_Expression GetValue() {
			return m_Value.GetValue();
		}
	}
}
