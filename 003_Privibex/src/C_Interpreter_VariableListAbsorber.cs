/*
 * Holds the C_Interpreter_VariableList that belongs to a trading system item and exposes that list
 * as the absorber's item. The list is either created new and linked back to this absorber, or
 * restored from serialization info under a key the caller supplies.
 */
using System.Windows.Forms;
using System.Runtime.Serialization;
using Privibex.Controls;

namespace Privibex
{
	internal sealed class C_Interpreter_VariableListAbsorber : C_TradingSystemItemAbsorber
	{
		private C_Interpreter_VariableList m_Interpreter_VariableList;
		public C_Interpreter_VariableListAbsorber(C_TradingSystemItem rTradingSystemItem_)
			: base(rTradingSystemItem_)
		{
			m_Interpreter_VariableList = new C_Interpreter_VariableList();
			m_Interpreter_VariableList.SetTradingSystemItemAbsorber(this);
		}

		public C_Interpreter_VariableListAbsorber(C_TradingSystemItem rTradingSystemItem_, string name_, SerializationInfo info_)
			: base(rTradingSystemItem_)
		{
			// Unlike the other constructor, this one does not link the restored list back to this
			// absorber.
			m_Interpreter_VariableList = (C_Interpreter_VariableList)info_.GetValue(name_, typeof(C_Interpreter_VariableList));
		}
		public void GetObjectData(string name_, SerializationInfo info_)
		{
			info_.AddValue(name_, m_Interpreter_VariableList);
		}
		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return GetInterpreter_VariableList();
		}
		/// <summary>
		/// Empty body, so the held list is never replaced through this method.
		/// </summary>
		public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
		{
		}
		public C_Interpreter_VariableList GetInterpreter_VariableList()
		{
			return m_Interpreter_VariableList;
		}
	}
}
