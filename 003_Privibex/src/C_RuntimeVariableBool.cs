/*
 * Boolean interpreter variable that holds one value, the same for every day and source. The value
 * can be reset, copied from another Boolean variable, pushed onto and popped from a stack, and
 * written to a buffer.
 */
using System.Collections;

namespace Privibex		  										 
{
	public sealed class C_RuntimeVariableBool : C_RuntimeVariable
	{
		bool mb_BoolValue;

		#region Konstruktion
		public C_RuntimeVariableBool(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Variable_Boolean)
		{
		}

		public C_RuntimeVariableBool(string pVarName_) : base(pVarName_, E_TradingSystemType.Variable_Boolean, E_VariableTyp.BooleanTyp)
		{
		}

		public override void Initialize()
		{
			mb_BoolValue = false;
		}

		public override void SetBoolValue(C_IndicatorSource rIndicatorSource_, bool bValue_)
		{
			mb_BoolValue = bValue_;
		}

		public override void SetBoolValue(bool bValue_)
		{
			mb_BoolValue = bValue_;
		}

		public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			return mb_BoolValue;
		}

		public override bool GetBoolValue()
		{
			return mb_BoolValue;
		}
		#endregion Konstruktion

		#region Variableninhalte lesen und setzen
		internal override void CopyResult(C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_)
		{
			// Expects another C_RuntimeVariableBool; the source argument plays no part.
			C_RuntimeVariableBool bolVar = rVariable_ as C_RuntimeVariableBool;
			mb_BoolValue = bolVar.mb_BoolValue;
		}

		internal override void SaveContent(Stack rBuffer_)
		{
			// SaveContent and RestoreContent must be paired last-in first-out, because restoring
			// pops whatever is on top of the stack and casts it to bool.
			rBuffer_.Push(mb_BoolValue);
		}

		internal override void RestoreContent(Stack rBuffer_)
		{
			mb_BoolValue = (bool)rBuffer_.Pop();
		}

		internal override void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(mb_BoolValue);
		}
		#endregion Variableninhalte lesen und setzen
	}
}
