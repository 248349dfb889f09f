/*
 * A value node with two operand expressions, each held in its own C_ValueAbsorber slot whose
 * parent is this node. Every constructor adds both slots to the child list, first then second, and
 * the getters and setters go through the slots. The node can be built from a parsed ANTLR node or
 * from a binary stream, or filled from the flat buffer format.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;
using Privibex.Resources;

namespace Privibex
{
	[Serializable()]
	class C_ValueTwoValues : C_Value, ISerializable
	{
		#region Creation/Descruction
		public C_ValueTwoValues(E_TradingSystemType eKey_): base(eKey_)
		{
			m_FirstValue = new C_ValueAbsorber(this);
			m_SecondValue = new C_ValueAbsorber(this);
			m_Childs.Add(m_FirstValue);
			m_Childs.Add(m_SecondValue);
		}
		public C_ValueTwoValues(E_TradingSystemType eKey_, ITree ast_, C_IndicatorParser rParser_) : base(eKey_)
		{
			m_FirstValue = new C_ValueAbsorber(this);
			m_SecondValue = new C_ValueAbsorber(this);
			m_Childs.Add(m_FirstValue);
			m_Childs.Add(m_SecondValue);
			// Child 0 and child 1 of the node are the two operands, and each is parsed as a
			// numeric expression. The stored position is that of the first operand.
			ITree NumericCal1 = ast_.GetChild(0);
			m_LineCol.Set(NumericCal1);
			m_FirstValue.SetValue(C_ValueFactory.CreateNumericFromAST(NumericCal1, rParser_, true), null);
			ITree NumericCal2 = ast_.GetChild(1);
			m_SecondValue.SetValue(C_ValueFactory.CreateNumericFromAST(NumericCal2, rParser_, true), null);
		}
		#endregion
		#region File Serialized
		public C_ValueTwoValues(SerializationInfo info_, StreamingContext context_)
		: base(info_, context_)
		{
			m_FirstValue = new C_ValueAbsorber(this);
			m_SecondValue = new C_ValueAbsorber(this);
			// Operands are read through C_Type.GetValue under the same keys that GetObjectData
			// writes.
			m_FirstValue.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_FirstValue", info_), null);
			m_SecondValue.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_SecondValue", info_), null);
			m_Childs.Add(m_FirstValue);
			m_Childs.Add(m_SecondValue);
		}
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			C_Type.AddValue("m_FirstValue", m_FirstValue.GetValue(), info_);
			C_Type.AddValue("m_SecondValue", m_SecondValue.GetValue(), info_);
		}
		#endregion
		#region File Flat
		/// <summary>
		/// Operands are written with TypeAndDataToBuffer and read back with
		/// C_ValueFactory.GetNewValue, in the order base data, first operand, second operand. The
		/// writer and reader must stay in step.
		/// </summary>
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			base.DataToBuffer(rBuffer_);
			GetFirstValue().TypeAndDataToBuffer(rBuffer_);
			GetSecondValue().TypeAndDataToBuffer(rBuffer_);
		}
		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			base.DataFromBuffer(rBuffer_);
			m_FirstValue.SetValue(C_ValueFactory.GetNewValue(rBuffer_), null);
			m_SecondValue.SetValue(C_ValueFactory.GetNewValue(rBuffer_), null);
		}
		#endregion File Flat
		#region Access(membervariables)
		public C_Interpreter_Expression GetFirstValue()
		{
			return m_FirstValue.GetValue();
		}
		public void SetFirstValue(C_Interpreter_Expression pNewValue_, I_TradingSystemItemEditor pEditor_)
		{
			m_FirstValue.SetValue(pNewValue_, pEditor_);
		}
		public C_Interpreter_Expression GetSecondValue()
		{
			return m_SecondValue.GetValue();
		}
		public void SetSecondValue(C_Interpreter_Expression pNewValue_, I_TradingSystemItemEditor pEditor_)
		{
			m_SecondValue.SetValue(pNewValue_, pEditor_);
		}
		#endregion Access(membervariables)
		#region Members
		internal C_ValueAbsorber m_FirstValue;
		internal C_ValueAbsorber m_SecondValue;
		#endregion Members
	}
}
