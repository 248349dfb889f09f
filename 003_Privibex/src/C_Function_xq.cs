namespace Privibex
{
    /// <summary>
    /// C_RuntimeFunction function for the average of 1 till x.
    /// </summary>
    internal sealed class C_Function_xq : C_RuntimeFunction
    {
        #region CTOR

        /// <summary>
        /// CTOR C_Function_xq.
        /// </summary>
        public C_Function_xq()
            : base("xq", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
        {
            Parameter.Add(new C_RuntimeVariableInt("Periods"));
        }

        #endregion

        #region	C_RuntimeFunction

        /// <summary>
        /// Fills the parameter values with the source code text value.
        /// </summary>
        /// <param name="rIndicatorSource_"></param>
        /// <param name="iDayIndex_"></param>
        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
            rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
            /*
             * negative -> return double.NaN;
             * 0 -> return NaN; (1+2+3+...+0)/0 = 0/0 = NaN
             * 1 -> return 1; (1)/1 = 1
             * 2 -> return 1.5; (1+2)/2 = 3/2 = 1.5
             * 3 -> return 2; (1+2+3)/3 = 6/3 = 2
             * 4 -> return 2.5; (1+2+3+4)/4 = 10/4 = 2.5
             * 20 -> return 10.5; (1+2+3+...+20)/20 = 210/20 = 10.5
             */
            rProcedureCall_.GetResult().SetDoubleValue(xq(Parameter[0].GetIntValue()));
        }

        /// <summary>
        /// Average of 1+2+3+...+(iPeriods_)
        /// </summary>
        /// <param name="iPeriods_"></param>
        /// <returns></returns>
        public static double xq(int iPeriods_)
        {
            double dResult = iPeriods_ < 0 ? double.NaN : 0d;
            for (int i = 1; i <= iPeriods_; i++)
            {
                dResult += i;
            }
            return dResult / (double)iPeriods_;
        }

        #endregion
    }
}
