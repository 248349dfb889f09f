/*
 * Filter that negates one boolean expression. The expression is held in a value absorber
 * registered as the filter's only child. It can be built from a parsed AST, restored by .NET
 * serialization or read from a buffer, and the write and read paths keep the same field order.
 */
using System;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex {
	[Serializable()]
	sealed class C_FilterNOT : C_Filter, ISerializable {
		C_ValueAbsorber m_Filter;

		public C_FilterNOT() : base(E_TradingSystemType.Filter_NOT) {
			m_Filter = new C_ValueAbsorber(this);
			m_Childs.Add(m_Filter);
		}

		internal C_FilterNOT(ITree ast_, C_IndicatorParser rParser_) : this() {
			// The operand is the next sibling of the NOT node in its parent, not a child of the
			// node itself.
			var pExp = ast_.Parent.GetChild(ast_.ChildIndex + 1);
			m_Filter.SetValue(C_ValueFactory.CreateBoolFromAST(pExp, rParser_, true));
		}

		/*
		 * for deserialisation
		*/
		public C_FilterNOT(SerializationInfo info_ , StreamingContext context_) : base(info_, context_) {
			m_Filter = new C_ValueAbsorber(this);
			m_Filter.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_Filter", info_));
			m_Childs.Add(m_Filter);
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_) {
			base.GetObjectData(info_, context_);

			C_Type.AddValue("m_Filter", m_Filter.GetValue(), info_);
		}

		internal override void DataToBuffer(I_SerializeWrite rBuffer_) {
			base.DataToBuffer(rBuffer_);
			// The expression is written with its type so that `C_ValueFactory.GetNewValue` can
			// recreate the right class when reading; this must follow the base data to match
			// `DataFromBuffer`.
			m_Filter.GetValue().TypeAndDataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_) {
			base.DataFromBuffer(rBuffer_);
			m_Filter.SetValue(C_ValueFactory.GetNewValue(rBuffer_));
		}

		public C_Interpreter_Expression GetFilter() {
			return m_Filter.GetValue();
		}
	}
}
