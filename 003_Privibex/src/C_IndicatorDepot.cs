/*
 * Exposes a depot's value history to scripts as the indicator Depot. It returns the series held by
 * the C_Depot given at construction.
 */
using System;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_IndicatorDepot.
	/// </summary>
	public sealed class C_IndicatorDepot : C_RuntimeIndicator {
		C_Depot mr_Depot;

		public C_IndicatorDepot(C_Depot rDepot_) : base("Depot") {
			mr_Depot = rDepot_;

			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_) {
			rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, GetValues(rIndicatorSource_));
		}

		public C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_) {
			// Outside a chart calculation the series may only be requested at indicator
			// calculation level 0. A nested request throws, with this indicator's name in the
			// message.
			if ((rIndicatorSource_.ChartCalc == false) && (rIndicatorSource_.IndicatorCalcLevel > 0)) throw new Exception(global::Privibex.Resources.C_RM.Format("IDS_INVALID_FUNCTION_CALL", new object[] { mp_ReturnValue.GetVarName() }));
			return mr_Depot.GetIndicator(rIndicatorSource_);
		}
	} // public sealed class C_IndicatorDepot : C_RuntimeIndicator
} // namespace Eusdoni
