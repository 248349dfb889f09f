/*
 * Keeps the shareware registration state in one lazily created shared instance. On creation it
 * reads a user name and registration code from the binary registry value PDATA under the
 * local-machine application key, then passes the pair to a native check in TPQuotes.dll. Register
 * writes a new pair to that same value and updates the cached fields. Registered runs the cached
 * pair through the native check again each time it is read.
 */
using Microsoft;
using System.Runtime.InteropServices;
using Privibex.Controls;

namespace Privibex
{
    class C_Shareware
    {
        /// <summary>
        /// Shared instance returned by GetShareware; it stays null until the first call.
        /// </summary>
        protected static C_Shareware mp_Shareware;
        private bool mb_Registered;

        /// <summary>
        /// The rest of this class treats any nonzero result as a valid pair of user name and
        /// signature.
        /// </summary>
        [DllImport("TPQuotes.dll")]
        public static extern int CheckRegistrationCode(string UserName_,string Signature_);

        public static C_Shareware GetShareware()
        {
            if (mp_Shareware == null)
            {
                mp_Shareware = new C_Shareware();
            }
            return mp_Shareware;
        }
        private string m_UserName = "";
        private string m_strRegnr = "";
        /// <summary>
        /// Protected, so callers get the instance through GetShareware. If the key or the PDATA
        /// value is missing, the name and code stay empty strings.
        /// </summary>
        protected C_Shareware()
        {
            Microsoft.Win32.RegistryKey rKey = C_Registry.GetReadAppKey(Microsoft.Win32.Registry.LocalMachine);
            if (rKey != null)
            {
                byte[] bIntArray1 = C_Registry.GetBinary(rKey, "PDATA");
                rKey.Close();
                if (bIntArray1 != null)
                {
                    C_MemorySerialisator memSerialisator = new C_MemorySerialisator(bIntArray1);
                    C_MemoryReadSerializer rMemoryReader = memSerialisator.Reader;
                    // The strings are read in the order Register writes them: user name first,
                    // then registration code.
                    m_UserName=rMemoryReader.ReadString();
                    m_strRegnr=rMemoryReader.ReadString();
                    mb_Registered = CheckRegistrationCode(m_UserName, m_strRegnr) != 0;
                   
                }
            }

        }
        /// <summary>
        /// Runs the native check on every read instead of returning mb_Registered.
        /// </summary>
        public bool Registered
        {
            get
            {
                this.EncryptString(m_UserName,m_strRegnr);
                return EncryptString(m_UserName,m_strRegnr);
            }
          
        }
        public string UserName
        {
            get { return m_UserName; }
        }
        public string RegisterCode
        {
            get { return m_strRegnr; }
        }
        /// <summary>
        /// Encrypts nothing. It returns true when the native check returns nonzero.
        /// </summary>
        public bool EncryptString(string rUserName_,string rSignature_)
        {
            int ret=CheckRegistrationCode(rUserName_,rSignature_);
            return ret != 0;
        }
        
        /// <summary>
        /// Returns false only when the writable application key can't be opened. Otherwise it
        /// stores the name and code in the order the constructor reads them back.
        /// </summary>
        public bool Register(string rUserName_,string rRegistrationCode_)
        {
            // Name speichern
            Microsoft.Win32.RegistryKey rKey = C_Registry.GetReadWriteAppKey(Microsoft.Win32.Registry.LocalMachine);
            if (rKey == null)
            {
                return false;
            }

            C_MemorySerialisator memSerialisator = new C_MemorySerialisator();
            memSerialisator.Write(rUserName_);
            memSerialisator.Write(rRegistrationCode_);
            C_Registry.SetBinary(rKey, "PDATA", memSerialisator.GetBuffer());
            rKey.Close();

            // Global Variable aktualisieren
            m_UserName = rUserName_;
            m_strRegnr = rRegistrationCode_;
            mb_Registered = true;
            return true;

        }
    }
}
