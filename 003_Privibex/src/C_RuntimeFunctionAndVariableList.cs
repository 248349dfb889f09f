/*
 * Keeps the linker's scoped symbol tables: one stack of variable levels and one of function
 * levels, each level a dictionary keyed by the upper-cased name, so lookups ignore case. Callers
 * push a level before adding to it. Adds go to the top level only, while lookups search from the
 * top level down, so inner names hide outer ones. Link-error state lives in a shared error
 * collector that this list forwards to but does not own.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeFunctionAndVariableList.
	/// </summary>
	public sealed class C_RuntimeFunctionAndVariableList
	{
		private Stack<Dictionary<string, C_RuntimeVariable>> m_VariableStackList;
		private Stack<Dictionary<string, C_RuntimeFunction>> m_FunctionStackList;
		private C_Interpreter_LinkErrors mr_LinkErrors; // not owned
		private E_FunctionEnvironment me_FunctionEnvironment;

		internal C_RuntimeFunctionAndVariableList( C_Interpreter_LinkErrors rLinkErrors_ )
		{
			mr_LinkErrors = rLinkErrors_;
			m_VariableStackList = new Stack<Dictionary<string, C_RuntimeVariable>>();
			m_FunctionStackList = new Stack<Dictionary<string, C_RuntimeFunction>>();
		}

		
		internal E_FunctionEnvironment FunctionEnvironment
		{
			get
			{
				return me_FunctionEnvironment;
			}
			set
			{
				me_FunctionEnvironment = value;
			}
		}

		/// <summary>
		/// Also sets the environment that AddFunction stamps on each function added from now on.
		/// </summary>
		internal void NewFunctionLevel( E_FunctionEnvironment eFunctionEnvironment_ )
		{
			me_FunctionEnvironment = eFunctionEnvironment_;
			m_FunctionStackList.Push(new Dictionary<string,C_RuntimeFunction>());
		}

		internal void NewVariableLevel()
		{
			m_VariableStackList.Push(new Dictionary<string, C_RuntimeVariable>());
		}

		/// <summary>
		/// Drops the top level with all its variables, so lookups see the outer levels again.
		/// </summary>
		internal void RemoveVariableLevel()
		{
			m_VariableStackList.Pop();
		}

		/// <summary>
		/// Needs a level from NewVariableLevel first, or Peek throws. A name already in the top
		/// level, in any letter case, is reported as an error with a default line/column and the
		/// first variable is kept. The same name in a lower level is allowed and gets hidden.
		/// </summary>
		internal bool AddVariable( C_RuntimeVariable pVariable_ )
		{
			string sName = pVariable_.GetVarName().ToUpper();
			if( m_VariableStackList.Peek().ContainsKey(sName) )
			{
				string szMessage = string.Format( Resources.C_RM.GetString( "IDS_VARIABLE_EXIST" ),
					pVariable_.GetVarName() );

				new C_Interpreter_Error( default( S_LineCol ), szMessage, this );
				return false;
			}

			m_VariableStackList.Peek().Add(sName,pVariable_);

			return true;
		}

		/// <summary>
		/// A duplicate in the top function level gives a warning whose text depends on whether it
		/// is an indicator, a signal or another function, and it returns false without replacing
		/// the entry.
		/// </summary>
		internal bool AddFunction(C_RuntimeFunction pFunction_ )
		{
			pFunction_.FunctionEnvironment = me_FunctionEnvironment;

			string sName = pFunction_.FunctionName.ToUpper();
			if( m_FunctionStackList.Peek().ContainsKey(sName) )
			{
				string szMessage;

				if( pFunction_ is C_RuntimeIndicator )
				{
					szMessage = Resources.C_RM.GetString( "IDS_INDICATOR_EXIST" );
				}
				else if( pFunction_ is C_RuntimeSignal )
				{
					szMessage = Resources.C_RM.GetString( "IDS_SIGNAL_EXIST" );
				}
				else
				{
					szMessage = Resources.C_RM.GetString( "IDS_FUNCTION_EXIST" );
				}

				C_Interpreter_Error.CreateWarning(
					string.Format( szMessage, pFunction_.FunctionName ), this );

				return false;
			}

			m_FunctionStackList.Peek().Add(sName, pFunction_);
			return true;
		}

		/// <summary>
		/// Returns null when no level holds the name.
		/// </summary>
		public C_RuntimeVariable GetVariable( string rName_ )
		{
			string upperName = rName_.ToUpper();
			foreach(var dic in m_VariableStackList)
			{
				if(dic.TryGetValue(upperName, out C_RuntimeVariable variable))
				{
					return variable;
				}
			}

			return null;
		}

		public C_RuntimeFunction GetFunction( string rName_ )
		{
			string upperName = rName_.ToUpper();
			foreach(var dic in m_FunctionStackList)
			{
				if(dic.TryGetValue(upperName, out C_RuntimeFunction function))
				{
					return function;
				}
			}

			return null;
		}

		internal C_Interpreter_LinkErrors LinkErrors
		{
			get
			{
				return mr_LinkErrors;
			}
		}

		internal string GetLinkErrorPrefix()
		{
			return mr_LinkErrors.GetLinkErrorPrefix();
		}

		internal void SetLinkErrorPrefix( string rPrefix_ )
		{
			mr_LinkErrors.SetLinkErrorPrefix( rPrefix_ );
		}

		internal void SetEnvironment( E_InterpreterErrorEnvironment eEnvironment_, string rString_ )
		{
			mr_LinkErrors.SetEnvironment( eEnvironment_, rString_ );
		}

		public void ResetEnvironment()
		{
			mr_LinkErrors.ResetEnvironment();
		}

		internal void SetEnvironmentString( string rString_ )
		{
			mr_LinkErrors.SetEnvironmentString( rString_ );
		}
	}
}
