using System.Collections.Generic;

namespace Privibex
{	
	///
	/// contains all link errors
	///
	internal sealed class C_Interpreter_LinkErrors
	{
		//////////////////////////////////////////////////////////////////////////////
		// members
		//////////////////////////////////////////////////////////////////////////////
		private	List<C_Interpreter_Error>   m_LinkErrorList;
		private	string                      m_LinkErrorPrefix;

		// the environment of the following declarations
		// (e.g. while interpreting a declaration of a function, a variable or a formula)
		E_InterpreterErrorEnvironment        m_Environment;
		// the name of the declared function / variable, ...
		string	                             m_EnvironmentString;

		#region construction / destruction

		/// <summary>
		/// constructor
		/// </summary>
		public C_Interpreter_LinkErrors()
		{
			m_Environment                 = E_InterpreterErrorEnvironment.NotSpecified;
			m_LinkErrorPrefix             = "";
			m_LinkErrorList               = new List<C_Interpreter_Error>();
		}

		#endregion construction / destruction

		#region access functions

		/// <summary>
		/// returns the list of errors
		/// </summary>
		public List<C_Interpreter_Error> GetLinkErrorList() { return m_LinkErrorList; }

		/// <summary>
		/// returns the number of interpreter errors
		/// </summary>
		public int Count { get { return m_LinkErrorList.Count; } }

		/// <summary>
		/// adds an error
		/// </summary>
		public void Add(C_Interpreter_Error pNewError_)
		{
		  m_LinkErrorList.Add(pNewError_);
		}

		/// <summary>
		/// returns the prefix of the link errors
		/// </summary>
		public string GetLinkErrorPrefix() { return m_LinkErrorPrefix; }

		/// <summary>
		/// sets the prefix of the link errors
		/// </summary>
		public void SetLinkErrorPrefix(string rPrefix_) { m_LinkErrorPrefix = rPrefix_; }


		/// <summary>
		/// set what kind of element (Trading System / Formula) is declared, and its name
		/// </summary>
		public void SetEnvironment(E_InterpreterErrorEnvironment eEnvironment_, string rString_)
		{
			m_Environment = eEnvironment_;
			m_EnvironmentString = rString_;
		}

		/// <summary>
		/// forget the environment
		/// </summary>
		public void ResetEnvironment()
		{
			m_Environment = E_InterpreterErrorEnvironment.NotSpecified;
			m_EnvironmentString = "";
		}

		/// <summary>
		/// sets the name of the function / variable that is being declared
		/// </summary>
		public void SetEnvironmentString(string rString_)
		{
			m_EnvironmentString = rString_;
		}

		/// <summary>
		/// what is the interpreter error environment?
		/// </summary>
		public E_InterpreterErrorEnvironment InterpreterErrorEnvironment
		{
			get
			{
				return m_Environment;
			}
		}

		/// <summary>
		/// environment, e.g. name of the trading function that is currently being created
		/// </summary>
		public string EnvironmentString { 
			get
			{ 
				return m_EnvironmentString;
			} 
		}
		
		#endregion access functions

		/// <summary>
		/// clear complete list
		/// </summary>
		public void Clear()
		{
			m_LinkErrorList.Clear();
			m_LinkErrorPrefix = "";
		}
	}
}
