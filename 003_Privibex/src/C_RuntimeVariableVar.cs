/*
 * Acts as an alias for another runtime variable. Each value getter and setter forwards to the
 * target stored by SetRefVar, so reads and writes land in that target. Initialize drops the target
 * and SetRefVar binds it. SaveContent and RestoreContent push and pop the binding on a shared
 * stack, so an earlier binding can be brought back later. Serializing the content writes the
 * target's data.
 */
using System.Collections;

namespace Privibex
{
	/// <summary>
	/// container for a runtime variable
	/// </summary>
	public sealed class C_RuntimeVariableVar : C_RuntimeVariable
	{
		//////////////////////////////////////////////////////////////////////////////
		// members						
		//////////////////////////////////////////////////////////////////////////////
		// reference to the C_RuntimeVariable, that should be used
		// instead of this object pointer
		private C_RuntimeVariable mp_RefVar;

		/// <summary>
		/// constructor for serialization
		/// </summary>
		/// <param name="rBuffer_">the buffer to de-serialize from</param>
		public C_RuntimeVariableVar(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Variable_Var) {}

		/// <summary>
		/// Drops the target. SetRefVar must run again before any accessor is used, since each
		/// accessor dereferences mp_RefVar.
		/// </summary>
		public override void	Initialize()
		{
			mp_RefVar = null;
		}

		// model function replacements
		public override void SetBoolValue(C_IndicatorSource rIndicatorSource_, bool bValue_)
		{
			// This setter and every getter and setter below pass their arguments unchanged to the
			// target. A write through this alias is therefore visible through the target and
			// through any other alias bound to it.
			mp_RefVar.SetBoolValue(rIndicatorSource_, bValue_);
		}

		public override bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{ 
			return mp_RefVar.GetBoolValue(rIndicatorSource_, iDayIndex_);
		}
		
		public override void SetIntValue(C_IndicatorSource rIndicatorSource_, int iValue_)
		{ 
			mp_RefVar.SetIntValue(rIndicatorSource_, iValue_);
		}

		public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{ 
			return mp_RefVar.GetIntValue(rIndicatorSource_, iDayIndex_);
		}

		public override void SetDoubleValue(C_IndicatorSource rIndicatorSource_, double dValue_)
		{ 
			mp_RefVar.SetDoubleValue(rIndicatorSource_, dValue_);
		}
		
		public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{ 
			return mp_RefVar.GetDoubleValue(rIndicatorSource_, iDayIndex_);
		}

		public override void SetStringValue(C_IndicatorSource rIndicatorSource_, string rValue_)
		{ 
			mp_RefVar.SetStringValue(rIndicatorSource_, rValue_);
		}

		public override string GetStringValue(C_IndicatorSource rIndicatorSource_)
		{ 
			return mp_RefVar.GetStringValue(rIndicatorSource_);
		}

		public override void SetIndicatorValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_)
		{ 
			mp_RefVar.SetIndicatorValue(rIndicatorSource_, iDayIndex_, rExpression_);
		}

		public override void SetIndicatorValues(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rValues_)
		{ 
			mp_RefVar.SetIndicatorValues(rIndicatorSource_, rValues_);
		}
		
		public override C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
		{ 
			return mp_RefVar.GetIndicatorValues(rIndicatorSource_);
		}

		public override void SetSignalValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_)
		{ 
			mp_RefVar.SetSignalValue(rIndicatorSource_, iDayIndex_, rExpression_);
		}

		public override void SetSignalIndices(C_IndicatorSource rIndicatorSource_, C_IndexArray rIndices_)
		{ 
			mp_RefVar.SetSignalIndices(rIndicatorSource_, rIndices_);
		}

		public override C_IndexArray GetSignalIndices(C_IndicatorSource rIndicatorSource_)
		{ 
			return mp_RefVar.GetSignalIndices(rIndicatorSource_);
		}

		public void SetRefVar(C_RuntimeVariable pVariable_) 
		{ 
			// A self-reference is ignored, because forwarding to itself would make every accessor
			// call itself without end; the previous target is kept instead.
			if (!object.ReferenceEquals(pVariable_, this))
				mp_RefVar = pVariable_;
		}

		internal override void SaveContent(Stack rBuffer_)
		{
			// Only the binding is saved, not the target's values. RestoreContent pops it back, so
			// saves and restores by variables sharing this stack must be paired in reverse order.
			rBuffer_.Push(mp_RefVar);
		}

		internal override void RestoreContent(Stack rBuffer_)
		{
			mp_RefVar = (C_RuntimeVariable)rBuffer_.Pop();
		}

		internal override void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			// Writes the target's content, so the stored data is that of the bound variable, not
			// of the alias itself.
			mp_RefVar.ContentToBuffer(rBuffer_);
		}
	}
}
