/*
 * Serves as the abstract base for interpreter variables: a variable name, a declared value type
 * and a read-only flag on top of the runtime item. Every typed getter and setter, in forms with
 * and without an indicator source, throws an internal error with a numeric code, and concrete
 * variables override the ones for their own type. SetVarTyp keeps the item type in step with the
 * value type unless the item is a Variable_Var. Static and instance Compare order variables by
 * upper-cased name, then by type. Linking registers the variable with the shared list.
 * SaveContent/RestoreContent and ContentToBuffer let callers stack values across a series of
 * calculations and serialize contents for signal cache keys.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_RuntimeVariable.
	/// </summary>
	public abstract class C_RuntimeVariable : C_RuntimeItem
	{
		/// <summary>
		/// Comparisons upper-case this name, so lookups through Compare ignore case.
		/// </summary>
		protected string m_VarName;												// Name der Variablen
		protected E_VariableTyp me_VarTyp;						// Variablentyp
		protected bool mb_ReadOnly;

		/// <summary>
		/// Resets the value. Functions call it before running their body.
		/// </summary>
		public abstract void Initialize();

		/// <summary>
		/// Reads the display name, the variable name and the type as an int, in that order.
		/// SetVarTyp then also derives the item type from the stored value type.
		/// </summary>
		protected C_RuntimeVariable(I_SerializeRead rBuffer_,E_TradingSystemType eInterpreterVariableType_) : base(null,eInterpreterVariableType_)
		{
			m_Name = rBuffer_.ReadString();
			m_VarName = rBuffer_.ReadString();
			this.SetVarTyp((E_VariableTyp)rBuffer_.ReadInt());
		}

		/// <summary>
		/// legt anzeigeName als Name und VariablenTyp abhängig von eInterpreterVariableType_ fest
		/// </summary>
		protected C_RuntimeVariable(string pVarName_, E_TradingSystemType eInterpreterVariableType_, E_VariableTyp eVariableTyp_) : base(null,eInterpreterVariableType_)
		{
			this.m_Name = pVarName_;
			this.me_VarTyp = eVariableTyp_;
			m_VarName = pVarName_;
		}

		public string GetVarName()
		{
			return m_VarName;
		}


		/// <summary>
		/// For example, IntegerTyp sets the item type to Variable_Integer. A Variable_Var item
		/// keeps its item type and only changes its value type. A type not listed leaves the item
		/// type unchanged.
		/// </summary>
		public void SetVarTyp(E_VariableTyp eTyp_)
		{
			me_VarTyp = eTyp_;
			if(this.RuntimeItemType == E_TradingSystemType.Variable_Var)
				return;
			switch(eTyp_)
			{
				case E_VariableTyp.BooleanTyp:
					this.me_Type = E_TradingSystemType.Variable_Boolean;
					break;
				case E_VariableTyp.IntegerTyp:
					this.me_Type = E_TradingSystemType.Variable_Integer;
					break;
				case E_VariableTyp.RealTyp:
					this.me_Type = E_TradingSystemType.Variable_Real;
					break;
				case E_VariableTyp.IndicatorTyp:
					this.me_Type = E_TradingSystemType.Variable_Indicator;
					break;
				case E_VariableTyp.SignalTyp:
					this.me_Type = E_TradingSystemType.Variable_Signal;
					break;
				case E_VariableTyp.StringTyp:
					this.me_Type = E_TradingSystemType.Variable_String;
					break;
			}
		}


		public E_VariableTyp GetVarTyp()
		{
			return me_VarTyp;
		}

		public String GetTypeString()
		{
			// These strings appear in function signatures built by CalcName. StringTyp is shown as
			// "char", and an unlisted type gives an empty string.
			switch(GetVarTyp())
			{
				case E_VariableTyp.BooleanTyp:
					return "boolean";
				case E_VariableTyp.IntegerTyp:
					return "integer";
				case E_VariableTyp.RealTyp:
					return "real";
				case E_VariableTyp.IndicatorTyp:
					return "indicator";
				case E_VariableTyp.SignalTyp:
					return "signal";
				case  E_VariableTyp.StringTyp:
					return "char";
			}
			return "";
		}

		public bool GetIsVar()
		{
			return this.RuntimeItemType == E_TradingSystemType.Variable_Var;
		}


		/// <summary>
		/// Bool WERT setzen
		/// </summary>
		/// <param name="rIndicatorSource_"></param>
		/// <param name="bValue_"></param>
		public virtual void SetBoolValue(C_IndicatorSource rIndicatorSource_, bool bValue_)
		{
			// The overloads with and without a source share one code (here 18), so the message
			// does not tell which overload was called.
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),18);
			throw new Exception(ErrorString);
		}

		/// <summary>
		/// Bool WERT setzen
		/// </summary>
		/// <param name="bValue_"></param>
		public virtual void SetBoolValue(bool bValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),18);
			throw new Exception(ErrorString);
		}

		public virtual bool GetBoolValue (C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),8);
			throw new Exception(ErrorString);
		}

		public virtual bool GetBoolValue ()
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),8);
			throw new Exception(ErrorString);
		}

		public virtual void SetIntValue(C_IndicatorSource rIndicatorSource_, int iValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),9);
			throw new Exception(ErrorString);
		}

		public virtual void SetIntValue(int iValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),9);
			throw new Exception(ErrorString);
		}

		public virtual int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),15);
			throw new Exception(ErrorString);
		}

		public virtual int GetIntValue()
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),15);
			throw new Exception(ErrorString);
		}

		public virtual void SetDoubleValue(C_IndicatorSource rIndicatorSource_, double dValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),10);
			throw new Exception(ErrorString);
		}

		public virtual void SetDoubleValue(double dValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),10);
			throw new Exception(ErrorString);
		}

		public virtual double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),11);
			throw new Exception(ErrorString);
		}

		public virtual double GetDoubleValue()
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),11);
			throw new Exception(ErrorString);
		}

		public virtual void SetStringValue(C_IndicatorSource rIndicatorSource_, string rValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),12);
			throw new Exception(ErrorString);
		}

		public virtual void SetStringValue(string rValue_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),12);
			throw new Exception(ErrorString);
		}

		public virtual string GetStringValue(C_IndicatorSource rIndicatorSource_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),13);
			throw new Exception(ErrorString);
		}

		public virtual string GetStringValue()
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),13);
			throw new Exception(ErrorString);
		}


		/// <summary>
		/// Sets one bar of an indicator from an expression. It uses code 20, separate from the
		/// whole-series setters below, which use 19.
		/// </summary>
		public virtual void SetIndicatorValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),20);
			throw new Exception(ErrorString);
		}
		public virtual void SetIndicatorValues(C_IndicatorSource rIndicatorSource_, C_IndicatorValues rValues_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),19);
			throw new Exception(ErrorString);
		}

		public virtual void SetIndicatorValues(C_IndicatorValues rValues_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),19);
			throw new Exception(ErrorString);
		}

		public virtual C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),14);
			throw new Exception(ErrorString);
		}

		public virtual C_IndicatorValues GetIndicatorValues()
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),14);
			throw new Exception(ErrorString);
		}

		public virtual void SetSignalValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeExpression rExpression_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),7);
			throw new Exception(ErrorString);
		}
		public virtual void SetSignalIndices(C_IndicatorSource rIndicatorSource_, C_IndexArray rIndices_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),21);
			throw new Exception(ErrorString);
		}
		public virtual void SetSignalIndices(C_IndexArray rIndices_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),21);
			throw new Exception(ErrorString);
		}

		public virtual C_IndexArray GetSignalIndices(C_IndicatorSource rIndicatorSource_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),16);
			throw new Exception(ErrorString);
		}

		public virtual C_IndexArray GetSignalIndices()
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),16);
			throw new Exception(ErrorString);
		}

		/// <summary>
		/// Function execution uses this to move a finished return value into a call's result. An
		/// override can cast the source to its own type, so the two variables must have matching
		/// types.
		/// </summary>
		internal virtual void CopyResult (C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),17);
			throw new Exception(ErrorString);
		}

		/// <summary>
		/// The signal execution path sets this flag to false during per-bar evaluation and back to
		/// true afterwards.
		/// </summary>
		internal void SetReadOnly(bool bValue_)
		{
			this.mb_ReadOnly = bValue_;
		}

	
		/// <summary>
		/// Vergleicht nach Namen der Variablen
		/// </summary>
		/// <param name="rName_"></param>
		/// <param name="rObj2_"></param>
		/// <returns></returns>
		public static int Compare(string rName_, C_RuntimeVariable rObj2_)
		{
			// Both sides are upper-cased before the culture-aware CompareTo, so "abc" and "ABC"
			// compare as 0. The type is not considered here.
			return rName_.ToUpper().CompareTo(rObj2_.m_VarName.ToUpper());
		}

		public static int Compare(C_RuntimeVariable rObj1_, C_RuntimeVariable rObj2_)
		{
			return rObj1_.Compare(rObj2_);
		}

		public int Compare(C_RuntimeVariable rSrc_)
		{
			// Names decide first. On equal names the difference of the enum values breaks the tie,
			// so the same name with two types never compares as 0.
			int result = this.m_VarName.ToUpper().CompareTo(rSrc_.m_VarName.ToUpper());
			if (result==0) result =(int) this.me_VarTyp-(int)rSrc_.me_VarTyp;
			return result;
		}

		/// <summary>
		/// Namen in FunctionAndVariableList schreiben (Duplicateprüfung)
		/// </summary>
		/// <param name="rFunctionAndVariableList_"></param>
		/// <returns></returns>
		internal bool LinkNamesAndParameter(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			// The link result depends only on whether the list accepts the variable. Per the
			// summary above, the list checks for duplicate names.
			this.mb_LinkOK=rFunctionAndVariableList_.AddVariable(this);
			return this.mb_LinkOK;
		}

		// für Serie von Berechnungen
		/// <summary>
		/// sichert nach Aufruf der Arrays wieder in komposformat
		/// </summary>
		/// <param name="rBuffer_"></param>
		internal virtual void SaveContent(System.Collections.Stack rBuffer_)
		{
			// Values go onto a shared stack, so a group of variables must be restored in the
			// reverse order of saving.
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),22);
			throw new Exception(ErrorString);
		}

		internal virtual void RestoreContent(System.Collections.Stack rBuffer_)
		{
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),23);
			throw new Exception(ErrorString);
		}

		/// <summary>
		/// zum test auf gleiche eingabeinhalte eines Signals
		/// </summary>
		/// <param name="rBuffer_"></param>
		internal virtual void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			// Signals call this on their parameters to build the cache key. A subclass writes its
			// current value, so equal contents yield equal keys.
			string ErrorString = string.Format(C_RM.GetString("IDS_INTERNAL_ERROR"),24);
			throw new Exception(ErrorString);
		}

	}
}
