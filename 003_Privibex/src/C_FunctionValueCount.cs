/*
 * Defines the integer function ValueCount, which reports how many values a depot's value container
 * holds under a given timeseries name. ExecuteFunction evaluates the name argument and passes it
 * to GetValue.
 */
using System;

namespace Privibex
{
    public sealed class C_FunctionValueCount : C_RuntimeFunction
    {
        private C_Depot mr_Depot;

        public C_FunctionValueCount(C_Depot rDepot_)
            : base("ValueCount",
                   E_TradingSystemType.Interpreter_Function,
                   E_VariableTyp.IntegerTyp)
        {
            mr_Depot = rDepot_;
            Parameter.Add(new C_RuntimeVariableChar("ValueName"));
        }

        // action called by the indicator source
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_,
                                             int iDayIndex_,
                                             C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            rProcedureCall_.GetResult().SetIntValue(GetValue(rIndicatorSource_, 
                                                             Parameter[0].GetStringValue()));
        }

        // get the number of values for a timeseries
        public int GetValue(C_IndicatorSource rIndicatorSource_, string rValueName_)
        {
            // Allowed only at indicator calculation level 0; at deeper levels it raises an error
            // that names the function through its return value's variable name.
            if (rIndicatorSource_.IndicatorCalcLevel > 0)
                throw new Exception(Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL",
                                                          mp_ReturnValue.GetVarName()));

            // The name is upper-cased before lookup, so "close" and "Close" are passed as the same
            // key.
            return (mr_Depot.ValueContainer.ValueCount(rValueName_.ToUpper()));
        }
    }

}
