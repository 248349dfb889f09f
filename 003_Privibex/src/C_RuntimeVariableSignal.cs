/*
 * Signal-typed runtime variable whose value is an index array of days on which the signal fires.
 * It starts read-only: assigning a signal expression replaces the whole array, while per-day
 * boolean assignment raises a localized error. Reading an unassigned signal also raises an error
 * naming the variable.
 */
using System;
using System.Collections;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Variable des Typs Signal.
	/// </summary>
	public sealed class C_RuntimeVariableSignal : C_RuntimeVariable
	{
		////////////////////////////////////////////////////////
		public C_RuntimeVariableSignal(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Variable_Signal)
		{
			// Every new signal variable starts read-only.
			mb_ReadOnly = true;
		}

		////////////////////////////////////////////////////////
		public C_RuntimeVariableSignal(string pVarName_) : base(pVarName_, E_TradingSystemType.Variable_Signal, E_VariableTyp.SignalTyp)
		{
			mb_ReadOnly = true;
		}

		////////////////////////////////////////////////////////
		public override void Initialize()
		{
			// Clearing the indices means any read before a new assignment throws.
			mp_SignalIndices = null;
			mb_ReadOnly = true;
		}
		////////////////////////////////////////////////////////
		public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			C_IndexArray pSignalIndices = GetSignalIndices(rIndicatorSource_);
			// The signal is true on a day only when the element found at the returned position
			// equals the day index itself. A position outside the array means false.
			int iIndex = pSignalIndices.FindEqualOrLittler(iDayIndex_);
			return iIndex < pSignalIndices.Length && iIndex >= 0 && pSignalIndices[iIndex] == iDayIndex_;
		}
		////////////////////////////////////////////////////////
		public override void SetSignalValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_)
		{
			// Boolean results go through the per-day setter, which throws while the variable is
			// read-only. A signal result in read-only mode takes over the expression's whole index
			// array. Other return types are ignored.
			switch(rExpression_.ReturnType)
			{
				case E_VariableTyp.BooleanTyp:
					SetSignalValue(iDayIndex_, rExpression_.GetBoolValue(rIndicatorSource_, iDayIndex_));
					break;
				case E_VariableTyp.SignalTyp:
				{
					if(mb_ReadOnly)
					{
						SetSignalIndices(rIndicatorSource_, rExpression_.GetSignalIndices(rIndicatorSource_));
					}
					else
					{
						SetSignalValue(iDayIndex_, rExpression_.GetBoolValue(rIndicatorSource_, iDayIndex_));
					}
					break;
				}
				default:
				{
					break;
				}
			}
		}
		////////////////////////////////////////////////////////
		public override void SetSignalIndices(C_IndicatorSource rIndicatorSource_,C_IndexArray rIndices_)
		{
			// Stores the reference; the indicator source is not used.
			mp_SignalIndices = rIndices_;
		}
		////////////////////////////////////////////////////////
		public override void SetSignalIndices(C_IndexArray rIndices_)
		{
			mp_SignalIndices = rIndices_;
		}
		////////////////////////////////////////////////////////
		public override C_IndexArray GetSignalIndices(C_IndicatorSource rIndicatorSource_)
		{
			// Throws a localized error naming the variable if nothing has been assigned since
			// creation or Initialize.
			if(mp_SignalIndices == null)
			{
                string strError = string.Format(C_RM.GetString("IDS_SIGNAL_VAR_NO_VALUE_ASSIGNMENT"), GetVarName());
				throw new Exception(strError);
			}
			return mp_SignalIndices;
		}

		////////////////////////////////////////////////////////
		public override C_IndexArray GetSignalIndices()
		{
			if(mp_SignalIndices == null)
			{
                string strError = string.Format(C_RM.GetString("IDS_SIGNAL_VAR_NO_VALUE_ASSIGNMENT"), GetVarName());
				throw new Exception(strError);
			}
			return mp_SignalIndices;
		}
		////////////////////////////////////////////////////////
		internal override void CopyResult(C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_)
		{
			// Takes the other variable's array reference, so both variables share one index array
			// object.
			mp_SignalIndices = rVariable_.GetSignalIndices(rIndicatorSource_);
		}
		////////////////////////////////////////////////////////
		internal override void SaveContent(Stack rBuffer_)
		{
			// Pushes the array reference; RestoreContent pops it back, in last-in, first-out order
			// with other variables.
			rBuffer_.Push(mp_SignalIndices);
		}
		////////////////////////////////////////////////////////
		internal override void RestoreContent(Stack rBuffer_)
		{
			mp_SignalIndices = (C_IndexArray)rBuffer_.Pop();
		}
		////////////////////////////////////////////////////////
		internal override void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			// Only the array's HashCode is written, not its indices; the indices must be assigned
			// or this line throws.
			rBuffer_.Write(mp_SignalIndices.HashCode);
		}

		//////////////////////////////////////////////////////////
		public bool ReturnValue
		{
			get
			{
				return mb_ReturnValue;
			}
			set
			{
				mb_ReturnValue = value;
			}
		}
		////////////////////////////////////////////////////////
		private void SetSignalValue(int iIndex_, bool bValue_)
		{
			// Per-day assignment is refused while read-only; otherwise only the latest boolean is
			// kept in mb_ReturnValue.
			if(mb_ReadOnly)
			{
                string strError = string.Format(C_RM.GetString("IDS_NO_SIGNAL_VAR_ASSIGNMENT"), GetVarName());
				throw new Exception(strError);
			}
			mb_ReturnValue = bValue_;
		}

		////////////////////////////////////////////////////////
		private C_IndexArray mp_SignalIndices;
		////////////////////////////////////////////////////////
		private bool mb_ReturnValue;
    }
}
