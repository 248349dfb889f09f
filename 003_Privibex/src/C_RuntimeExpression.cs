/*
 * Defines the abstract base for interpreter expression nodes that are rebuilt from a serialized
 * buffer, together with a concrete value node. Each node carries a name, a source line/column
 * position and a declared return type. Its typed evaluation methods (bool, int, double, string,
 * indicator series, signal indices) throw an internal error by default. A subclass overrides only
 * the accessors that match its return type. The static helpers sort a variable type into the
 * boolean family or the numeric family.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	public abstract class C_RuntimeExpression : C_RuntimeItem
	{
		/// <summary>
		/// Subclasses may reassign this after construction. Callers read it through ReturnType.
		/// </summary>
		protected E_VariableTyp me_ReturnType = E_VariableTyp.RealTyp;
		/// <summary>
		/// Filled from the buffer in the constructor and handed out by GetLineCol, so errors can
		/// point at the source position.
		/// </summary>
		internal S_LineCol m_LineCol = new S_LineCol();

		/// <summary>
		/// The read order (name string, then line/column) must match the order the writer used.
		/// Swapping the two calls would misread every later field in the buffer.
		/// </summary>
		public C_RuntimeExpression(I_SerializeRead rBuffer_, string ResourceStringId_, E_TradingSystemType eKey_) : base(ResourceStringId_,eKey_)
		{
			this.m_Name = rBuffer_.ReadString();
			m_LineCol.DataFromBuffer(rBuffer_);
		}

		/// <summary>
		/// Signals count as boolean, so an expression of either type fits where a boolean is
		/// expected.
		/// </summary>
		public static bool IsBooleanTyp(E_VariableTyp eTyp_)
		{
			return eTyp_==E_VariableTyp.BooleanTyp ||
				eTyp_==E_VariableTyp.SignalTyp;
		}

		public static bool IsNumericTyp(E_VariableTyp eTyp_)
		{
			// Indicator series count as numeric alongside real and integer.
			return 	eTyp_==E_VariableTyp.RealTyp ||
				eTyp_==E_VariableTyp.IntegerTyp ||
				eTyp_==E_VariableTyp.IndicatorTyp;
		}
		public E_VariableTyp ReturnType
		{
			get{return me_ReturnType;}
		}

		public virtual bool IsConstant()
		{
			return false;
		}

		/// <summary>
		/// Gibt boolean Variable zurueck
		/// </summary>
		/// <param name="rIndicatorSource_"></param>
		/// <param name="iIndex_"></param>
		/// <returns></returns>
		public virtual bool GetBoolValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			// Each unsupported accessor formats IDS_INTERNAL_ERROR with its own code (bool 6, int
			// 5, double 4, string 3, indicator 1, signal 2). The message therefore shows which
			// accessor was called on a node that lacks it.
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),6);
			throw new Exception(ErrorString);
		}

		public virtual int GetIntValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),5);
			throw new Exception(ErrorString);
		}

		public virtual double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),4);
			throw new Exception(ErrorString);
		}

		public virtual string GetStringValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),3);
			throw new Exception(ErrorString);
		}

		public virtual C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),1);
			throw new Exception(ErrorString);
		}

		public virtual C_IndexArray GetSignalIndices(C_IndicatorSource rIndicatorSource_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),2);
			throw new Exception(ErrorString);
		}

		internal S_LineCol GetLineCol()
		{
			return m_LineCol;
		}

	}

	public class C_RuntimeValue : C_RuntimeExpression
	{
		/// <summary>
		/// Passes a null resource id to the base, so this node has no resource string of its own.
		/// </summary>
		public C_RuntimeValue(I_SerializeRead rBuffer_,E_TradingSystemType eKey_) : base(rBuffer_,null,eKey_)
		{
		}

		public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			// The cast truncates toward zero: 2.7 becomes 2 and -2.7 becomes -2.
			return (int) this.GetDoubleValue(rIndicatorSource_,iIndex_);
		}

		public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
		{
			return this.GetIntValue(rIndicatorSource_, iIndex_);
		}
	}
}
