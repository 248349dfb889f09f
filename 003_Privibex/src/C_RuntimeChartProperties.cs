using RalvoZa;
using System.Drawing;
using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Einstellungen des Kurses, beinhaltet mehrere
	/// </summary>
	internal sealed class C_RuntimeChartProperties : C_RuntimeItem
	{
		private System.Drawing.Rectangle	m_Bounds = new Rectangle( -1, -1, -1, -1);	//!<  Größe des Diagramms
		private E_ShowTrade					me_ShowTrade;								//!<  Typ der Handelssignale im Diagramm
		private int							mi_DateRange;								//!<  Anzeigenzeitraum im Diagramm
		private int							mi_ChartEndDate;							//!<  Letztes Datum im Diagramm

		/// <summary>
		/// Spezieller Konstruktor
		/// </summary>
		public C_RuntimeChartProperties( I_SerializeRead rBuffer_)
			: base( null, E_TradingSystemType.ChartAdjustments )
		{
			mb_IsLinked			= false ;

			me_ShowTrade		= (E_ShowTrade)rBuffer_.ReadInt();
			mi_DateRange		= rBuffer_.ReadInt();
			mi_ChartEndDate		= rBuffer_.ReadInt();
			int nCount = rBuffer_.ReadInt() ;
			for(int i=0; i < nCount; i++)
			{
				m_Childs.Add( new C_RuntimeChartAdjustmentsSplitterProps( rBuffer_) );
			}
		}
		/// <summary>
		/// Backup für Änderungen falls über Dialog gearbeitet wird
		/// </summary>
		public System.Drawing.Rectangle GetBounds()
		{
			return m_Bounds;
		}
		public void SetBounds(System.Drawing.Rectangle Bounds_)
		{
			if( Bounds_ != m_Bounds )
			{
				m_Bounds = Bounds_;
			}
		}
		/// <summary>
		/// Holt die C_RuntimeChartAdjustmentsSplitterProps an der entsprechenden Stelle
		/// </summary>
		/// <remarks> 
		/// Einziger öffentlicher Weg auf den Inhalt der Klasse zuzugreifen
		/// </remarks> 
		public C_RuntimeChartAdjustmentsSplitterProps this[ int iIndex_ ]
		{
			get { return ( C_RuntimeChartAdjustmentsSplitterProps )m_Childs[iIndex_] ; }
		}
		/// <summary>
		/// Liefert die Anzahl C_RuntimeChartAdjustmentsSplitterProps
		/// </summary>
		public int Count
		{
			get { return m_Childs.Count ; }
		}
		/// <summary>
		///	Gibt den ausgewählter Typs iset Handelssignale im Diagramm wieder
		/// </summary>
		public E_ShowTrade GetShowTrade()
		{
			return me_ShowTrade;
		}
		/// <summary>
		///	Gibt den ausgewählten Anzeigenzeitraum im Diagramm wieder
		/// </summary>
		public int GetDateRange()
		{
			return mi_DateRange;
		}
		/// <summary>
		///	Gibt das letzte Kursdatum im Diagramm wieder
		/// </summary>
		public int GetEndDate()
		{
			return mi_ChartEndDate;
		}
		/// <summary>
		/// Holt die Verweise auf die richtigen Funktionen/Variablen
		/// </summary>
		/// <param name="rFunctionAndVariableList_">Liste der Funktionen und Variablen</param>
		/// <returns>true=OK, false=Fehler</returns>
		public override bool Link( C_RuntimeFunctionAndVariableList	rFunctionAndVariableList_)
		{
			if( mb_IsLinked)	//Falls in einer Schleife schon einmal aufgerufen -> fertisch
				return mb_LinkOK;
			mb_LinkOK = false;

			bool bAllOK = true;
			int j = 1;
			for( int i=0; i < Count; i++ ) 
			{
				string rSplitterIndex = string.Format( C_RM.GetString("IDS_CHART_SPLITTER_NUMBER"), j++ );
				rFunctionAndVariableList_.SetLinkErrorPrefix( rSplitterIndex );

				bAllOK = this[i].Link( rFunctionAndVariableList_ ) ? bAllOK : false;

				rFunctionAndVariableList_.SetLinkErrorPrefix( "");
			}

			mb_LinkOK = bAllOK;
			mb_IsLinked = true;
			return mb_LinkOK;
		}
	}
}
