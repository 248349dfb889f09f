/*
 * Holds two singleton factories for trading-system items. The signal factory creates signals in
 * two ways. A new signal is opened in its properties editor. A stored signal is read back from a
 * serialization buffer. It also supplies the menu text and the drop type. The function-list
 * factory only reports its drop type.
 */
using System;
using System.Windows.Forms;

using Privibex.Resources;

namespace Privibex {
    internal sealed class C_Interpreter_SignalFactory : C_TradingSystemItemFactory {
        /// <summary>
        /// Created on the first `GetFactory` call and reused afterwards; the private constructor
        /// leaves that as the only way to get an instance.
        /// </summary>
        static private C_Interpreter_SignalFactory mp_Factory = null;

        static public C_Interpreter_SignalFactory GetFactory() {
            if (mp_Factory == null) {
                mp_Factory = new C_Interpreter_SignalFactory();
            }
            return mp_Factory;
        }

        public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_) {
            return GetNewInterpreter_Signal(rBuffer_);
        }

        public override void GetNewTradingSystemItem(C_TradingSystemItem pParent_) {
            var pNewInterpreter_Signal = new C_Interpreter_Signal();
            // The new signal is handed to its editor in create mode and is not returned here.
            pNewInterpreter_Signal.Properties(pParent_, E_TradingSystemItemEditorFunction.CreateNewItem);
        }

        public override String GetNewMenuName() {
            return C_RM.GetString("IDS_NEW_SIGNAL");
        }

        public override Type GetDropType() {
            return typeof(C_Interpreter_Signal);
        }

        static public C_Interpreter_Signal GetNewInterpreter_Signal(I_SerializeRead rBuffer_) {
            C_Interpreter_Signal pNewInterpreter_Signal = null;
            // A leading int is consumed before the signal's data, so the buffer must be positioned
            // at that int; its value is not used.
            rBuffer_.ReadInt();
            pNewInterpreter_Signal = new C_Interpreter_Signal();
            pNewInterpreter_Signal.DataFromBuffer(rBuffer_);
            return pNewInterpreter_Signal;
        }

        private C_Interpreter_SignalFactory() { }
    }

    internal sealed class C_Interpreter_FunctionListFactory : C_TradingSystemItemFactory {
        static private C_Interpreter_FunctionListFactory mp_Factory = null;

        static public C_Interpreter_FunctionListFactory GetFactory() {
            if (mp_Factory == null) {
                mp_Factory = new C_Interpreter_FunctionListFactory();
            }
            return mp_Factory;
        }

        private C_Interpreter_FunctionListFactory() {
        }

        public override Type GetDropType() {
            return typeof(C_Interpreter_FunctionList);
        }
    } // end class
} // end namespace
