/*
 * Reads and writes per-user settings as registry values under Software, then a fixed subkey, then
 * the application subkey named by AppString. Read helpers only open existing keys and fall back to
 * the caller's default, or null, when a key is missing or the value has another type; write
 * helpers create every missing key. Each step closes the parent key once the child is open. The
 * Get*Key methods hand an open key to the caller, who must Close it.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace Privibex.Controls
{
	public class C_Registry
	{
		/// <summary>
		/// Name of the application subkey that every path passes through, so it must be set before
		/// any key is read or written.
		/// </summary>
		private static string m_AppString = "";
		/// <summary>
		/// The entry-only overloads use this as their section directly under the application key,
		/// while the UserSettings methods nest their sections inside it.
		/// </summary>
		public const string SETTINGS_STRING = "Settings4";

		public static string		AppString
		{
			get { return m_AppString; }
			set { m_AppString = value; }
		}


		// layout of registry under HKCU
		//
		// Software
		//	 RalvoZa
		//		Eusdoni
		//			Settings4



		public static RegistryKey	GetReadAppKey( RegistryKey rBaseKey_ )
		{
			// Walks down one level at a time with read-only opens and returns null as soon as a
			// level is missing, creating nothing.
			Debug.Assert( m_AppString.Length > 0 );
			RegistryKey rSoftware = rBaseKey_.OpenSubKey( "Software", false );
			if( rSoftware != null )
			{
				RegistryKey rRalvoZa = rSoftware.OpenSubKey( "RalvoZa", false );
				rSoftware.Close();
				if( rRalvoZa != null )
				{
					RegistryKey rApp = rRalvoZa.OpenSubKey( m_AppString, false );
					rRalvoZa.Close();

					// Null when the application subkey is absent; otherwise the caller owns this
					// open key and must Close it.
					return rApp;
				}
			}

			return null;
		}

		/// <summary>
		/// Follows the same path as GetReadAppKey, but CreateSubKey opens each level for writing
		/// and creates it if it is missing.
		/// </summary>
		public static RegistryKey	GetReadWriteAppKey( RegistryKey rBaseKey_ )
		{
			Debug.Assert( m_AppString.Length > 0 );
			RegistryKey rSoftware = rBaseKey_.CreateSubKey( "SOFTWARE" );
			if( rSoftware != null )
			{
				RegistryKey rRalvoZa = rSoftware.CreateSubKey( "RalvoZa" );
				rSoftware.Close();
				if( rRalvoZa != null )
				{
					RegistryKey rApp = rRalvoZa.CreateSubKey( m_AppString );
					rRalvoZa.Close();

					return rApp;
				}
			}

			return null;
		}

		/// <summary>
		/// Opens the settings subkey under the application key, or returns null when either key is
		/// missing; the caller closes the result.
		/// </summary>
		public static RegistryKey	GetReadSettingsKey( RegistryKey rBaseKey_ )
		{
			RegistryKey rApp = GetReadAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSettings = rApp.OpenSubKey( SETTINGS_STRING, true );
				rApp.Close();

				return rSettings;
			}
			else
				return null;
		}

		/// <summary>
		/// Creates the application key and its settings subkey as needed and returns the settings
		/// key open for writing; the caller closes it.
		/// </summary>
		public static RegistryKey	GetReadWriteSettingsKey( RegistryKey rBaseKey_ )
		{
			RegistryKey rApp = GetReadWriteAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSettings = rApp.CreateSubKey( SETTINGS_STRING );
				rApp.Close();

				return rSettings;
			}
			else
				return null;
		}




		// get string from registry [HKCU//Software/RalvoZa/Eusdoni/Settings/????]
		public static string	GetProfileString( string Entry_, string default_ )
		{
			// Because the section is the settings subkey, the value is read from the application
			// key's Settings4\Entry_ under the current user.
			return GetProfileString( Registry.CurrentUser, SETTINGS_STRING, Entry_, default_ );
		}

		// get string from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static string	GetProfileString( RegistryKey rBaseKey_, string Section_, string Entry_, string default_ )
		{
			RegistryKey rApp = GetReadAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSettings = rApp.OpenSubKey( Section_, true );
				rApp.Close();
				if( rSettings != null )
				{
					object obj = rSettings.GetValue( Entry_ );
					rSettings.Close();
					// Only a string value is returned; a DWORD written by SetProfileInt under the
					// same name gives default_, as does a missing key or value.
					if( obj != null && obj is String )
						return (string)obj;
				}
			}

			return default_;
		}





		// set string in registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static void		SetProfileString( string Entry_, string sValue_ )
		{
			SetProfileString( Registry.CurrentUser, SETTINGS_STRING, Entry_, sValue_ );
		}

		// set string in registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry??????]
		public static void		SetProfileString( RegistryKey rBaseKey_, string Section_, string Entry_, string sValue_ )
		{
			// If a key cannot be opened or created, this only trips an assert in debug builds, and
			// nothing is written.
			RegistryKey rApp = GetReadWriteAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSettings = rApp.CreateSubKey( Section_ );
				rApp.Close();
				if( rSettings != null )
				{
					rSettings.SetValue( Entry_, sValue_ );
					rSettings.Close();
				}
				else
					Debug.Assert( false );
			}
			else
				Debug.Assert( false );
		}


		// get bool from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static bool		GetProfileBool( string Entry_, bool bDefault_, out bool bError_ )
		{
			return GetProfileBool( Registry.CurrentUser, SETTINGS_STRING, Entry_, bDefault_, out bError_ );
		}

		// get bool from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static bool		GetProfileBool( string Entry_, bool bDefault_ )
		{
			// Same lookup, with the error flag dropped for callers that only need the value or the
			// default.
			bool bError;
			return GetProfileBool( Registry.CurrentUser, SETTINGS_STRING, Entry_, bDefault_, out bError );
		}




		// get bool from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static bool		GetUserSettingsBool( string Section_, string Entry_, bool bDefault_, out bool bError_ )
		{
			// Unlike GetProfileBool, the section here sits inside the settings subkey:
			// Settings4\Section_\Entry_ under the application key.
			RegistryKey rSettings = GetReadSettingsKey( Registry.CurrentUser );
			if( rSettings != null )
			{
				RegistryKey rSection = rSettings.OpenSubKey( Section_ );
				rSettings.Close();

				if( rSection != null )
				{
					object obj = rSection.GetValue( Entry_ );
					rSection.Close();
					if( obj != null && obj is String )
					{
						bError_ = false;
						// A stored true reads back as the text "True" and gives true here;
						// "False", "true", "1" or any other string gives false with bError_
						// cleared, because the comparison is exact and case-sensitive.
						return (string)obj == true.ToString();
					}
				}
			}

			// Reached when the settings key, the section or the value is missing, or when the
			// value is not a string; bError_ tells this case apart from a stored false.
			bError_ = true;
			return bDefault_;
		}


		// get bool from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static bool		GetProfileBool( RegistryKey rBaseKey_, string Section_, string Entry_, bool bDefault_, out bool bError_ )
		{
			RegistryKey rApp = GetReadAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSection = rApp.OpenSubKey( Section_ );
				rApp.Close();

				if( rSection != null )
				{
					object obj = rSection.GetValue( Entry_ );
					rSection.Close();
					if( obj != null && obj is String )
					{
						bError_ = false;
						return (string)obj == true.ToString();
					}
				}
			}

			bError_ = true;
			return bDefault_;
		}





		// set bool in registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static void		SetProfileBool( string Entry_, bool bValue_ )
		{
			SetProfileBool( Registry.CurrentUser, SETTINGS_STRING, Entry_, bValue_ );
		}

		// set bool in registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static void		SetProfileBool( RegistryKey rBaseKey_, string Section_, string Entry_, bool bValue_ )
		{
			RegistryKey rApp = GetReadWriteAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSection = rApp.CreateSubKey( Section_ );
				rApp.Close();

				if( rSection != null )
				{
					// A bool is neither an int nor a string, so SetValue stores its ToString text,
					// "True" or "False", as a string value, which is the form the bool getters
					// compare against.
					rSection.SetValue( Entry_, bValue_ );
					rSection.Close();
				}
				else
					Debug.Assert( false );
			}
			else
				Debug.Assert( false );
		}





		// set bool in registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static void		SetUserSettingsBool( string Section_, string Entry_, bool bValue_ )
		{
			// Writes Settings4\Section_\Entry_ under the application key, creating the path;
			// GetUserSettingsBool reads from this same place.
			RegistryKey rSettings = GetReadWriteSettingsKey( Registry.CurrentUser );
			if( rSettings != null )
			{
				RegistryKey rSection = rSettings.CreateSubKey( Section_ );
				rSettings.Close();

				if( rSection != null )
				{
					rSection.SetValue( Entry_, bValue_ );
					rSection.Close();
				}
				else
					Debug.Assert( false );
			}
			else
				Debug.Assert( false );
		}




		// get int from registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static int		GetProfileInt( string Entry_, int iDefault_ )
		{
			return GetProfileInt( Registry.CurrentUser, SETTINGS_STRING, Entry_, iDefault_ );
		}

		// get int from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry]
		public static int		GetProfileInt( RegistryKey rBaseKey_, string Section_, string Entry_, int iDefault_ )
		{
			RegistryKey rApp = GetReadAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSettings = rApp.OpenSubKey( Section_ );
				rApp.Close();
				if( rSettings != null )
				{
					object obj = rSettings.GetValue( Entry_ );
					rSettings.Close();
					// SetValue with an int stores a DWORD, which GetValue returns as an int. A
					// value stored as text, such as "5", is not parsed and gives iDefault_.
					if( obj != null && obj is int )
						return (int)obj;
				}
			}

			return iDefault_;
		}






		// get int from registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static int		GetUserSettingsInt( string Section_, string Entry_, int iDefault_ )
		{
			RegistryKey rSettings = GetReadSettingsKey( Registry.CurrentUser );
			if( rSettings != null )
			{
				RegistryKey rSection = rSettings.OpenSubKey( Section_ );
				rSettings.Close();
				if( rSection != null )
				{
					object obj = rSection.GetValue( Entry_ );
					rSection.Close();
					if( obj != null && obj is int )
						return (int)obj;
				}
			}

			return iDefault_;
		}






		// set int in registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static void		SetProfileInt( string Entry_, int iValue_ )
		{
			SetProfileInt( Registry.CurrentUser, SETTINGS_STRING, Entry_, iValue_ );
		}

		// set int in registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static void		SetProfileInt( RegistryKey rBaseKey_, string Section_, string Entry_, int iValue_ )
		{
			RegistryKey rApp = GetReadWriteAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSettings = rApp.CreateSubKey( Section_ );
				rApp.Close();
				if( rSettings != null )
				{
					rSettings.SetValue( Entry_, iValue_ );
					rSettings.Close();
				}
				else
					Debug.Assert( false );
			}
			else
				Debug.Assert( false );
		}






		// set int in registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static void		SetUserSettingsInt( string Section_, string Entry_, int iValue_ )
		{
			RegistryKey rSettings = GetReadWriteSettingsKey( Registry.CurrentUser );
			if( rSettings != null )
			{
				RegistryKey rSection = rSettings.CreateSubKey( Section_ );
				rSettings.Close();
				if( rSection != null )
				{
					rSection.SetValue( Entry_, iValue_ );
					rSection.Close();
				}
				else
					Debug.Assert( false );
			}
			else
				Debug.Assert( false );
		}





		// get byte from registry key
		public static byte[]	GetProfileBinary( string Entry_ )
		{
			return GetProfileBinary( Registry.CurrentUser, SETTINGS_STRING, Entry_ );
		}

		// get byte from registry key
		public static byte[]	GetBinary( RegistryKey rKey_, string Entry_ )
		{
			// Returns the value only when it is stored as binary; a missing value, another type or
			// a null key gives null. The key is left open for the caller to close.
			Debug.Assert( rKey_ != null );
			if( rKey_ != null )
			{
				object obj = rKey_.GetValue( Entry_ );

				if( obj != null && obj is byte[] ) return (byte[])obj;
			}

			return null;
		}




		// set byte in registry key
		public static void SetBinary( RegistryKey rKey_, string Entry_, byte[] Value_ )
		{
			Debug.Assert( rKey_ != null );
			rKey_.SetValue( Entry_, Value_ );
		}



		// get byte from registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry????]
		public static byte[]	GetProfileBinary( RegistryKey rBaseKey_, string Section_, string Entry_ )
		{
			// Opens the section of the application key and reads through GetBinary, returning null
			// when a key or the value is missing.
			RegistryKey rApp = GetReadAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSection = rApp.OpenSubKey( Section_, true );
				rApp.Close();
				if( rSection != null )
				{
					byte[] ar = GetBinary( rSection, Entry_ );
					rSection.Close();
					return ar;
				}
			}
			return null;
		}




		// set byte in registry [HKCU//Software/RalvoZa/Eusdoni/Setttings/????]
		public static bool	SetProfileBinary( string Entry_, byte[] Value_ )
		{
			return SetProfileBinary( Registry.CurrentUser, SETTINGS_STRING, Entry_, Value_ );
		}

		// set byte in registry [HKCU//Software/RalvoZa/Eusdoni/Section/Entry????]
		public static bool	SetProfileBinary( RegistryKey rBaseKey_, string Section_, string Entry_, byte[] Value_ )
		{
			// Returns true once the value is written, and false when the application key or the
			// section could not be obtained.
			RegistryKey rApp = GetReadWriteAppKey( rBaseKey_ );
			if( rApp != null )
			{
				RegistryKey rSection = rApp.CreateSubKey( Section_ );
				rApp.Close();
				if( rSection != null )
				{
					rSection.SetValue( Entry_, Value_ );
					rSection.Close();
					return true;
				}
				Debug.Assert( false );
			}
			else
				Debug.Assert( false );

			return false;
		}
	}
}
