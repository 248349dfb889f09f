using System;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Liefert den aktuelle Kontostad
	/// </summary>
	public sealed class C_FunctionAccountValue : C_RuntimeFunction
	{
		C_Account mr_Account;
		//ConstructorenDestructorenPublic
		public C_FunctionAccountValue(C_Account rAccount_) : base("AccountValue", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			mr_Account = rAccount_;
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, iDayIndex_));
		}

		#region Doku
		/// <summary>
		/// Liefert die Höhe des Kontostandes
		/// </summary>
		/// <param name="rIndicatorSource_">Der für diese Methode letztes genutze Chart</param>
		/// <param name="iDayIndex_">Der Tag innerhalb des Charts, auf welchem der Kontostand geliefert werden soll.</param>
		/// <returns>Der KOntostand</returns>
		#endregion
		public double GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			// Falls aus einem Indikator der Fkt_AccountValue aufgeliefert wird, Fehler erzuegen
			if(!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw new Exception(C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
			}

			return mr_Account.GetIndicator(rIndicatorSource_)[iDayIndex_];
		}
	}
}
