/*
 * Integer-typed runtime variable that stores a single int for all days and indicator sources. It
 * converts from double with a range check and can save its value to a stack and restore it, or
 * write it to a buffer.
 */
using System;
using System.Collections;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Variable des Typs Int.
	/// </summary>
	public sealed class C_RuntimeVariableInt : C_RuntimeVariable
	{
		////////////////////////////////////////////////////////
		public C_RuntimeVariableInt(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Variable_Integer)
		{
		}
		////////////////////////////////////////////////////////
		public C_RuntimeVariableInt(string pVarName_) : base(pVarName_, E_TradingSystemType.Variable_Integer, E_VariableTyp.IntegerTyp)
		{
		}
		////////////////////////////////////////////////////////
		public override void Initialize()
		{
			// Resets the value to 0 before a run.
			mi_IntValue = 0;
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Setzt den Zahlenwert des Typs Integer.
		/// </summary>
		/// <param name="iValue_">Integer-Zahlenwert.</param>
		public override void SetIntValue(C_IndicatorSource rIndicatorSource_, int iValue_)
		{
			// The indicator source is ignored; the value is global.
			mi_IntValue = iValue_;
		}
		////////////////////////////////////////////////////////
		public override void SetIntValue(int iValue_)
		{
			mi_IntValue = iValue_;
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt den Zahlenwert des Typs Integer zurück.
		/// </summary>
		/// <param name="iDayIndex_">Umpassung des Indices-Index wegen globaler Variablen nicht nötig.</param>
		/// <returns>Zahlenwert des Typs Integer.</returns>
		public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			// The day index is ignored, so every day reads the same value.
			return mi_IntValue;
		}
		////////////////////////////////////////////////////////
		public override int GetIntValue()
		{
			return mi_IntValue;
		}
		////////////////////////////////////////////////////////
		public override void SetDoubleValue(C_IndicatorSource rIndicatorSource_, double dValue_)
		{
			// NaN and values outside the Int32 range are rejected with a localized error instead
			// of overflowing. Values in range are truncated toward zero by the cast, e.g. 3.9
			// gives 3 and -2.7 gives -2.
			if(double.IsNaN(dValue_) || dValue_>System.Int32.MaxValue || dValue_<System.Int32.MinValue)
			{
                string strError = C_RM.GetString("IDS_NO_REAL_INT_KONVERSION_POSSIBLE");
				throw new Exception(strError);
			}
			SetIntValue(rIndicatorSource_, (int)dValue_);
		}
		////////////////////////////////////////////////////////
		public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			// The int widens to double without loss.
			return GetIntValue(rIndicatorSource_, iDayIndex_);
		}
		////////////////////////////////////////////////////////
		internal override void CopyResult(C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_)
		{
			// The source must be another int variable; any other type makes the cast throw.
			mi_IntValue = ((C_RuntimeVariableInt)rVariable_).mi_IntValue;
		}
		////////////////////////////////////////////////////////
		internal override void SaveContent(Stack rBuffer_)
		{
			// The int is boxed onto the stack. RestoreContent pops it, so save and restore calls
			// must pair in last-in, first-out order.
			rBuffer_.Push(mi_IntValue);
		}
		////////////////////////////////////////////////////////
		internal override void RestoreContent(Stack rBuffer_)
		{
			mi_IntValue = (int)rBuffer_.Pop();
		}
		////////////////////////////////////////////////////////
		internal override void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			// Writes the current value as an int.
			rBuffer_.Write(mi_IntValue);
		}
		////////////////////////////////////////////////////////
		private int mi_IntValue;
	}
}
