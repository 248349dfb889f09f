/*
 * Keeps the set of loaded .NET add-in assemblies for a trading system and copies every indicator,
 * signal and function of each add-in into three child lists that the interpreter reads. Add
 * rejects duplicate paths and keeps only add-ins whose Count is above zero. Remove takes the
 * add-in out of its list and deletes its items from the three lists. State is saved in one of two
 * ways: ISerializable stores the add-in objects themselves, while the buffer methods store only
 * paths and reload each assembly when read back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Privibex
{
	[Serializable]
	internal sealed class C_NET_AddIns: C_TradingSystemItem, ISerializable, IEnumerable
	{
		/// <summary>
		/// Owned add-ins in load order; this is the only field GetObjectData writes, and the three
		/// lists below are rebuilt from it.
		/// </summary>
		private List<C_NET_AddIn>				m_AddIns;
		/// <summary>
		/// The absorber fields are NonSerialized, so both constructors must create them and
		/// register them as children; the deserializing constructor then refills them from
		/// m_AddIns.
		/// </summary>
		[NonSerialized]
		private C_Interpreter_FunctionListAbsorber	m_FunctionList;
		[NonSerialized]
		private C_Interpreter_IndicatorListAbsorber	m_IndicatorList;
		[NonSerialized]
		private C_Interpreter_SignalListAbsorber	m_SignalList;
		/// <summary>
		/// Set for the duration of Remove, so a nested Remove call made during a removal returns at
		/// once instead of touching the lists again.
		/// </summary>
		[NonSerialized]
		private bool							mb_Deleteing;

		public C_NET_AddIns()
			: base(null, E_TradingSystemType.NetADDIn)
		{
			m_AddIns					= new List<C_NET_AddIn>();
			m_FunctionList				= new C_Interpreter_FunctionListAbsorber(this);
			m_IndicatorList			= new C_Interpreter_IndicatorListAbsorber(this);
			m_SignalList				= new C_Interpreter_SignalListAbsorber(this);

			// Registering the three absorbers in m_Childs makes them children of this item in the
			// base class, in the order function, indicator, signal list.
			m_Childs.Add(m_FunctionList);
			m_Childs.Add(m_IndicatorList);
			m_Childs.Add(m_SignalList);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C_NET_AddIns"/> class.
		/// </summary>
		/// <param name="info_">The info_.</param>
		/// <param name="context_">The context_.</param>
		public C_NET_AddIns(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
		{
			m_AddIns					= new List<C_NET_AddIn>();
			m_FunctionList				= new C_Interpreter_FunctionListAbsorber(this);
			m_IndicatorList			= new C_Interpreter_IndicatorListAbsorber(this);
			m_SignalList				= new C_Interpreter_SignalListAbsorber(this);

			m_Childs.Add(m_FunctionList);
			m_Childs.Add(m_IndicatorList);
			m_Childs.Add(m_SignalList);

			// Add-ins are stored under the keys "Add-In0", "Add-In1" and so on up to AddInCount -
			// 1, matching what GetObjectData writes.
			int iCount				= info_.GetInt32("AddInCount");

			for (int i = 0; i < iCount; i++)
			{
				m_AddIns.Add((C_NET_AddIn) info_.GetValue("Add-In" + i.ToString(NumberFormatInfo.InvariantInfo), typeof(C_NET_AddIn)));
			}

			// Items are appended only after all add-ins are read, so each list ends up in add-in
			// order.
			foreach (C_NET_AddIn rA in m_AddIns)
			{
				AddTradingSystemItems(rA);
			}
		}

		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);

			info_.AddValue("AddInCount", m_AddIns.Count);

			for (int i = 0; i < m_AddIns.Count; i++)
			{
				// Invariant formatting keeps the key digits identical across cultures, so data
				// written under one locale still finds its keys when read under another.
				info_.AddValue("Add-In" + i.ToString(NumberFormatInfo.InvariantInfo), m_AddIns[i]);
			}
		}

		/// <summary>
		/// Gets the function list.
		/// </summary>
		/// <value>The function list.</value>
		internal C_Interpreter_FunctionList FunctionList
		{
			[DebuggerStepThrough]
			get { return m_FunctionList.GetInterpreter_FunctionList(); }
		}

		/// <summary>
		/// Gets the indicator list.
		/// </summary>
		/// <value>The indicator list.</value>
		internal C_Interpreter_IndicatorList IndicatorList
		{
			[DebuggerStepThrough]
			get { return m_IndicatorList.GetInterpreter_IndicatorList(); }
		}

		/// <summary>
		/// Gets the signal list.
		/// </summary>
		/// <value>The signal list.</value>
		internal C_Interpreter_SignalList SignalList
		{
			[DebuggerStepThrough]
			get { return m_SignalList.GetInterpreter_SignalList(); }
		}

		/// <summary>
		/// Writes only the count followed by each path; items and link state are not written and
		/// are rebuilt in DataFromBuffer by loading each assembly again.
		/// </summary>
		internal override void DataToBuffer(I_SerializeWrite Buffer_)
		{
			Buffer_.Write(m_AddIns.Count);

			foreach (C_NET_AddIn rA in m_AddIns)
			{
				Buffer_.Write(rA.NameAndPath);
			}
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			// Clearing first makes reading replace the current set rather than extend it; without
			// this, items from earlier loads would stay in the three lists alongside the new ones.
			m_AddIns.Clear();
			m_FunctionList.GetInterpreter_FunctionList().Clear();
			m_IndicatorList.GetInterpreter_IndicatorList().Clear();
			m_SignalList.GetInterpreter_SignalList().Clear();

			int iCount				= rBuffer_.ReadInt();

			for (int i = 0; i < iCount; i++)
			{
				// No link error sink is passed, and an add-in whose Count is zero is dropped, so
				// after reading, Count can be smaller than the stored count.
				AddTradingSystemItems(rBuffer_.ReadString(), null);
			}
		}

		public int Count
		{
			[DebuggerStepThrough]
			get { return m_AddIns.Count; }
		}

		public bool AssemblyExists(string rAssemblyNameAndPath_)
		{
			// The comparison ignores case and surrounding blanks on the argument: " a.DLL " and a
			// stored "A.dll" both become "A.DLL" and match. Stored paths are not trimmed here.
			string s				= rAssemblyNameAndPath_.Trim().ToUpper();

			foreach (C_NET_AddIn p in m_AddIns)
			{
				if (s == p.NameAndPath.ToUpper())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds the add-in assembly at the specified path.
		/// </summary>
		/// <param name="rAssemblyNameAndPath_">The assembly name and path.</param>
		/// <param name="rLinkErrors_">Receives the link errors.</param>
		internal C_NET_AddIn Add(string rAssemblyNameAndPath_, C_Interpreter_LinkErrors rLinkErrors_)
		{
			// A duplicate path records an error in rLinkErrors_ and returns null without loading
			// anything; otherwise the trimmed path is loaded, and null is also returned when the
			// loaded add-in has no items.
			if (AssemblyExists(rAssemblyNameAndPath_))
			{
				rLinkErrors_.Add(new C_Interpreter_Error(Resources.C_RM.Format("IDS_ASSEMBLY_ALREADY_PRESENT", rAssemblyNameAndPath_)));
				return null;
			}
			else
			{
				return AddTradingSystemItems(rAssemblyNameAndPath_.Trim(), rLinkErrors_);
			}
		}

		/// <summary>
		/// Removes the specified add-in.
		/// </summary>
		/// <param name="rNET_AddIn_">The add-in.</param>
		public void Remove(C_NET_AddIn rNET_AddIn_)
		{
			if (mb_Deleteing)
			{
				return;
			}

			// Removes the add-in itself first, then looks up each of its functions, indicators and
			// signals by index in the matching list and deletes it.
			mb_Deleteing = true;
			int iIndexOfTradingSystemItem;
			iIndexOfTradingSystemItem = m_AddIns.IndexOf(rNET_AddIn_);
			m_AddIns.RemoveAt(iIndexOfTradingSystemItem);

			foreach (C_Interpreter_Function rF in rNET_AddIn_.Functions)
			{
				iIndexOfTradingSystemItem = m_FunctionList.GetInterpreter_FunctionList().GetTradingSystemItemList().IndexOf(rF);
				m_FunctionList.GetInterpreter_FunctionList().GetTradingSystemItemList().DeleteAt(iIndexOfTradingSystemItem);
			}

			foreach (C_Interpreter_Function rF in rNET_AddIn_.Indicators)
			{
				iIndexOfTradingSystemItem = m_IndicatorList.GetInterpreter_IndicatorList().GetTradingSystemItemList().IndexOf(rF);
				m_IndicatorList.GetInterpreter_IndicatorList().GetTradingSystemItemList().DeleteAt(iIndexOfTradingSystemItem);
			}

			foreach (C_Interpreter_Function rF in rNET_AddIn_.Signals)
			{
				iIndexOfTradingSystemItem = m_SignalList.GetInterpreter_SignalList().GetTradingSystemItemList().IndexOf(rF);
				m_SignalList.GetInterpreter_SignalList().GetTradingSystemItemList().DeleteAt(iIndexOfTradingSystemItem);
			}

			mb_Deleteing = false;
		}

		/// <summary>
		/// Gets the names and path.
		/// </summary>
		/// <value>The names and path.</value>
		public string this[int iIndex_]
		{
			[DebuggerStepThrough]
			get { return m_AddIns[iIndex_].NameAndPath; }
		}

		/// <summary>
		/// Makes an enumerator.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_AddIns.GetEnumerator();
		}

		/// <summary>
		/// Links indicators first, then signals, then functions against the given name list.
		/// </summary>
		public void LinkNamesAndParameter(C_FunctionAndVariableList rFunctionAndVariableList_)
		{
			IndicatorList.LinkNamesAndParameter(rFunctionAndVariableList_);
			SignalList.LinkNamesAndParameter(rFunctionAndVariableList_);
			FunctionList.LinkNamesAndParameter(rFunctionAndVariableList_);
		}

		/// <summary>
		/// Gets the add ins.
		/// </summary>
		/// <value>The add ins.</value>
		public List<C_NET_AddIn> AddIns
		{
			// Returns the live list, so changes made by callers bypass the item lists that Add and
			// Remove keep in step.
			[DebuggerStepThrough]
			get { return m_AddIns; }
		}

		/// <summary>
		/// Tries the add trading system items.
		/// </summary>
		/// <param name="NameAndPath_">The name and path.</param>
		private C_NET_AddIn AddTradingSystemItems(string NameAndPath_, C_Interpreter_LinkErrors pLinkErrors_)
		{
			// The add-in is built from the path and the error sink; one whose Count is zero is
			// discarded and null returned, so callers get null both for a failed load and for an
			// assembly with no items.
			C_NET_AddIn rA = new C_NET_AddIn(NameAndPath_, pLinkErrors_);

			if (rA.Count > 0)
			{
				m_AddIns.Add(rA);
				AddTradingSystemItems(rA);
				return rA;
			}

			return null;
		}

		/// <summary>
		/// Adds the trading system items.
		/// </summary>
		/// <param name="rNET_AddIn_">The add-in.</param>
		private void AddTradingSystemItems(C_NET_AddIn rNET_AddIn_)
		{
			// Each item is appended with the same second argument 1, filling indicators first,
			// then signals, then functions.
			foreach (C_Interpreter_Indicator i in rNET_AddIn_.Indicators)
			{
				m_IndicatorList.GetInterpreter_IndicatorList().Append(i, 1);
			}

			foreach (C_Interpreter_Signal s in rNET_AddIn_.Signals)
			{
				m_SignalList.GetInterpreter_SignalList().Append(s, 1);
			}

			foreach (C_Interpreter_Function f in rNET_AddIn_.Functions)
			{
				m_FunctionList.GetInterpreter_FunctionList().Append(f, 1);
			}
		}
	}
}
