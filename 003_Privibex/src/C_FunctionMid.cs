/*
 * Interpreter function Mid, which returns part of a string starting at a 1-based position.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	sealed class C_FunctionMid : C_RuntimeFunction
	{
		public C_FunctionMid() :
			base("Mid", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
		{
			Parameter.Add(new C_RuntimeVariableChar("String"));
			Parameter.Add(new C_RuntimeVariableInt("Start"));
			Parameter.Add(new C_RuntimeVariableInt("Length"));
		}
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);

			string rString = Parameter[0].GetStringValue();
			int nStart = Parameter[1].GetIntValue();
			int nLength = Parameter[2].GetIntValue();
			// Length is cut to what remains from Start: for "Hello", Start 2 and Length 10, this
			// gives min(10, 5-2+1) = 4 and so "ello". A Start outside 1 to length+1, or a negative
			// Length, makes Substring throw.
			nLength = Math.Min(nLength, rString.Length - nStart + 1);
			rProcedureCall_.GetResult().SetStringValue(rString.Substring(nStart - 1, nLength));
		}
	}
}
