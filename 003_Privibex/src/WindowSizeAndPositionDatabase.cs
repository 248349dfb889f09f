/*
 * Stores window size, position and state for each string key in a dictionary held by a lazily
 * created singleton. The first call to Database loads the dictionary from the user's
 * application-data folder, or from the program folder when that file is missing; any load error
 * leaves the dictionary empty. Entries are read with SizeAndPosition and written with
 * SaveSizeAndPosition. SaveDatabase writes the dictionary back only if the database was created,
 * pruning it first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Privibex.Resources;

namespace Privibex
{
	[Serializable()]
	internal class C_WindowSizeAndPosition
	{
		/// <summary>
		/// Integer form of the save time from C_Date.DateTime2int, which Clean compares.
		/// </summary>
		public int mi_SaveDate;
		public Rectangle m_SizeAndPosition;
		public FormWindowState me_FormWindowState;
		
		public C_WindowSizeAndPosition( Rectangle SizeAndPosition_, FormWindowState eFormWindowState_ )
		{
			mi_SaveDate = C_Date.DateTime2int( DateTime.Now );
			m_SizeAndPosition = SizeAndPosition_;
			me_FormWindowState = eFormWindowState_;
		}
	}
	
	internal class C_WindowSizeAndPositionDatabase
	{
		static private C_WindowSizeAndPositionDatabase mp_Database = null;
		
		private Dictionary<string, C_WindowSizeAndPosition> m_SizeAndPositionDictionary = new Dictionary<string, C_WindowSizeAndPosition>();
		
		private C_WindowSizeAndPositionDatabase()
		{
			LoadDatabase();
		}

		private void LoadDatabase()
		{
			string sFileName;
			sFileName = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) +  @"\Privibex\Eusdoni.wdb";
			if( !C_File.Exists( sFileName ) )
			{
				sFileName = Application.StartupPath +  @"\Eusdoni.wdb";
			}
			try
			{
				C_File rFile = new C_File();
				// The name and the version number 2 match what SaveDatabase writes; a loaded
				// object of any other type is ignored.
				object pObject = rFile.Load( sFileName, "SizeAndPositionDictionary", 2 );
				if( pObject != null )
				{
					if( pObject is Dictionary<string, C_WindowSizeAndPosition> )
					{
						m_SizeAndPositionDictionary = ( Dictionary<string, C_WindowSizeAndPosition> )pObject;
					}
				}
			}
			catch( System.Exception )
			{
			}
		}

		static public C_WindowSizeAndPositionDatabase Database()
		{
			if( mp_Database == null )
			{
				mp_Database = new C_WindowSizeAndPositionDatabase();
			}
			return mp_Database;
		}

		static public C_WindowSizeAndPosition SizeAndPosition( string rPath_ )
		{
			C_WindowSizeAndPosition pSizeAndPosition = null;
			// Returns null for an unknown key; this call also triggers the first load.
			Database().m_SizeAndPositionDictionary.TryGetValue( rPath_, out pSizeAndPosition );
			return pSizeAndPosition;
		}
		
		static public void SaveDatabase()
		{
			if( mp_Database != null )
			{
				mp_Database.Clean();

				string sFileName;
				// If the application-data folder cannot be created, the error is logged and the
				// file is written to the program folder instead.
				string sError = C_Properties.CreateAppDataPrivibexFolder();
				if( sError != null )
				{
					C_LogForm.AddMessage( sError );
					sFileName = Application.StartupPath;
				}
				else
				{
					sFileName = C_Properties.AppDataPrivibexFolderName();
				}
				sFileName += @"\Eusdoni.wdb";

				C_VersionExtended rVersion = new C_VersionExtended( new C_Version( 2, 0 ), "SizeAndPositionDictionary", DateTime.Now );
				C_File.Save( sFileName, mp_Database.m_SizeAndPositionDictionary, rVersion );
			}
		}
		
		/// <summary>
		/// An existing key is updated in place with a fresh save date; a new key gets a new entry.
		/// </summary>
		public void SaveSizeAndPosition( string rPath_, Rectangle SizeAndPosition_, FormWindowState eFormWindowState_ )
		{
			C_WindowSizeAndPosition pWindowSizeAndPosition = null;
			if( m_SizeAndPositionDictionary.TryGetValue( rPath_, out pWindowSizeAndPosition ) )
			{
				pWindowSizeAndPosition.mi_SaveDate = C_Date.DateTime2int( DateTime.Now );
				pWindowSizeAndPosition.m_SizeAndPosition = SizeAndPosition_;
				pWindowSizeAndPosition.me_FormWindowState = eFormWindowState_;
			}
			else
			{
				m_SizeAndPositionDictionary.Add( rPath_, new C_WindowSizeAndPosition( SizeAndPosition_, eFormWindowState_ ) );
			}
		}

		public void Clean()
		{
			// Pruning starts only at 10000 entries, so a dictionary of 9999 entries is saved
			// unchanged.
			if( m_SizeAndPositionDictionary.Count < 10000 )
			{
				return;
			}
			
			int iUpper = C_Date.DateTime2int( DateTime.Now );
			int iLower = C_Date.DateTime2int( DateTime.Now.AddDays( -180 ) );
			List<string> rKeyList = new List<string>();

			foreach( KeyValuePair<string, C_WindowSizeAndPosition> rWindowSizeAndPosition in m_SizeAndPositionDictionary )
			{
				// Entries dated after now, or before the point 180 days back, are removed.
				if( rWindowSizeAndPosition.Value.mi_SaveDate > iUpper )
				{
					rKeyList.Add( rWindowSizeAndPosition.Key );
				}
				else if( rWindowSizeAndPosition.Value.mi_SaveDate < iLower )
				{
					rKeyList.Add( rWindowSizeAndPosition.Key );
				}
			}

			// Keys are collected first because a Dictionary cannot be changed while it is being
			// enumerated.
			foreach( string rKey in rKeyList )
			{
				m_SizeAndPositionDictionary.Remove( rKey );
			}
		}

	}
}
