/*
 * Implements a built-in real function Min: executing it fills both real parameters from the call
 * for the given day and writes the smaller value into the call's result.
 */
namespace Privibex
{
	/// <summary>
	/// Built in function for calculating the minimum of two values
	/// </summary>
	sealed class C_FunctionMinValue: C_RuntimeFunction
	{
		public C_FunctionMinValue(): base("Min", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			Parameter.Add(new C_RuntimeVariableReal("FirstValue"));
			Parameter.Add(new C_RuntimeVariableReal("SecondValue"));
		}

		public override void ExecuteFunction ( C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_ )
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

			double dA= Parameter[0].GetDoubleValue();
			double dB= Parameter[1].GetDoubleValue();

			// Ties and any NaN comparison yield dB.
			double dMin= dA<dB ? dA : dB;
			
			rProcedureCall_.GetResult().SetDoubleValue(dMin);
		}
	}
}
