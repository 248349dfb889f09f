using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Privibex.Controls;
using Privibex.Resources;
using Xunit;

namespace Privibex.Tests
{
    /// <summary>
    /// Starts the program's main window as Main does, over settings of the tests' own: an empty global
    /// items file and a MetaStock folder with quotes the tests write
    /// </summary>
    public sealed class C_ProgramFixture : IDisposable
    {
        public const string Symbol = "TST";
        public const string XSymbol = "XTST";
        public const string SecondSymbol = "TSD";
        public readonly string m_Directory = Path.Combine(Path.GetTempPath(), "privibex-tests-" + Guid.NewGuid().ToString("N"));
        public readonly int[] m_Dates;
        public readonly float[] m_Closes = { 10f, 12f, 14f, 16f };
        public readonly float[] m_Volumes = { 100f, 200f, 300f, 400f };
        public readonly float[] m_SecondCloses = { 20f, 18f, 19f, 17f };

        private readonly string m_OldGlobalItemsDirectory, m_OldDataDirectory;
        private readonly int mi_OldQuotesImportFrom;

        public C_ProgramFixture()
        {
            // the German culture the program is made for, on every thread of the tests
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE", false);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            C_Registry.AppString = "EusdoniNET";
            m_OldGlobalItemsDirectory = C_Registry.GetProfileString(C_Properties.GLOBELEMDIR, "");
            m_OldDataDirectory = C_Registry.GetProfileString(C_Properties.DATADIR_STRING, "");
            mi_OldQuotesImportFrom = C_Registry.GetProfileInt(C_Properties.QUOTES_IMPORT_FROM, 0);

            string sGlobalItems = Path.Combine(m_Directory, "global");
            Directory.CreateDirectory(sGlobalItems);
            SaveGlobalItems(sGlobalItems, new C_TradingSystemUserItems());
            C_Registry.SetProfileString(C_Properties.GLOBELEMDIR, sGlobalItems);

            m_Dates = new int[m_Closes.Length];
            for (int i = 0; i < m_Dates.Length; i++)
                m_Dates[i] = C_Date.DateTime2int(DateTime.Today.AddDays(i - 20));
            string sMarket = Path.Combine(m_Directory, "msdata");
            WriteMetaStock(sMarket, Symbol, "Testaktie", m_Dates, m_Closes, m_Volumes);
            WriteMetaStock(Path.Combine(sMarket, "xmaster-markt"), XSymbol, "Aktie aus XMASTER", m_Dates, m_Closes, m_Volumes);
            WriteMetaStock(Path.Combine(sMarket, "zweiter-markt"), SecondSymbol, "Zweite Aktie", m_Dates, m_SecondCloses, m_Volumes);
            WriteMetaStock(Path.Combine(sMarket, "MSSMART"), "SMART", "Aktie im Smart-Ordner", m_Dates, m_Closes, m_Volumes);
            C_Registry.SetProfileString(C_Properties.DATADIR_STRING, sMarket);
            C_Registry.SetProfileInt(C_Properties.QUOTES_IMPORT_FROM, (int)E_QuotesImportFrom.MetaStock);

            MainForm = new C_MainForm(new string[0]);
        }

        internal C_MainForm MainForm { get; private set; }

        /// <summary> Writes the folder's global items file Eusdoni.gie as the program saves it </summary>
        internal static void SaveGlobalItems(string rDirectory_, C_TradingSystemUserItems rItems_)
        {
            Assert.True(C_File.Save(Path.Combine(rDirectory_, "Eusdoni.gie"), rItems_,
                new C_VersionExtended(new C_Version(2, 1), "GlobalCustomItems", DateTime.Now)));
        }

        /// <summary>
        /// A master file with one security and its data file, quotes with open = high = low = close: with a
        /// symbol of 3 letters an EMASTER and F1.DAT, else an XMASTER and F256.MWD
        /// </summary>
        public static void WriteMetaStock(string rDirectory_, string rSymbol_, string rName_, int[] aDates_, float[] aCloses_, float[] aVolumes_)
        {
            Directory.CreateDirectory(rDirectory_);
            bool bEMaster = rSymbol_.Length == 3;
            int iFile = bEMaster ? 1 : 256;
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(rDirectory_, bEMaster ? "EMASTER" : "XMASTER"))))
            {
                byte[] header = new byte[bEMaster ? 192 : 150];
                BitConverter.GetBytes((ushort)1).CopyTo(header, bEMaster ? 0 : 10);
                w.Write(header);
                byte[] record = new byte[header.Length];
                if (bEMaster)
                {
                    record[2] = (byte)iFile;
                    record[6] = 7;
                    Encoding.ASCII.GetBytes(rSymbol_).CopyTo(record, 11);
                    Encoding.ASCII.GetBytes(rName_).CopyTo(record, 32);
                    record[60] = (byte)'D';
                    BitConverter.GetBytes((float)(aDates_[0] - 19000000)).CopyTo(record, 64);
                    BitConverter.GetBytes((float)(aDates_[aDates_.Length - 1] - 19000000)).CopyTo(record, 72);
                    BitConverter.GetBytes(aDates_[0]).CopyTo(record, 126);
                }
                else
                {
                    Encoding.ASCII.GetBytes(rSymbol_).CopyTo(record, 1);
                    Encoding.ASCII.GetBytes(rName_).CopyTo(record, 16);
                    record[62] = (byte)'D';
                    BitConverter.GetBytes((ushort)iFile).CopyTo(record, 65);
                    BitConverter.GetBytes(aDates_[0]).CopyTo(record, 108);
                    BitConverter.GetBytes(aDates_[aDates_.Length - 1]).CopyTo(record, 116);
                }
                w.Write(record);
            }
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(rDirectory_, bEMaster ? "F1.DAT" : "F256.MWD"))))
            {
                w.Write((ushort)0);
                w.Write((ushort)(aDates_.Length + 1));
                w.Write(new byte[24]);
                for (int i = 0; i < aDates_.Length; i++)
                {
                    w.Write(ToMBF(aDates_[i] - 19000000));
                    for (int j = 0; j < 4; j++)
                        w.Write(ToMBF(aCloses_[i]));
                    w.Write(ToMBF(aVolumes_[i]));
                    w.Write(ToMBF(0));
                }
            }
        }

        /// <summary> IEEE float to Microsoft Binary Format, as MetaStock stores it </summary>
        private static uint ToMBF(float f_)
        {
            uint ieee = BitConverter.ToUInt32(BitConverter.GetBytes(f_), 0);
            if (ieee == 0)
                return 0;
            uint exponent = ((ieee >> 23) & 0xFF) + 2;
            return (exponent << 24) | ((ieee >> 8) & 0x00800000) | (ieee & 0x007FFFFF);
        }

        /// <summary> Pumps the message queue until the condition holds, as the test view waits </summary>
        internal static void WaitFor(Func<bool> condition_)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition_())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary> A private field of the object, as the tests reach into the program's windows </summary>
        internal static T Field<T>(object rObject_, string rName_)
        {
            return (T)rObject_.GetType().GetField(rName_, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(rObject_);
        }

        /// <summary> Calls a private method of the object, as the window's own controls and events call it </summary>
        internal static void Call(object rObject_, string rName_, params object[] aArguments_)
        {
            rObject_.GetType().GetMethod(rName_, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rObject_, aArguments_);
        }

        /// <summary> The user's own settings come back </summary>
        public void Dispose()
        {
            C_Registry.SetProfileString(C_Properties.GLOBELEMDIR, m_OldGlobalItemsDirectory);
            C_Registry.SetProfileString(C_Properties.DATADIR_STRING, m_OldDataDirectory);
            C_Registry.SetProfileInt(C_Properties.QUOTES_IMPORT_FROM, mi_OldQuotesImportFrom);
            try { Directory.Delete(m_Directory, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Program")]
    public class C_ProgramCollection : ICollectionFixture<C_ProgramFixture>
    {
    }
}
