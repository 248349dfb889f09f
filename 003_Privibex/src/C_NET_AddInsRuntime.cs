/*
 * Collects the .NET add-in assemblies in use and merges the indicators, signals and functions each
 * one exposes into three shared runtime lists, which are registered as this item's children.
 * Assemblies arrive in one of two ways. A serialized buffer supplies a count followed by that many
 * path strings, or Add loads one at a time and refuses a path already loaded, reporting it as a
 * link error. An add-in is kept only when it yields at least one item, so Count, the indexer and
 * enumeration cover only assemblies that contributed something. LinkNamesAndParameter then links
 * all three merged lists against a shared function and variable table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Privibex.Resources;

namespace Privibex
{
    sealed internal class C_NET_AddInsRuntime : C_RuntimeItem, IEnumerable
    {
        /// <summary>
        /// Holds only add-ins that contributed items; the indexer, Count and the enumerator all
        /// read from this list.
        /// </summary>
        List<C_NET_AddInRuntime> m_AddIns;
        C_RuntimeFunctionList    m_FunctionList;
        C_RuntimeIndicatorList   m_IndicatorList;
        C_RuntimeSignalList      m_SignalList;

        public C_NET_AddInsRuntime() : base(null, E_TradingSystemType.NetADDIn)
        {
            m_AddIns = new List<C_NET_AddInRuntime>();

            m_FunctionList = new C_RuntimeFunctionList();
            m_IndicatorList = new C_RuntimeIndicatorList();
            m_SignalList = new C_RuntimeSignalList();

            m_Childs.Add(m_FunctionList);
            m_Childs.Add(m_IndicatorList);
            m_Childs.Add(m_SignalList);
        }

        /// <summary>
        /// Reads an int count, then that many assembly paths. Each path is loaded through
        /// AddTradingSystemItems with no link-error collection, so this path skips the duplicate
        /// check that Add performs.
        /// </summary>
        public C_NET_AddInsRuntime(I_SerializeRead rBuffer_) : base(null, E_TradingSystemType.NetADDIn)
        {
            m_AddIns = new List<C_NET_AddInRuntime>();

            m_FunctionList = new C_RuntimeFunctionList();
            m_IndicatorList = new C_RuntimeIndicatorList();
            m_SignalList = new C_RuntimeSignalList();

            int iCount = rBuffer_.ReadInt();
            for(int i=0; i<iCount; i++)
            {
                AddTradingSystemItems(rBuffer_.ReadString(), null);
            }

            m_Childs.Add(m_FunctionList);
            m_Childs.Add(m_IndicatorList);
            m_Childs.Add(m_SignalList);
        }

        internal C_RuntimeFunctionList       FunctionList { get { return m_FunctionList; } }
        internal C_RuntimeIndicatorList      IndicatorList { get { return m_IndicatorList; } }
        internal C_RuntimeSignalList         SignalList { get { return m_SignalList; } }

        public int Count { get { return m_AddIns.Count; } }
        
        public bool AssemblyExists(string rAssemblyNameAndPath_)
        {
            // The argument is trimmed and upper-cased, while each stored NameAndPath is only
            // upper-cased, so " lib.dll " matches a stored "LIB.DLL".
            string rAssemblyName = rAssemblyNameAndPath_.Trim().ToUpper();
            foreach(C_NET_AddInRuntime addin in m_AddIns)
            {
                if (rAssemblyName == addin.NameAndPath.ToUpper())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null in two cases: the path is already loaded, after an
        /// IDS_ASSEMBLY_ALREADY_PRESENT error has been added, or the loaded assembly yields no
        /// items.
        /// </summary>
        internal C_NET_AddInRuntime Add(string rAssemblyNameAndPath_, C_Interpreter_LinkErrors rLinkErrors_)
        {
            if (AssemblyExists(rAssemblyNameAndPath_))
            {
                rLinkErrors_.Add(new C_Interpreter_Error(C_RM.Format("IDS_ASSEMBLY_ALREADY_PRESENT", rAssemblyNameAndPath_)));
                return null;
            }

            return AddTradingSystemItems(rAssemblyNameAndPath_.Trim(), rLinkErrors_);
        }

        public string this[int iIndex_] { get { return m_AddIns[iIndex_].NameAndPath; } }

        public IEnumerator GetEnumerator()
        {
            return m_AddIns.GetEnumerator();
        }

        /// <summary>
        /// Each call stands to the left of the &amp;&amp; so it still runs after an earlier list
        /// has failed. The result is true only if indicators, signals and functions all link.
        /// </summary>
        public bool LinkNamesAndParameter(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
        {
            bool bResult = IndicatorList.LinkNamesAndParameter(rFunctionAndVariableList_);
            bResult = SignalList.LinkNamesAndParameter(rFunctionAndVariableList_) && bResult;
            bResult = FunctionList.LinkNamesAndParameter(rFunctionAndVariableList_) && bResult;

            return bResult;
        }

        public List<C_NET_AddInRuntime>  AddIns { get { return m_AddIns; } }

        private C_NET_AddInRuntime AddTradingSystemItems(string NameAndPath_, C_Interpreter_LinkErrors pLinkErrors_)
        {
            // The add-in is always constructed. It is dropped, and null returned, when its Count
            // is zero.
            C_NET_AddInRuntime rNET_AddIn = new C_NET_AddInRuntime(NameAndPath_, pLinkErrors_);

            if (rNET_AddIn.Count > 0)
            {
                m_AddIns.Add(rNET_AddIn);
                AddTradingSystemItems(rNET_AddIn);
                return rNET_AddIn;
            }

            return null;
        }

        /// <summary>
        /// Copies the add-in's items into the merged lists in indicator, signal, function order.
        /// </summary>
        private void AddTradingSystemItems(C_NET_AddInRuntime rNET_AddIn_)
        {
            foreach(C_RuntimeIndicator indicator in rNET_AddIn_.Indicators)
            {
                m_IndicatorList.Add(indicator);
            }
            foreach (C_RuntimeSignal signal in rNET_AddIn_.Signals)
            {
                m_SignalList.Add(signal);
            }
            foreach (C_RuntimeFunction func in rNET_AddIn_.Functions)
            {
                m_FunctionList.Add(func);
            }
        }

    }
}
