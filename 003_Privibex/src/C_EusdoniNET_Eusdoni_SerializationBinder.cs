using System;
using System.Runtime.Serialization;

namespace Privibex
{
    /// <summary>
    /// Der namespace hat sich von EusdoniNET in Eusdoni verändert,
    /// um ältere Eusdoni-Dateien laden zu können, werden die alten Typnamen auf die aktuellen Typen abgebildet.
    /// </summary>
    internal sealed class C_EusdoniNET_Eusdoni_SerializationBinder : SerializationBinder
    {
        private const String EusdoniNET = "EusdoniNET.";

        public override Type BindToType(String assemblyName, String typeName)
        {
            Type tt = null;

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

                tt = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }

            return tt;
        }
    }
}
