/*
 * Saves objects to binary files and loads them back, and offers file-name helpers. A saved file
 * holds two BinaryFormatter records in a fixed order: first a C_VersionExtended header, then the
 * payload object. Load reads them in the same order and checks the header before it reads the
 * payload. Save reports a failure in a message box. Load returns null on failure and keeps the
 * exception in LastException, so callers must check that property after a null result.
 */
namespace Privibex
{
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using global::Privibex.Resources;

  internal class C_File
  {
    private System.Exception mp_Exception;

    public C_File()
    {
    }

    /// <summary>
    /// Whether the file exists, also for a name written with backslashes or in another letter case than
    /// on disk: Mono's MONO_IOMAP maps these when a file is opened, but not in File.Exists.
    /// </summary>
    public static bool Exists(string rFilename_)
    {
      if (System.IO.File.Exists(rFilename_))
        return true;
      // Only the fallback path runs here. A name such as "Data\Quotes.DAT" is turned into a native
      // path, and its directory is scanned for a name that matches without regard to case.
      string sPath = rFilename_.Replace('\\', System.IO.Path.DirectorySeparatorChar);
      string sDirectory = System.IO.Path.GetDirectoryName(sPath);
      if (string.IsNullOrEmpty(sDirectory) || !System.IO.Directory.Exists(sDirectory))
        return false;
      foreach (string sFile in System.IO.Directory.GetFiles(sDirectory))
      {
        if (string.Equals(System.IO.Path.GetFileName(sFile), System.IO.Path.GetFileName(sPath), System.StringComparison.OrdinalIgnoreCase))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Holds the error from the latest Load call, or null if that call succeeded. Load clears it at
    /// the start of every call.
    /// </summary>
    public System.Exception LastException
    {
      get
      {
        return this.mp_Exception;
      }
    }

    private static bool On_Save(string Filename_, object o_, C_VersionExtended rVersionExtended_)
    {
      // File.Create truncates any existing file. Both records go into one stream, so Load must
      // read them back in this order.
      using (System.IO.FileStream fileStream = System.IO.File.Create(Filename_))
      {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        binaryFormatter.Serialize(fileStream, rVersionExtended_);
        binaryFormatter.Serialize(fileStream, o_);
      }
      return true;
    }

    /// <summary>
    /// Uses the default writer On_Save, which writes the header and then the object.
    /// </summary>
    public static bool Save(string Filename_, object o_, C_VersionExtended rVersionExtended_)
    {
      return Save(Filename_, o_, rVersionExtended_, new D_FileSaveDelegate(On_Save));
    }

    public static System.Exception SaveReturnEx(string Filename_, object pObject_, C_VersionExtended rVersionExtended_, D_FileSaveDelegate pDelegate_)
    {
      System.Exception p = null;

      try
      {
        // The old file is deleted before the writer runs. If the writer then throws, the old file
        // is already gone.
        if (System.IO.File.Exists(Filename_))
          System.IO.File.Delete(Filename_);

        // A null delegate falls back to the default two-record writer.
        if (pDelegate_ == null)
          pDelegate_ = On_Save;

        // The delegate's bool result is ignored. Only an exception counts as failure.
        pDelegate_(Filename_, pObject_, rVersionExtended_);
      }
      catch (System.Exception e)
      {
        p = e;
      }

      return p;
    }

    public static bool Save(string Filename_, object pObject_, C_VersionExtended rVersionExtended_, D_FileSaveDelegate rDelegate_)
    {
      System.Exception pEx = SaveReturnEx(Filename_, pObject_, rVersionExtended_, rDelegate_);
      if (pEx != null)
      {
        // The error is shown to the user with C_MainForm.m_MainForm as the owner, so this overload
        // needs that form to exist.
        MessageBox.Show(C_MainForm.m_MainForm, pEx.Message, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      return true;
    }

    public object Load(string rFilename_, string rIdentifier_, int iCurrentMainVersion_)
    {
      object o = null;
      System.IO.Stream fileStream = null;
      mp_Exception = null;

      try
      {
        fileStream = new System.IO.FileStream(rFilename_, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        // A custom binder is installed before anything is read, so type resolution for every
        // record in the file goes through it.
        binaryFormatter.Binder = new C_EusdoniNET_Eusdoni_SerializationBinder(rFilename_);
        o = binaryFormatter.Deserialize(fileStream);
        // If the first record is not a C_VersionExtended, that first object is itself returned as
        // the result, and no second read happens.
        if (o is C_VersionExtended)
        {
          C_VersionExtended rFileVersionExtended = o as C_VersionExtended;
          // A header with a different identifier is rejected. The same happens when its
          // MainVersion is lower than iCurrentMainVersion_. In both cases the result is null and
          // LastException is set.
          if (rFileVersionExtended.Identifier != rIdentifier_)
          {
            mp_Exception = new System.Exception(C_RM.Format("IDS_UNKNOWN_FORMAT", rFilename_));
            o = null;
          }
          else if (iCurrentMainVersion_ > rFileVersionExtended.MainVersion)
          {
            mp_Exception = new System.Exception(C_RM.Format("IDS_NEW_VERSION", rFilename_));
            o = null;
          }
          else
					{
        		// The payload is read only after the header has passed both checks.
        		o = binaryFormatter.Deserialize(fileStream);
					}
        }
        fileStream.Close();
        fileStream = null;
      }
      catch (System.Exception ex)
      {
        mp_Exception = ex;
        o = null;
        if (fileStream != null)
          fileStream.Close();
      }

      return o;
    }

    /// <summary>
    /// Returns the directory part of a name and accepts both kinds of separator. For example,
    /// "a/b/c.txt" splits into ["a","b","c.txt"] and is rejoined as "a\b". A name with no separator
    /// is returned unchanged, and an empty name gives "".
    /// </summary>
    public static string GetPath(string rFilename_)
    {
      if (rFilename_.Length == 0)
        return "";

      string[] pSplitted = rFilename_.Split('\\', '/');
      if (pSplitted.Length == 1)
        return rFilename_;

      string rPathName = pSplitted[0];
      for (int i = 1; i < pSplitted.Length - 1; ++i)
      {
        rPathName = rPathName + "\\" + pSplitted[i];
      }

      return rPathName;
    }

    /// <summary>
    /// Quotes a field for CSV only when it contains the delimiter, and doubles each embedded quote.
    /// For example, with ',' the text a,"b" becomes "a,""b""". Text without the delimiter is
    /// returned as is, even if it contains quotes.
    /// </summary>
    public static string GetCSVText(string rText_, char Delimiter_)
    {
      if (rText_.IndexOf(Delimiter_) < 0)
        return rText_;

      string rResult = rText_;
      int i = rText_.IndexOf('"');
      while (i >= 0)
      {
        rResult = rResult.Insert(i, "\"");
        // The search resumes at i+2, which skips both the inserted quote and the original one, so
        // no quote is doubled twice.
        i = rResult.IndexOf('"', i+2);
      }      
      rResult = '"' + rResult + '"';
      return rResult;
    }
  }
}
