using System;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_FunctionAbs.
	/// </summary>
	internal sealed class C_FunctionAbs : C_RuntimeFunction {
		public C_FunctionAbs() : base("Abs", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp) {
			Parameter.Add(new C_RuntimeVariableReal("Value"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_) {
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			
			rProcedureCall_.GetResult().SetDoubleValue(System.Math.Abs(Parameter[0].GetDoubleValue()));
		}
	} // internal sealed class C_FunctionAbs : C_RuntimeFunction
} // namespace Eusdoni
