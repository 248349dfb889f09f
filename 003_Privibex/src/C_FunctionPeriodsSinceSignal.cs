using System;
using Privibex.Resources;

namespace Privibex
{
	#region Doku
	/// <summary>
	/// Gibt die Anzahl der Perioden zurück, die seit der letzten Signalisierung vergangen sind.<para/>
	/// Abkürzung: PSS
	/// </summary>
	#endregion
	public sealed class C_FunctionPeriodsSinceSignal : C_RuntimeFunction
	{
		//ConstructorenDestructorenPublic
		#region Doku
		/// <summary>
		/// Konstruktor
		/// </summary>
		#endregion
		public C_FunctionPeriodsSinceSignal(): base("PeriodsSinceSignal", E_TradingSystemType.Interpreter_Function, E_VariableTyp.RealTyp)
		{
			Parameter.Add(new C_RuntimeVariableSignal("aSignal"));
			Parameter.Add(new C_RuntimeVariableInt("SignalIndex"));
		}

		#region Doku
		/// <summary>
		/// Ermittelt die Anzahl der Perioden seit dem angegebenen Signal.
		/// </summary>
		/// <param name="rIndicatorSource_">Der aktuell zu überprüfende Chart</param>
		/// <param name="iDayIndex_">Der Index innerhalb des aktuellen Charts</param>
		/// <param name="rProcedureCall_">Die Parameterliste, die vom Interpreter einmalig im Vorwege mit den aktuellen Werten zu den einzelnen Parameter befüllt wird</param>
		#endregion
		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_, iDayIndex_);
			rProcedureCall_.GetResult().SetDoubleValue(GetValue(iDayIndex_, Parameter[0].GetSignalIndices(), Parameter[1].GetIntValue()));
		}

		#region Doku
		/// <summary>
		/// Gibt die Anzahl der Tage seit dem letzten Signal zurück.
		/// </summary>
		/// <param name="iDayIndex_">Der Index, in dem die letzte Überprüfung stattgefunden hat</param>
		/// <param name="rSignal_">Das zu überprüfende Array</param>
		/// <param name="iSignalIndex_">Der Index gibt an, welcher dieser AUFRUFE zurückgelioefert wird, falls innerhalb des Arrays mehrere Signale aufgetreten sind.
		/// <para/>
		/// iSignalIndex_ == 0 --> Die letzte Periode
		/// <para/>
		/// iSignalIndex_ == 1 --> Die vorletzte Periode
		/// </param>
		/// <returns>Die Anzahl der Tage seit dem letzen Signal bzw. NaN falls es kein Signal gegeben hat</returns>
		#endregion
		public double GetValue(int iDayIndex_, C_IndexArray rSignal_, int iSignalIndex_)
		{
			if(iSignalIndex_ < 0)
			{
				throw new Exception(C_RM.GetString("IDS_SIGNAL_INDEX_LITTLER_0"));
			}

			int i;

			for(i = 0; i < rSignal_.Length; ++i)
			{
				if(rSignal_[i] > iDayIndex_)break;
			}

			int iIndex = i - 1 - iSignalIndex_;
			if(iIndex >= 0 && iIndex < rSignal_.Length)
			{
				int iResult = rSignal_[iIndex];
				if(iResult >= 0)
				{
					return iDayIndex_ - iResult;
				}
				else
				{
					return double.NaN;
				}
			}
			else
			{
				return double.NaN;
			}
		}
	}
}
