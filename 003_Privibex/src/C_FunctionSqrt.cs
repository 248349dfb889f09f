/*
 * Interpreter function "Sqrt" that returns the square root of its one real argument. Negative
 * input throws a localized error instead of giving NaN.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Zieht Math.Sqrt()
	/// </summary>
	internal sealed class C_FunctionSqrt : C_RuntimeFunction
	{
		//ConstructorenDestructorenPublic
		public C_FunctionSqrt() : base("Sqrt", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			Parameter.Add(new C_RuntimeVariableReal("Value"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			// Initialisieren
			double Value = Parameter[0].GetDoubleValue();
			// Zero passes and gives 0. NaN also passes, because every comparison with NaN is
			// false, so Math.Sqrt returns NaN.
			if(Value < 0)
			{
				throw new Exception(C_RM.GetString("IDS_SQRT_VALUE_LITTLER_THEN_0"));
			}
			else
			{
				rProcedureCall_.GetResult().SetDoubleValue(Math.Sqrt(Value));
			}
		}
	}
}
