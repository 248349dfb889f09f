using System;
using Privibex.Resources;

namespace Privibex
{
	#region doku
	/// <summary>
	/// Liefert einen Wert, der innerlalb eines Tradingsystems gespeichert wurde.
	/// <para/>
	/// Der Vorteil gegenüber Variablen ist, dass diese auch in Folgeperioden noch in ihrer 
	/// letzten Ausprägung existieren (Variablen sind immer nur innerhalb der Überprfunung des
	/// Tradingsystemes für einen Tag existent)
	/// </summary>
	#endregion
	public sealed class C_FunctionValueGet : C_RuntimeFunction
	{
		private C_Depot		mr_Depot;

		//ConstructorenDestructorenPublic
		#region Doku
	 	/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="rDepot_">Ein Verweis auf des zu überprüfende Depot</param>
		#endregion
		public C_FunctionValueGet(C_Depot rDepot_): base("ValueGet", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			mr_Depot = rDepot_;
			Parameter.Add(new C_RuntimeVariableChar("ValueName"));
			Parameter.Add(new C_RuntimeVariableChar("Symbol"));
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(rIndicatorSource_, Parameter[0].GetStringValue(), Parameter[1].GetStringValue()));
		}

		#region doku
		/// <summary>
		/// Liefert den letzten hinterlegten Wert eines Eintrages
		/// </summary>
		/// <param name="rIndicatorSource_">Das zu überprüfende Securty</param>
		/// <param name="rValueName_">Der Name der Überprüfung</param>
		/// <param name="rSymbol_">weitere Beschreibung zu der Überprüfung</param>
		/// <returns>Der letzte, hinterlegte Wert bzw. NaN falls noch keiner hinterlegt worden ist</returns>
		#endregion
		public double GetValue(C_IndicatorSource rIndicatorSource_, string rValueName_, string rSymbol_)
		{
			if(rIndicatorSource_.IndicatorCalcLevel > 0)
			{
				throw new Exception(C_RM.Format("IDS_INVALID_FUNCTION_CALL", mp_ReturnValue.GetVarName()));
			}

			return mr_Depot.ValueContainer.GetValue(rValueName_.ToUpper(), rSymbol_.ToUpper());
		}
	}
}
