/*
 * Represents an interpreter function made of a parameter list, local variables, a compound
 * statement body and a return-value variable that also supplies its name and type. It is created
 * either from a name and return type or from a serialized buffer. In the buffer case the item type
 * is reset from the stored return type. Linking pushes a nested error prefix and environment onto
 * the shared function-and-variable list, links every part inside a fresh variable level, then
 * restores the outer state. Execution fills parameters from the call, resets locals, runs the body
 * and copies the return value into the call's result.
 */
using System;
using System.Text;
using Privibex.Resources;
using System.Collections.Generic;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_RuntimeFunction.
	/// </summary>
	public class C_RuntimeFunction : C_RuntimeItem
	{
		protected string m_FunctionText = "";
		internal C_RuntimeCompoundStatement m_Statements;
		internal C_RuntimeVariableList m_Parameter;
		internal C_RuntimeVariableList m_Variables;
		/// <summary>
		/// Named after the function. FunctionName and ReturnType are both read from this variable,
		/// not from m_Name.
		/// </summary>
		protected C_RuntimeVariable mp_ReturnValue;
		private E_FunctionEnvironment me_Environment;

		public int mi_Rekucursion = 0;


		/// <summary>
		/// The name goes only to the return-value variable created by the factory. The base
		/// receives null.
		/// </summary>
		public C_RuntimeFunction(string pName_, E_TradingSystemType eFunctionType_, E_VariableTyp eReturnType_) : base(null,eFunctionType_)
		{
			m_Parameter = new C_RuntimeVariableList();
			m_Variables = new C_RuntimeVariableList();
			m_Statements = new C_RuntimeCompoundStatement();
			mp_ReturnValue = C_Interpreter_VariableFactory.GetNewInterpreter_VariableFromVariableTypeRuntime(pName_,eReturnType_);
		}

		public C_RuntimeFunction(string pName_, E_VariableTyp eReturnType_) : this(pName_,E_TradingSystemType.Interpreter_Function, eReturnType_)
		{
		}

		/// <summary>
		/// Fields are read in a fixed order: name, function text, parameters, variables,
		/// statements, return value. This order must mirror the writer.
		/// </summary>
		public C_RuntimeFunction(I_SerializeRead rBuffer_, E_TradingSystemType eFunctionType_, E_VariableTyp eReturnType_) : base(null,eFunctionType_)
		{
			m_Name = rBuffer_.ReadString();
			m_FunctionText = rBuffer_.ReadString();
			m_Parameter = new C_RuntimeVariableList(rBuffer_);
			m_Variables = new C_RuntimeVariableList(rBuffer_);
			m_Statements = new C_RuntimeCompoundStatement(rBuffer_);
			mp_ReturnValue = C_Interpreter_VariableFactory.GetNewInterpreter_VariableRuntime(rBuffer_);
			// The stored return type overrides the type passed in. For example, a SignalTyp return
			// makes the item Interpreter_Signal.
			switch(mp_ReturnValue.GetVarTyp())
			{
				case E_VariableTyp.SignalTyp:
					me_Type = E_TradingSystemType.Interpreter_Signal;
					break;
				case E_VariableTyp.IndicatorTyp:
					me_Type = E_TradingSystemType.Interpreter_Indicator;
					break;
				default:
					me_Type = E_TradingSystemType.Interpreter_Function;
					break;
			}
			mi_Rekucursion = 0;
			// Registers the body as this item's child.
			m_Childs.Add(m_Statements);			
		}

		internal E_FunctionEnvironment FunctionEnvironment
		{
			get
			{
				return this.me_Environment;
			}
			set
			{
				this.me_Environment = value;
			}
		}

		/// <summary>
		/// Allowed pairs: a plain function may return anything except indicator or signal, an
		/// indicator must return IndicatorTyp, and a signal must return SignalTyp. Any other
		/// function type yields false.
		/// </summary>
		private static bool CheckReturnAndFunctionType(E_TradingSystemType eFunctionType_,E_VariableTyp eReturnType_)
		{
			switch(eFunctionType_)
			{
				case E_TradingSystemType.Interpreter_Function:
					return(eReturnType_!=E_VariableTyp.IndicatorTyp) && (eReturnType_!=E_VariableTyp.SignalTyp);
				case E_TradingSystemType.Interpreter_Indicator:
					return(eReturnType_==E_VariableTyp.IndicatorTyp);
				case E_TradingSystemType.Interpreter_Signal:
					return(eReturnType_==E_VariableTyp.SignalTyp);
			}
			return false;
		}


		public virtual bool IsConstant()
		{
			// Signal and indicator functions report true. Every other return type reports false.
			switch(this.ReturnType)
			{
				case E_VariableTyp.SignalTyp:
					return true;
				case E_VariableTyp.IndicatorTyp:
					return true;
			}
			return false;
		}

		public List<C_TestSecurity> GetSecurities(C_IndicatorSource rIndicatorSource_)
		{
			// Builds a new list on each call from the depot in the source's interpreter context,
			// in the dictionary's enumeration order.
			Dictionary<string,C_TestSecurity>.Enumerator enu = rIndicatorSource_.Interpreter_Context.Depot.GetSecuritiesEnumerator();
			List<C_TestSecurity> SecurityArray = new List<C_TestSecurity>();
			while(enu.MoveNext())
			{
				SecurityArray.Add (enu.Current.Value);
			}
			return SecurityArray;
		}

		/// <summary>
		/// Gibt Parameter zurueck
		/// </summary>
		public C_RuntimeVariableList Parameter
		{
			get {return m_Parameter;}
		}

		/// <summary>
		/// Gibt Variableliste zurueck.
		/// </summary>
		internal C_RuntimeVariableList Variables
		{
			get {return m_Variables;}
		}

		/// <summary>
		/// Gibt Rueckgabewert zurueck.
		/// </summary>
		public C_RuntimeVariable ReturnValue
		{
			get {return mp_ReturnValue;}
		}

		/// <summary>
		/// Gibt Namen zurueck.
		/// </summary>
		public string FunctionName
		{
			get {return mp_ReturnValue.GetVarName();}
		}

		/// <summary>
		/// Gibt Typ zurueck.
		/// </summary>
		public E_VariableTyp ReturnType
		{
			get {return mp_ReturnValue.GetVarTyp();}
		}

		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			mb_LinkOK=false;
			// Prefixes nest. If an outer item already set "In signal S", this becomes "In signal S
			// In function F" for errors raised while linking the body.
			string ErrorPrefix = string.Format(C_RM.GetString("IDS_IN_FUNCTION"),mp_ReturnValue.GetVarName());
			string StringBackup = rFunctionAndVariableList_.GetLinkErrorPrefix();
			if(StringBackup.Length > 0)
				ErrorPrefix = StringBackup+" "+ErrorPrefix;
			rFunctionAndVariableList_.SetLinkErrorPrefix(ErrorPrefix);
			rFunctionAndVariableList_.SetEnvironment(E_InterpreterErrorEnvironment.InFunction,this.FunctionName);
			bool LinkOK = LinkInternal(rFunctionAndVariableList_);
			// A function may only return boolean, integer, real or string. Any other type creates
			// a link error and forces failure, even when the body linked cleanly.
			switch(this.ReturnType)
			{
				case E_VariableTyp.BooleanTyp:
				case E_VariableTyp.IntegerTyp:
				case E_VariableTyp.RealTyp:
				case E_VariableTyp.StringTyp:
					break;
				default:
					string error_text = String.Format(C_RM.GetString("IDS_FUNCTION_WRONG_RETURNTYP"),this.FunctionName);
					new C_Interpreter_Error(new S_LineCol(), error_text,rFunctionAndVariableList_);
					LinkOK=false;
					break;
			}
			// Restoring the saved prefix and clearing the environment lets later siblings report
			// errors under the outer context. mb_IsLinked is set even when linking failed.
			rFunctionAndVariableList_.SetLinkErrorPrefix(StringBackup);
			rFunctionAndVariableList_.SetEnvironment(E_InterpreterErrorEnvironment.NotSpecified,"");
			mb_LinkOK=LinkOK;
			mb_IsLinked = true;
			return mb_LinkOK;

		}

		/// <summary>
		/// Resets locals and the return value but not the parameters. That is why ExecuteFunction
		/// can fill parameters first.
		/// </summary>
		public void Initialize()
		{
			this.Variables.Initialize();
			mp_ReturnValue.Initialize();
		}

		/// <summary>
		/// parameteruebergabe, initialisierung, ausfuehren
		/// </summary>
		/// <param name="rProcedureCall"></param>
		public virtual void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			try
			{
				// The order is required: parameters are filled before Initialize because
				// Initialize does not clear them. The body then runs at the call's day index.
				rProcedureCall_.FillParameter(rIndicatorSource_,iDayIndex_);
				this.Initialize();
				m_Statements.Execute(rIndicatorSource_,iDayIndex_);
			}
			catch (Exception exception)
			{
				// Rewraps any failure as a new Exception whose message is the function prefix, a
				// newline and the inner message. The original exception object is not attached.
				StringBuilder ErrorString = new StringBuilder(string.Format(C_RM.GetString("IDS_IN_FUNCTION"),this.FunctionName));
				ErrorString.Append(Environment.NewLine).Append(exception.Message);
				throw new Exception(ErrorString.ToString());
			}
			// Reached only after the body ran without throwing. The call's result variable takes
			// its value from the return variable through CopyResult.
			rProcedureCall_.GetResult().CopyResult(rIndicatorSource_,mp_ReturnValue);
		}

		/// <summary>
		/// berechnet Namen aus Rueckgabewert und Parameterliste 
		/// </summary>
		protected void CalcName()
		{
			// Builds a display signature. For example, parameters a:integer and b:real with a real
			// return give "F (a : integer; b : real) : real". No parameters give "F () : real".
			StringBuilder SB = new StringBuilder(this.FunctionName);
			SB.Append(" (");
			C_RuntimeVariableList VL = this.Parameter;
			for(int i=0;i<VL.Count;i++)
			{
				C_RuntimeVariable V = VL[i];
				SB.Append(V.GetVarName()).Append(" : ");
				SB.Append(V.GetTypeString());
				if (i<VL.Count-1) SB.Append("; ");
			}
			SB.Append(") : ");
			SB.Append(this.ReturnValue.GetTypeString());
			this.m_Name = SB.ToString();
		}


		internal bool LinkInternal(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			// The function's environment is copied onto the list before a new variable level
			// opens. Names declared here are then scoped to this function until
			// RemoveVariableLevel closes the level.
			rFunctionAndVariableList_.FunctionEnvironment = this.FunctionEnvironment;
			rFunctionAndVariableList_.NewVariableLevel();
			// Linking runs in a fixed order: return value, then parameters, then variables, then
			// statements. Each later step runs even after an earlier failure, so all errors are
			// collected, while LinkOK stays false once any step fails.
			bool LinkOK = this.mp_ReturnValue.LinkNamesAndParameter(rFunctionAndVariableList_);
			LinkOK = this.m_Parameter.LinkNamesAndParameter(rFunctionAndVariableList_)?LinkOK:false;
			LinkOK = this.m_Variables.LinkNamesAndParameter(rFunctionAndVariableList_)?LinkOK:false;
			LinkOK = this.m_Statements.Link(rFunctionAndVariableList_)?LinkOK:false;
			rFunctionAndVariableList_.RemoveVariableLevel();
			return LinkOK;
		}
	}
}
