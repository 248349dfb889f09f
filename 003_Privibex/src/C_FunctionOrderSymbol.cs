using System;
using Privibex.Resources;

namespace Privibex
{
	#region doku
	/// <summary>
	/// Liefert das Symbol der Security, mit der in einer Order gehandelt wurde 
	/// SecurityCount()
	/// </summary>
	#endregion
	public sealed class C_FunctionOrderSymbol : C_RuntimeFunction
	{
		C_Depot mr_Depot;

		//ConstructorenDestructorenPublic
		#region Doku
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="rDepot_">Das aktuell zu überprüfende Depot</param>
		#endregion
		public C_FunctionOrderSymbol(C_Depot rDepot_) : base("OrderSymbol", E_TradingSystemType.Interpreter_Function, E_VariableTyp.StringTyp)
		{
			mr_Depot = rDepot_;
			Parameter.Add(new C_RuntimeVariableInt("OrderNumber"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetStringValue(GetValue(rIndicatorSource_, Parameter[0].GetIntValue()));
		}

		#region doku
		/// <summary>
		/// Liefert das Symbol der Security, mit der in einer Order gehandelt wurde 
		/// </summary>
		/// <param name="rIndicatorSource_">Ein Zeiger auf den zu überprüfenden Chart</param>
		/// <param name="iOrderNumber_">Die Ordernummer, welche für die Abfrage benutzt werden soll.</param>
		/// <returns>Das Symbol der Security der Order</returns>
		#endregion
		public string GetValue(C_IndicatorSource rIndicatorSource_, int iOrderNumber_)
		{
			// Falls aus einem Indikator der Fkt_OrderSymbol aufgeliefert wird, Fehler erzuegen
			if(!rIndicatorSource_.ChartCalc && rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw new Exception(C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
			}

			if(iOrderNumber_ < 1 || iOrderNumber_ > mr_Depot.Orders.Count)
			{
				throw new Exception(C_RM.GetString("IDS_INVALID_ORDER_NUMBER"));
			}

			return mr_Depot.Orders[iOrderNumber_ - 1].Symbol;
		}
	}
}
