/*
 * Gets the low-price series of another security, named by a symbol argument, as this indicator's
 * values. ExecuteFunction fills the call's parameters for the given day, then GetValues finds that
 * symbol's test security in the interpreter context's depot and gives its low array to the call
 * result.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
      public sealed class C_IndicatorLowFrom : C_RuntimeIndicator
      {

        public C_IndicatorLowFrom()
          : base("LowFrom")
        {
          // The single Symbol parameter is read back as Parameter[0] when the function runs.
          Parameter.Add(new C_RuntimeVariableChar("Symbol"));

          CalcName();
        }

        public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, Int32 iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
        {
          // Filling must come first, so that Parameter[0] holds this call's symbol when it is read
          // on the next line.
          rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

          rProcedureCall_.GetResult().SetIndicatorValues(GetValues(rIndicatorSource_, Parameter[0].GetStringValue()));
        }

        public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_, String rSymbol_)
        {
            C_Depot lDepot = rIndicatorSource_.Interpreter_Context.Depot;

            C_TestSecurity lTestSecurity = lDepot.GetTestSecurity(rSymbol_);

            // wenn kein Security gefunden wird, Exception werfen
            if (lTestSecurity == null)
            {
                String lMsg = String.Format(C_RM.GetString("IDS_SECURITY_SYMBOL_NOT_FOUND"), Parameter[0].GetStringValue());

                throw new Exception(lMsg);                    
            }

            return lTestSecurity.IndicatorSource.GetLowArray();
        }
    }
}
