/*
 * Built-in interpreter function Max, which takes two real parameters and returns the larger one as
 * a real.
 */
namespace Privibex
{
	/// <summary>
	/// Summary description for C_FunctionMaxValue.
	/// </summary>
	internal sealed class C_FunctionMaxValue : C_RuntimeFunction {
		public C_FunctionMaxValue() : base("Max", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp) {
			Parameter.Add(new C_RuntimeVariableReal("FirstValue"));
			Parameter.Add(new C_RuntimeVariableReal("SecondValue"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_) {
			// FillParameter evaluates the call's arguments for this day into Parameter before they
			// are read.
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			
			double dFirstValue = Parameter[0].GetDoubleValue();
			double dSecondValue =  Parameter[1].GetDoubleValue();
			// If the values are equal, or either one is NaN, the comparison is false and the
			// second value is returned.
			double dMax = (dFirstValue > dSecondValue) ? dFirstValue : dSecondValue;

			rProcedureCall_.GetResult().SetDoubleValue(dMax);
		}
	} // internal sealed class C_FunctionMaxValue : C_RuntimeFunction
} // namespace Eusdoni
