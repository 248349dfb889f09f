/*
 * C_SignalValuesAndParameter stores the contents of a parameter list, written into a memory
 * serialisator, together with an optional index array. The map keys these entries by their
 * serialisator object.
 */
using System.Collections;

namespace Privibex
{
	public class C_SignalValuesAndParameter
	{	
		public			C_MemorySerialisator					m_MemorySerialisator;
		protected		C_IndexArray							m_Indexes;

		// copy: (capsules all the needed components)
		internal C_SignalValuesAndParameter(C_Interpreter_VariableList rParameter_)
		{
			m_Indexes = null;
			m_MemorySerialisator = new C_MemorySerialisator();
			// The parameter contents are written into the new serialisator here.
			rParameter_.ContentToBuffer(m_MemorySerialisator);
		}
		
		internal C_SignalValuesAndParameter(C_Interpreter_VariableList rParameter_, C_IndexArray rNewIndexes_)
		{
			m_Indexes			= rNewIndexes_;
			m_MemorySerialisator = new C_MemorySerialisator();
			rParameter_.ContentToBuffer(m_MemorySerialisator);
		}
		
		// for read (access to internal members):
		public C_SignalValuesAndParameter(C_MemorySerialisator rMemorySerialisator_, C_IndexArray rNewIndexes_) 
		{
			m_Indexes				= rNewIndexes_;
			m_MemorySerialisator	= rMemorySerialisator_;
		}
	
		public C_IndexArray GetIndexes()
		{
			return m_Indexes;
		}
		public void SetIndexes(C_IndexArray Indexes_)
		{
			// Unlike the constructors, which keep the passed reference, this stores a new
			// C_IndexArray built from the argument.
			m_Indexes	= new C_IndexArray(Indexes_);
		}
	}
	
	public class C_SignalValuesAndParameterMap 
	{
		protected  Hashtable m_Hashtable;

		public C_SignalValuesAndParameterMap()	
		{
			m_Hashtable	= new   Hashtable();	
		}

		public C_SignalValuesAndParameter this[C_MemorySerialisator MemorySerialisator_]
		{
			get	
			{ 
				return (C_SignalValuesAndParameter)m_Hashtable[MemorySerialisator_];
			}
			set	
			{ 
			}
		}
		internal void Clear()
		{
			m_Hashtable.Clear();
		}

		public	void Insert(C_SignalValuesAndParameter rSignalValuesAndParameter_)
		{
			// Hashtable.Add throws if an entry with the same serialisator key is already present.
			m_Hashtable.Add(rSignalValuesAndParameter_.m_MemorySerialisator, rSignalValuesAndParameter_);
		}
	}
}
