/*
 * Indicator-typed variable that holds one C_IndicatorValues series and answers day queries by
 * indexing into it. Both constructors and Initialize mark it read-only. In that state an
 * assignment can only take a whole series; a writable instance instead takes values day by day.
 * Reading before any series is assigned throws an error naming the variable. SaveContent and
 * RestoreContent push and pop the series on a caller's stack so the current series can be kept and
 * brought back later.
 */
using System;
using System.Collections;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Variable des Typs Indikator (Parameter und lokale Variablen); Gegenstück zu C_RuntimeVariableGlobalIndicator.
	/// </summary>
	public sealed class C_RuntimeVariableIndicator : C_RuntimeVariable
	{
		////////////////////////////////////////////////////////
		public C_RuntimeVariableIndicator(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Variable_Indicator)
		{
			mb_ReadOnly = true;
		}

		////////////////////////////////////////////////////////
		public C_RuntimeVariableIndicator(string pVarName_) : base(pVarName_, E_TradingSystemType.Variable_Indicator, E_VariableTyp.IndicatorTyp)
		{
			mb_ReadOnly = true;
		}

		////////////////////////////////////////////////////////
		public override void Initialize()
		{
			// Drops the series and returns to read-only, so a new series must be assigned before
			// the next read.
			mp_IndicatorValues = null;
			mb_ReadOnly = true;
		}
		////////////////////////////////////////////////////////
		public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			double d = GetDoubleValue(rIndicatorSource_, iDayIndex_);
			// The range check comes before the cast because casting NaN or an out-of-range double
			// to int does not throw. A value that passes is truncated toward zero, so 3.7 gives 3
			// and -2.5 gives -2.
			if (Double.IsNaN(d) || d > Int32.MaxValue || d < Int32.MinValue)
			{
				throw new Exception(C_RM.GetString("IDS_NO_REAL_INT_KONVERSION_POSSIBLE"));
			}
			return (int)d;
		}
		////////////////////////////////////////////////////////
		public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			// The day index is used directly on the series; GetIndicatorValues throws when no
			// series is assigned.
			return GetIndicatorValues(rIndicatorSource_)[iDayIndex_];
		}
		////////////////////////////////////////////////////////
		/// <summary>
		/// The result of an indicator function (not read-only) takes the day's value; a parameter takes
		/// only a whole indicator
		/// </summary>
		public override void SetIndicatorValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_)
		{
			// Numeric results are accepted only by a writable variable and are stored at the given
			// day. An indicator result replaces the whole series when the variable is read-only;
			// otherwise only that day's value is copied. Any other return type leaves the variable
			// unchanged.
			switch(rExpression_.ReturnType)
			{
				case E_VariableTyp.IntegerTyp:
				case E_VariableTyp.RealTyp:
					if(mb_ReadOnly)
						throw new Exception(String.Format(C_RM.GetString("IDS_NO_INDICATOR_VAR_ASSIGNMENT"), GetVarName()));
					GetIndicatorValues()[iDayIndex_] = rExpression_.GetDoubleValue(rIndicatorSource_, iDayIndex_);
					break;
				case E_VariableTyp.IndicatorTyp:
					if(mb_ReadOnly)
						SetIndicatorValues(rIndicatorSource_, rExpression_.GetIndicatorValues(rIndicatorSource_));
					else
						GetIndicatorValues()[iDayIndex_] = rExpression_.GetIndicatorValues(rIndicatorSource_)[iDayIndex_];
					break;
			}
		}
		////////////////////////////////////////////////////////
		public override void SetIndicatorValues(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rValues_)
		{
			// The indicator source argument is not used here.
			mp_IndicatorValues = rValues_;
		}
		////////////////////////////////////////////////////////
		public override void SetIndicatorValues(C_IndicatorValues rValues_)
		{
			mp_IndicatorValues = rValues_;
		}
		////////////////////////////////////////////////////////
		public override C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
		{
			return GetIndicatorValues();
		}
		////////////////////////////////////////////////////////
		public override C_IndicatorValues GetIndicatorValues()
		{
			// Raising a named error here gives the interpreter a readable message instead of a
			// failure further down.
			if(mp_IndicatorValues == null)
			{
				throw new Exception(string.Format(C_RM.GetString("IDS_INDICATOR_VAR_NO_VALUE_ASSIGNMENT"), GetVarName()));
			}
			return mp_IndicatorValues;
		}
		////////////////////////////////////////////////////////
		internal override void CopyResult(C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_)
		{
			// Takes over the other variable's series for the given source, which throws if that
			// variable has none.
			mp_IndicatorValues = rVariable_.GetIndicatorValues(rIndicatorSource_);
		}
		////////////////////////////////////////////////////////
		internal override void SaveContent(Stack rBuffer_)
		{
			// The pushed series may be null. RestoreContent pops it back, so save and restore
			// calls must pair up in reverse order.
			rBuffer_.Push(mp_IndicatorValues);
		}
		////////////////////////////////////////////////////////
		internal override void RestoreContent(Stack rBuffer_)
		{
			mp_IndicatorValues = (C_IndicatorValues)rBuffer_.Pop();
		}
		////////////////////////////////////////////////////////
		internal override void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			// Writes only the series hash code, not its values. It reads mp_IndicatorValues
			// directly, so a series must be assigned.
			rBuffer_.Write(mp_IndicatorValues.HashCode);
		}

		////////////////////////////////////////////////////////
		private C_IndicatorValues mp_IndicatorValues;
	}
}
