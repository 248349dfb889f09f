/*
 * Loads and stores the program's user settings in the registry through C_Registry, behind one
 * shared instance that GetProperties creates on first use. The private constructor reads every
 * cached value once. When a profile entry is empty or undefined, it falls back to the
 * local-machine Settings4 key and then to fixed defaults. Each setter updates its field and writes
 * the registry in the same call. The crosshair flag and the display-message flags are not cached
 * and go to the registry on every access.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;

using Microsoft.Win32;

using Privibex;
using Privibex.Controls;

namespace Privibex.Resources
{
	public sealed class C_Properties
	{
		/// <summary>
		/// The first call creates the instance and so reads all settings; every later call returns
		/// the same object, so registry values changed by other means are not reread in this
		/// process.
		/// </summary>
		public static C_Properties GetProperties()
		{
			if (mp_Properties == null)
				mp_Properties = new C_Properties();
			return mp_Properties;
		}

		public const string APP_STRING = "PrivibexNET";
		public const string DATADIR_STRING = "DATADIR";
		public const string DOCDIR_STRING = "DOCPATH";
		public const string REPLACE_COUNT_STRING = "DisplayReplaceCount";
		public const string OPEN_LAYOUT_ERROR_STRING = "LayoutOpenError";
		public const string GLOBELEMDIR = "GLOBELEMDIR";
		public const string QUOTES_IMPORT_FROM = "QUOTES_IMPORT_FROM";
		public const string DISPLAY_SYNTAX_WARNING = "DisplaySyntaxWarning";
		public const string DISPLAY_GCE_READ_ONLY = "DisplayGCE_ReadOnly";
		public const string BIU_TICKER_DATADIR_STRING = "BIUDATADIR";
		public const string BIU_TICKER_IGNORE_NO_VOLUME_DATES = "BIUIGNORENOVOLUMEDATES";
		public const string CROSSHAIR_CURSOR = "CrosshairCursor";
		public const string TAIPAN_IGNORE_NO_VOLUME_DATES = "TAIPANIGNORENOVOLUMEDATES";

		private static C_Properties mp_Properties = null;

		private E_QuotesImportFrom me_QuotesImportFrom = E_QuotesImportFrom.MetaStock;
		private string m_DataDirectory;
		private string m_DocDirectory;
		private string m_GlobalItemsDirectory;
		private string m_BiuTickerDataDirectory;
		private bool mb_BiuTickerIgnoreNoVolumeDates;

		private C_Properties()
		{
			m_GlobalItemsDirectory = C_Registry.GetProfileString(GLOBELEMDIR, "");
			m_DataDirectory = C_Registry.GetProfileString(DATADIR_STRING, @"c:\msdata");
			m_DocDirectory = C_Registry.GetProfileString(DOCDIR_STRING, "");
			// The stored integer is cast straight to the enum, so any number passes; only the
			// UndefinedSource value triggers the fallback below.
			me_QuotesImportFrom = (E_QuotesImportFrom)C_Registry.GetProfileInt(QUOTES_IMPORT_FROM, 0);
			if(me_QuotesImportFrom == E_QuotesImportFrom.UndefinedSource)
			{
				me_QuotesImportFrom = (E_QuotesImportFrom)C_Registry.GetProfileInt(
					Registry.LocalMachine, "Settings4", QUOTES_IMPORT_FROM, (int)E_QuotesImportFrom.MetaStock);

				// Anything below the default source or above 2 is replaced by the default; for
				// example, a stored 7 becomes E_QuotesImportFrom.MetaStock.
				if((me_QuotesImportFrom < E_QuotesImportFrom.MetaStock) 
					||  2 < (int)me_QuotesImportFrom)
					me_QuotesImportFrom = E_QuotesImportFrom.MetaStock;
			}
			m_BiuTickerDataDirectory = C_Registry.GetProfileString(BIU_TICKER_DATADIR_STRING, "");
			mb_BiuTickerIgnoreNoVolumeDates = C_Registry.GetProfileBool(BIU_TICKER_IGNORE_NO_VOLUME_DATES, true);

			// An empty profile entry falls back to the local-machine value, and if that is empty
			// too, to a fixed folder on drive C.
			if(m_DataDirectory == "")
			{
				m_DataDirectory = C_Registry.GetProfileString(
					Registry.LocalMachine, "Settings4", DATADIR_STRING, "");
				if(m_DataDirectory == "")
					m_DataDirectory = "C:\\msdata";
			}
			if(m_GlobalItemsDirectory == "")
			{
				m_GlobalItemsDirectory = C_Registry.GetProfileString(
					Registry.LocalMachine, "Settings4", GLOBELEMDIR, "");
				if(m_DataDirectory == "")
					m_DataDirectory = Application.StartupPath;
			}
		}
		#region GlobElemDirectory

		/// <summary>
		/// True only when a non-empty folder is stored; GetGlobalItemsDirectory substitutes the
		/// startup folder otherwise, so this tells the two cases apart.
		/// </summary>
		public bool GlobalItemsDirectorySet{get{return (m_GlobalItemsDirectory.Length > 0);}}

		public string GetGlobalItemsDirectory()
		{
			if(m_GlobalItemsDirectory.Length == 0)
				return Application.StartupPath;
			else return m_GlobalItemsDirectory;
		}
		public void SetGlobalItemsDirectory(string rPath_)
		{
			// Writing and raising GlobalCustomItemsDirectoryChangedEvent happen only on a real
			// change, so setting the same path twice notifies once.
			if(m_GlobalItemsDirectory != rPath_)
			{
				m_GlobalItemsDirectory = rPath_;
				C_Registry.SetProfileString(GLOBELEMDIR, rPath_);
				GlobalCustomItemsDirectoryChangedEvent();
			}
		}
		#endregion

		public event ChangedDelegate GlobalCustomItemsDirectoryChangedEvent;

		#region Quotes Import

		public E_QuotesImportFrom GetQuotesImportFrom()
		{
			return me_QuotesImportFrom;	
		}
		public void SetQuotesImportFrom(E_QuotesImportFrom eQuotesImportFrom_)
		{
			// Checked only in debug builds; in release the value is stored and persisted as given.
			Debug.Assert(E_QuotesImportFrom.MetaStock <= eQuotesImportFrom_ 
				&& eQuotesImportFrom_ <= E_QuotesImportFrom.BiuTicker);
			me_QuotesImportFrom = eQuotesImportFrom_;
			C_Registry.SetProfileInt(QUOTES_IMPORT_FROM, (int) me_QuotesImportFrom);	
		}
		#endregion

		#region DataDirectory
		public string GetDataDirectory()
		{
			return m_DataDirectory;
		}
		/// <summary>
		/// Unlike SetGlobalItemsDirectory, this writes even when the path is unchanged and raises
		/// no event.
		/// </summary>
		public void SetDataDirectory(string rPath_)
		{
			m_DataDirectory = rPath_;
			C_Registry.SetProfileString(DATADIR_STRING, m_DataDirectory);	
		}
		public string BiuTickerDataDirectory
		{
			get {return m_BiuTickerDataDirectory;}
			set
			{
				m_BiuTickerDataDirectory = value;
				C_Registry.SetProfileString(BIU_TICKER_DATADIR_STRING, m_BiuTickerDataDirectory);	
			}
		}
		public bool BiuTickerIgnoreNoVolumeDates
		{
			get{return mb_BiuTickerIgnoreNoVolumeDates;}
			set
			{ 
				mb_BiuTickerIgnoreNoVolumeDates = value;
				C_Registry.SetProfileBool(BIU_TICKER_IGNORE_NO_VOLUME_DATES, value);
			}
		}

		#endregion

		#region DOCDIRectory
		public string GetDocDirectory()
		{
			return m_DocDirectory;
		}
		public void SetDocDirectory(string rPath_)
		{
			m_DocDirectory = rPath_;
			C_Registry.SetProfileString(DOCDIR_STRING, m_DocDirectory);	
		}
		#endregion
		#region DisplayMessageAgain
		/// <summary>
		/// Each option name is its own boolean registry entry; a missing entry reads as true, so a
		/// message keeps showing until it is switched off.
		/// </summary>
		public bool GetDisplayMessageAgain(string pOption_)
		{
			Debug.Assert(pOption_ != null);
			return C_Registry.GetProfileBool(pOption_, true);
		}
		public void SetDisplayMessageAgain(string pOption_, bool bDisplayAgain_)
		{
			Debug.Assert(pOption_ != null);
			C_Registry.SetProfileBool(pOption_, bDisplayAgain_);
		}
		#endregion

		public bool CorsshairCursor
		{
			get
			{
				return C_Registry.GetProfileBool(CROSSHAIR_CURSOR, false);
			}
			set
			{
				C_Registry.SetProfileBool(CROSSHAIR_CURSOR, value);

			}
		}
		#region Appdata path
		public static string AppDataPrivibexFolderName()
		{
		 	return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + "Privibex";
		}
		/// <summary>
		/// Returns null when the folder already exists or was just created. Otherwise it returns a
		/// resource message if the application-data folder is missing or creation reports no
		/// folder, or the exception text if creation throws.
		/// </summary>
		public static string CreateAppDataPrivibexFolder()
		{
			string sErrorMessage = null;

			string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			if(!System.IO.Directory.Exists(sPath))
				sErrorMessage = C_RM.GetString("IDS_APPDATA_FOLDER_NOT_EXIST");
			else
			{
				sPath += @"\" + "Privibex";
				if(!System.IO.Directory.Exists(sPath))
				{
					try
					{
						System.IO.DirectoryInfo oInfo = System.IO.Directory.CreateDirectory(sPath);
						if(!oInfo.Exists)
							sErrorMessage = C_RM.GetString("IDS_APPDATA_PRIVIBEX_FOLDER_CREATE_ERROR");
					}
					catch(Exception e)
					{
						sErrorMessage = e.Message;
					}
				}
			}
			return sErrorMessage;
		}
		#endregion
	}
}
