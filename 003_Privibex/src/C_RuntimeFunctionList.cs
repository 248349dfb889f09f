/*
 * Holds a list of interpreter functions read from saved data as a count followed by each function,
 * and finds one by name ignoring case. LinkNamesAndParameter registers every function with the
 * shared function-and-variable table, and Link then links only the functions that the table
 * returns as the same instance. Link runs its work once and later calls return the cached result.
 */
using System;

namespace Privibex
{
	internal class C_RuntimeFunctionList :
		C_RuntimeItem
	{
		public C_RuntimeFunctionList() :
			base("IDS_INTERPRETER_FUNCTION_LIST",
				E_TradingSystemType.Interpreter_FunctionList)
		{
		}
		public C_RuntimeFunctionList(string ResourceStringId_,
			E_TradingSystemType eKey_) :
			base(ResourceStringId_, eKey_)
		{
		}

		public C_RuntimeFunctionList(I_SerializeRead rBuffer_) :
			this(rBuffer_, "IDS_INTERPRETER_FUNCTION_LIST",
				E_TradingSystemType.Interpreter_FunctionList)
		{
		}
		public C_RuntimeFunctionList(I_SerializeRead rBuffer_,
			string ResourceStringId_, E_TradingSystemType eKey_) :
			base(ResourceStringId_, eKey_)
		{

			// The count prefix comes first, then the factory reads each function in order from the
			// same buffer.
			int count = rBuffer_.ReadInt();
			for (int i = 0; i < count; i++)
			{
				m_Childs.Add(
					C_Interpreter_FunctionFactory.GetNewInterpreter_FunctionRuntime(rBuffer_)
					 );
			}
		}



		public C_RuntimeFunction GetFunction(string rName_)
		{
			for (int i = 0; i < Count; i++)
			{
				// Both sides are upper-cased so the match ignores case, and the first match wins,
				// e.g. "sma" finds "SMA".
				if (this[i].FunctionName.ToUpper().CompareTo(rName_.ToUpper()) == 0)
				{
					return this[i];
				}
			}
			return null;
		}
		public int Count
		{
			get
			{
				return m_Childs.Count;
			}
		}
		public C_RuntimeFunction this[int iIndex_]
		{
			get
			{
				// make sure that only the certain interface can 
				// be retrievd
				return (C_RuntimeFunction)m_Childs[iIndex_];
			}
		}
		public void Add(C_RuntimeFunction rFunction_)
		{
			m_Childs.Add(rFunction_);
		}


		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			if (mb_IsLinked)
				return mb_LinkOK;

			mb_LinkOK = false;
			// at least one function define the overall
			// status for this function list
			bool bLinkOK = true;

			// Walking backwards lets RemoveAt(i) drop an entry without shifting the entries not
			// yet visited.
			for (int i = Count - 1; i >= 0; i--)
			{
				// Only a function the table returns as this exact instance is linked; any other is
				// removed without changing the overall result.
				C_RuntimeFunction rFunction = this[i];

				// Check if this function has been created and initialized
				// by the runtime factory     
				if (object.ReferenceEquals(
					rFunctionAndVariableList_.GetFunction(rFunction.FunctionName),
					rFunction)
					 )
				{
					bool bFunctionLinkingOk = false;
					try
					{
						// The table takes this function's environment before linking, so names
						// resolve in that function's scope.
						rFunctionAndVariableList_.FunctionEnvironment =
							this[i].FunctionEnvironment;
						// link the variable(refs) to the function var names
						bFunctionLinkingOk = rFunction.Link(rFunctionAndVariableList_);
						if (!bFunctionLinkingOk)
						{
							// at lease one function could not be connected,
							// inform the subnodes
							rFunction.LinkingFailed();
						}
					}
					catch (Exception e)
					{
						// Reports the exception and resets the environment so the next function
						// does not inherit a half-set scope.
						new C_Interpreter_Error(e.Message, rFunctionAndVariableList_);
						rFunctionAndVariableList_.ResetEnvironment();
						bFunctionLinkingOk = false;
						rFunction.LinkingFailed();

					}
					//if the linking of the function has failed, 
					//then remove the function from the list
					if (!bFunctionLinkingOk)
					{
						bLinkOK = false;
						m_Childs.RemoveAt(i);
					}
				}
				else
				{
					// since this function is not registered, it cannot be
					// linked. Remove this function from the list
					m_Childs.RemoveAt(i);
				}
			}
			// The result is false only if some registered function failed to link.
			mb_LinkOK = bLinkOK;
			mb_IsLinked = true;

			return mb_LinkOK;
		}
		public bool LinkNamesAndParameter(C_RuntimeFunctionAndVariableList
			rFunctionAndVariableList_)
		{
			// add each function of this list to the
			// function and variable list
			bool bLinkOK = true;
			for (int i = 0; i < Count; i++)
			{
				// Once any AddFunction fails the result stays false, but the remaining functions
				// are still added.
				bLinkOK = (rFunctionAndVariableList_.AddFunction(this[i])) ? bLinkOK : false;
			}
			return bLinkOK;
		}

	}
}
