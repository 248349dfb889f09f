/*
 * A serializable holder for an array of security symbols; the given array is stored by reference.
 */
using System;

namespace Privibex
{
	[Serializable]
	internal sealed class C_SecuritySymbols
	{
		public string[] m_SymbolList;
		
		public C_SecuritySymbols(string[] NewSymbolList_)	{
			m_SymbolList = NewSymbolList_;
		}
	}
}
