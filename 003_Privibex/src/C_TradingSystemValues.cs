/*
 * Holds the trading system's fifteen interpreter expressions. They cover how many securities to
 * trade on entry and exit, the entry and exit costs, bounds on entry and leave quotes, the
 * security test start and end, and boolean filters for entering or closing long and short
 * positions and for end of day. The default constructor wraps each expression in an absorber with
 * a default text and appends it to m_Childs in a fixed order. Two persistence paths use them:
 * ISerializable stores each expression under its field name, while DataToBuffer and DataFromBuffer
 * walk m_Childs by position.
 */
using System.Runtime.Serialization;

namespace Privibex
{
	[System.Serializable()]
	internal sealed class C_TradingSystemValues : C_TradingSystemItem,
		System.Runtime.Serialization.ISerializable
	{
		// Values.
		private C_InterpreterExpressionValueAbsorber m_EnterSecuritiesCountValue;
		private C_InterpreterExpressionValueAbsorber m_LeaveSecuritiesCountValue;

		private C_InterpreterExpressionValueAbsorber m_EnterCostsValue;
		private C_InterpreterExpressionValueAbsorber m_LeaveCostsValue;

		private C_InterpreterExpressionValueAbsorber m_MaxEnterQuote;
		private C_InterpreterExpressionValueAbsorber m_MinEnterQuote;

		private C_InterpreterExpressionValueAbsorber m_MaxLeaveQuote;
		private C_InterpreterExpressionValueAbsorber m_MinLeaveQuote;

		private C_InterpreterExpressionValueAbsorber m_SecurityTestStart;
		private C_InterpreterExpressionValueAbsorber m_SecurityTestEnd;

		/// <summary>
		/// The four position filters and the end-of-day filter are created with false as the last
		/// absorber argument; every numeric value above passes true.
		/// </summary>
		private C_InterpreterExpressionValueAbsorber m_EnterLongFilter;
		private C_InterpreterExpressionValueAbsorber m_CloseLongFilter;
		private C_InterpreterExpressionValueAbsorber m_EnterShortFilter;
		private C_InterpreterExpressionValueAbsorber m_CloseShortFilter;

		private C_InterpreterExpressionValueAbsorber m_EndOfDayFilter;

		public C_TradingSystemValues()
			: base("IDS_TRADING_SYSTEM_VALUES", E_TradingSystemType.TradingSystemValue)
		{
			// The default entry size buys as many whole units as 10000.0 covers at the close. For
			// example, with Close () at 37.5 it gives Floor (266.67) = 266.
			m_EnterSecuritiesCountValue = new C_InterpreterExpressionValueAbsorber("IDS_ENTER_SECURITIES_COUNT_TREE_PREFIX",
				"Floor (10000.0 / Close ())", this, true);
			m_LeaveSecuritiesCountValue = new C_InterpreterExpressionValueAbsorber("IDS_LEAVE_SECURITIES_COUNT_TREE_PREFIX",
				"SecurityCount ()", this, true);

			// The default costs are one percent of count times quote, with 10.0 as the minimum.
			// For example, 266 units at 37.5 give 99.75, while 20 units at 30.0 give 6.0, which
			// rises to 10.0.
			m_EnterCostsValue = new C_InterpreterExpressionValueAbsorber("IDS_ENTER_COSTS_TREE_PREFIX",
				"Max (10.0, EnterCount () * EnterQuote () * 0.01)", this, true);
			m_LeaveCostsValue = new C_InterpreterExpressionValueAbsorber("IDS_LEAVE_COSTS_TREE_PREFIX",
				"Max (10.0, LeaveCount () * LeaveQuote () * 0.01)", this, true);

			// The quote bounds and the test start and end all begin as the expression NaN.
			m_MaxEnterQuote = new C_InterpreterExpressionValueAbsorber("IDS_MAX_ENTER_QUOTE_TREE_PREFIX",
				"NaN", this, true);
			m_MinEnterQuote = new C_InterpreterExpressionValueAbsorber("IDS_MIN_ENTER_QUOTE_TREE_PREFIX",
				"NaN", this, true);

			m_MaxLeaveQuote = new C_InterpreterExpressionValueAbsorber("IDS_MAX_LEAVE_QUOTE_TREE_PREFIX",
				"NaN", this, true);
			m_MinLeaveQuote = new C_InterpreterExpressionValueAbsorber("IDS_MIN_LEAVE_QUOTE_TREE_PREFIX",
				"NaN", this, true);

			m_SecurityTestStart = new C_InterpreterExpressionValueAbsorber("IDS_SECURITY_TEST_START_TREE_PREFIX",
				"NaN", this, true);
			m_SecurityTestEnd = new C_InterpreterExpressionValueAbsorber("IDS_SECURITY_TEST_END_TREE_PREFIX",
				"NaN", this, true);

			// Each filter starts as the constant expression false.
			m_EnterLongFilter = new C_InterpreterExpressionValueAbsorber("IDS_ENTER_LONG_FILTER_TREE_TEXT",
				"false", this, false);
			m_CloseLongFilter = new C_InterpreterExpressionValueAbsorber("IDS_CLOSE_LONG_FILTER_TREE_TEXT",
				"false", this, false);
			m_EnterShortFilter = new C_InterpreterExpressionValueAbsorber("IDS_ENTER_SHORT_FILTER_TREE_TEXT",
				"false", this, false);
			m_CloseShortFilter = new C_InterpreterExpressionValueAbsorber("IDS_CLOSE_SHORT_FILTER_TREE_TEXT",
				"false", this, false);

			m_EndOfDayFilter = new C_InterpreterExpressionValueAbsorber("IDS_END_OF_DAY_FILTER_TREE_TEXT", "false",
				this, false);

		 // Attach value childs.
			m_Childs.Add(m_EnterLongFilter);
			// The append order here is the positional layout of the buffer format. It puts the
			// filters first and places end-of-day before the test start and end, unlike the field
			// order. Reordering or inserting here shifts every value read by DataFromBuffer from
			// an existing buffer.
			m_Childs.Add(m_CloseLongFilter);
			m_Childs.Add(m_EnterShortFilter);
			m_Childs.Add(m_CloseShortFilter);

			m_Childs.Add(m_EnterSecuritiesCountValue);
			m_Childs.Add(m_LeaveSecuritiesCountValue);

			m_Childs.Add(m_EnterCostsValue);
			m_Childs.Add(m_LeaveCostsValue);

			m_Childs.Add(m_MaxEnterQuote);
			m_Childs.Add(m_MinEnterQuote);

			m_Childs.Add(m_MaxLeaveQuote);
			m_Childs.Add(m_MinLeaveQuote);

			m_Childs.Add(m_EndOfDayFilter);

			m_Childs.Add(m_SecurityTestStart);
			m_Childs.Add(m_SecurityTestEnd);
		}

		/// <summary>
		/// Chaining to this() first makes every absorber exist with its default. Each named entry
		/// then replaces that default, so an entry only has to hold the expression.
		/// </summary>
		public C_TradingSystemValues(SerializationInfo info_, StreamingContext context_)
			: this()
		{
			m_EnterSecuritiesCountValue.SetValue((C_Interpreter_Expression)
				C_Type.GetValue("m_EnterSecuritiesCountValue", info_), null);
			m_LeaveSecuritiesCountValue.SetValue((C_Interpreter_Expression)
				C_Type.GetValue("m_LeaveSecuritiesCountValue", info_), null);

			m_EnterCostsValue.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_EnterCostsValue", info_), null);
			m_LeaveCostsValue.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_LeaveCostsValue", info_), null);

			m_MaxEnterQuote.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_MaxEnterQuote", info_), null);
			m_MinEnterQuote.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_MinEnterQuote", info_), null);

			m_MaxLeaveQuote.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_MaxLeaveQuote", info_), null);
			m_MinLeaveQuote.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_MinLeaveQuote", info_), null);

			m_SecurityTestStart.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_SecurityTestStart", info_), null);
			m_SecurityTestEnd.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_SecurityTestEnd", info_), null);

			m_EnterLongFilter.SetValue((C_Interpreter_Expression)
				C_Type.GetValue("m_EnterLongFilter", info_), null);
			m_CloseLongFilter.SetValue((C_Interpreter_Expression)
				C_Type.GetValue("m_CloseLongFilter", info_), null);
			m_EnterShortFilter.SetValue((C_Interpreter_Expression)
				C_Type.GetValue("m_EnterShortFilter", info_), null);
			m_CloseShortFilter.SetValue((C_Interpreter_Expression)
				C_Type.GetValue("m_CloseShortFilter", info_), null);

			// Only the end-of-day lookup is guarded. If that entry is missing or fails to read,
			// the exception is swallowed and the filter keeps its default false. A missing entry
			// for any other value still throws out of the constructor.
			try
			{
				m_EndOfDayFilter.SetValue((C_Interpreter_Expression)
					C_Type.GetValue("m_EndOfDayFilter", info_), null);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Writes the base data first, then each expression under its field name. These names must
		/// match the keys the deserialization constructor reads.
		/// </summary>
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			m_EnterSecuritiesCountValue.GetObjectData("m_EnterSecuritiesCountValue", info_);
			m_LeaveSecuritiesCountValue.GetObjectData("m_LeaveSecuritiesCountValue", info_);

			m_EnterCostsValue.GetObjectData("m_EnterCostsValue", info_);
			m_LeaveCostsValue.GetObjectData("m_LeaveCostsValue", info_);

			m_MaxEnterQuote.GetObjectData("m_MaxEnterQuote", info_);
			m_MinEnterQuote.GetObjectData("m_MinEnterQuote", info_);

			m_MaxLeaveQuote.GetObjectData("m_MaxLeaveQuote", info_);
			m_MinLeaveQuote.GetObjectData("m_MinLeaveQuote", info_);

			m_SecurityTestStart.GetObjectData("m_SecurityTestStart", info_);
			m_SecurityTestEnd.GetObjectData("m_SecurityTestEnd", info_);

			m_EnterLongFilter.GetObjectData("m_EnterLongFilter", info_);
			m_CloseLongFilter.GetObjectData("m_CloseLongFilter", info_);
			m_EnterShortFilter.GetObjectData("m_EnterShortFilter", info_);
			m_CloseShortFilter.GetObjectData("m_CloseShortFilter", info_);

			// The end-of-day entry is always written here, even though reading it back is
			// optional.
			m_EndOfDayFilter.GetObjectData("m_EndOfDayFilter", info_);
		}

		/// <summary>
		/// Returns the shared factory for this item type rather than a new one per instance.
		/// </summary>
		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_TradingSystemValuesFactory.GetFactory();
		}
		

		// Serialization.
		internal override void DataToBuffer(I_SerializeWrite Buffer_)
		{
			// Values.
			for (int i = 0; i < m_Childs.Count; ++i)
				m_Childs[i].GetTradingSystemItem().TypeAndDataToBuffer(Buffer_);
		}

		/// <summary>
		/// Reads one value per entry of m_Childs, in list order, mirroring DataToBuffer, which
		/// writes each child's type and data in that same order. The cast assumes every child is an
		/// absorber. A buffer holding fewer values than m_Childs has entries, or holding them in
		/// another order, leaves later values misaligned.
		/// </summary>
		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			// Values.
			for (int i = 0; i < m_Childs.Count; ++i)
				((C_InterpreterExpressionValueAbsorber)(object) m_Childs[i]).SetValue(
					C_ValueFactory.GetNewValue(rBuffer_), null);
		}
	}
}
