/*
 * Exposes the indicator source's true-range array as a runtime indicator. `ExecuteFunction` stores
 * the array in the procedure call's result, ignoring the day index. `GetValues` returns the same
 * array directly.
 */
namespace Privibex;

public sealed class C_IndicatorTrueRange : C_RuntimeIndicator {
	public C_IndicatorTrueRange() : base("TrueRange") {
		CalcName();
	}

	public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_) {
		rProcedureCall_.GetResult().SetIndicatorValues(rIndicatorSource_, rIndicatorSource_.GetTR_Array());
	}
	public static C_IndicatorValues GetValues(C_IndicatorSource rIndicatorSource_) {
		return rIndicatorSource_.GetTR_Array();
	}
}
