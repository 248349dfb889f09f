/*
 * Shows the results of a trading-system test as a sortable list of trading actions with a summary
 * text below it, and supports page setup, printing, print preview and saving as an aligned text
 * report or CSV. The constructor builds the list columns from the configuration first and then
 * calls SetResults, which collects the actions, fills the list through FillResultList and writes
 * the status text. The column-index fields and m_Config are shared state: hidden configuration
 * entries get no view column, so several methods map view columns back to configuration entries by
 * skipping invisible ones. For printing, On_BeginPrint resets the counters and each On_PrintPage
 * call computes the layout on page 1, then prints the header, one page of rows and the footer. The
 * form refreshes itself when the source form raises TestFinishedEvent, and while it is active it
 * lends its handlers to the main form's menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// I_PrintDocument is met by GetPrintPrefix, AdjustPrintDocument and GetPrintIcon below; the
	/// form passes itself to C_Print for page setup, preview and printing.
	/// </summary>
	internal class C_TradingResultsForm : Form, I_PrintDocument
{
   /// <summary>
   /// Kept in a field so that Dispose can remove the same delegate instance it added in the
   /// constructor.
   /// </summary>
   private D_TradingSystemFormDelegate m_TestFinishedEventHandler;
   /// <summary>
   /// Source form that supplies the data and title, raises TestFinishedEvent and carries out the
   /// chart and activation requests.
   /// </summary>
   private I_TradingResultForm mr_TradingResultForm;

   /// <summary>
   /// Created once in the constructor, handed to the main form in On_Activated and withdrawn in
   /// On_Deactivate.
   /// </summary>
   private MenuDelegate mp_PageSetupDelegate;
   private MenuDelegate mp_PrintPreviewDelegate;
   private MenuDelegate mp_PrintDelegate;
   private MenuDelegate mp_FileSaveAsDelegate;
   private MenuDelegate mp_TradingSystemDelegate;
   private MenuDelegate mp_ShowChartDelegate;

   /// <summary>
   /// All actions of all securities, flattened in the order the securities are enumerated;
   /// SetResults clears and rebuilds it.
   /// </summary>
   private List<C_TradingAction> m_TradingActions = new List<C_TradingAction>();
   /// <summary>
   /// Filled through Assign in SetResults rather than replaced, so the same instance is used
   /// throughout the form's life.
   /// </summary>
   private C_TradingTestResults m_TradingTestResults = new C_TradingTestResults();

   /// <summary>
   /// Static fonts shared by every instance; a monospaced face keeps the printed columns even.
   /// </summary>
   private static Font m_PrintFont = new Font("Courier New", 10);
   private static Font m_BoldPrintFont = new Font("Courier New", 10, FontStyle.Bold);
   /// <summary>
   /// Font heights and page rectangles are measured in CalcPrintRects on the first page of each
   /// print run.
   /// </summary>
   private float mf_FontHeight;
   private float mf_BoldFontHeight;
   /// <summary>
   /// mi_PrintLine is the index of the next list item to print; mi_PrintPage is a 1-based counter
   /// raised once per PrintPage event.
   /// </summary>
   private int mi_PrintLine;
   private int mi_PrintPage;
   private int mi_PrintPageCount;
   private int mi_LinesPerPage;
   private Rectangle m_HeaderRect;
   private Rectangle m_FooterRect;
   private Rectangle m_PrintRect;
   /// <summary>
   /// True only while On_PrintPreview runs, so that On_PrintPage ignores the printer's page range
   /// during a preview.
   /// </summary>
   private bool mb_PrintPreview;

   private C_TradingResultsConfig m_Config;
   /// <summary>
   /// Folder offered by the Save As dialog; when it is empty, only the window title is used as the
   /// file name.
   /// </summary>
   private string m_Path;
   /// <summary>
   /// View column index of the sort column, or -1 when the sort column is hidden; the fields below
   /// hold view indices for each column kind in the same way.
   /// </summary>
   private int mi_CompareCol;
   private int miActionCol;
   private int miDateCol;
   private int miSecurityCol;
   private int miDirectoryCol;
   private int miSymbolCol;
   private int mi_ProfitCol;
   private int mi_MaxLimitCol;
   private int mi_MinLimitCol;
   private int mi_CountCol;
   private int mi_QuoteCol;
   private int mi_CommentCol;

		private System.Windows.Forms.ListView m_ResultsListView;
		private C_DragDropEdit m_StatusDragDropEdit;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
      private ContextMenuStrip m_ResultsListViewContextMenuStrip;
      public ToolStripMenuItem m_ResultsListViewConfigToolStripMenuItem;
      private ToolStripSeparator toolStripMenuItem1;
      private ToolStripMenuItem m_ShowChartToolStripMenuItem;
      private ToolStripMenuItem m_CopyNameToolStripMenuItem;
      private ToolStripMenuItem m_CopySymbolToolStripMenuItem;

   public C_TradingResultsForm(I_TradingResultForm rTradingResultForm_)
   {
      m_Path = C_File.GetPath(rTradingResultForm_.GetTradingSystemData().Path);

      InitializeComponent();
      // GetMainForm casts this parent back to C_MainForm for the menu and print-dialog calls.
      MdiParent = C_MainForm.m_MainForm;

      mr_TradingResultForm = rTradingResultForm_;
      mp_TradingSystemDelegate = new MenuDelegate(On_TradingSystem);
      mp_ShowChartDelegate = new MenuDelegate(On_ShowChart);
      m_TestFinishedEventHandler = new D_TradingSystemFormDelegate(On_TestFinished);
      // From here on, each finished test reruns SetResults through On_TestFinished.
      mr_TradingResultForm.TestFinishedEvent += m_TestFinishedEventHandler;

      // The status box is read-only, borderless and multiline because SetResults joins its summary
      // parts with Environment.NewLine.
      m_StatusDragDropEdit.TextBox.ReadOnly = true;
      m_StatusDragDropEdit.TextBox.BorderStyle = BorderStyle.None;
      m_StatusDragDropEdit.TextBox.Multiline = true;

      C_TradingResultsConfig rConfig = mr_TradingResultForm.GetTradingSystemData().TradingResultsConfig;
      // Must run before SetResults: it assigns m_Config, which FillResultList reads, and it
      // creates the columns that the items are matched to.
      SetTradingResultsConfig(rConfig);

      SetResults(rTradingResultForm_.GetTradingSystemData().GetSecurities(), rTradingResultForm_.GetTradingSystemData().GetTradingTestResults(), rTradingResultForm_.GetTitle());

      mp_PageSetupDelegate = new MenuDelegate(On_PageSetup);
      mp_PrintPreviewDelegate = new MenuDelegate(On_PrintPreview);
      mp_PrintDelegate = new MenuDelegate(On_Print);
      mp_FileSaveAsDelegate = new MenuDelegate(On_FileSaveAs);

      C_HelpProvider.SetHelpKeyword(this, "hid_trading_system_results.htm");
   }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Column widths are read back from the live list view and saved before base.Dispose
			// destroys the controls, so widths the user resized persist.
			if( disposing )
			{
            UpdateColumnConfiguration();
            m_Config.Save();

            if(components != null)
				{
					components.Dispose();
				}
            // Unsubscribing stops the source form from calling SetResults on a disposed form.
            mr_TradingResultForm.TestFinishedEvent -= m_TestFinishedEventHandler;
			}
			base.Dispose( disposing );
		}

   /// <summary>
   /// Rebuilds the action list, copies the test results, sets the window title, refills the list
   /// and builds the status text. Example: exit profits 4, -2 and 0 give 3 exits, 1 winner (33.3
   /// %), an average profit of 4 and an average loss of 1, because the loss sum of -2 divided by 2
   /// is shown negated.
   /// </summary>
   private void SetResults(C_Securities rSecurities_, C_TradingTestResults pTradingTestResults_, string rTitle_)
   {
      m_TradingActions.Clear();
      foreach (C_SecurityAndTradingActions rss in rSecurities_)
      {
         m_TradingActions.AddRange(rss.GetTradingActions());
      }
      // A null result set is replaced by an empty one so that the summary text and the printed
      // footer still have an object to read.
      if (pTradingTestResults_ != null)
      {
         m_TradingTestResults.Assign(pTradingTestResults_);
      }
      else
      {
         m_TradingTestResults.Assign(new C_TradingTestResults());
      }

      // The resource string is a format with {0} for the title. The title also names the print
      // document and the default save file.
      Text = string.Format(C_RM.GetString("IDS_TRADING_RESULTS_TITEL"), rTitle_);

      string rStatus = m_TradingTestResults.GetTradingSummary();

      FillResultList();

      double nProfit = 0;
      double nLoss = 0;
      double dSumProfit = 0;
      double dSumLoss = 0;
      // A profit of exactly zero counts as a loss. A NaN profit fails both tests and is counted in
      // neither group.
      foreach (C_TradingAction ta in m_TradingActions)
      {
         if (ta.ProfitPercent > 0)
         {
            dSumProfit += ta.ProfitPercent;
            nProfit++;
         }
         else if (ta.ProfitPercent <= 0)
         {
            nLoss++;
            dSumLoss += ta.ProfitPercent;
         }
      }

      // Skipping this block when there are no actions avoids dividing by zero in the win
      // percentage.
      if (nProfit + nLoss > 0)
      {
         rStatus += Environment.NewLine + C_RM.Format("IDS_EXIT_COUNT", nProfit + nLoss);
         rStatus += "  " + C_RM.Format("IDS_WIN_PERCENT_TRADES", nProfit / (nProfit + nLoss) * 100);
         if (nProfit > 0)
         {
            dSumProfit /= nProfit;
            rStatus += "  " + C_RM.Format("IDS_AVERAGE_PROFIT", dSumProfit);
         }
         if (nLoss > 0)
         {
            dSumLoss /= nLoss;
            // The sum is negated so that the average loss is shown as a positive number.
            rStatus += "  " + C_RM.Format("IDS_AVERAGE_LOSS", -dSumLoss);
         }
      }
      m_StatusDragDropEdit.SetText(rStatus);
   }

   /// <summary>
   /// Clears the items and columns, resets every column index to -1, then adds one view column for
   /// each visible configuration entry in configuration order and records its index. Example:
   /// Action visible, Date hidden, Name visible gives miActionCol 0, miDateCol -1 and miSecurityCol
   /// 1.
   /// </summary>
   private void SetTradingResultsConfig(C_TradingResultsConfig rConfig_)
   {
      m_ResultsListView.Items.Clear();

      miActionCol = -1;
      miDateCol = -1;
      miSecurityCol = -1;
      miDirectoryCol = -1;
      miSymbolCol = -1;
      mi_ProfitCol = -1;
      mi_MaxLimitCol = -1;
      mi_MinLimitCol = -1;
      mi_CountCol = -1;
      mi_QuoteCol = -1;
      mi_CommentCol = -1;

      m_Config = rConfig_;
      mi_CompareCol = -1;

      m_ResultsListView.Columns.Clear();
      // The configuration object doubles as the item comparer used by m_ResultsListView.Sort.
      m_ResultsListView.ListViewItemSorter = m_Config;
      for (int i = 0; i < rConfig_.GetColCount(); i++)
      {
         C_ColConfig rColConfig = rConfig_.GetColConfig(i);
         if (rColConfig.mb_Visible)
         {
            int uViewCol = m_ResultsListView.Columns.Count;
            m_ResultsListView.Columns.Add(C_TradingResultsConfig.GetColName(rColConfig.me_Column),
               rColConfig.mi_ColWidth,
               C_TradingResultsConfig.GetAlignment(rColConfig.me_Column));

            // The sort column gets a view index only when it is visible; otherwise mi_CompareCol
            // stays -1 and no header shows a sort sign.
            if (rColConfig.me_Column == rConfig_.GetSortColumn())
            {
               mi_CompareCol = uViewCol;
            }
            switch (rColConfig.me_Column)
            {
            case E_TradingResultsColumn.ActionCol: miActionCol = uViewCol; break;
            case E_TradingResultsColumn.DateCol: miDateCol = uViewCol; break;
            case E_TradingResultsColumn.NameCol: miSecurityCol = uViewCol; break;
            case E_TradingResultsColumn.MarketCol: miDirectoryCol = uViewCol; break;
            case E_TradingResultsColumn.SymbolCol: miSymbolCol = uViewCol; break;
            case E_TradingResultsColumn.ProfitCol: mi_ProfitCol = uViewCol; break;
            case E_TradingResultsColumn.MaxQuoteCol: mi_MaxLimitCol = uViewCol; break;
            case E_TradingResultsColumn.MinQuoteCol: mi_MinLimitCol = uViewCol; break;
            case E_TradingResultsColumn.CountCol: mi_CountCol = uViewCol; break;
            case E_TradingResultsColumn.QuoteCol: mi_QuoteCol = uViewCol; break;
            case E_TradingResultsColumn.CommentCol: mi_CommentCol = uViewCol; break;
            }
         }
      }
   }

   /// <summary>
   /// Chooses one count format for the whole column, then builds one item per action, with its
   /// cells in configuration order, and swaps them into the list in one batch.
   /// </summary>
   private void FillResultList()
   {
      // Whole counts such as 100 and 250 use "{0:#,0}". If any count has a fraction, such as 12.5,
      // every row switches to two decimals so the column stays uniform. The 0.0001 tolerance still
      // treats 3.00005 as a whole number.
      string rCountFormat = "{0:#,0}";
      for (int i = 0; i < m_TradingActions.Count; i++)
      {
         C_TradingAction ta = m_TradingActions[i];
         double v = ta.SecurityCount;
         if (!double.IsNaN(v))
         {
            if (Math.Abs(Math.Floor(v) - v) > 0.0001)
            {
               rCountFormat = "{0:#,0.00}";
               break;
            }
         }
      }

      ListViewItem[] arItems = new ListViewItem[m_TradingActions.Count];
      int nItems = 0;
      foreach (C_TradingAction rTradingAction in m_TradingActions)
      {
         C_TradingSignal ts = rTradingAction.GetSignal();
         DateTime rDate = C_Date.Int2DateTime(ts.Date);
         string rDateString = rDate.ToString(C_RM.GetString("IDS_SHORT_DATE_FORMAT"));
         string rProfitString = "";
         string rTypeString = C_TradingSignal.GetTradingSignalName(ts.TradingSignal);
         string rMaxLimitString = "";
         string rMinLimitString = "";
         string rCountString = "";
         string rQuoteString = "";

         // CalcProfit returns NaN for entry signals, so only closing actions show a profit.
         double p = CalcProfit(rTradingAction);
         if (!double.IsNaN(p))
         {
            rProfitString = string.Format("{0:#,0.00}", p);
         }
         double l = ts.MaxLimit;
         // Limits that fail C_Math.IsFinite leave their cell empty.
         if (C_Math.IsFinite(l))
         {
            rMaxLimitString = string.Format("{0:#,0.00}", l);
         }
         double m = ts.MinLimit;
         if (C_Math.IsFinite(m))
         {
            rMinLimitString = string.Format("{0:#,0.00}", m);
         }
         double c = rTradingAction.SecurityCount;
         if (!double.IsNaN(c))
         {
            rCountString = string.Format(rCountFormat, c);
         }

         string rDir = ts.MarketName;
         if (!double.IsNaN(rTradingAction.GetSignal().Quote))
         {
            rQuoteString = string.Format("{0:#,0.00}", rTradingAction.GetSignal().Quote);
         }

         // The first visible column's text becomes the item text and later ones become subitems,
         // so SubItems[n] always matches view column n.
         ListViewItem rItem = null;
         for (int i = 0; i < m_Config.GetColCount(); i++)
         {
            C_ColConfig rColConfig = m_Config.GetColConfig(i);
            if (rColConfig.mb_Visible)
            {
               if (rItem == null)
               {
                  switch (rColConfig.me_Column)
                  {
                  case E_TradingResultsColumn.ActionCol: rItem = new ListViewItem(rTypeString); break;
                  case E_TradingResultsColumn.DateCol: rItem = new ListViewItem(rDateString); break;
                  case E_TradingResultsColumn.NameCol: rItem = new ListViewItem(ts.Security.Name); break;
                  case E_TradingResultsColumn.MarketCol: rItem = new ListViewItem(rDir); break;
                  case E_TradingResultsColumn.SymbolCol: rItem = new ListViewItem(ts.Symbol); break;
                  case E_TradingResultsColumn.ProfitCol: rItem = new ListViewItem(rProfitString); break;
                  case E_TradingResultsColumn.MaxQuoteCol: rItem = new ListViewItem(rMaxLimitString); break;
                  case E_TradingResultsColumn.MinQuoteCol: rItem = new ListViewItem(rMinLimitString); break;
                  case E_TradingResultsColumn.CountCol: rItem = new ListViewItem(rCountString); break;
                  case E_TradingResultsColumn.CommentCol: rItem = new ListViewItem(rTradingAction.GetSignal().GetComment()); break;
                  case E_TradingResultsColumn.QuoteCol: rItem = new ListViewItem(rQuoteString); break;
                  }
                  if (rItem != null)
                  {
                     // The Tag carries the action for the double-click and copy handlers.
                     rItem.Tag = rTradingAction;
                     arItems[nItems++] = rItem;
                  }
               }
               else
               {
                  switch (rColConfig.me_Column)
                  {
                  case E_TradingResultsColumn.ActionCol: rItem.SubItems.Add(rTypeString); break;
                  case E_TradingResultsColumn.DateCol: rItem.SubItems.Add(rDateString); break;
                  case E_TradingResultsColumn.NameCol: rItem.SubItems.Add(ts.Security.Name); break;
                  case E_TradingResultsColumn.MarketCol: rItem.SubItems.Add(rDir); break;
                  case E_TradingResultsColumn.SymbolCol: rItem.SubItems.Add(ts.Symbol); break;
                  case E_TradingResultsColumn.ProfitCol: rItem.SubItems.Add(rProfitString); break;
                  case E_TradingResultsColumn.MaxQuoteCol: rItem.SubItems.Add(rMaxLimitString); break;
                  case E_TradingResultsColumn.MinQuoteCol: rItem.SubItems.Add(rMinLimitString); break;
                  case E_TradingResultsColumn.CountCol: rItem.SubItems.Add(rCountString); break;
                  case E_TradingResultsColumn.CommentCol: rItem.SubItems.Add(rTradingAction.GetSignal().GetComment()); break;
                  case E_TradingResultsColumn.QuoteCol: rItem.SubItems.Add(rQuoteString); break;
                  }
               }
            }
         }
      }

      // BeginUpdate and EndUpdate batch the clear and refill into a single repaint.
      m_ResultsListView.BeginUpdate();
      m_ResultsListView.Items.Clear();
      if (arItems.Length > 0 && arItems[0] != null)
      {
         m_ResultsListView.Items.AddRange(arItems);
      }
      // Rewriting the headers after every fill keeps the sort sign on the current sort column.
      SetHeaderBitmaps();
      m_ResultsListView.EndUpdate();
   }

   /// <summary>
   /// For each view column, nViewCol skips hidden configuration entries to find the matching entry.
   /// Example: with entries A visible, B hidden and C visible, view column 1 skips B and resolves
   /// to C. The sort column's title gets the sort sign and two spaces as a prefix.
   /// </summary>
   private void SetHeaderBitmaps()
   {
      int nViewCol = 0;
      for (int i = 0; i < m_ResultsListView.Columns.Count; i++)
      {
         while (!m_Config.GetColConfig(nViewCol).mb_Visible)
         {
            nViewCol++;
         }

         if (i != mi_CompareCol)
         {
            m_ResultsListView.Columns[i].Text = C_TradingResultsConfig.GetColName(m_Config.GetColConfig(nViewCol).me_Column);
         }
         else
         {
            string rSort = C_SortCharacters.GetSortSign(m_Config.GetCompareAscending()) + "  ";
            m_ResultsListView.Columns[i].Text = rSort + C_TradingResultsConfig.GetColName(m_Config.GetColConfig(nViewCol).me_Column);
         }

         nViewCol++;
      }
   }

   /// <summary>
   /// Only the four closing signal kinds carry a profit; every other signal yields NaN.
   /// FillResultList relies on this to leave profit cells blank.
   /// </summary>
   public static double CalcProfit(C_TradingAction rTradingAction_)
   {
      C_TradingSignal ts = rTradingAction_.GetSignal();
      double dProfit = double.NaN;
      switch (ts.TradingSignal)
      {
      case E_TradingSignal.CloseLong:
      case E_TradingSignal.CloseShort:
      case E_TradingSignal.CloseLongAtEnd:
      case E_TradingSignal.CloseShortAtEnd:
         dProfit = rTradingAction_.Profit;
         break;
      }
      return dProfit;
   }

   /// <summary>
   /// Copies the view column widths back into the visible configuration entries, using the same
   /// skip-hidden mapping as SetHeaderBitmaps (pre-increment from -1), and reports whether any
   /// width changed.
   /// </summary>
   private bool UpdateColumnConfiguration()
   {
      bool bChanged = false;

      int nCol = m_ResultsListView.Columns.Count;
      int nOption = -1;
      for (int i = 0; i < nCol; i++)
      {
         while (!m_Config.GetColConfig(++nOption).mb_Visible) ;
         C_ColConfig rConfig = m_Config.GetColConfig(nOption);
         if (rConfig.mi_ColWidth != m_ResultsListView.Columns[i].Width)
         {
            rConfig.mi_ColWidth = m_ResultsListView.Columns[i].Width;
            bChanged = true;
         }
      }
      return bChanged;
   }

   /// <summary>
   /// Draws the current date and time at the left of the header and the window title right-aligned
   /// to the header's right edge, using Far alignment.
   /// </summary>
   private void PrintHeader(PrintPageEventArgs ev)
   {
      DateTime rDate = DateTime.Now;
      string rDateString = rDate.ToString(C_RM.GetString("IDS_PRINT_DATE_TIME_FORMAT"));

      ev.Graphics.DrawString(rDateString, m_BoldPrintFont,
         Brushes.Black,
      m_HeaderRect.Left,
         m_HeaderRect.Top);
      StringFormat st = new StringFormat();
      st.Alignment = StringAlignment.Far;
      ev.Graphics.DrawString(Text, m_BoldPrintFont, Brushes.Black,
         m_HeaderRect.Right,
         m_HeaderRect.Top,
         st);
   }

   /// <summary>
   /// On the last page, draws the two summary lines above the page number and ends the document. On
   /// earlier pages it requests another page. On_PrintPage may still cut this short for a page
   /// range. Example: page 3 of 3 prints the summary and sets HasMorePages false.
   /// </summary>
   private void PrintFooter(PrintPageEventArgs ev)
   {
      if (mi_PrintPage >= mi_PrintPageCount)
      {
         ev.Graphics.DrawString(m_TradingTestResults.GetTradingSummary1(), m_PrintFont, Brushes.Black,
                  m_FooterRect.Left,
                  m_FooterRect.Bottom - 3 * mf_FontHeight);
         ev.Graphics.DrawString(m_TradingTestResults.GetTradingSummary2(), m_PrintFont, Brushes.Black,
                  m_FooterRect.Left,
                  m_FooterRect.Bottom - 2 * mf_FontHeight);
         ev.HasMorePages = false;
      }
      else
      {
         ev.HasMorePages = true;
      }

      StringFormat st = new StringFormat();
      st.Alignment = StringAlignment.Far;
      // The format places the current page in {0} and the page count in {1}.
      string rPage = string.Format(C_RM.GetString("IDS_PRINT_PAGE_NUM_FORMAT"), mi_PrintPage, mi_PrintPageCount);
      ev.Graphics.DrawString(rPage, m_PrintFont,
               Brushes.Black,
               m_FooterRect.Right,
               m_FooterRect.Bottom - mf_FontHeight,
               st);
   }

   /// <summary>
   /// Prints one page of rows, column by column, starting at mi_PrintLine. With bCountLinesOnly_
   /// set it draws nothing and only advances mi_PrintLine, which is how On_PrintPage skips pages.
   /// </summary>
   private void PrintResults(PrintPageEventArgs ev, bool bCountLinesOnly_)
   {
      int nColCount = m_ResultsListView.Columns.Count;
      // Example: 50 lines per page, 120 items and mi_PrintLine 100 give nLine2Print 120, so the
      // last page holds 20 rows.
      int nLine2Print = Math.Min(mi_PrintLine + mi_LinesPerPage, m_ResultsListView.Items.Count);

      if (bCountLinesOnly_)
      {
         mi_PrintLine = nLine2Print;
         return;
      }

      StringFormat st = new StringFormat();
      st.Alignment = StringAlignment.Far;

      int nListViewWidth = 0;
      for (int i = 0; i < nColCount; i++)
      {
         nListViewWidth += m_ResultsListView.Columns[i].Width;
      }

      // Scales the screen widths so that all columns together fill the print width. Example:
      // widths of 100 and 300 pixels on an 800-unit page give hFac 2, so the columns print 200 and
      // 600 wide.
      float hFac = (float)m_PrintRect.Width / nListViewWidth;
      float xPos = m_PrintRect.Left;
      for (int nCol = 0; nCol < nColCount; nCol++)
      {
         bool bRightAlign = (m_ResultsListView.Columns[nCol].TextAlign == HorizontalAlignment.Right);
         float nColWidth = hFac * m_ResultsListView.Columns[nCol].Width;

         // The clip leaves a gap of half a font height between columns. A column too narrow for
         // that is not printed, but xPos still advances by its width.
         if (nColWidth - mf_FontHeight / 2 > 0)
         {
            RectangleF rClipRect = new RectangleF(xPos, m_PrintRect.Top,
               nColWidth - mf_FontHeight / 2, m_PrintRect.Bottom - m_PrintRect.Top);
            // The previous clip is saved and restored after each column, so one column's clip
            // never limits the next.
            Region rRegion = ev.Graphics.Clip;
            Region rNewRegion = new Region(rClipRect);
            ev.Graphics.Clip = rNewRegion;
            float yPos = m_PrintRect.Top;
            if (bRightAlign)
            {
               // A right-aligned header wider than its column is drawn left-aligned instead, so
               // its beginning stays inside the clip.
               float nTextWidth = ev.Graphics.MeasureString(m_ResultsListView.Columns[nCol].Text, m_BoldPrintFont).Width;
               // Check whether text is too long
               if (nTextWidth > rClipRect.Width)
               {
                  ev.Graphics.DrawString(m_ResultsListView.Columns[nCol].Text, m_BoldPrintFont, Brushes.Black, xPos, yPos);
               }
               else
               {
                  ev.Graphics.DrawString(m_ResultsListView.Columns[nCol].Text, m_BoldPrintFont, Brushes.Black,
                     xPos + rClipRect.Width, yPos, st);
               }
            }
            else
            {
               ev.Graphics.DrawString(m_ResultsListView.Columns[nCol].Text, m_BoldPrintFont, Brushes.Black, xPos, yPos);
            }
            yPos += mf_BoldFontHeight;

            for (int i = mi_PrintLine; i < nLine2Print; i++)
            {
               // The subitem index equals the view column index because FillResultList adds cells
               // in view order.
               string rItemString = m_ResultsListView.Items[i].SubItems[nCol].Text;
               if (bRightAlign)
               {
                  ev.Graphics.DrawString(rItemString, m_PrintFont,
                     Brushes.Black,
                     xPos + rClipRect.Width,
                     yPos, st);
               }
               else
               {
                  ev.Graphics.DrawString(rItemString, m_PrintFont,
                     Brushes.Black, xPos, yPos);
               }
               yPos += mf_FontHeight;
            }
            ev.Graphics.Clip = rRegion;
         }
         xPos += nColWidth;
      }
      // The next page, or the next skipped page, begins after the last row handled here.
      mi_PrintLine = nLine2Print;
   }

   /// <summary>
   /// Header and footer are each three normal lines high at the margins, and the rows print between
   /// them. One bold header line is subtracted before counting rows. Example: a height of 600, a
   /// bold line of 16 and a normal line of 15 give 38 rows per page, so 100 items need 2 full pages
   /// plus 1, which is 3 pages.
   /// </summary>
   private void CalcPrintRects(PrintPageEventArgs ev)
   {
      Rectangle rMargins = ev.MarginBounds;

      mf_FontHeight = ev.Graphics.MeasureString("A", m_PrintFont).Height;
      mf_BoldFontHeight = ev.Graphics.MeasureString("A", m_BoldPrintFont).Height;
      m_HeaderRect = new Rectangle(rMargins.Location, new Size(rMargins.Width, (int)(3 * mf_FontHeight)));
      m_FooterRect = new Rectangle(new Point(rMargins.Left, rMargins.Bottom - (int)(3 * mf_FontHeight)), new Size(rMargins.Width, (int)(3 * mf_FontHeight)));
      m_PrintRect = new Rectangle(new Point(rMargins.Left, m_HeaderRect.Bottom), new Size(rMargins.Width, m_FooterRect.Top - m_HeaderRect.Bottom));

      mi_LinesPerPage = (int)((m_PrintRect.Height - mf_BoldFontHeight) / mf_FontHeight);
      mi_PrintPageCount = m_ResultsListView.Items.Count / mi_LinesPerPage;
      if ((m_ResultsListView.Items.Count % mi_LinesPerPage) != 0)
      {
         mi_PrintPageCount++;
      }
   }

   private C_MainForm GetMainForm()
   {
      return (C_MainForm)MdiParent;
   }

   /// <summary>
   /// Callback from the configuration dialog. SetTradingResultsConfig clears the items, so the list
   /// has to be refilled before the configuration is saved.
   /// </summary>
   private void On_ConfigChanged()
   {
      SetTradingResultsConfig(m_Config);
      FillResultList();
      m_Config.Save();
   }


   private void InitializeComponent()
   {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
         typeof(C_TradingResultsForm));
      this.m_ResultsListView = new System.Windows.Forms.ListView();
      this.m_ResultsListViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.m_ResultsListViewConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.m_ShowChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_CopyNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_CopySymbolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_StatusDragDropEdit = new C_DragDropEdit();
      this.m_ResultsListViewContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      //
      // m_ResultsListView
      //
      this.m_ResultsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.m_ResultsListView.ContextMenuStrip = this.m_ResultsListViewContextMenuStrip;
      this.m_ResultsListView.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_ResultsListView.FullRowSelect = true;
      this.m_ResultsListView.HideSelection = false;
      this.m_ResultsListView.Location = new System.Drawing.Point(0, 0);
      this.m_ResultsListView.MultiSelect = false;
      this.m_ResultsListView.Name = "m_ResultsListView";
      this.m_ResultsListView.Size = new System.Drawing.Size(704, 232);
      this.m_ResultsListView.TabIndex = 0;
      this.m_ResultsListView.UseCompatibleStateImageBehavior = false;
      this.m_ResultsListView.View = System.Windows.Forms.View.Details;
      this.m_ResultsListView.DoubleClick += new System.EventHandler(this.m_ResultsListView_DoubleClick);
      this.m_ResultsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ResultsListView_ColumnClick);
      //
      // m_ResultsListViewContextMenuStrip
      //
      this.m_ResultsListViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ResultsListViewConfigToolStripMenuItem,
            this.toolStripMenuItem1,
            this.m_ShowChartToolStripMenuItem,
            this.m_CopyNameToolStripMenuItem,
            this.m_CopySymbolToolStripMenuItem});
      this.m_ResultsListViewContextMenuStrip.Name = "m_ResultsListViewContextMenuStrip";
      this.m_ResultsListViewContextMenuStrip.Size = new System.Drawing.Size(174, 120);
      this.m_ResultsListViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ResultsListViewContextMenuStrip_Opening);
      //
      // m_ResultsListViewConfigToolStripMenuItem
      //
      this.m_ResultsListViewConfigToolStripMenuItem.Name = "m_ResultsListViewConfigToolStripMenuItem";
      this.m_ResultsListViewConfigToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.m_ResultsListViewConfigToolStripMenuItem.Text = "Konfigurieren ...";
      this.m_ResultsListViewConfigToolStripMenuItem.Click += new System.EventHandler(this.ResultsListViewConfigMenuItem_Click);
      //
      // toolStripMenuItem1
      //
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(170, 6);
      //
      // m_ShowChartToolStripMenuItem
      //
      this.m_ShowChartToolStripMenuItem.Image = global::Privibex.Eusdoni.Chart;
      this.m_ShowChartToolStripMenuItem.Name = "m_ShowChartToolStripMenuItem";
      this.m_ShowChartToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.m_ShowChartToolStripMenuItem.Text = "Im Chart anzeigen";
      this.m_ShowChartToolStripMenuItem.Click += new System.EventHandler(this.m_ShowChartMenuItem_Click);
      //
      // m_CopyNameToolStripMenuItem
      //
      this.m_CopyNameToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
      this.m_CopyNameToolStripMenuItem.Name = "m_CopyNameToolStripMenuItem";
      this.m_CopyNameToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.m_CopyNameToolStripMenuItem.Text = "Name kopieren";
      this.m_CopyNameToolStripMenuItem.Click += new System.EventHandler(this.m_CopyNameMenuItem_Click);
      //
      // m_CopySymbolToolStripMenuItem
      //
      this.m_CopySymbolToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
      this.m_CopySymbolToolStripMenuItem.Name = "m_CopySymbolToolStripMenuItem";
      this.m_CopySymbolToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.m_CopySymbolToolStripMenuItem.Text = "Symbol kopieren";
      this.m_CopySymbolToolStripMenuItem.Click += new System.EventHandler(this.m_CopySymbolMenuItem_Click);
      //
      // m_StatusDragDropEdit
      //
      this.m_StatusDragDropEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_StatusDragDropEdit.Location = new System.Drawing.Point(0, 237);
      this.m_StatusDragDropEdit.Name = "m_StatusDragDropEdit";
      this.m_StatusDragDropEdit.Size = new System.Drawing.Size(704, 35);
      this.m_StatusDragDropEdit.TabIndex = 1;
      //
      // C_TradingResultsForm
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(704, 273);
      this.Controls.Add(this.m_StatusDragDropEdit);
      this.Controls.Add(this.m_ResultsListView);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "C_TradingResultsForm";
      this.ShowInTaskbar = false;
      this.Text = "C_TradingResultsForm";
      this.Deactivate += new System.EventHandler(this.On_Deactivate);
      this.Activated += new System.EventHandler(this.On_Activated);
      this.m_ResultsListViewContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

   }

   /// <summary>
   /// Clicking the current sort column reverses the direction; clicking another column makes it the
   /// sort column, passing its view index to the configuration. The list is then re-sorted and the
   /// headers are redrawn to move the sort sign.
   /// </summary>
   private void ResultsListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
   {
      if (e.Column == mi_CompareCol)
      {
         m_Config.SetCompareAscending(!m_Config.GetCompareAscending());
      }
      else
      {
         mi_CompareCol = e.Column;
         m_Config.SetCompareCol(mi_CompareCol);
      }
      m_ResultsListView.Sort();
      SetHeaderBitmaps();
   }

   /// <summary>
   /// Widths are stored first so that the dialog and any later save see the widths the user has
   /// set.
   /// </summary>
   private void ResultsListViewConfigMenuItem_Click(object sender, System.EventArgs e)
   {
      UpdateColumnConfiguration();
      C_TradingResultsConfigForm rForm = new C_TradingResultsConfigForm(m_Config, On_ConfigChanged);
      rForm.ShowDialog();
      rForm.Dispose();
   }

   /// <summary>
   /// While this form is active, the main form's page setup, print, save, trading-system and chart
   /// commands call this form's handlers.
   /// </summary>
   private void On_Activated(object sender, EventArgs e)
   {
      C_MainForm cc = GetMainForm();
      cc.EnablePageSetup(mp_PageSetupDelegate);
      cc.EnablePrintPreview(mp_PrintPreviewDelegate);
      cc.EnablePrint(mp_PrintDelegate);
      cc.EnableFileSaveAs(mp_FileSaveAsDelegate);
      cc.EnableTradingSystem(mp_TradingSystemDelegate);
      cc.EnableChart(mp_ShowChartDelegate);
   }

   /// <summary>
   /// Passing null for each command withdraws this form's handlers when another window takes focus.
   /// </summary>
   private void On_Deactivate(object sender, EventArgs e)
   {
      C_MainForm cc = GetMainForm();
      cc.EnablePageSetup(null);
      cc.EnablePrintPreview(null);
      cc.EnablePrint(null);
      cc.EnableFileSaveAs(null);
      cc.EnableTradingSystem(null);
      cc.EnableChart(null);
   }

   public string GetPrintPrefix()
   {
      return "Results";
   }

   /// <summary>
   /// Each call adds another pair of PrintPage and BeginPrint handlers to the document it is given.
   /// </summary>
   public void AdjustPrintDocument(PrintDocument rPrintDocument_)
   {
      rPrintDocument_.DocumentName = Text;
      rPrintDocument_.PrintPage += new PrintPageEventHandler(On_PrintPage);
      rPrintDocument_.BeginPrint += new PrintEventHandler(On_BeginPrint);
   }

   public Icon GetPrintIcon()
   {
      return C_RM.GetIcon("IDI_TRADING_RESULTS_TYPE");
   }

   private void On_PageSetup()
   {
      C_Print.PageSetup(this);
   }

   private void On_PrintPreview()
   {
      // The flag is set only around the preview call, so that On_PrintPage does not apply the
      // printer's From/To range to the preview.
      mb_PrintPreview = true;
      C_Print.PrintPreview(this);
      mb_PrintPreview = false;
   }

   private void On_BeginPrint(object sender, PrintEventArgs e)
   {
      // Resetting here makes every print run start at page 1 and row 0, and it makes page 1
      // recompute the layout.
      mi_PrintPage = 0;
      mi_PrintLine = 0;
   }

   /// <summary>
   /// Raises the page counter and measures the layout on page 1. For a page range, it runs
   /// row-counting passes until the counter reaches FromPage, then prints that page. Example: with
   /// FromPage 3, the first event skips pages 1 and 2 and prints page 3. When ToPage is reached,
   /// the run stops.
   /// </summary>
   private void On_PrintPage(object sender, PrintPageEventArgs ev)
   {
      // A page range is assumed whenever both FromPage and ToPage are positive, outside print
      // preview.
      bool bSomePages = !mb_PrintPreview && ev.PageSettings.PrinterSettings.FromPage > 0 && ev.PageSettings.PrinterSettings.ToPage > 0;
      mi_PrintPage++;
      if (mi_PrintPage == 1)
      {
         CalcPrintRects(ev);
      }
      if (bSomePages)
      {
         while (mi_PrintPage < ev.PageSettings.PrinterSettings.FromPage)
         {
            PrintResults(ev, true);
            mi_PrintPage++;
         }
      }

      PrintHeader(ev);
      PrintResults(ev, false);
      PrintFooter(ev);

      if (bSomePages && mi_PrintPage >= ev.PageSettings.PrinterSettings.ToPage)
      {
         ev.HasMorePages = false;
      }
   }

   private void On_Print()
   {
      mb_PrintPreview = false;
      // AllowSomePages is turned on only for this print so the dialog offers a page range; the
      // previous setting is restored afterward.
      bool bAllowSomePages = GetMainForm().PrintDialog.AllowSomePages;
      GetMainForm().PrintDialog.AllowSomePages = true;
      C_Print.Print(this);
      GetMainForm().PrintDialog.AllowSomePages = bAllowSomePages;

   }

   /// <summary>
   /// Offers the window title as the file name, inside m_Path when that is set. Filter index 2
   /// writes CSV and any other index writes the aligned text report.
   /// </summary>
   private void On_FileSaveAs()
   {
      SaveFileDialog rDialog = new SaveFileDialog();

      rDialog.Filter = C_RM.GetString("IDS_SAVE_RESULTS_FILTER");
      rDialog.FilterIndex = 1;
      rDialog.RestoreDirectory = true;
      if (m_Path.Length > 0)
      {
         rDialog.FileName = m_Path + "\\" + Text;
      }
      else
      {
         rDialog.FileName = Text;
      }

      DialogResult eDlg = rDialog.ShowDialog();

      if (eDlg == DialogResult.OK)
      {
         switch (rDialog.FilterIndex)
         {
         case 2:
            C_File.Save(rDialog.FileName, null, null, SaveCSVReport);
            break;
         default:
            C_File.Save(rDialog.FileName, null, null, SaveReport);
            break;
         }
      }
   }

   /// <summary>
   /// When the title starts with one of the four characters tested, the first three characters are
   /// dropped; this matches the sign-plus-two-spaces prefix from SetHeaderBitmaps when the sign is
   /// a single character. Other titles are returned unchanged.
   /// </summary>
   public static string RemoveSortSignFromTitle(string rTitle_)
   {
      if (rTitle_[0] == '\\' || rTitle_[0] == '/')
      {
         return rTitle_.Substring(3);
      }
      else if (rTitle_[0] == '\u25B2' || rTitle_[0] == '\u25BC')
      {
         return rTitle_.Substring(3);
      }

      return rTitle_;
   }

   /// <summary>
   /// Writes a header row of column titles without the sort sign, then one row per item. Each cell
   /// passes through C_File.GetCSVText with a comma separator, and cells are joined by commas.
   /// </summary>
   private bool SaveCSVReport(string rFilename_, object pObject_, C_VersionExtended pVersionExtended_)
   {
      using (StreamWriter rWriter = new StreamWriter(rFilename_))
      {
         int nCol = m_ResultsListView.Columns.Count;
         string rLine = "";
         for (int i = 0; i < nCol; i++)
         {
            string rName = RemoveSortSignFromTitle(m_ResultsListView.Columns[i].Text);
            rLine += C_File.GetCSVText(rName, ',');
            if (i < nCol - 1)
            {
               rLine += ',';
            }
         }
         rWriter.WriteLine(rLine);

         for (int i = 0; i < m_ResultsListView.Items.Count; i++)
         {
            rLine = "";
            for (int j = 0; j < nCol; j++)
            {
               rLine += C_File.GetCSVText(m_ResultsListView.Items[i].SubItems[j].Text, ',');
               if (j < nCol - 1)
               {
                  rLine += ',';
               }
            }
            rWriter.WriteLine(rLine);
         }
      }
      return true;
   }

   /// <summary>
   /// Writes a fixed-width text report: each column is as wide as its longest header or cell,
   /// padded according to its alignment, with single spaces between columns, and the trading
   /// summary is added at the end.
   /// </summary>
   private bool SaveReport(string rFilename_, object pObject_, C_VersionExtended pVersionExtended_)
   {
      using (StreamWriter rWriter = new StreamWriter(rFilename_))
      {
         int nCol = m_ResultsListView.Columns.Count;
         int[] anMaxWidth = new int [nCol];
         string[] arLineFormats = new string [nCol];
         int nWidth;
         int nMaxWidth;
         int nLine;

         for (nCol = 0; nCol < m_ResultsListView.Columns.Count; nCol++)
         {
            // The width is measured on the header text including any sort prefix, so the sort
            // column can come out a few characters wider than its content.
            nMaxWidth = m_ResultsListView.Columns[nCol].Text.Length;
            for (nLine = 0; nLine < m_ResultsListView.Items.Count; nLine++)
            {
               nWidth = m_ResultsListView.Items[nLine].SubItems[nCol].Text.Length;
               if (nWidth > nMaxWidth)
               {
                  nMaxWidth = nWidth;
               }
            }
            anMaxWidth[nCol] = nMaxWidth;
         }

         for (nCol = 0; nCol < m_ResultsListView.Columns.Count; nCol++)
         {
            // Example: a maximum width of 7 gives "{0,7}" for a right-aligned column, so "12.50"
            // becomes "  12.50", and "{0,-7}" for any other alignment.
            string rFormat = string.Format("{0:D}", anMaxWidth[nCol]);
            switch (m_ResultsListView.Columns[nCol].TextAlign)
            {
            case HorizontalAlignment.Left:
               rFormat = "{0,-" + rFormat + "}";
               break;
            case HorizontalAlignment.Right:
               rFormat = "{0," + rFormat + "}";
               break;
            default:
               rFormat = "{0,-" + rFormat + "}";
               break;
            }
            arLineFormats[nCol] = rFormat;
         }

         string rLine = "";
         for (int i = 0; i < m_ResultsListView.Columns.Count; i++)
         {
            string rName = RemoveSortSignFromTitle(m_ResultsListView.Columns[i].Text);
            rLine += string.Format(arLineFormats[i], rName);
            if (i < m_ResultsListView.Columns.Count - 1)
            {
               rLine += ' ';
            }
         }
         rWriter.WriteLine(rLine);

         for (nLine = 0; nLine < m_ResultsListView.Items.Count; nLine++)
         {
            rLine = "";
            for (nCol = 0; nCol < m_ResultsListView.Columns.Count; nCol++)
            {
               rLine += string.Format(arLineFormats[nCol], m_ResultsListView.Items[nLine].SubItems[nCol].Text);
               if (nCol < m_ResultsListView.Columns.Count - 1)
               {
                  rLine += ' ';
               }
            }
            rWriter.WriteLine(rLine);
         }

         rWriter.WriteLine(m_TradingTestResults.GetTradingSummary());
      }
      return true;
   }

   /// <summary>
   /// Called when the source form finishes a test; it rebuilds the list and summary from that
   /// form's current data.
   /// </summary>
   private void On_TestFinished(I_TradingResultForm rTradingResultForm_)
   {
      SetResults(rTradingResultForm_.GetTradingSystemData().GetSecurities(), rTradingResultForm_.GetTradingSystemData().GetTradingTestResults(), rTradingResultForm_.GetTitle());
   }

   /// <summary>
   /// Restores the source window if it is minimized, then brings it to the front.
   /// </summary>
   private void On_TradingSystem()
   {
      if (mr_TradingResultForm.WindowState == FormWindowState.Minimized)
      {
         mr_TradingResultForm.WindowState = FormWindowState.Normal;
      }
      mr_TradingResultForm.BringToFront();
   }

   private void On_ShowChart()
   {
      mr_TradingResultForm.On_Chart();
   }

   /// <summary>
   /// Acts only when exactly one item is selected; its Tag is the action stored by FillResultList.
   /// </summary>
   private void m_ResultsListView_DoubleClick(object sender, EventArgs e)
   {
      if (m_ResultsListView.SelectedItems.Count == 1)
      {
         C_TradingAction rItem = (C_TradingAction)m_ResultsListView.SelectedItems[0].Tag;
         mr_TradingResultForm.ShowChart(rItem);
      }
   }

   /// <summary>
   /// The context menu reuses the double-click path, including its single-selection check.
   /// </summary>
   private void m_ShowChartMenuItem_Click(object sender, EventArgs e)
   {
      m_ResultsListView_DoubleClick(sender, e);
   }

   private void m_CopyNameMenuItem_Click(object sender, EventArgs e)
   {
      if (m_ResultsListView.SelectedItems.Count == 1)
      {
         C_TradingAction rItem = (C_TradingAction)m_ResultsListView.SelectedItems[0].Tag;
         // Clipboard failures are caught and ignored, so in that case nothing is copied.
         try
         {
            Clipboard.SetText(rItem.GetSignal().Security.Name);
         }
         catch (Exception)
         {
         }
      }
   }

   private void m_CopySymbolMenuItem_Click(object sender, EventArgs e)
   {
      if (m_ResultsListView.SelectedItems.Count == 1)
      {
         C_TradingAction rItem = (C_TradingAction)m_ResultsListView.SelectedItems[0].Tag;
         try
         {
            Clipboard.SetText(rItem.GetSignal().Security.Symbol);
         }
         catch (Exception)
         {
         }
      }
   }

   /// <summary>
   /// MultiSelect is false, so "any selection" here means exactly the one item that the handlers
   /// act on.
   /// </summary>
   private void m_ResultsListViewContextMenuStrip_Opening(object sender, CancelEventArgs e)
   {
      bool enabled = m_ResultsListView.SelectedItems.Count > 0;

      m_ShowChartToolStripMenuItem.Enabled = enabled;
      m_CopyNameToolStripMenuItem.Enabled = enabled;
      m_CopySymbolToolStripMenuItem.Enabled = enabled;
   }
}
}
