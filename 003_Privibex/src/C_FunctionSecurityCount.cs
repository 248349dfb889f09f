using System;
using Privibex.Resources;

namespace Privibex
{
	#region doku
	/// <summary>
	/// Liefert die Anzahl der Securities, mit denen an dem Tag gehandelt wurde 
	/// SecurityCount()
	/// </summary>
	#endregion
	public sealed class C_FunctionSecurityCount : C_RuntimeFunction
	{ 
		C_Depot mr_Depot;

		//ConstructorenDestructorenPublic
		#region doku
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="rDepot_">Das aktuell zu überprüfende Depot</param>
		#endregion
		public C_FunctionSecurityCount(C_Depot rDepot_) : base("SecurityCount", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			mr_Depot = rDepot_;
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, iDayIndex_));
		}

		#region doku
		/// <summary>
		/// Liefert die Anzahl der Securities, mit denen an dem Tag gehandelt wurde 
		/// </summary>
		/// <param name="rIndicatorSource_">Ein Zeiger auf den zu überprüfenden Chart</param>
		/// <param name="iDayIndex_">Der Tag, innerhalb des Charts</param>
		/// <returns>Die Aktuelle Securities, mit denen gehandelt wird</returns>
		#endregion
		public double GetValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			// Falls aus einem Indikator der Fkt_SecurityCount aufgeliefert wird, Fehler erzuegen
			if(!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw new Exception(C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
			}

			int DaysInMonth = rIndicatorSource_.GetDateArray()[iDayIndex_];
			return mr_Depot.GetCurrentSecurityCount(DaysInMonth, rIndicatorSource_.GetSecurity().Symbol);
		}
	}
}
