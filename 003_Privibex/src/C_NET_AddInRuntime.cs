/*
 * Loads an add-in assembly from a path and instantiates each type derived from C_RuntimeIndicator,
 * C_RuntimeSignal or C_RuntimeFunction, sorting the instances into three lists exposed as
 * properties. All of this work runs in the constructor through FillLists. A failed load, or an
 * assembly with none of these types, is reported through the link-error container when one is
 * given, rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace Privibex
{
    // functions, indicators and signals loaded from a .NET add-in assembly
    public class C_NET_AddInRuntime
    {
        private string m_NameAndPath;
        private List<C_RuntimeFunction> m_Functions;
        private List<C_RuntimeIndicator> m_Indicators;
        private List<C_RuntimeSignal> m_Signals;

        internal C_NET_AddInRuntime(string NameAndPath_, C_Interpreter_LinkErrors pLinkErrors_)
        {
            m_NameAndPath = NameAndPath_;
            FillLists(pLinkErrors_);
        }

        public string NameAndPath {get{return(m_NameAndPath);}}
        public List<C_RuntimeFunction> Functions {get { return (m_Functions); }}
        public List<C_RuntimeIndicator> Indicators {get { return (m_Indicators); }}
        public List<C_RuntimeSignal> Signals {get { return (m_Signals); }}
        /// <summary>
        /// Total of all three lists; FillLists uses it to detect an assembly with no usable types.
        /// </summary>
        public int Count { get { return (m_Indicators.Count + m_Signals.Count + m_Functions.Count); } }

        private void FillLists(C_Interpreter_LinkErrors pLinkErrors_)
        {
            // The lists are created before loading, so they stay empty rather than null if the
            // load fails.
            m_Functions = new List<C_RuntimeFunction>();
            m_Indicators = new List<C_RuntimeIndicator>();
            m_Signals = new List<C_RuntimeSignal>();

            Assembly mp_Assembly = null;

            try
            {
                mp_Assembly = Assembly.LoadFrom(m_NameAndPath);
            }

            catch(Exception e)
            {
                if (pLinkErrors_ != null)
                    new C_Interpreter_Error(e.Message, pLinkErrors_);
                return;
            }  

            if (mp_Assembly != null)
                foreach (Type t in mp_Assembly.GetTypes())
                {
                    // The checks run in this order, so each type lands in at most one list.
                    // CreateInstance uses the type's public parameterless constructor.
                    if (t.IsSubclassOf(typeof(C_RuntimeIndicator)))
                        m_Indicators.Add((C_RuntimeIndicator)mp_Assembly.CreateInstance(t.FullName));

                    else if (t.IsSubclassOf(typeof(C_RuntimeSignal)))
                        m_Signals.Add((C_RuntimeSignal)mp_Assembly.CreateInstance(t.FullName));

                    else if (t.IsSubclassOf(typeof(C_RuntimeFunction)))
                        m_Functions.Add((C_RuntimeFunction)mp_Assembly.CreateInstance(t.FullName));
                }
            
            // Also reached after a successful load that found no matching types, for example an
            // assembly containing only unrelated classes.
            if (Count == 0 && pLinkErrors_ != null)
            new C_Interpreter_Error(String.Format(Resources.C_RM.GetString("IDS_NO_EUSDONI_NET_CODE_AVAILABLE"),
                                                                              m_NameAndPath), 
                                                                              pLinkErrors_);
        }
    }
}
