/*
 * Keeps one PageSettings object per print prefix in a shared sorted list and saves the printer,
 * paper and margin choices for each prefix through C_Registry, under keys formed from the prefix
 * plus the constants at the end. PageSetup, PrintPreview and Print each build a new PrintDocument
 * through GetPrintDocument. That method reuses the cached PageSettings for the prefix and applies
 * stored values only when they still match an installed printer, paper size or paper source. The
 * dialogs belong to the main form. PageSetup and Print write the settings back only after the user
 * confirms with OK.
 */
namespace Privibex
{
  using System.Drawing.Printing;
  using System.Collections;
  using System.Windows.Forms;
  using Privibex.Controls;

  class C_Print
  {
    /// <summary>
    /// Keyed by print prefix. Every PrintDocument built for a prefix shares the same PageSettings
    /// value, so changes made through one dialog carry over to later calls.
    /// </summary>
    public static System.Collections.SortedList m_PageSettings = new System.Collections.SortedList();

    /// <summary>
    /// Returns the user's default locale ID, which PageSetup passes to RegionInfo to decide whether
    /// to convert margins.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "GetUserDefaultLCID", SetLastError = true, ExactSpelling = true)]
    public static extern int GetUserDefaultLCID();

    #region Accessors

    /// <summary>
    /// Returns null when GetPrintDocument has not yet run for this prefix, because the non-generic
    /// SortedList indexer yields null for a missing key.
    /// </summary>
    public static PageSettings GetPageSettings(string RegistryPrefix_)
    {
      return (PageSettings)m_PageSettings[RegistryPrefix_];
    }
    #endregion


    #region Private Functions
    /// <summary>
    /// Requires the cache entry that GetPrintDocument creates; without it rSettings is null. Each
    /// value goes under prefix plus suffix, so a prefix "Report" writes "ReportMarginLeft". Margins
    /// are stored in the hundredths of an inch that PageSettings uses.
    /// </summary>
    private static void SavePrintSettings(I_PrintDocument rPrintDocument_)
    {
      PageSettings rSettings = (PageSettings)m_PageSettings[rPrintDocument_.GetPrintPrefix()];
      C_Registry.SetProfileString(rPrintDocument_.GetPrintPrefix() + PRINTER, rSettings.PrinterSettings.PrinterName);
      C_Registry.SetProfileString(rPrintDocument_.GetPrintPrefix() + PAPER_NAME, rSettings.PaperSize.PaperName);
      C_Registry.SetProfileString(rPrintDocument_.GetPrintPrefix() + PAPER_SOURCE, rSettings.PaperSource.SourceName);
      C_Registry.SetProfileInt(rPrintDocument_.GetPrintPrefix() + MARGIN_LEFT, rSettings.Margins.Left);
      C_Registry.SetProfileInt(rPrintDocument_.GetPrintPrefix() + MARGIN_RIGHT, rSettings.Margins.Right);
      C_Registry.SetProfileInt(rPrintDocument_.GetPrintPrefix() + MARGIN_TOP, rSettings.Margins.Top);
      C_Registry.SetProfileInt(rPrintDocument_.GetPrintPrefix() + MARGIN_BOTTOM, rSettings.Margins.Bottom);
      C_Registry.SetProfileBool(rPrintDocument_.GetPrintPrefix() + ORIENTATION, rSettings.Landscape);
    }
    private static PrintDocument GetPrintDocument(string RegistryPrefix_)
    {
      // Create the PrintDocument
      PrintDocument rPrintDocument = new PrintDocument();

      //Restore the last used page settings
      PageSettings rPageSettings = (PageSettings)m_PageSettings[RegistryPrefix_];
      // The first call for a prefix creates settings for the default printer and caches them;
      // later calls change that same object.
      if (rPageSettings == null)
      {
        //we have to create and assign one
        rPageSettings = new PageSettings(new PrinterSettings());
        m_PageSettings.Add(RegistryPrefix_, rPageSettings);
      }
      rPrintDocument.DefaultPageSettings = rPageSettings;

      //Printer
      string strPrinterName = C_Registry.GetProfileString(RegistryPrefix_ + PRINTER, "");
      // Margins and orientation are read only when the stored printer is still installed.
      // Otherwise the cached or default values stay, and an empty stored name matches nothing. The
      // default of 100 hundredths means one inch.
      foreach (string strPrinter in PrinterSettings.InstalledPrinters)
      {
        if (strPrinter == strPrinterName)
        {
          rPageSettings.PrinterSettings.PrinterName = strPrinter;
          //those 4 have to be set after the printer name!!!!
          rPageSettings.Margins.Right = C_Registry.GetProfileInt(RegistryPrefix_ + MARGIN_RIGHT, 100);
          rPageSettings.Margins.Left = C_Registry.GetProfileInt(RegistryPrefix_ + MARGIN_LEFT, 100);
          rPageSettings.Margins.Top = C_Registry.GetProfileInt(RegistryPrefix_ + MARGIN_TOP, 100);
          rPageSettings.Margins.Bottom = C_Registry.GetProfileInt(RegistryPrefix_ + MARGIN_BOTTOM, 100);
          rPageSettings.Landscape = C_Registry.GetProfileBool(RegistryPrefix_ + ORIENTATION, false);

          // The document keeps its own PrinterSettings apart from the new PageSettings, so both
          // are given the printer name.
          rPrintDocument.PrinterSettings.PrinterName = strPrinterName;
          break;
        }
      }
      //Paper Name
      string strPaperName = C_Registry.GetProfileString(RegistryPrefix_ + PAPER_NAME, "");
      // Searches only the paper sizes of the printer chosen above. When no name matches, the
      // current paper size is kept; the paper source loop below behaves the same way.
      foreach (PaperSize rSize in rPageSettings.PrinterSettings.PaperSizes)
      {
        if (rSize.PaperName == strPaperName)
        {
          rPageSettings.PaperSize = rSize;
          break;
        }
      }
      //Paper Source
      string strPaperSource = C_Registry.GetProfileString(RegistryPrefix_ + PAPER_SOURCE, "");
      foreach (PaperSource rSource in rPageSettings.PrinterSettings.PaperSources)
      {
        if (rSource.SourceName == strPaperSource)
        {
          rPageSettings.PaperSource = rSource;
          break;
        }
      }
      //Return the configured PrintDocument
      return rPrintDocument;
    }
    #endregion

    #region Public Functions
    public static bool PageSetup(I_PrintDocument rPrintDocument_)
    {
      bool metric = new System.Globalization.RegionInfo(GetUserDefaultLCID()).IsMetric;
      //Set the document to display on the Page Setup Dialog
      C_MainForm form = C_MainForm.m_MainForm;
      PageSetupDialog rDialog = form.PageSetupDialog;
      rDialog.Document = GetPrintDocument(rPrintDocument_.GetPrintPrefix());
      rDialog.AllowPrinter = true;
      // For metric locales, converts hundredths of an inch to tenths of a millimetre, rounded to
      // nearest. For example, 100 × 254 / 100 + 0.5 = 254.5, which truncates to 254.
      if (metric)
      {
        rDialog.Document.DefaultPageSettings.Margins.Left = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Left) * (double)254 / (double)100) + 0.5);
        rDialog.Document.DefaultPageSettings.Margins.Right = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Right) * (double)254 / (double)100) + 0.5);
        rDialog.Document.DefaultPageSettings.Margins.Bottom = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Bottom) * (double)254 / (double)100) + 0.5);
        rDialog.Document.DefaultPageSettings.Margins.Top = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Top) * (double)254 / (double)100) + 0.5);
      }

      // Show the dialog
      DialogResult rDialogResult = rDialog.ShowDialog();
      // On cancel, the conversion is reversed: 254 × 100 / 254 + 0.5 truncates back to 100. After
      // OK, the margins are saved as the dialog left them.
      if (rDialogResult != System.Windows.Forms.DialogResult.OK)
        if (metric)
        {
          rDialog.Document.DefaultPageSettings.Margins.Left = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Left) * (double)100 / (double)254) + 0.5);
          rDialog.Document.DefaultPageSettings.Margins.Right = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Right) * (double)100 / (double)254) + 0.5);
          rDialog.Document.DefaultPageSettings.Margins.Bottom = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Bottom) * (double)100 / (double)254) + 0.5);
          rDialog.Document.DefaultPageSettings.Margins.Top = (int)(((double)(rDialog.Document.DefaultPageSettings.Margins.Top) * (double)100 / (double)254) + 0.5);
        }

      // Save the setting if the user presses OK
      if (rDialogResult == System.Windows.Forms.DialogResult.OK)
      {
        // DefaultPageSettings is the cached object, so copying the printer chosen in the dialog
        // into it lets SavePrintSettings store that printer's name.
        rDialog.Document.DefaultPageSettings.PrinterSettings = rDialog.Document.PrinterSettings;
        SavePrintSettings(rPrintDocument_);
      }

      return rDialogResult == DialogResult.OK;
    }
    /// <summary>
    /// Shows a preview with the restored settings after the caller adjusts the document through
    /// AdjustPrintDocument; nothing is saved.
    /// </summary>
    public static void PrintPreview(I_PrintDocument rPrintDocument_)
    {
      C_MainForm form = C_MainForm.m_MainForm;
      PrintDocument rDocument = GetPrintDocument(rPrintDocument_.GetPrintPrefix());
      rPrintDocument_.AdjustPrintDocument(rDocument);
      form.PrintPreviewDialog.Document = rDocument;
      form.PrintPreviewDialog.ShowDialog();
    }
    public static void Print(I_PrintDocument rPrintDocument_)
    {
      PrintDialog rDialog = C_MainForm.m_MainForm.PrintDialog;
      PrintDocument rPrintDocument = GetPrintDocument(rPrintDocument_.GetPrintPrefix());
      rPrintDocument_.AdjustPrintDocument(rPrintDocument);
      rDialog.Document = rPrintDocument;
      if (rDialog.ShowDialog() == DialogResult.OK)
      {
        // Copies the printer picked in the print dialog into the cached settings before printing.
        // The settings are then saved after Print returns.
        GetPageSettings(rPrintDocument_.GetPrintPrefix()).PrinterSettings = rDialog.Document.PrinterSettings;
        rDialog.Document.Print();
        SavePrintSettings(rPrintDocument_);
      }
    }
    #endregion

    #region Registry Constants
    /// <summary>
    /// Suffixes appended to a print prefix to form each registry key.
    /// </summary>
    public const string PRINTER = "Printer";
    public const string MARGIN_LEFT = "MarginLeft";
    public const string MARGIN_TOP = "MarginTop";
    public const string MARGIN_BOTTOM = "MarginBottom";
    public const string MARGIN_RIGHT = "MarginRight";
    public const string ORIENTATION = "Landscape";
    public const string PAPER_NAME = "PaperName";
    public const string PAPER_SOURCE = "PaperSource";
    #endregion

  }
}
