/*
 * Holds the global variables of an interpreted trading system as runtime children, read from a
 * serialized buffer. It offers indexed access and links names across all of them.
 */
namespace Privibex
{
	/// <summary>
	/// C_RuntimeVariableGlobalList.
	/// </summary>
	public sealed class C_RuntimeVariableGlobalList : C_RuntimeItem
	{
		////////////////////////////////////////////////////////
		public C_RuntimeVariableGlobalList(I_SerializeRead rBuffer_) 
		: base("IDS_INTERPRETER_VARIABLE_GLOBAL_LIST",
			E_TradingSystemType.Interpreter_VariableGlobalList)
		{
			// The buffer layout is a count followed by that many serialized global variables, each
			// built by the variable factory.
			int lCount = rBuffer_.ReadInt();
			for(int i = 0 ; i < lCount; i++)
			{
				m_Childs.Add(C_Interpreter_VariableFactory.GetNewInterpreter_VariableGlobalRuntime(rBuffer_));
			}
		}
		////////////////////////////////////////////////////////
		public int Count
		{
			get
			{
				return m_Childs.Count;
			}
		}
		////////////////////////////////////////////////////////
		public C_RuntimeVariable this[int iIndex_]
		{
			get
			{
				// The cast throws if a child is not a C_RuntimeVariable; the factory is expected
				// to produce only those.
				return (C_RuntimeVariable)m_Childs[iIndex_];
			}
		}
		////////////////////////////////////////////////////////
		internal bool LinkNamesAndParameter(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			bool bResult = true;
			for(int i = 0; i < m_Childs.Count; i++)
			{
				// The child call is placed before && so every variable is linked even after an
				// earlier one fails. The result is false if any child fails.
				bResult = this[i].LinkNamesAndParameter(rFunctionAndVariableList_) && bResult;
			}
			return bResult;
		}
	}
}
