/*
 * Loads a .NET assembly from a file path and wraps instances of its types as interpreter
 * indicators, signals and functions. A type is used only if it is concrete, has a public
 * parameterless constructor, and derives from C_RuntimeIndicator, C_RuntimeSignal or
 * C_RuntimeFunction. Only the path is serialized. The three lists are NonSerialized and are
 * rebuilt by FillLists, which reloads the assembly when an object is deserialized. Load failures
 * and an empty result are added to an optional link-error list rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
[Serializable]
public class C_NET_AddIn:System.Runtime.Serialization.ISerializable
{
    #region members

    String m_NameAndPath;
    [NonSerialized]
    private List<C_Interpreter_Function> m_Functions;
    [NonSerialized]
    private List<C_Interpreter_Indicator> m_Indicators;
    [NonSerialized]
    private List<C_Interpreter_Signal> m_Signals;

    #endregion members
    #region constructors

    internal C_NET_AddIn(string NameAndPath_,C_Interpreter_LinkErrors pLinkErrors_)
    {
        m_NameAndPath = NameAndPath_;
        FillLists(pLinkErrors_);
    }
    public C_NET_AddIn(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
    {
        m_NameAndPath = info_.GetString("m_NameAndPath");
        // No error list is available during deserialization, so load problems here are dropped and
        // the lists may simply stay empty.
        FillLists(null);
    }

    #region ISerializable Members

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
    {
        info_.AddValue("m_NameAndPath", m_NameAndPath);
    }
    #endregion ISerializable Members

    #endregion constructors

    public string NameAndPath
    {
        get { return m_NameAndPath; }
    }
    public List<C_Interpreter_Function> Functions
    {
        get { return m_Functions; }
    }   
    public List<C_Interpreter_Indicator> Indicators
    {
        get { return m_Indicators; }
    }
    public List<C_Interpreter_Signal> Signals
    {
        get { return m_Signals; }
    }
    public int Count
    {
        // Requires FillLists to have run. Every constructor calls it, so the three lists are never
        // null here.
        get { return m_Indicators.Count + m_Signals.Count + m_Functions.Count; }
    }
    #region private functions

    /// <summary>
    /// The lists are created before any loading, so they exist even when the method returns early
    /// after a failure.
    /// </summary>
    private void FillLists(C_Interpreter_LinkErrors pLinkErrors_)
    {
        m_Functions = new List<C_Interpreter_Function>();
        m_Indicators = new List<C_Interpreter_Indicator>();
        m_Signals = new List<C_Interpreter_Signal>();

        #region fill lists

        System.Reflection.Assembly Assembly = null;

        try
        {
            // A failed load records the exception message and returns. In that case the "no code"
            // message at the end is not added.
            Assembly = System.Reflection.Assembly.LoadFrom(m_NameAndPath);
        }
        catch (Exception e)
        {
            if (pLinkErrors_ != null)
            {
                pLinkErrors_.Add(new C_Interpreter_Error(e.Message));
            }
            return;
        }

        if (Assembly != null)
        {
            //add all indicators
            Type[] TypeArray;
            try
            {
                // If any type in the assembly cannot be loaded, the whole assembly is abandoned
                // and no types are added.
                TypeArray = Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                if (pLinkErrors_ != null)
                {
                    pLinkErrors_.Add(new C_Interpreter_Error(e.Message));
                }
                return;
            }
            for (int i = 0; i < TypeArray.Length; i++)
            {
                // CreateInstance by name needs a public parameterless constructor, so abstract
                // types and types without one are skipped.
                if (TypeArray[i].IsAbstract || TypeArray[i].GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                // The base classes are tested in the order indicator, signal, function, and only
                // the first match adds the type.
                if (TypeArray[i].IsSubclassOf(typeof(C_RuntimeIndicator)))
                {
                    C_RuntimeIndicator indi = Assembly.CreateInstance(TypeArray[i].FullName) as C_RuntimeIndicator;
                    if (indi != null)
                    {
                        m_Indicators.Add(new C_Interpreter_Indicator(indi));
                    }
                }

                //add all signals
                else if (TypeArray[i].IsSubclassOf(typeof(C_RuntimeSignal)))
                {
                    C_RuntimeSignal sig = Assembly.CreateInstance(TypeArray[i].FullName) as C_RuntimeSignal;
                    if (sig != null)
                    {
                        m_Signals.Add(new C_Interpreter_Signal(sig));
                    }
                }

                //add all functions
                else if (TypeArray[i].IsSubclassOf(typeof(C_RuntimeFunction)))
                {
                    C_RuntimeFunction func = Assembly.CreateInstance(TypeArray[i].FullName) as C_RuntimeFunction;
                    if (func != null)
                    {
                        m_Functions.Add(new C_Interpreter_Function(func));
                    }
                }
            }
        }
        #endregion fill lists

        // This is reached only when the assembly and its types loaded. It reports, with the path,
        // an assembly that contained no usable types.
        if (Count == 0 && pLinkErrors_ != null)
        {
            pLinkErrors_.Add(new C_Interpreter_Error(String.Format(C_RM.GetString("IDS_NO_EUSDONI_NET_CODE_AVAILABLE"), m_NameAndPath)));
        }
    }

    #endregion private functions
}
}//namespace eu
