/*
 * Resolves each type name met while a saved file is deserialised. Names in the old EusdoniNET.
 * namespace move to Eusdoni.; retired types go to C_ObsoleteSerialization,
 * C_SecurityAndTradingActions goes to its V3_4 class, and the DragElement types go to their
 * TradingSystemItem successors. Any other name is loaded together with the assembly name from the
 * stream. Every result, mapped or not, must then pass IsKnownType, and a null or rejected type
 * ends the load with a SerializationException naming the file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Privibex.Resources;

namespace Privibex
{
    /// <summary>
    /// Der namespace hat sich von EusdoniNET in Eusdoni verändert,
    /// um ältere Eusdoni-Dateien laden zu können, werden die alten Typnamen auf die aktuellen Typen abgebildet.
    /// Eine Datei mit anderen Typen als denen des Programms und den Werten und Listen, die seine Dateien halten,
    /// wird als Datei unbekannten Formats abgelehnt, bevor ein solcher Typ erzeugt wird.
    /// </summary>
    internal sealed class C_EusdoniNET_Eusdoni_SerializationBinder : SerializationBinder
    {
        private const String EusdoniNET = "EusdoniNET.";

        /// <summary>
        /// Open generic definitions are listed, so constructed types such as List&lt;int&gt; match
        /// once their arguments have been checked.
        /// </summary>
        private static readonly Type[] s_FrameworkTypes = { typeof(object), typeof(string), typeof(DateTime), typeof(decimal),
            typeof(System.Collections.ArrayList), typeof(System.Collections.Hashtable), typeof(System.Collections.SortedList),
            typeof(System.Collections.Comparer), typeof(System.Globalization.CompareInfo),
            typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(System.Drawing.Color), typeof(System.Drawing.Rectangle) };

        // the comparers that Dictionary<,> writes for its default comparer
        private static readonly String[] s_DefaultComparers = { "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Collections.Generic.ObjectEqualityComparer`1", "System.Collections.Generic.EnumEqualityComparer`1" };

        /// <summary>
        /// Used only to name the file in the error message.
        /// </summary>
        private readonly String m_Filename;

        public C_EusdoniNET_Eusdoni_SerializationBinder(String rFilename_)
        {
            m_Filename = rFilename_;
        }

        public override Type BindToType(String assemblyName, String typeName)
        {
            Type tt = null;

            // Old-namespace names are mapped only here; none of the Eusdoni. renames further down
            // is applied to their result.
            if (typeName.Substring(0, EusdoniNET.Length) == EusdoniNET)
            {
                if (typeName == "EusdoniNET.C_Konto")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.C_Depot")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.C_TradingAction")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.C_TradingActionExt")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.C_TradingTestResults")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.C_TradingSignal")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.S_DepotChange")
                {
                    tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
                }
                else if (typeName == "EusdoniNET.C_SecurityAndTradingActions")
                {
                    tt = Type.GetType("Eusdoni.C_SecurityAndTradingActions_V3_4");
                }
                else
                {
                    // Keeps the short name under the new namespace: EusdoniNET.C_ColConfig is
                    // looked up as Eusdoni.C_ColConfig, and EusdoniNET.C_DragElement as
                    // Eusdoni.C_DragElement, not as C_TradingSystemItem.
                    tt = Type.GetType("Eusdoni." + typeName.Substring(EusdoniNET.Length));
                }
            }
            else if (typeName == "Eusdoni.C_TradingAction")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.C_TradingActionExt")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.C_Depot")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.C_Account")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.C_TradingTestResults")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.C_TradingSignal")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.S_DepotChange")
            {
                tt = Type.GetType("Eusdoni.C_ObsoleteSerialization");
            }
            else if (typeName == "Eusdoni.C_SecurityAndTradingActions")
            {
                tt = Type.GetType("Eusdoni.C_SecurityAndTradingActions_V3_4");
            }
            else if (typeName == "Eusdoni.C_DragElement")
            {
                tt = Type.GetType("Eusdoni.C_TradingSystemItem");
            }
            else if (typeName == "Eusdoni.C_DragElementList")
            {
                tt = Type.GetType("Eusdoni.C_TradingSystemItemList");
            }
            else if (typeName == "Eusdoni.C_DragElementWithList")
            {
                tt = Type.GetType("Eusdoni.C_TradingSystemItemWithList");
            }
            else if (typeName == "Eusdoni.C_TradingSystemUserElements")
            {
                tt = Type.GetType("Eusdoni.C_TradingSystemUserItems");
            }
            else
            {

                // Without an assembly name, Type.GetType looks only in the calling assembly and
                // mscorlib, so the mapped names above have no assembly; here the stream's assembly
                // name is used.
                tt = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }

            // The check also runs on mapped types, so a renamed target still has to come from an
            // accepted assembly or list.
            if (tt == null || !IsKnownType(tt))
            {
                throw new SerializationException(C_RM.Format("IDS_UNKNOWN_FORMAT", m_Filename));
            }
            return tt;
        }

        /// <summary>
        /// Accepts a type only if it and every part of it is known. For example,
        /// Dictionary&lt;string,int&gt; passes because string is listed, int is primitive and
        /// Dictionary&lt;,&gt; is listed; GenericEqualityComparer&lt;string&gt; passes through the
        /// comparer names.
        /// </summary>
        private static bool IsKnownType(Type rType_)
        {
            // Arrays and other element types are judged by their element, so int[] passes because
            // int is primitive, and int[][] recurses twice.
            if (rType_.HasElementType)
            {
                return IsKnownType(rType_.GetElementType());
            }
            // One unknown argument rejects the whole generic type; the definition is checked
            // afterwards.
            if (rType_.IsGenericType)
            {
                foreach (Type rArgument in rType_.GetGenericArguments())
                {
                    if (!IsKnownType(rArgument))
                        return false;
                }
                rType_ = rType_.GetGenericTypeDefinition();
            }
            // Any enum passes, from whatever assembly. Comparers are matched by full name, such as
            // System.Collections.Generic.GenericEqualityComparer`1, and only when they come from
            // mscorlib.
            return rType_.IsPrimitive || rType_.IsEnum
                || rType_.Assembly == typeof(C_File).Assembly || rType_.Assembly == typeof(C_Properties).Assembly
                || Array.IndexOf(s_FrameworkTypes, rType_) >= 0
                || (rType_.Assembly == typeof(object).Assembly && Array.IndexOf(s_DefaultComparers, rType_.FullName) >= 0);
        }
    }
}
