using System;
using System.Runtime.Serialization;

namespace Privibex
{
	/// <summary>
	/// a list of trading functions and signal functions
	/// </summary>
	[Serializable()]
	internal class C_Interpreter_FunctionList : C_TradingSystemItemWithList, ISerializable
	{
		#region construction / destruction

		/// <summary>
		/// constructor
		/// </summary>
		public C_Interpreter_FunctionList() : 
		   base("IDS_INTERPRETER_FUNCTION_LIST", E_TradingSystemType.Interpreter_FunctionList)
		{
			m_TradingSystemItemList = new C_FunctionList(this);
		}

		public C_Interpreter_FunctionList(
			string ResourceStringId_, 
			E_TradingSystemType eKey_
			):
		base(
			ResourceStringId_, 
			eKey_)
		{
			m_TradingSystemItemList = null;
		}

		/// <summary>
		/// deserialization constructor
		/// </summary>
		public C_Interpreter_FunctionList(SerializationInfo info_, StreamingContext context_) : 
			base(info_, context_)
		{
			m_TradingSystemItemList.SetParent(this);
		}

		#endregion construction / destruction

		/// <summary>
		/// returns the function or null
		/// </summary>
		/// <param name="rName_">the function to search for</param>
		public C_Interpreter_Function GetFunction(string rName_)
		{
			for (int i=0 ; i < this.Count ; i++)
			{
				if (this[i].FunctionName.ToUpper().CompareTo(rName_.ToUpper()) == 0)
					return this[i];
			}

			return null;
		}

		/// <summary>
		/// returns the indexed function
		/// </summary>
		public C_Interpreter_Function this[int iIndex_] { get { return (C_Interpreter_Function)m_TradingSystemItemList[iIndex_]; } }

		#region inheritance from C_TradingSystemItem

		internal override C_TradingSystemItemFactory GetFactory() { return C_Interpreter_FunctionListFactory.GetFactory(); }

		#endregion inheritance from C_TradingSystemItem

		///
		/// connect all reference IDs with their pointer counterparts
		///
		public bool LinkNamesAndParameter(C_FunctionAndVariableList rFunctionAndVariableList_)
		{
			bool bValue = true;

			for (int i=0 ; i < Count ; i++)
				bValue = (this[i].LinkNamesAndParameter(rFunctionAndVariableList_) ? bValue : false);

			return bValue;
		}
	}
}
