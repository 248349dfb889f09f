/*
 * Holds one trading system: its comment, creation and start dates, securities, backtest values and
 * user items, plus runtime-only depot, account, test results and signal container. Two persistence
 * paths exist: ISerializable (GetObjectData and the matching constructor) keyed by name, and
 * DataToBuffer/DataFromBuffer, which write and read a fixed sequence into an existing instance.
 * Both constructors wrap the user items, values, global items and both add-in collections in
 * absorbers and add them as children in the same order. LinkNamesAndParameterForUpdate builds
 * nested name levels, factory items first, then this system's items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

using Privibex.Resources;

using Microsoft.Win32;

///////////////////////////////////////////////////////////////
//    This module contains the stream data onto harddisk
//    + C_TradingSystemData 
///////////////////////////////////////////////////////////////


namespace Privibex
{
	#region C_TradingSystemData

	[Serializable()]
	sealed class C_TradingSystemData : C_TradingSystemItem, ISerializable
	{
        /// <summary>
        /// Written into every stream; deserialisation rejects a stream whose main version is higher
        /// than this.
        /// </summary>
        public const int mi_CurrentMainVerion = 3;

		public	string						m_Comment;					// User comment
		private int							mi_CreationDate;			// Date of creation in int format
		public int							mi_StartDate;				// Where to start calculation

		private C_Securities				m_Securities;				// Data
		private C_TradingSystemValues		m_TradingSystemValues;		// Parameter for Backtest
		private	C_TradingSystemItemConstTypeAbsorber m_TradingSystemValuesAbsorber;// Absorber for Backtest Parameter

		private C_TradingSystemUserItems	m_TradingSystemUserItems;	// User items
		private C_TradingSystemItemConstTypeAbsorber m_TradingSystemUserItemsAbsorber;

		/// <summary>
		/// Neither persistence path saves or restores this; it starts empty after loading.
		/// </summary>
		private C_TradingSystemUserItems	m_GlobalCustomItems;	// User items Template
		private C_TradingSystemItemConstTypeAbsorber m_GlobalCustomItemsAbsorber;
		
		/// <summary>
		/// Not persisted; the deserialising constructor creates it empty.
		/// </summary>
		private C_SignalRuntimeContainer	m_SignalRuntimeContainer;	// Internal logics containers
		
		private C_TradingTestResults		m_TradingTestResults;		// Results of BackTest / backtest parameter

		private C_Depot						m_Depot;					// List of securities
		private C_Account					m_Account;					// Account pointer for Utilities buy/sell

		/// <summary>
		/// Both may be null after deserialisation when the stream lacks them; the properties below
		/// create defaults on first access.
		/// </summary>
		private	C_ChartProperties			mp_ChartProperties = null;
        private C_TradingResultsConfig      mp_TradingResultsConfig = null;

		private string						m_Path = "";
		private string						m_Directory = "";
		private string						m_TradingSummary = "";
		private C_Version					m_Version = new C_Version (C_TradingSystemData.mi_CurrentMainVerion,0);

        private C_TradingSystemItemConstTypeAbsorber m_NET_AddInsAbsorber;
        private C_TradingSystemItemConstTypeAbsorber m_GlobalNET_AddInsAbsorber;
    #region Constructor/GetDataObjeKt		///////////////////////////////////

	/// <summary>
	/// A null name becomes the empty string.
	/// </summary>
	public C_TradingSystemData ( string pNewTradingSystemName_ ): base(null, E_TradingSystemType.TradingSystemData)
	{
		if ( pNewTradingSystemName_ != null)
			m_Name = pNewTradingSystemName_; 
		else
			m_Name = "";

        // For one specific shareware user name the creation date is kept at zero instead of today.
        if (C_Shareware.GetShareware().UserName == "Jane Example")
        {
            mi_CreationDate = 0;
        }
        else
        {
            mi_CreationDate = C_Date.DateTime2int(DateTime.Now);
        }
		
		m_Comment = "";

		m_TradingTestResults	= new C_TradingTestResults();

		m_Depot					= new C_Depot();
		m_Account				= new C_Account();

		m_Securities			= new C_Securities();

		m_SignalRuntimeContainer = new C_SignalRuntimeContainer();
		
		// The calculation start defaults to 365 days before now.
		mi_StartDate			= C_Date.DateTime2int( System.DateTime.Now.AddDays(-365) );

		m_TradingSystemUserItems = new C_TradingSystemUserItems();
		m_TradingSystemUserItemsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_TradingSystemUserItems);


		m_TradingSystemValues	= new C_TradingSystemValues();
		m_TradingSystemValuesAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_TradingSystemValues);

		m_GlobalCustomItems		= new C_TradingSystemUserItems();
		m_GlobalCustomItemsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_GlobalCustomItems);

        // The add-in absorbers wrap the NET_AddIns of the collections created just above, so these
        // must exist first.
        m_NET_AddInsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_TradingSystemUserItems.NET_AddIns);
        m_GlobalNET_AddInsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_GlobalCustomItems.NET_AddIns);

        m_Childs.Add(m_TradingSystemUserItemsAbsorber);
        m_Childs.Add(m_GlobalCustomItemsAbsorber);
        m_Childs.Add(m_TradingSystemValuesAbsorber);
        m_Childs.Add(m_NET_AddInsAbsorber);
        m_Childs.Add(m_GlobalNET_AddInsAbsorber);
	}
		///////////////////////////////////////////////////////////////////////

	public C_TradingSystemData ( SerializationInfo info_, StreamingContext context_): base (info_, context_)
	{
		m_SignalRuntimeContainer = new C_SignalRuntimeContainer();
		// Only a version exception escapes; any other failure while reading m_Version, such as a
		// missing key, is ignored so older streams still load.
		try
		{
			m_Version = (C_Version)info_.GetValue("m_Version", typeof(C_Version));
			if ( m_Version.MainVersion > mi_CurrentMainVerion ) 
				throw new C_VersionException(m_Version, C_RM.GetString ("IDS_NEW_TST_VERSION"));
		}
		catch(Exception exception)
		{
			if ( exception is C_VersionException ) 
				throw exception;
		}
		// After the check the version is reset to the current main version with minor 0, whatever
		// the stream held.
		m_Version  = new C_Version (C_TradingSystemData.mi_CurrentMainVerion,0);
	 
		try
		{
			mi_CreationDate			= info_.GetInt32 ("mi_CreationDate");
		}
		catch (Exception)
		{
			// If no creation date existing initialize it with date from 3 weeks ago
			mi_CreationDate			= C_Date.DateTime2int(System.DateTime.Now.AddDays(-21));
		}

		// These keys are required; SerializationInfo throws if one is missing, which aborts
		// deserialisation.
		m_Comment					= info_.GetString ("m_Comment");
 
		mi_StartDate				= info_.GetInt32  ("mi_StartDate");

		m_Securities				= (C_Securities)          info_.GetValue( "m_Securities",             typeof(C_Securities) );
		m_TradingSystemValues		= (C_TradingSystemValues) info_.GetValue( "m_TradingSystemValues",    typeof(C_TradingSystemValues));
		// The stored key name differs from the field name and must stay in step with
		// GetObjectData.
		m_TradingSystemUserItems	= (C_TradingSystemUserItems)      info_.GetValue( "m_TradingSystemUserElements", typeof(C_TradingSystemUserItems));

		m_GlobalCustomItems		= new C_TradingSystemUserItems();	// Do not store !!
		
		m_TradingTestResults		= new C_TradingTestResults();

		m_Depot						= new C_Depot();
		m_Account					= new C_Account();

		try
		{
			// Optional entries: a missing key leaves the field null for the lazy getters to fill.
			mp_ChartProperties		= (C_ChartProperties)info_.GetValue( "m_ChartProperties", typeof(C_ChartProperties));
		}
		catch(Exception)
		{
		}

    	try
		{
			mp_TradingResultsConfig		= (C_TradingResultsConfig)info_.GetValue( "mp_TradingResultsConfig", typeof(C_TradingResultsConfig));
		}
		catch(Exception)
		{
		}
		// Absorbers are built only after the collections are read, so they wrap the deserialised
		// instances.
		m_TradingSystemUserItemsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_TradingSystemUserItems);
		m_TradingSystemValuesAbsorber    = new C_TradingSystemItemConstTypeAbsorber(m_TradingSystemValues);
		m_GlobalCustomItemsAbsorber      = new C_TradingSystemItemConstTypeAbsorber(m_GlobalCustomItems);

        m_NET_AddInsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_TradingSystemUserItems.NET_AddIns);
        m_GlobalNET_AddInsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_GlobalCustomItems.NET_AddIns);

        m_Childs.Add(m_TradingSystemUserItemsAbsorber);
        m_Childs.Add(m_GlobalCustomItemsAbsorber);
        m_Childs.Add(m_TradingSystemValuesAbsorber);
        m_Childs.Add(m_NET_AddInsAbsorber);
        m_Childs.Add(m_GlobalNET_AddInsAbsorber);
	}
		///////////////////////////////////////////////////////////////////////

	public override void GetObjectData( SerializationInfo info_, StreamingContext context_)
	{
		// Base data is written first, matching the base constructor call in the deserialising
		// constructor.
		base.GetObjectData(info_, context_);
        if (C_Shareware.GetShareware().UserName == "Jane Example")
        {
            mi_CreationDate = 0;
        }
		else if ( mi_CreationDate == 0 ) 
			mi_CreationDate = C_Date.DateTime2int(System.DateTime.Now);

		// The current version is written rather than m_Version.
		info_.AddValue("m_Version",					new C_Version (C_TradingSystemData.mi_CurrentMainVerion,0) );
		info_.AddValue("mi_CreationDate",			mi_CreationDate);
		info_.AddValue("m_Comment",					m_Comment);
		info_.AddValue("mi_StartDate",				mi_StartDate);

		info_.AddValue("m_Securities",				m_Securities);
		info_.AddValue("m_TradingSystemValues",		m_TradingSystemValues);
		info_.AddValue("m_TradingSystemUserElements",		m_TradingSystemUserItems);
		
		// The properties are used so that null fields are written as newly created default
		// objects.
		info_.AddValue("m_ChartProperties",			ChartProperties);
		info_.AddValue("mp_TradingResultsConfig",	TradingResultsConfig);
	}
		///////////////////////////////////////////////////////////////////////

	#endregion

	#region Directory and Path handling		///////////////////////////////////

	public C_Version	Version
	{
		// After deserialisation this always reports the current main version, because the
		// constructor resets it.
		get { return m_Version; }
	}

    public string       Directory
	{
		get { return m_Directory; }
	}

	public string		Path
	{
		// Splits on both slash kinds. Example: "C:\data/sys.tst" gives parts "C:", "data",
		// "sys.tst", so the name is "sys" and the directory is "C:\data\". Only the last dot is
		// cut, so "a.b.c" names "a.b"; a path without a dot keeps the whole last part.
		set
		{
			m_Path			= value;
			m_Directory		= "";

            string[] arrSlash = m_Path.Split(new char[] { '\\', '/' });
            m_Name = arrSlash[arrSlash.Length - 1];

			int i = m_Name.LastIndexOf('.');
			if(i >= 0)
				m_Name = m_Name.Substring(0,i);

            for (i = 0; i < arrSlash.Length - 1; i++)
                m_Directory += arrSlash[i] + '\\';
		}

		get { return m_Path; }
	}

	/// <summary>
	/// The name is left unchanged here.
	/// </summary>
	public void	ResetPath()
	{
		m_Path			= "";
		m_Directory		= "";
	}

	#endregion

	#region Const Get/Set methods 			///////////////////////////////////

    public int  CreationDate
	{
		get { return mi_CreationDate;}
	}

    public C_ChartProperties ChartProperties
	{
		get
		{
			if (mp_ChartProperties == null)
				mp_ChartProperties = new C_ChartProperties();
				
			return mp_ChartProperties;
		}
	}

    public C_TradingResultsConfig TradingResultsConfig
	{
		get
		{
			if (mp_TradingResultsConfig == null)
				mp_TradingResultsConfig = new C_TradingResultsConfig();
				
			return mp_TradingResultsConfig;
		}
	}

	public int	StartDate
	{
		get	{	return mi_StartDate; }
		set	{
				if ( value != mi_StartDate )
					{
						mi_StartDate = value;
					}
			}
	}

    public C_Securities GetSecurities()
	{
		return m_Securities;
	}
 	///////////////////////////////////////////////////////////////////////

    public int  GetTransactionCount()
	{
		int iResult_ = m_Depot.GetTransactionCount();
 
		return iResult_;
 	}
		///////////////////////////////////////////////////////////////////////

    public C_TradingSystemValues GetTradingSystemValues()
 	{
		return m_TradingSystemValues;
	}
		///////////////////////////////////////////////////////////////////////

    public C_TradingSystemItemConstTypeAbsorber GetTradingSystemValuesPtrRef()
 	{
		return m_TradingSystemValuesAbsorber;
	}
		///////////////////////////////////////////////////////////////////////

    public C_TradingSystemUserItems GetTradingSystemUserItems()
 	{
		return m_TradingSystemUserItems;
	}
		///////////////////////////////////////////////////////////////////////

    public C_TradingSystemItemConstTypeAbsorber GetTradingSystemUserItemsPtrRef()
 	{
		return m_TradingSystemUserItemsAbsorber;
	}
		///////////////////////////////////////////////////////////////////////

    public C_TradingTestResults    GetTradingTestResults()
 	{
		return m_TradingTestResults;
    }
		///////////////////////////////////////////////////////////////////////

    public C_TradingSystemUserItems    GetGlobalCustomItems()
 	{
		return m_GlobalCustomItems;
	}
		///////////////////////////////////////////////////////////////////////

    public C_Depot GetDepot()
	{
		return m_Depot;
	}
	///////////////////////////////////////////////////////////////////////

    public C_Account GetAccount()
	{
		return m_Account;
	}
	///////////////////////////////////////////////////////////////////////

    public C_SignalRuntimeContainer GetSignalRuntimeContainer()
	{
		return m_SignalRuntimeContainer;
	}

	public void SetSignalRuntimeContainer(C_SignalRuntimeContainer rSignalRuntimeContainer_)
	{
		// The held container keeps its identity and takes over the argument's data by writing it
		// into a memory buffer and reading it back.
		C_MemorySerialisator Buffer_ = new C_MemorySerialisator();
		rSignalRuntimeContainer_.DataToBuffer(Buffer_);
		m_SignalRuntimeContainer.DataFromBuffer(Buffer_.Reader);
	}
    
	public	string GetTradingSummary()
	{
		return m_TradingTestResults.GetTradingSummary();
	}
		///////////////////////////////////////////////////////////////////////

	#region Funktionen aus C_TradingSystemUserItems wegkapseln

    public C_Interpreter_Function GetIndicator(string rName_, out C_TradingSystemItem pParent_)
	{
		return GetTradingSystemUserItems().GetIndicator( rName_, out pParent_);
	}
		///////////////////////////////////////////////////////////////////////

    public C_Interpreter_Function GetSignal(string rName_, out C_TradingSystemItem pParent_)
	{
		return GetTradingSystemUserItems().GetSignal( rName_, out pParent_);
	}
		///////////////////////////////////////////////////////////////////////

    public C_Interpreter_Function GetFunction(string rName_, out C_TradingSystemItem pParent_)
    {
        return GetTradingSystemUserItems().GetFunction( rName_, out pParent_);
    }
		///////////////////////////////////////////////////////////////////////

    public C_NET_AddIns NET_AddIns
    {
        get { return m_TradingSystemUserItems.NET_AddIns; }
    }

    #endregion Funktionen aus C_TradingSystemUserItems wegkapseln


    #endregion Const Get/Set methods

    #region IO serialzation

	/// <summary>
	/// The order written here must match DataFromBuffer exactly; chart properties, results config
	/// and global items are not part of this format.
	/// </summary>
	internal override void DataToBuffer(I_SerializeWrite Buffer_)
	{
		Buffer_.Write(mi_CreationDate);
		Buffer_.Write(m_Comment);
		Buffer_.Write(mi_StartDate);

		m_Securities.DataToBuffer(Buffer_);
		m_TradingSystemValues.DataToBuffer(Buffer_);
		GetTradingSystemUserItems().DataToBuffer(Buffer_);
        // NET AddIn wird durch GetTradingSystemUserItems gesichert!

		Buffer_.Write(m_Path);
		// Directory and name are written separately, so reading them back needs no Path parsing.
		Buffer_.Write(m_Directory);
		Buffer_.Write(m_Name);

	}
	///////////////////////////////////////////////////////////////////////

	internal override void DataFromBuffer(I_SerializeRead rBuffer_)
	{
		// Reads into the existing securities, values and user items, which both constructors have
		// already created.
		mi_CreationDate	= rBuffer_.ReadInt();
		m_Comment		= rBuffer_.ReadString();
		mi_StartDate	= rBuffer_.ReadInt();

		m_Securities.DataFromBuffer(rBuffer_);
		GetTradingSystemValues().DataFromBuffer(rBuffer_);
		GetTradingSystemUserItems().DataFromBuffer(rBuffer_);
        // NET AddIn wird durch GetTradingSystemUserItems gesichert!

		m_Path			= rBuffer_.ReadString();
		m_Directory		= rBuffer_.ReadString();
		m_Name			= rBuffer_.ReadString();
	}
	///////////////////////////////////////////////////////////////////////


    #endregion
    #region IO I/O Funktionen	///////////////////////////////////

    public void LinkNamesAndParameterForUpdate(C_FunctionAndVariableList rFunctionAndVariableList_)
    {
        //Take care that also the procedures and parameters of the standard indicators
        // are taken into account.
        rFunctionAndVariableList_.NewVariableLevel();
        // Each variable level is paired with a function level; factory custom items are linked
        // into the outer pair, and this system's user items into a second pair opened inside it.
        rFunctionAndVariableList_.NewFunctionLevel();
        C_IndicatorFactory.GetFactory().GetCustomItems().LinkNamesAndParameter(rFunctionAndVariableList_);

        rFunctionAndVariableList_.NewVariableLevel();
        rFunctionAndVariableList_.NewFunctionLevel();
        GetTradingSystemUserItems().LinkNamesAndParameter(rFunctionAndVariableList_);

        // Add-ins are linked into the same innermost levels as the user items.
        NET_AddIns.LinkNamesAndParameter(rFunctionAndVariableList_);
    }

    #endregion

	}

	#endregion
}
