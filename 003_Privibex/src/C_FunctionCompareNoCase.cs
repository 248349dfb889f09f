/*
 * Compares two script strings after upper-casing both, returning a negative, zero or positive
 * integer as String.CompareTo does.
 */
using System;

namespace Privibex
{
  /// <summary>
  /// compares two strings ignoring case
  /// </summary>
	public sealed class C_FunctionCompareNoCase : C_RuntimeFunction
  {
    #region Construction
		public C_FunctionCompareNoCase() : base("CompareNoCase", E_TradingSystemType.Interpreter_Function, E_VariableTyp.IntegerTyp)
    {
      Parameter.Add(new C_RuntimeVariableChar("String1"));
      Parameter.Add(new C_RuntimeVariableChar("String2")); 
    }

    #endregion

		#region Public Interface Function
	  public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
	  {
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_); // Read Parameters

			string String1 = Parameter[0].GetStringValue();
			string String2 = Parameter[1].GetStringValue();
			// ToUpper and CompareTo both use the current culture, so case folding and ordering
			// follow the user's regional settings.
			rProcedureCall_.GetResult().SetIntValue(String1.ToUpper().CompareTo(String2.ToUpper()));
		}
		#endregion
	}
}
