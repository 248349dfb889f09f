/*
 * Keeps the registration state in one shared instance that GetShareware creates and Destroy drops,
 * so the next call reloads it. The constructor reads the PDATA binary value from the local-machine
 * application key and deserialises the user name, then the code. It checks the pair with the
 * native CheckRegistrationCode, where any nonzero result counts as valid. Register stores the pair
 * in the same order and format, so the two must change together.
 */
namespace Privibex
{
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Security;

	using Microsoft.Win32;

	using Privibex;
	using Privibex.Controls;

	public class C_Shareware
	{
		[DllImport("TPQuotes.dll", CharSet=CharSet.Ansi)] 
		public static extern int CheckRegistrationCode(string UserName_,string Signature_);

		public static C_Shareware GetShareware()
		{
			if (mp_Shareware == null)
				mp_Shareware = new C_Shareware();
			return mp_Shareware;
		}
		public static void Destroy()
		{
			mp_Shareware = null;
		}

		protected static C_Shareware mp_Shareware = null;
		private string m_UserName = "";
		private string m_strRegnr = "";
		private bool mb_Registered = false;

		protected C_Shareware()
		{
			RegistryKey pKey = C_Registry.GetReadAppKey(Registry.LocalMachine);
			if(pKey != null)
			{
				byte [] rBinary = C_Registry.GetBinary(pKey, "PDATA");
				pKey.Close();
				if(rBinary != null)
				{
					C_MemorySerialisator pSerialisator = new C_MemorySerialisator(rBinary);
					C_MemoryReadSerializer pReader = pSerialisator.Reader;
					m_UserName = pReader.ReadString();
					m_strRegnr = pReader.ReadString();
					mb_Registered = CheckRegistrationCode(m_UserName, m_strRegnr) == 0 ? false : true;
				}
			}
		}
		public bool Registered
		{
			get
			{
				// Runs the native check on every read rather than returning the cached flag.
				return EncryptString(m_UserName, m_strRegnr);	
			}
		}
		public string UserName
		{
			get
			{
				return m_UserName;
			}
		}
		public string RegisterCode
		{
			get
			{
				return m_strRegnr;	
			}
		}
		public bool EncryptString(string rUserName_, string rSignature_)
		{
			int iResult = CheckRegistrationCode(rUserName_, rSignature_);
			return (iResult == 0) ? false : true;
		}
		public bool Register(string rUserName_, string rRegistrationCode_)
		{
			Debug.Assert(EncryptString(rUserName_, rRegistrationCode_));
			RegistryKey pKey = null;
			// Opening the key for writing can throw when the process lacks rights to the
			// local-machine hive; those two failures are swallowed and end in a false return.
			try
			{
				pKey = C_Registry.GetReadWriteAppKey(Registry.LocalMachine);
			}
			catch(System.Security.SecurityException e)
			{
				Debug.WriteLine(e.Message);
			}
			catch(UnauthorizedAccessException e)
			{
				Debug.WriteLine(e.Message);
			}			
			if(pKey == null)
				return false;
			C_MemorySerialisator pSerialisator = new C_MemorySerialisator();
			pSerialisator.Write(rUserName_);
			pSerialisator.Write(rRegistrationCode_);
			C_Registry.SetBinary(pKey, "PDATA", pSerialisator.GetBuffer());
			pKey.Close();			
			m_UserName = rUserName_;
			m_strRegnr = rRegistrationCode_;
			mb_Registered = true;
			return true;
		}
	}
}
