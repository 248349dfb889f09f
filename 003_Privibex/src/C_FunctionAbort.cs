/*
 * Interpreter function "Abort" that ends evaluation by throwing an Exception whose message is its
 * one string argument. Its declared boolean result is never set.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Löst einen Fehler aus
	/// </summary>
	public sealed class C_FunctionAbort : C_RuntimeFunction
	{
		//ConstructorenDestructorenPublic
		public C_FunctionAbort() : base("Abort", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
		{
			Parameter.Add(new C_RuntimeVariableChar("Description"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			// Parameters must be filled before Parameter[0] is read.
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			// Initialisieren
			string S = Parameter[0].GetStringValue();
			throw new Exception(S);
		}
	}
}
