using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Privibex.Resources;
using Privibex.Controls;

namespace Privibex
{
	/////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Verwaltung der Benutzer spezifischen Handelssystem-Anteile (Variablen, Funktionen, Indikatoren und Signale).
	/// </summary>
	[Serializable]
	internal sealed class C_TradingSystemUserItems : C_TradingSystemItem, ISerializable
	{
		/// <summary>
		/// The version used for serialization only
		/// because the C_TradingSystemUserItems is replicated
		/// while exporting the userspace as template.
		/// </summary>
		public const int mi_CurrentMainVersion = 2;

		/// <summary>
		/// The version used for serialization only
		/// because the C_TradingSystemUserItems is replicated
		/// while exporting the userspace as template.
		/// </summary>
		public const int mi_CurrentSubVersion = 1;
		//////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Konstructor.
		/// </summary>
		public C_TradingSystemUserItems()
			: base("IDS_TRADING_SYSTEM_USER_ELEMENTS", E_TradingSystemType.TradingSystemUserItems)
		{
			m_Version = new C_Version(mi_CurrentMainVersion, mi_CurrentSubVersion);

			m_FunctionList = new C_Interpreter_FunctionListAbsorber(this);
			m_VariableList = new C_Interpreter_VariableListAbsorber(this);
			m_IndicatorList = new C_Interpreter_IndicatorListAbsorber(this);
			m_SignalList = new C_Interpreter_SignalListAbsorber(this);
			// Anhängen der Kind-Aufnehmer
			m_Childs.Add(m_VariableList);
			m_Childs.Add(m_FunctionList);
			m_Childs.Add(m_IndicatorList);
			m_Childs.Add(m_SignalList);

            m_NET_AddIns = new C_NET_AddIns();
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Konstruktor zum Deserialisieren.
		/// </summary>
		public C_TradingSystemUserItems(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
		{
            m_Version = (C_Version)info_.GetValue("m_Version", typeof(C_Version));

			m_FunctionList = new C_Interpreter_FunctionListAbsorber(this, "m_FunctionList", info_);
			m_VariableList = new C_Interpreter_VariableListAbsorber(this, "m_VariableList", info_);
			m_IndicatorList = new C_Interpreter_IndicatorListAbsorber(this, "m_IndicatorList", info_);
			m_SignalList	= new C_Interpreter_SignalListAbsorber(this, "m_SignalList", info_);
            try
            {
                m_NET_AddIns = (C_NET_AddIns)info_.GetValue("m_NET_AddIns", typeof(C_NET_AddIns));
            }
            catch (Exception)
            {
                m_NET_AddIns = new C_NET_AddIns();
            }
            // Anhängen der Kind-Aufnehmer
			m_Childs.Add(m_VariableList);
			m_Childs.Add(m_FunctionList);
			m_Childs.Add(m_IndicatorList);
			m_Childs.Add(m_SignalList);
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Serialisieren des Objekts.
		/// </summary>
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			// Serialisieren von mehreren Handelssystem-Elementen vom Typ Funktion
      m_FunctionList.GetObjectData("m_FunctionList",info_);
			m_VariableList.GetObjectData("m_VariableList",info_);
			m_IndicatorList.GetObjectData("m_IndicatorList",info_);
			m_SignalList.GetObjectData("m_SignalList",info_);
            info_.AddValue("m_Version", m_Version);
            info_.AddValue("m_NET_AddIns", m_NET_AddIns);
		}
		//////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die Version dieser Klasse C_TradingSystemUserItems zurück.
		/// </summary>
		public C_Version GetVersion()
		{
			return m_Version;
		}
        //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gibt die .NET-AddIns zurück.
        /// </summary>
        public C_NET_AddIns NET_AddIns
        {
            get
            {
                return m_NET_AddIns;
            }
        }
		//////////////////////////////////////////////////////////////////////
		public bool AreEditorsOpen()
		{
			C_Interpreter_FunctionList lInterpreter_FunctionList = GetFunctionList();
			for(int i=0;i<lInterpreter_FunctionList.Count;i++)
			{
				if(lInterpreter_FunctionList[i].GetEditor()!=null)
				{ 
					return true;
				}
			}
            C_Interpreter_IndicatorList lInterpreter_IndicatorList = GetIndicatorList();
            for (int i = 0; i < lInterpreter_IndicatorList.Count; i++)
            {
                if (lInterpreter_IndicatorList[i].GetEditor() != null)
                {
                    return true;
                }
            }
            C_Interpreter_SignalList lInterpreter_SignalList = GetSignalList();
            for (int i = 0; i < lInterpreter_SignalList.Count; i++)
            {
                if (lInterpreter_SignalList[i].GetEditor() != null)
                {
                    return true;
                }
            }
			return false;
		}
		/// <summary>
		/// Gibt eine Indikator-Funktion anhand deren Namen zurück.
		/// Sucht anschließend noch in der normalen Funktions Liste,
		/// da beide Funktionslisten vertauscht werden können.
		/// </summary>
		/// <param name="rName_">Der Name der gesuchten Indikator-Funktion.</param>
		/// <returns>Gibt die gefundene Indikator-Funktion bzw. null eingleich nicht gefunden zurück.</returns>
		public C_Interpreter_Function GetIndicator(string rName_,out C_TradingSystemItem pParent_)
		{
			C_Interpreter_Function lIndicatorExpression = GetIndicatorList().GetIndicator(rName_);
			if(lIndicatorExpression == null)
			{
				lIndicatorExpression = GetFunction(rName_,out pParent_);
			}
			else
			{
				pParent_ = GetIndicatorList();
			}
			return lIndicatorExpression;
		}
		//////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt eine Signal-Funktion anhand deren Namen zurück.
		/// Sucht anschließend noch in der normalen Funktions Liste,
		/// da beide Funktionslisten vertauscht werden können.
		/// </summary>
		/// <param name="rName_">Der Name der gesuchten Signal-Funktion.</param>
		/// <returns>Gibt die gefundene Signal-Funktion bzw. null eingleich nicht gefunden zurück.</returns>
		public C_Interpreter_Function GetSignal(string rName_,out C_TradingSystemItem pParent_)
		{
			C_Interpreter_Function lSignalExpression = GetSignalList().GetSignal(rName_);
			if(lSignalExpression == null)
			{
				lSignalExpression = GetFunction(rName_,out pParent_);
			}
			else
			{
				pParent_ = GetSignalList();
			}
			return lSignalExpression;
		}
		//////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt eine Funktion anhand deren Namen zurück.
		/// </summary>
		/// <param name="rName_">Der Name der gesuchten Funktion.</param>
		/// <returns>Gibt die gefundene Funktion bzw. null eingleich nicht gefunden zurück.</returns>
		public C_Interpreter_Function GetFunction(string rName_,out C_TradingSystemItem pParent_)
		{
			pParent_ = GetFunctionList();
			return GetFunctionList().GetFunction(rName_);
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die zugehörige Factory zurück.
		/// </summary>
		/// <returns>Die Factory für dieses Element.</returns>
		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_EmptyTradingSystemItemFactory.GetFactory();
		}
		//////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Wird beim Droppen einer Tabulatur auf die übergeordnete 
		/// Verzeichnissliste aufgerufen.
		/// Übergibt vom DataObject, den Status der MouseTasten,die möglichen 
		/// Simulationen und die Zielposition.
		/// Wird diese Tabulatur akzeptiert, so wird DragDropEffects.Copy zurückgeliefert. 
		/// </summary>
		/// <param name="rDataObject_">Die Information der Tabulator-Template als DataObject</param>
		/// <param name="iKeyState_">Der Status der Mouse-Taste.</param>
		/// <param name="eAllowedEffecs_">Die erlaubten Effekte.</param>
		/// <param name="eDragPosition_">Die Position der Mouse beim Draggen.</param>
		/// <param name="pChild_">Das zu überprüfende Tabulatur-Element.</param>
		/// <returns>DragDropEffects.Copy wenn die Tabulatur-Template akzeptiert wird andernfalls DragDropEffects. None.</returns>
		internal override DragDropEffects DropPossible(IDataObject rDataObject_,
			int	iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_)
		{
			if(pChild_ != null)	// wird eine Element auf eine Bereich gedraggt, dann kann nicht akzeptiert werden, das
				// das Tabulatur-Element nächster in der Hierarchie ein VerzeichnisView ist.
				return DragDropEffects.None;
			string[] lFormats = rDataObject_.GetFormats();
			foreach (string lFormat in lFormats)
			{
				Type lType = Type.GetType(lFormat);
				if((lType != null)&& (lType == typeof(C_TradingSystemUserItems)))
				{          
					return C_DragAndDrop.DefaultDragDropEffects( iKeyState_, eAllowedEffecs_);
				}
			}
			return DragDropEffects.None;  //Das Tabulatur-Element wird nicht akzeptiert
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Wird bei einem Drag and Drop Meldung auf die übergeordnete 
		/// Tabulatur-Objekt aufgerufen.
		/// Übergibt die Daten des Drags als Objekt, den Status der Mouse-Tasten,
		/// die erlaubten Effecs und die Mausposition.
		/// Ist der Rückgabe-Effekt <code>DragDropEffects.None</code>, so ist eine Übergabe des         
		/// Datenobjekts nicht möglich.Sind die erlaubten Effecs von <code>DragDropEffects.Copy</code>, so bedeutet dies,
		/// daß die Daten per <code>DragDropEffects.Copy</code> zum übernehmen 
		/// angeboten werden.
		/// <code>DragDropEffects.Copy</code> erzeugt eine Kopie des Datenobjekts.       
		/// </summary> 
		/// <param name="rDataObject_">Datenobjekt der Steuerung.</param> 
		/// <param name="iKeyState_">Status der Maustasten.</param> 
		/// <param name="eAllowedEffecs_">Die erlaubten Effecs-True.  <code>DragDropEffects.Copy</code> </param> 
		/// <param name="eDragPosition_">Die Position der Maus.</param> 
		/// <param name="pChild_">Das Tabulatur-Element des Drops.</param>
		internal override DragDropEffects Drop(IDataObject rDataObject_, int iKeyState_,
			DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_)
		{
			if(pChild_ != null)	// wird eine Element auf eine Bereich gedraggt, dann kann nicht akzeptiert werden, das
				// das Tabulatur-Element nächster in der Hierarchie ein VerzeichnisView ist.
				return DragDropEffects.None;
			string[] lFormats = rDataObject_.GetFormats();
			foreach (string lFormat in lFormats)
			{
				Type lType = Type.GetType(lFormat);
				if((lType != null)&& (lType == typeof(C_TradingSystemUserItems)))
				{          
					C_TradingSystemUserItems lUserItems = (C_TradingSystemUserItems)rDataObject_.GetData(lType);
					C_MemorySerialisator lSerialisator= new C_MemorySerialisator();
					lUserItems.DataToBuffer(lSerialisator);
					DataFromBuffer(lSerialisator.Reader);
					return C_DragAndDrop.DefaultDragDropEffects( iKeyState_, eAllowedEffecs_);
				}
			}

			return DragDropEffects.None;                    
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Serialisierung auf dem MemoryBuffer.
		/// </summary>
		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			GetFunctionList().DataToBuffer(rBuffer_);
			GetVariableList().DataToBuffer(rBuffer_);
			GetIndicatorList().DataToBuffer(rBuffer_);
			GetSignalList().DataToBuffer(rBuffer_);
            m_NET_AddIns.DataToBuffer(rBuffer_);
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Deserialisierung des MemoryBuffers.
		/// </summary>
		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			GetFunctionList().DataFromBuffer(rBuffer_);
			GetVariableList().DataFromBuffer(rBuffer_);
			GetIndicatorList().DataFromBuffer(rBuffer_);
			GetSignalList().DataFromBuffer(rBuffer_);
			m_NET_AddIns.DataFromBuffer(rBuffer_);
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Der über die Name referenziert wird linkt.
		/// </summary>
		public void LinkNamesAndParameter(C_FunctionAndVariableList rFunctionAndVariableList_)
		{
			GetVariableList().LinkNamesAndParameter(rFunctionAndVariableList_);
			GetFunctionList().LinkNamesAndParameter(rFunctionAndVariableList_);
			GetIndicatorList().LinkNamesAndParameter(rFunctionAndVariableList_);
			GetSignalList().LinkNamesAndParameter(rFunctionAndVariableList_);
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die Interpreter_Function-Liste zurück.
		/// </summary>
		public C_Interpreter_FunctionList GetFunctionList()
		{
			return m_FunctionList.GetInterpreter_FunctionList();
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die Interpreter_Variable-Liste zurück.
		/// </summary>
		public C_Interpreter_VariableList GetVariableList()
		{
			return m_VariableList.GetInterpreter_VariableList();
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die Interpreter_Indikator-Liste zurück.
		/// </summary>
		public C_Interpreter_IndicatorList GetIndicatorList()
		{
			return m_IndicatorList.GetInterpreter_IndicatorList();
		}   
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die Interpreter_Signal-Liste zurück.
		/// </summary>
		public C_Interpreter_SignalList GetSignalList()
		{
			return m_SignalList.GetInterpreter_SignalList();
		}   
		//////////////////////////////////////////////////////////////////////

		private C_Interpreter_FunctionListAbsorber		m_FunctionList;
		private C_Interpreter_VariableListAbsorber		m_VariableList;
		private C_Interpreter_IndicatorListAbsorber		m_IndicatorList;
		private C_Interpreter_SignalListAbsorber		m_SignalList;
		private C_Version								m_Version;
        private C_NET_AddIns                            m_NET_AddIns;

	}
}
