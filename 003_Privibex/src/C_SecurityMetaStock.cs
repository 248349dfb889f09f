/*
 * A security whose quotes come from a binary data file numbered by mi_FileNumber, in the directory
 * named by its market. The file is read as a header followed by fixed records. Reading starts
 * shortly before the date given by GetQuotesFrom, the records are converted, and their fields are
 * copied into a C_Quotes series. Start and end dates are only stored here.
 */
namespace Privibex
{
  using System.IO;
  using System.Windows.Forms;
  using global::Privibex.Resources;

  internal sealed class C_SecurityMetaStock : C_Security
  {
    public C_SecurityMetaStock(C_Market rMarket_, string pSymbol_, string pName_, int iFileNumber_,
                               int iStartDate_, int iEndDate_)
      :
      base(rMarket_, pSymbol_.Replace('\u0080', '€'), pName_)
    {
      mi_FileNumber = iFileNumber_;
      mi_StartDate = iStartDate_;
      mi_EndDate = iEndDate_;
    }

    public int GetFileNumber()
    {
      return mi_FileNumber;
    }

    public void SetDates(int iFirstDate_, int iLastDate_)
    {
      mi_StartDate = iFirstDate_;
      mi_EndDate = iLastDate_;
    }

    public int GetStartDate()
    {
      return mi_StartDate;
    }

    public int GetEndDate()
    {
      return mi_EndDate;
    }

    public void SetSymbol(string rSymbol_)
    {
      this.m_Symbol = rSymbol_;
    }

    public void SetName(string rName_)
    {
      this.m_Name = rName_;
    }

    private static int GetStartIndexFromRawQuotes(S_Ctdata7[] rQuotes_, int iDate_)
    {
      int low = 0;
      int high = rQuotes_.Length - 1;

      int middle = (low + high) / 2;
      // This is a binary search on record dates that assumes ascending order. An exact match
      // returns its index; otherwise the index before the final middle is returned, but never less
      // than 0. Dates [10,20,30]: searching 25 ends with middle 1 and returns 0, searching 35
      // returns 1, and searching 5 or an empty array returns 0.
      while (low <= high)
      {
        int cmpvalue = iDate_ - rQuotes_[middle].GetIntDateFromRawData();
        if (cmpvalue == 0)
          return middle;
        else if (cmpvalue < 0)
          high = middle - 1;
        else
          low = middle + 1;

        middle = (low + high) / 2;
      }

      if (middle == 0)
        return middle;
      return middle - 1;
    }

    private static string GetFullFileName(string pDirectory_, int iFileNumber_)
    {
      string pFullFile = pDirectory_;
      // A trailing backslash is added if the directory does not end with one. File 12 maps to
      // "f12.dat" and file 300 to "f300.mwd".
      if (pFullFile.Length == 0 || pFullFile[pFullFile.Length - 1] != '\\')
        pFullFile = pFullFile + '\\';
			string rFile;
			if (iFileNumber_ <= 255)
        rFile = string.Format("f{0:D}.dat", iFileNumber_);
			else
        rFile = string.Format("f{0:D}.mwd", iFileNumber_);

      return (pFullFile + rFile);
    }

    private static S_Ctdata7[] GetRawQuotes(string pDirectory_, int iFileNumber_, S_Dathdr7 rDataheader_)
    {
      string pFilename = GetFullFileName(pDirectory_, iFileNumber_);
      System.IO.FileStream pFs = new System.IO.FileStream(pFilename, System.IO.FileMode.Open,
        System.IO.FileAccess.Read);
      System.IO.BinaryReader pBr = new System.IO.BinaryReader(pFs);
      try
      {
        // The header must be read first, because it fills last_rec and leaves the reader at the
        // first record. Then last_rec - 1 records are read in sequence.
        rDataheader_.ReadFromFile(pBr);

        int nRecords = rDataheader_.last_rec - 1;
        S_Ctdata7[] rQuote = new S_Ctdata7[nRecords];
        for (int i = 0; i < nRecords; ++i)
          rQuote[i].ReadRawFromFile(pBr);

        return rQuote;
      }
      finally
      {
        // Reader and stream are closed even when a read throws, and the exception still reaches
        // the caller.
        pBr.Close();
        pFs.Close();
      }
    }

    private static S_Ctdata7[] GetRawQuotes(string pDirectory_, int iFileNumber_, int iGetQuotesFrom_, S_Dathdr7 rDataheader_)
    {
      S_Ctdata7[] rArray = GetRawQuotes(pDirectory_, iFileNumber_, rDataheader_);
      if (rArray == null)
        return null;

      int i = GetStartIndexFromRawQuotes(rArray, iGetQuotesFrom_);
      S_Ctdata7[] rResults = new S_Ctdata7[rArray.Length - i];
      System.Array.Copy(rArray, i, rResults, 0, rResults.Length);

      return rResults;
    }

    private static S_Ctdata7[] GetQuotes(string pDirectory_, int iFileNumber_, int iGetQuotesFrom_)
    {
      S_Ctdata7[] rArray = GetRawQuotes(pDirectory_, iFileNumber_, new S_Dathdr7());
      if (rArray == null)
        return null;

      // Records before the start index are dropped. Each record left is converted with
      // Convert2float before it is returned.
      int i = GetStartIndexFromRawQuotes(rArray, iGetQuotesFrom_);
      S_Ctdata7[] rResults = new S_Ctdata7[rArray.Length - i];
      System.Array.Copy(rArray, i, rResults, 0, rResults.Length);
      for (int j = 0; j < rResults.Length; ++j)
        rResults[j].Convert2float();
      return rResults;
    }


    internal override C_Quotes GetQuotes()
    {
      // The market's Name serves as the directory of the data file.
      S_Ctdata7[] rArray = GetQuotes(GetMarket().Name, mi_FileNumber, GetQuotesFrom());
      if (rArray == null)
        return new C_Quotes(0);

      C_Quotes quotes = new C_Quotes(rArray.Length);
      C_DateArray rDates = quotes.DateArray;
      C_IndicatorValues rOpens = quotes.OpenArray;
      C_IndicatorValues rLows = quotes.LowArray;
      C_IndicatorValues rHighs = quotes.HighArray;
      C_IndicatorValues rCloses = quotes.CloseArray;
      C_IndicatorValues rVolumes = quotes.VolumeArray;
      // Each record supplies one entry in each of the six parallel arrays, at the same index.
      for (int i = 0; i < rArray.Length; ++i)
      {
        rDates[i] = rArray[i].GetIntDate();
        rOpens[i] = rArray[i].mOpen;
        rLows[i] = rArray[i].mLow;
        rHighs[i] = rArray[i].mHigh;
        rCloses[i] = rArray[i].mClose;
        rVolumes[i] = rArray[i].mVolume;
      }

      return quotes;
    }

    private int mi_FileNumber;
    private int mi_StartDate;
    private int mi_EndDate;
  }
}
