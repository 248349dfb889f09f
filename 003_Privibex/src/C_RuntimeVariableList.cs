using System;
using System.Collections;
using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Liste von C_RuntimeVariable
	/// </summary>
	public sealed class C_RuntimeVariableList : C_RuntimeItem
	{
		public C_RuntimeVariableList() 
			: base( "IDS_INTERPRETER_VARIABLE_LIST", E_TradingSystemType.Interpreter_VariableList )
		{
		}
		/// <summary>
		/// Spezieller Konstruktor
		/// </summary>
		public C_RuntimeVariableList( I_SerializeRead rBuffer_)
			:base( "IDS_INTERPRETER_VARIABLE_LIST", E_TradingSystemType.Interpreter_VariableList )
		{
			int nCount = rBuffer_.ReadInt() ;
			for(int i=0; i < nCount; i++)
			{
				m_Childs.Add( C_Interpreter_VariableFactory.GetNewInterpreter_VariableRuntime( rBuffer_ ) );
			}
		}

		public int Count
		{
			get { return m_Childs.Count ; }
		}
		/// <summary>
		/// Holt das Elemente an der entsprechenden Stelle
		/// </summary>
		/// <remarks> 
		/// Einziger öffentlicher Weg auf den Inhalt der Klasse zuzugreifen
		/// </remarks> 
		public C_RuntimeVariable this[ int iIndex_ ]
		{
			get { return (C_RuntimeVariable)m_Childs[iIndex_] ; }
		}
		/// <summary>
		/// Fügt eine Variable hinzu
		/// </summary>
		public void Add( C_RuntimeVariable rVariable_ )
		{
			m_Childs.Add( rVariable_ );
		}
		/// <summary>
		/// Versucht die Namen zu den Parametern und Variablennamen zu suchen
		/// </summary>
		/// <returns>true falls es geklappt hat</returns>
		internal bool LinkNamesAndParameter( C_RuntimeFunctionAndVariableList	rFunctionAndVariableList_)
		{
			bool bRC = true;
			for(int i=0; i < m_Childs.Count; i++)
			{
				bRC = this[i].LinkNamesAndParameter( rFunctionAndVariableList_ ) ? bRC : false; //Alle versuchen
			}
			return bRC;
		}
		/// <summary>
		/// Setzt den Variablen die Startwerte, falls vorhanden ist
		/// </summary>
		internal void Initialize()
		{
			for(int i=0; i < m_Childs.Count; i++)
			{
				this[i].Initialize();
			}
		}
		/// <summary>
		/// Schreibt den Inhalt für eine Rekursion in den Buffer
		/// </summary>
		/// <param name="rBuffer_">Puffer, wo der Inhalt hin geschrieben werden kann</param>
		internal void SaveContent( Stack rBuffer_)
		{
			for(int i=0; i < m_Childs.Count; i++)
			{
				this[i].SaveContent( rBuffer_ );
			}
		}
		/// <summary>
		/// Holt den Inhalt für eine Rekursion aus dem Buffer
		/// </summary>
		/// <param name="rBuffer_">Puffer, wo der Inhalt geholt werden kann</param>
		internal void RestoreContent(Stack rBuffer_)
		{
			for(int i=m_Childs.Count-1; i >=0; i--)
			{
				this[i].RestoreContent( rBuffer_ );
			}
		}
		/// <summary>
		/// Variablen ermitteln
		/// </summary>
		/// <param name="rBuffer_">Puffer, wo der Inhalt geschrieben werden soll</param>
		public void ContentToBuffer( I_SerializeWrite rBuffer_ )
		{
			for(int i=0; i < m_Childs.Count; i++)
			{
				this[i].ContentToBuffer( rBuffer_ );
			}
		}
	}
}
