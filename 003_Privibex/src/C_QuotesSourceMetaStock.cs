/*
 * Builds the list of markets and securities from a data directory tree of MetaStock-style
 * "emaster" and "xmaster" index files. Initialize clears both shared collections and calls
 * OpenDirectory on the configured data directory. OpenDirectory recurses into every subdirectory
 * first, then reads the current directory's own master files. Any directory holding either file
 * becomes a C_Market, and each record in those files becomes a C_SecurityMetaStock filed in both
 * m_Securities and the market.
 */
using System;
using System.IO;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_QuotesSourceMetaStock.
	/// </summary>
	internal class C_QuotesSourceMetaStock : C_QuotesSource
	{
		/////////////////////////////////////////////////////////////
		public C_QuotesSourceMetaStock()
		{
		}
		/////////////////////////////////////////////////////////////
		public static C_QuotesSourceMetaStock GetQuotesSourceMetaStock()
		{
			// The cast throws InvalidCastException if the shared source returned by the base class
			// is not a MetaStock source.
			return (C_QuotesSourceMetaStock)C_QuotesSource.GetQuotesSource(); 
		}
		/////////////////////////////////////////////////////////////
		/// <summary>
		/// Gibt die Abfragequelle in diesem Fall das Verzeichnis zurück.
		/// </summary>
		/////////////////////////////////////////////////////////////
		public override string GetQuotesProvider() 
		{ 
			// For this source the "provider" is the base directory path, not a network service.
			return GetBasedir();
		}
		/////////////////////////////////////////////////////////////
		public override bool Initialize()
		{
			// Both collections are cleared so a repeated Initialize rebuilds from scratch instead
			// of adding duplicates.
			m_Markets.Clear();
			m_Securities.Clear();

			m_BaseDirectory = Resources.C_Properties.GetProperties().GetDataDirectory();
			OpenDirectory(m_BaseDirectory);
			// Succeeds only if at least one security was inserted; markets with no readable
			// records do not count.
			return m_Securities.Count>0;
		}
		/////////////////////////////////////////////////////////////
		private C_Market	AddMarket(string rDirectoryName_)
		{
			// Gives the same result as OpenDirectory, including the recursive scan of all
			// subdirectories.
			return OpenDirectory(rDirectoryName_);
		}
		////////////////////////////////////////////////////////
		private static S_Emasdat[] ReadEMasterSecurities(System.IO.BinaryReader theReader_, int iCount_)
		{
			// Records are read one after another from the current reader position, so the header
			// must already have been consumed.
			S_Emasdat[]	lResultarray = new S_Emasdat[iCount_];
			for(int i = 0; i < iCount_; i++)
			{
				lResultarray[i] = new S_Emasdat(theReader_);
			}
			return lResultarray;
		}
		/////////////////////////////////////////////////////////////
		protected C_Market OpenDirectory(string rDirectoryName_)
		{
			// lDirectoryName gets a trailing backslash so file names can be appended directly; for
			// example "C:\Data" becomes "C:\Data\".
			string lDirectoryName = rDirectoryName_;
			int lNameLength = rDirectoryName_.Length;
			if(lNameLength > 0)
			{
				if(rDirectoryName_[lNameLength - 1] != '\\')
				{
					lDirectoryName += "\\";
				}	

			}
			string[] lSubEntrys = null;
			// An unreadable or missing directory, or an empty name, makes GetDirectories throw.
			// The whole branch then yields null and nothing below it is scanned.
			try
			{
				lSubEntrys = Directory.GetDirectories(rDirectoryName_, "*");
			}
			catch(Exception )
			{
				return null;
			}
			foreach(string lSubEntry in lSubEntrys)
			{
				// Subdirectories named MSSMART are skipped, whatever their letter case. Recursion
				// runs before this directory's own files, so nested markets enter m_Markets before
				// their parent.
				if((lSubEntry != "..")&&(lSubEntry != ".")
					&&(Path.GetFileName(lSubEntry).ToUpper().CompareTo("MSSMART")) != 0)
				{
					OpenDirectory(lSubEntry);
				}
			}

			bool	bEMasterExists	= C_File.Exists(lDirectoryName + "emaster");
			bool	bXMasterExists	= C_File.Exists(lDirectoryName + "xmaster");
			C_Market pMarket		= null;
			// With neither master file, pMarket stays null and the method returns null, though
			// subdirectory markets were still added.
			if(bEMasterExists || bXMasterExists)
			{
				// The trailing backslash is removed again, so the market is named by the plain
				// path, e.g. "C:\Data".
				pMarket = new C_Market(lDirectoryName.Remove(lDirectoryName.Length - 1, 1));
				m_Markets.Add(pMarket);
			}
			if(bEMasterExists)
			{
				String theFile = lDirectoryName + "emaster";
				FileStream theFileStream;
				theFileStream = new FileStream(theFile, FileMode.Open, FileAccess.Read);
				BinaryReader theReader = new BinaryReader(theFileStream);
				try
				{
				// The header supplies num_files, the record count; a wrong count would read past
				// or short of the records.
				S_Emashdr header = new S_Emashdr(theReader);
				S_Emasdat[] lArray = ReadEMasterSecurities(theReader, header.num_files);
				for(int i = 0; i < lArray.Length; i++)
				{
					C_SecurityMetaStock lSecurity = new C_SecurityMetaStock(pMarket, 
						lArray[i].Symbol, lArray[i].GetIssueName(), lArray[i].GetFileNum(), 
						lArray[i].GetFirstDate(), lArray[i].GetLastDate());
					// An emaster security joins the market only when Insert into m_Securities
					// returns true.
					if(m_Securities.Insert(lSecurity))
					{
						pMarket.AddSecurity(lSecurity);
					}
				}
				}
				finally
				{
					// The reader and stream are closed even if a record fails to parse; the
					// exception then propagates out of OpenDirectory.
					theReader.Close();
					theFileStream.Close();
				}
			}
			if(bXMasterExists)
			{
				String theFile = lDirectoryName + "xmaster";
				FileStream theFileStream;
				theFileStream = new FileStream(theFile, FileMode.Open, FileAccess.Read);
				BinaryReader theReader = new BinaryReader(theFileStream);
				S_Xmasdat[] lArray;
				try
				{
				// For xmaster, all records are read and the file closed before any security
				// objects are built.
				S_Xmashdr header = new S_Xmashdr(theReader);
				lArray = new S_Xmasdat[header.GetNumFiles()];
				for(int i = 0; i < lArray.Length; i++)
				{
					lArray[i] = new S_Xmasdat(theReader);
				}
				}
				finally
				{
					theReader.Close();
					theFileStream.Close();
				}
				for(int i = 0; i < lArray.Length; i++)
				{
					C_SecurityMetaStock lSecurity = new C_SecurityMetaStock(pMarket,
						 lArray[i].Symbol, lArray[i].GetIssueName(), lArray[i].GetFileNum(), 
						lArray[i].GetFirstDate(), lArray[i].GetLastDate());
						// Here the security is added to the market whatever Insert returns.
						m_Securities.Insert(lSecurity);
						pMarket.AddSecurity(lSecurity);
                }
			}
			// Returns this directory's market, or null, to recursive callers and AddMarket.
			return pMarket;
		}
	}
}
