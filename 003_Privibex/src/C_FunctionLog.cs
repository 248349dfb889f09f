/*
 * Interpreter function "Log" that returns the natural logarithm of its one real argument.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// Zeiht den Math.Log()
	/// </summary>
	internal sealed class C_FunctionLog : C_RuntimeFunction
	{
		//ConstructorenDestructorenPublic
		public C_FunctionLog() : base("Log", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			Parameter.Add(new C_RuntimeVariableReal("Value"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			// Math.Log returns NaN for negative input and negative infinity for zero, and these
			// values pass into the result as they are.
			rProcedureCall_.GetResult().SetDoubleValue(Math.Log(Parameter[0].GetDoubleValue()));
		}
	}
}
