/*
 * Implements the interpreter function Extend, which stays true for a number of days after its
 * boolean input was last true and keeps state between daily calls. ExecuteFunction fills the three
 * parameters and finds or creates a C_ExtendValues record for the current close series and call.
 * It updates that record from Value, Reset and a NaN close, then sets the boolean result.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
    /// <summary>
    /// C_RuntimeFunction function for Extend.
    /// </summary>
    public sealed class C_FunctionExtend : C_RuntimeFunction
    {
        #region CTOR

        /// <summary>
        /// CTOR C_FunctionExtend.
        /// </summary>
        public C_FunctionExtend()
            : base("Extend", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
        {
            Parameter.Add(new C_RuntimeVariableBool("Value"));
            Parameter.Add(new C_RuntimeVariableInt("Periods"));
            Parameter.Add(new C_RuntimeVariableBool("Reset"));
        }

        #endregion

        #region	C_RuntimeFunction

        private Dictionary<C_MemorySerialisator, C_ExtendValues> m_VariableMap;
        /// <summary>
        /// Fills the parameter values with the source code text value.
        /// </summary>
        /// <param name="rIndicatorSource_"></param>
        /// <param name="iDayIndex_"></param>
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

            bool bFilter = Parameter[0].GetBoolValue();
            int iPeriods = Parameter[1].GetIntValue();
            bool bReset = Parameter[2].GetBoolValue();
            
            // A Periods value below 1, such as 0 or -5, aborts evaluation with an exception.
            if (iPeriods < 1)
            {
                throw new Exception(Resources.C_RM.GetString("IDS_PERIODS_LITTLER_THEN_1"));
            }

            // The key holds the close array's HashCode and this call's hash code. A later call
            // finds the same record only if C_MemorySerialisator compares equal by content.
            C_MemorySerialisator memSer = new C_MemorySerialisator();
            memSer.Write(rIndicatorSource_.GetCloseArray().HashCode);
            memSer.Write(rProcedureCall_.GetHashCode());

            if (m_VariableMap == null)
            {
                m_VariableMap = new Dictionary<C_MemorySerialisator, C_ExtendValues>();
            }

            C_ExtendValues values;
            if (!m_VariableMap.TryGetValue(memSer, out values))
            {
                values = new C_ExtendValues();
                m_VariableMap.Add(memSer, values);
            }

            if (bFilter)
            {
                values.LastFilterIndex = iDayIndex_;
                values.NaN_Count = 0;
            }
            // Reset is checked after Value, so when both are true on the same day the window ends
            // up cleared.
            if (bReset)
            {
                values.LastFilterIndex = int.MinValue;
                values.NaN_Count = 0;
            }
            // Each NaN close stretches the window by one day, and it counts even on a day that set
            // or reset it.
            if (Double.IsNaN(rIndicatorSource_.GetCloseArray()[iDayIndex_]))
            {
                values.NaN_Count++;
            }
            // Example: last true at index 10, Periods 3, no NaN closes gives true on days 10 to 13
            // and false from day 14. After a Reset, int.MinValue plus small counts stays below any
            // day index, so the result is false.
            rProcedureCall_.GetResult().SetBoolValue(values.LastFilterIndex
                            + iPeriods + values.NaN_Count >= iDayIndex_);
        }
        #endregion
    }
}
