/*
 * Defines the boolean script function Trace, which passes its string argument as a message to the
 * indicator source's error and warning container. ExecuteFunction evaluates the argument and then
 * stores GetValue's result, so a script can tell whether the message was handed over.
 */
using System;

namespace Privibex
{
    public sealed class C_FunctionTrace : C_RuntimeFunction
    {
        // construction
        public C_FunctionTrace()
            : base("Trace",
                   E_TradingSystemType.Interpreter_Function,
                   E_VariableTyp.BooleanTyp)
        {
            Parameter.Add(new C_RuntimeVariableChar("String"));
        }

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetBoolValue(GetValue(rIndicatorSource_, 
                                                              Parameter[0].GetStringValue()));
        }

        // add the message to the error and warning container of the indicator source
        public static bool GetValue(C_IndicatorSource rIndicatorSource_,
                                    string rMessage_)
        {
            C_ErrorAndWarningContainer mp_Container = rIndicatorSource_.GetErrorAndWarningContainerPtr();

            // Without a container the message is dropped and false is returned; true means it was
            // passed to AddErrorOrWarning.
            if (mp_Container != null)
            {
                mp_Container.AddErrorOrWarning(rMessage_);
                return (true);
            }
            return (false);
        }
    }

}
