/*
 * Shows back-tested securities as stacked chart panes in an MDI child window, with a scrollbar and
 * buttons for zooming, stepping through entry trades and switching securities. Construction links
 * a process unit to the result form's system data (Link), builds one pane per runtime splitter
 * (CreateChartWindows), then selects a security (SetSecurity). Selecting loads signals and quotes,
 * positions the scrollbar and starts indicator calculation on a worker thread that a timer polls.
 * Item-change callbacks trigger either a repaint or a full relink, rebuild and reselect. The
 * visible range, window bounds and splitter heights are written back to the chart properties and
 * the window-size database.
 */
namespace Privibex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Collections;
    using System.Threading;
    using System.Windows.Forms;
    using System.Text;
    using Microsoft.VisualBasic;
    using Privibex.Resources;
    
    /// <summary>
	/// Summary description for C_ChartForm.
	/// </summary>
    internal class C_ChartForm : System.Windows.Forms.Form, I_TradingSystemItemEditor, I_PrintDocument
    {
        /// <summary>
        /// Returned by GetPrintPrefix to the print code.
        /// </summary>
        public const string CHART_PRINT_PREFIX = "Chart";
        private System.Windows.Forms.Button m_SelectSecurityButton;
        private System.Windows.Forms.Button m_NextSecurityButton;
        private System.Windows.Forms.Button m_PrevSecurityButton;
        private System.Windows.Forms.Button m_NextTradeButton;
        private System.Windows.Forms.Button m_PrevTradeButton;
        private System.Windows.Forms.Button m_ExpandViewButton;
        private System.Windows.Forms.Button m_ShrinkViewButton;
        private System.Windows.Forms.HScrollBar m_hScrollBar;
        /// <summary>
        /// Host for the chart panes and their splitters; CreateChartWindows disposes and replaces
        /// all of its children.
        /// </summary>
        internal System.Windows.Forms.Panel m_ChartPanel;
    
        private System.Windows.Forms.ToolTip m_ToolTip;
        private System.Windows.Forms.ContextMenuStrip m_TitleContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_CopyNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_CopySymbolToolStripMenuItem;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Index into TestSecurities of the shown security; -1 until SetSecurity runs. It is also
        /// the security cursor for trade stepping.
        /// </summary>
        private int mi_SecurityIndex = -1;
        /// <summary>
        /// Index into the current security's trading actions, used by DisplayTrade and the
        /// next/previous trade buttons. -1 means "before the first action".
        /// </summary>
        private int mi_TradeIndex = -1;
        /// <summary>
        /// Filled by Link with the interpreter's link errors, and only when linking fails; a
        /// successful link leaves the previous entries in place.
        /// </summary>
        private List<string> m_InterpreterErrorList = new List<string>();
        /// <summary>
        /// Exposed through PaintID; it is incremented each time the panes' buffered graphics are
        /// discarded.
        /// </summary>
        private int mi_PaintID = 0;
        private I_TradingResultForm mr_TradingResultForm = null;
        private D_TradingSystemFormDelegate m_SecuritiesChangedEventHandler;
        private C_SignalRuntimeContainer m_SignalRuntimeContainer = new C_SignalRuntimeContainer();
        private C_Quotes m_Quotes = null;
        private C_SecurityAndTradingActions mp_Security = null;
        private C_IndicatorSource mp_IndicatorSource = null;
        /// <summary>
        /// Guards mp_CalcThread and mp_TestCalcFinishedTimer in StopCalculating,
        /// CalcIndicatorValuesInThread and TestCalcFinishedTimer_Tick.
        /// </summary>
        private System.Threading.Mutex m_CriticalSection = new System.Threading.Mutex();
        /// <summary>
        /// Set while the code itself changes the scrollbar, so that hScrollBar_ValueChanged does
        /// not write intermediate ranges back to the chart properties.
        /// </summary>
        private bool mb_IgnoreScrollbarValueChanged = false;
        /// <summary>
        /// Cached on first use by GetSecurities and then kept. On_SecuritiesChanged refreshes its
        /// contents from a serialised copy instead of replacing the object.
        /// </summary>
        private C_Securities mp_Securities = null;
        private System.Threading.Thread mp_CalcThread = null;
        /// <summary>
        /// Polls the worker every 300 ms; it exists only while mp_CalcThread is set.
        /// </summary>
        private System.Windows.Forms.Timer mp_TestCalcFinishedTimer = null;
        /// <summary>
        /// Counts ticks during which the worker was still running. TestCalcFinishedTimer_Tick
        /// repaints once when it reaches 2.
        /// </summary>
        private int mi_TestCalcFinishedTimerTickCount = 0;
        /// <summary>
        /// True after Link finds test securities. ChildAdded clears it when a child is added below
        /// level 1.
        /// </summary>
        private bool mb_DataUpdated = false;
        private C_ProcessUnit mp_ProcessUnit = null;
        /// <summary>
        /// ID of the last linked process unit. Link drops an offered unit whose ID is lower than
        /// this one.
        /// </summary>
        private int mi_ProcessUnitID = 0;
        /// <summary>
        /// Items this form has successfully registered with, so that Dispose and item deletion can
        /// unregister from each of them.
        /// </summary>
        private C_TradingSystemItemMap m_UpdateRegisteredTradingSystemItems = new C_TradingSystemItemMap();
        /// <summary>
        /// Change ID last handled. Change notifications that repeat it are ignored, so one change
        /// that reaches several registered items is processed only once.
        /// </summary>
        private int mi_LastTradingSystemItemChangedID = 0;
        /// <summary>
        /// When true, the next CreateChartWindows stores the runtime splitter heights in the
        /// window-size database instead of reading saved heights, and then resets the flag.
        /// </summary>
        public bool mb_SaveSpiltterHeightByCreate = false;

        internal C_ChartPanel mp_MouseOverChartPanel = null;
        /// <summary>
        /// Exposed through CursorPos.
        /// </summary>
        internal Point m_MousePos;

        private C_MenuHandlerList m_MenuHandlerList = new C_MenuHandlerList();
        /// <summary>
        /// Enabled while a worker thread runs; it invokes On_AbortCalculating.
        /// </summary>
        private C_MenuHandler m_AbortCalculatingMenuHandler;
        /// <summary>
        /// Mirrors the enabled state of the result form's Results handler (see On_Activated).
        /// </summary>
        private C_MenuHandler m_ResultsMenuHandler;

        #region Construction & Destruction

        /// <summary>
        /// The order matters. InitializeComponent creates the controls, Link must run before
        /// CreateChartWindows because that reads mp_ProcessUnit, and SetSecurity needs the panes.
        /// The ValueChanged handler is attached only after the first SetSecurity.
        /// </summary>
        public C_ChartForm(I_TradingResultForm rTradingResultsForm_, C_TradingAction pTradingAction_)
		{
			mr_TradingResultForm = rTradingResultsForm_;
            m_AbortCalculatingMenuHandler = m_MenuHandlerList.Add(On_AbortCalculating, C_MainForm.m_MainForm.EnableAbortTest);

			InitializeComponent();
			// Add any constructor code after InitializeComponent call			

            m_ChartPanel.Paint += new PaintEventHandler(m_ChartPanel_Paint);

            // Recursive registration makes this form receive TradingSystemItemChanged,
            // TradingSystemItemDeleted and ChildAdded for the chart properties and all of their
            // children.
            GetOrigChartProperties().RegisterForUpdateRecursiv(this);
            
            // The bounds come from the chart properties, but an entry saved under the system path
            // plus "\C_ChartForm" takes precedence. A height of -1 means no bounds are known, so
            // the default start position stays.
            Rectangle rWS = GetOrigChartProperties().GetBounds();
            string   tsd_Path = mr_TradingResultForm.GetTradingSystemData().Path;
            if (tsd_Path.Length > 0)
            {
                C_WindowSizeAndPosition rTmp = C_WindowSizeAndPositionDatabase.SizeAndPosition(tsd_Path + "\\C_ChartForm");
                if (rTmp != null)
                {                    
                    rWS = rTmp.m_SizeAndPosition;
                }
            }
            if (rWS.Height != -1)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Bounds = rWS;
            }
            // Change ID 0 is never treated as a duplicate. The result of Link is ignored; without
            // test securities it shows a message and the later steps create no panes.
            Link(0);
            CreateChartWindows();

            // The initial security is the first test security whose symbol matches the given
            // trading action; -1 falls back to index 0 at the end.
            int iSel = -1;
            if (pTradingAction_ != null)
            {
                List<C_TestSecurity> vTestSecurities = TestSecurities;
                for (int i = 0; i < vTestSecurities.Count; i++)
                {
                    if (vTestSecurities[i].Symbol == pTradingAction_.GetSignal().Symbol)
                    {    
                        iSel = i;
                        break;
                    }
                }
                // Only when trades are to be shown does this search the security's actions for one
                // with the same date and signal, then set the chart end date so that the trade
                // appears at the left, centre or right.
                if (iSel >= 0 && GetOrigChartProperties().GetShowTrade() != E_ShowTrade.Trade_ShowNot)
                {
                    C_SecurityAndTradingActions   rSat = vTestSecurities[iSel].SecurityAndTradingActions;
                    for (int i = 0;  i < rSat.GetTradingActions().Count; i++)
                    {
                        if (rSat[i].GetSignal().Date        == pTradingAction_.GetSignal().Date
                            && rSat[i].GetSignal().TradingSignal == pTradingAction_.GetSignal().TradingSignal)
                        {
                            // Trade dates are looked up in the quotes from the system start date
                            // on; a date missing there leaves the chart range unchanged.
                            C_DateArray  rDateArray  = rSat.GetSecurity().GetQuotes(GetStartDate()).DateArray;
                            int iPos = rDateArray.IndexOf(pTradingAction_.GetSignal().Date);
                            if (iPos < 0)
                            {
                                break;
                            }
                            int i_EndPos = -1;
                            switch(GetOrigChartProperties().GetShowTrade())
                            {
                            // Example: range 50, trade at index 100 of 120 dates. The end index is
                            // 150, clamped to 119, so the trade is near the left edge of a 50-bar
                            // window.
                            case E_ShowTrade.Trade_Left:
                                i_EndPos = iPos + GetOrigChartProperties().GetDateRange();
                                if (i_EndPos >= rDateArray.Length)
                                {
                                    i_EndPos = rDateArray.Length - 1;
                                }
                                // A negative end index occurs only for an empty date array (Length
                                // - 1 = -1).
                                if (i_EndPos < 0)
                                {
                                    break;
                                }
                                GetOrigChartProperties().SetBeginAndEndDate(null, rDateArray[i_EndPos], GetOrigChartProperties().GetDateRange());
                                break;
                            // Example: range 50, trade at index 60 of 200 dates. The end index is
                            // 60 + 25 = 85, which puts the trade in the middle of the window.
                            case E_ShowTrade.Trade_Center:
                                i_EndPos = iPos + GetOrigChartProperties().GetDateRange() / 2;
                                if (i_EndPos >= rDateArray.Length)
                                {
                                    i_EndPos = rDateArray.Length - 1;
                                }
                                if (i_EndPos < 0)
                                {
                                    break;
                                }
                                GetOrigChartProperties().SetBeginAndEndDate(null, rDateArray[i_EndPos], GetOrigChartProperties().GetDateRange());
                                break;
                            // The trade's own date becomes the end date, so the trade sits at the
                            // right edge.
                            case E_ShowTrade.Trade_Right:
                                GetOrigChartProperties().SetBeginAndEndDate(null, pTradingAction_.GetSignal().Date, GetOrigChartProperties().GetDateRange());
                                break;
                            default:
                                break;
                            }

                            // Stops at the first matching action.
                            break;
                        }
                    }
                }
            }
            // Trade stepping is offered only when the chart properties show trades.
            EnableNextPrevTrade(GetOrigChartProperties().GetShowTrade() != E_ShowTrade.Trade_ShowNot);
            SetSecurity(iSel >= 0 ? iSel : 0);

            m_hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);

            // The print and page-setup menu entries are enabled for this form as soon as it is
            // created; Results follows the result form's handler.
            m_MenuHandlerList.Add(On_PageSetup, C_MainForm.m_MainForm.EnablePageSetup).Enable(true);
            m_MenuHandlerList.Add(On_PrintPreview, C_MainForm.m_MainForm.EnablePrintPreview).Enable(true);
            m_MenuHandlerList.Add(On_Print, C_MainForm.m_MainForm.EnablePrint).Enable(true);
            Activated += new EventHandler(On_Activated);
            Deactivate += new EventHandler(On_Deactivated);
            m_SecuritiesChangedEventHandler = new D_TradingSystemFormDelegate(On_SecuritiesChanged);
            // Removed again in Dispose.
            mr_TradingResultForm.SecuritiesChangedEvent += m_SecuritiesChangedEventHandler;

            m_MenuHandlerList.Add(On_TradingSystem, C_MainForm.m_MainForm.EnableTradingSystem).Enable(true);
            m_ResultsMenuHandler = m_MenuHandlerList.Add(On_Results, C_MainForm.m_MainForm.EnableResults);
            m_ResultsMenuHandler.Enable(mr_TradingResultForm.GetResultsMenuHandler().IsEnabled());

            C_HelpProvider.SetHelpKeyword(this, "chart_form.htm");

            // The wheel over any toolbar button zooms like the wheel elsewhere (see
            // Control_MouseWheel).
            m_ExpandViewButton.MouseWheel  += new MouseEventHandler(Control_MouseWheel);
            m_ShrinkViewButton.MouseWheel  += new MouseEventHandler(Control_MouseWheel);
            m_PrevTradeButton.MouseWheel   += new MouseEventHandler(Control_MouseWheel);
            m_NextTradeButton.MouseWheel   += new MouseEventHandler(Control_MouseWheel);
            m_PrevSecurityButton.MouseWheel += new MouseEventHandler(Control_MouseWheel);
            m_NextSecurityButton.MouseWheel += new MouseEventHandler(Control_MouseWheel);
            m_SelectSecurityButton.MouseWheel += new MouseEventHandler(Control_MouseWheel);

            m_ToolTip.SetToolTip(m_ShrinkViewButton, C_RM.GetString("IDS_CHART_SHRINK_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_ExpandViewButton, C_RM.GetString("IDS_CHART_EXPAND_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_NextTradeButton,  C_RM.GetString("IDS_CHART_NEXT_TRADE_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_PrevTradeButton,  C_RM.GetString("IDS_CHART_PREV_TRADE_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_NextSecurityButton,  C_RM.GetString("IDS_CHART_NEXT_SECURITY_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_PrevSecurityButton,  C_RM.GetString("IDS_CHART_PREV_SECURITY_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_SelectSecurityButton,  C_RM.GetString("IDS_CHART_SELECT_SECURITY_TOOLBAR_TEXT"));
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Stops the worker before unregistering and unsubscribing. Setting
            // mr_TradingResultForm to null is why On_Deactivated checks it.
            if (disposing && !IsDisposed) // Mono disposes a closed MDI child twice: in MdiClient.ChildFormClosed and after it
            {
                StopCalculating();
                GetOrigChartProperties().UnregisterForResultChanges();

                foreach (KeyValuePair<int, C_TradingSystemItem> t in m_UpdateRegisteredTradingSystemItems)
                {
                    t.Value.UnRegisterForUpdate(this);
                }
                mr_TradingResultForm.SecuritiesChangedEvent -= m_SecuritiesChangedEventHandler;
                mr_TradingResultForm = null;
                if (components != null) 
				{
					components.Dispose();
				}
            }

            base.Dispose( disposing );
		}
        #endregion

        #region Whole Window
        protected override void WndProc(ref Message m_)
        {
            if (m_.Msg == 0xA4) // WM_NCRBUTTONDOWN
            {  // right-click in the title bar (the non-client area)
                // Returning before base.WndProc keeps the default non-client handling from running
                // for this message.
                m_TitleContextMenuStrip.Show(Control.MousePosition);
                return;
            }
            base.WndProc(ref m_);
        }
        #endregion
        #region Implementing I_TradingSystemItemEditor
        public void UpdateCursor()
        {
            // Forwards to every C_ChartPanel child; the splitters are skipped by the as-cast.
            for (int i = 0; i < m_ChartPanel.Controls.Count; i++)
            {
                C_ChartPanel mp = m_ChartPanel.Controls[i] as C_ChartPanel;
                if (mp != null)
                {
                    mp.UpdateCursor();
                }
            }
        }
        
        public Point CursorPos
        {
            get { return m_MousePos; }
            set { m_MousePos = value; }
        }

        /// <summary>
        /// Formats the title as "Name (Symbol)", for example "Name (SYM)". It requires a selected
        /// security and is used for the window text and the printed page.
        /// </summary>
        public string ChartTitle
        {
            get
            {
                C_Security    s = GetSecurity().GetSecurity();
                return s.Name + " (" + s.Symbol + ")";
            }
        }

        public int PaintID
        {
            get { return mi_PaintID; }
        }

        /// <summary>
        /// Every paint of the host increments mi_PaintID and makes each pane drop its buffered
        /// graphics.
        /// </summary>
        private void m_ChartPanel_Paint(object sender, PaintEventArgs e)
        {
            mi_PaintID++;
            for (int i = 0; i < m_ChartPanel.Controls.Count; i++)
            {
                C_ChartPanel mp = m_ChartPanel.Controls[i] as C_ChartPanel;
                if (mp != null)
                {
                    mp.DisposeBufferedGraphics();
                }
            }
        }
        
        /// <summary>
        /// Returns the largest value returned by any pane, or 0 when there are no panes.
        /// </summary>
        public int PreparePainting(Graphics pDC_)
        {
            int i_Ret = 0;
            for (int i = 0; i < m_ChartPanel.Controls.Count; i++)
            {
                C_ChartPanel mp = m_ChartPanel.Controls[i] as C_ChartPanel;
                if (mp != null)
                {
                    int   i_Dummy = mp.PreparePainting(pDC_);
                    if (i_Dummy > i_Ret)
                    {
                        i_Ret = i_Dummy;
                    }
                }
            }

            return i_Ret;
        }

        public void EnableNextPrevTrade(bool bEnable_)
        {
            m_NextTradeButton.Enabled = bEnable_;
            m_PrevTradeButton.Enabled = bEnable_;
        }
        
        /// <summary>
        /// Duplicate change IDs are ignored. A chart-properties change only repaints, and records
        /// the ID here. Splitter and adjustment changes relink fully, and Link records the ID.
        /// Other item types are ignored.
        /// </summary>
        public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
        {
            if (iChangedID_ == mi_LastTradingSystemItemChangedID)
            {
                return;
            }
            if (rTradingSystemItem_ is C_ChartProperties)
            {
                mi_LastTradingSystemItemChangedID = iChangedID_;
                InvalidateAndUpdateChartPanel();
            }
            else if (rTradingSystemItem_ is C_ChartAdjustmentsSplitterProps)
            {
                RelinkAndUpdateChartView(iChangedID_);
            }
            else if (rTradingSystemItem_ is C_ChartAdjustmentsIndicator ||
                rTradingSystemItem_ is C_ChartAdjustmentsSignal ||
                rTradingSystemItem_ is C_ChartAdjustmentsQuotes)
            {
                RelinkAndUpdateChartView(iChangedID_);
            }
        }
        
        /// <summary>
        /// Always unregisters the item. Deleting the chart properties unregisters from everything
        /// and closes the form. Deleting a splitter or a level-1 item relinks and rebuilds.
        /// </summary>
        public void TradingSystemItemDeleted(C_TradingSystemItem pTradingSystemItem_, int iLevel_, int iChangedID_)
        {
            pTradingSystemItem_.UnRegisterForUpdate(this);
            m_UpdateRegisteredTradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
            if (pTradingSystemItem_ is C_ChartProperties)
            {
                foreach (KeyValuePair<int, C_TradingSystemItem> t in m_UpdateRegisteredTradingSystemItems)
                {
                    t.Value.UnRegisterForUpdate(this);
                }
                m_UpdateRegisteredTradingSystemItems.Clear();

                Close();
            }
            else if (pTradingSystemItem_ is C_ChartAdjustmentsSplitterProps)
            {
                RelinkAndUpdateChartView(iChangedID_);
            }
            else if (iLevel_ == 1)
            {
                RelinkAndUpdateChartView(iChangedID_);
            }
        }

        /// <summary>
        /// The new child is registered recursively so that its own children report too. A splitter
        /// or a level-1 child relinks; deeper children only clear mb_DataUpdated.
        /// </summary>
        public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
        {
            rChild_.RegisterForUpdateRecursiv(this);
            if (rChild_ is C_ChartAdjustmentsSplitterProps)
            {
                RelinkAndUpdateChartView(iChangedID_);
            }
            else if (iLevel_ == 1)
            {
                RelinkAndUpdateChartView(iChangedID_);
            }
            else
            {
                mb_DataUpdated = false;
            }
        }
        
        public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
        {
        }
        
        /// <summary>
        /// Records the item only when it accepts the registration, so Dispose unregisters exactly
        /// the accepted items.
        /// </summary>
        public bool RegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            if (pTradingSystemItem_.RegisterForUpdate(this))
            {
                m_UpdateRegisteredTradingSystemItems.Insert(pTradingSystemItem_);
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public void UnRegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            pTradingSystemItem_.UnRegisterForUpdate(this);
            m_UpdateRegisteredTradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
        }

        public I_TradingResultForm TradingResultForm
        {
            get { return mr_TradingResultForm; }
        }
        #endregion

        public bool DataUpdated
        {
            get { return mb_DataUpdated; }
        }
        
        public C_Quotes GetQuotes()
        {
            return m_Quotes;
        }

        /// <summary>
        /// Both accessors return the selected security, which stays null until SetSecurity
        /// succeeds.
        /// </summary>
        public C_SecurityAndTradingActions GetSecurityPtr()
        {
            return mp_Security;
        }

        public C_SecurityAndTradingActions GetSecurity()
        {
            return mp_Security;
        }
        
        public C_IndicatorSource GetIndicatorSource()
        {
            return mp_IndicatorSource;
        }

        /// <summary>
        /// The persisted chart properties of the result form's system data. GetChartProperties
        /// returns the runtime properties of the linked interpreter context and needs Link to have
        /// run.
        /// </summary>
        public C_ChartProperties GetOrigChartProperties()
        {
            return mr_TradingResultForm.GetTradingSystemData().ChartProperties;
        }
        public C_RuntimeChartProperties GetChartProperties()
        {
            return mp_ProcessUnit.Interpreter_Context.GetTradingSystemData().ChartProperties;
        }

        /// <summary>
        /// The list belongs to the current process unit and changes object whenever Link replaces
        /// the unit.
        /// </summary>
        public List<C_TestSecurity> TestSecurities
        {
            get
            {
                return mp_ProcessUnit.m_TestSecurities;
            }
        }

        public HScrollBar GetHorizontalScrollBar()
        {
            return m_hScrollBar;
        }
        
        public List<string> InterpreterErrorList
        {
            get 
            {
                return m_InterpreterErrorList;
            }
        }

        /// <summary>
        /// Restores and raises the window, then beeps and stops if there are no entry trades, the
        /// symbol is not a test security, or no action there has the same date and signal.
        /// Otherwise it stores both indices and shows the trade.
        /// </summary>
        public void DisplayTrade(C_TradingAction rTradingAction_)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            } 
            BringToFront();

            if (GetSecurities().GetEnterTradeCount() < 1)
            {
                Interaction.Beep();
                return;
            }

            List<C_TestSecurity> vTestSecurities = TestSecurities;

            int i_Security = -1;
            for (int i = 0; i < vTestSecurities.Count; i++)
            {
                if (vTestSecurities[i].Symbol == rTradingAction_.GetSignal().Symbol)
                {
                    i_Security = i;
                    break;
                }
            }

            if (i_Security == -1)
            {
                Interaction.Beep();
                return;
            }

            C_SecurityAndTradingActions  rSat = vTestSecurities[i_Security].SecurityAndTradingActions;
            int iTradeIndex = -1;
            for (int i = 0;  i < rSat.GetTradingActions().Count; i++)
            {
                if (rSat[i].GetSignal().Date         == rTradingAction_.GetSignal().Date
                    && rSat[i].GetSignal().TradingSignal == rTradingAction_.GetSignal().TradingSignal)
                {
                    iTradeIndex = i;
                    break;
                }
            }
            if (iTradeIndex == -1)
            {
                Interaction.Beep();
                return;
            }

            mi_SecurityIndex = i_Security;
            mi_TradeIndex    = iTradeIndex;
            DisplayTrade();
        }

        /// <summary>
        /// Only invalidates the panes. Unlike InvalidateAndUpdateChartPanel, it keeps the buffers
        /// and mi_PaintID and does not paint synchronously.
        /// </summary>
        internal void InvalidatePanels()
        {
            foreach (Control   c in m_ChartPanel.Controls)
            {
                C_ChartPanel rCP = c as C_ChartPanel;
                if (rCP != null)
                {
                    rCP.Invalidate();
                }
            }
        }
        /// <summary>
        /// With N runtime splitters, panes 0..N-2 dock to the bottom, each with a 3-pixel Splitter
        /// above it, and the last pane fills the rest. Example: a host of height 248 with heights
        /// 60 and 40 gives pane 0 at y 188, a splitter at 185, pane 1 at 145, a splitter at 142,
        /// and a fill pane of height 142.
        /// </summary>
        private void CreateChartWindows()
        {
            SuspendLayout();
            m_ChartPanel.SuspendLayout();
            // The old children are copied before Clear so they can still be disposed after
            // removal; the same list is then reused for the new controls.
            ArrayList vControls = new ArrayList(m_ChartPanel.Controls);
 
            m_ChartPanel.Controls.Clear();
            foreach(Control t in vControls)
            {
                t.Dispose();
            }
            vControls.Clear();

            // Without test securities the host stays empty and layout resumes.
            if (mp_ProcessUnit.m_TestSecurities.Count == 0)
            {
                m_ChartPanel.ResumeLayout(true);
                ResumeLayout(true);
                return;
            }

            C_ChartProperties  rOrigChartProperties = GetOrigChartProperties();
            C_RuntimeChartProperties rChartProperties = mp_ProcessUnit.Interpreter_Context.GetTradingSystemData().ChartProperties;

            int iBegin = m_ChartPanel.Size.Height;
            string tsd_Path = mr_TradingResultForm.GetTradingSystemData().Path;
            for (int iSplitter = 0 ; iSplitter < rChartProperties.Count - 1 ; iSplitter++)
            {
                C_ChartAdjustmentsSplitterProps rOrigSplitterProps = rOrigChartProperties[iSplitter];

                // The number is the key under which Splitter_Moved saves this pane's height.
                rOrigSplitterProps.SplitterNumber = iSplitter;
                C_RuntimeChartAdjustmentsSplitterProps rChartAdjustmentsSplitterProps = rChartProperties[iSplitter];
                int i_SplitterHeight = rChartAdjustmentsSplitterProps.GetSplitterHeight();
                // Saved heights apply only when the system data has a path, and are read unless
                // mb_SaveSpiltterHeightByCreate asks to store the runtime heights instead.
                if (tsd_Path.Length > 0)
                {
                    if (mb_SaveSpiltterHeightByCreate)
                    {
                        C_WindowSizeAndPositionDatabase.Database().SaveSizeAndPosition(tsd_Path + "\\ChartSplitter" + iSplitter.ToString(), 
                            new Rectangle(0, 0, 0, i_SplitterHeight), FormWindowState.Normal);
                    }
                    else
                    {
                        C_WindowSizeAndPosition rTmp = C_WindowSizeAndPositionDatabase.SizeAndPosition(tsd_Path + "\\ChartSplitter" + iSplitter.ToString());
                        if (rTmp != null)
                        {                    
                            i_SplitterHeight = rTmp.m_SizeAndPosition.Height;
                        }
                    }
                }
                C_ChartPanel pnlChart = new C_ChartPanel(rChartAdjustmentsSplitterProps, rOrigSplitterProps, this);
                vControls.Add(pnlChart);
                
                pnlChart.Dock = System.Windows.Forms.DockStyle.Bottom;
                pnlChart.Location = new System.Drawing.Point(0, iBegin - i_SplitterHeight);
                pnlChart.Name = "ChartPanel" + iSplitter.ToString();
                pnlChart.Size = new System.Drawing.Size(m_ChartPanel.Size.Width, i_SplitterHeight);
                pnlChart.TabIndex = iSplitter * 2 + 8;

                iBegin -=  i_SplitterHeight;

                int i_SizerHeight = 3;
                System.Windows.Forms.Splitter sptSplitter = new System.Windows.Forms.Splitter();
                vControls.Add(sptSplitter);

                sptSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
                sptSplitter.Location = new System.Drawing.Point(0, iBegin - i_SizerHeight);
                sptSplitter.Name = "splitter" + iSplitter.ToString();
                sptSplitter.Size = new System.Drawing.Size(m_ChartPanel.Size.Width, i_SizerHeight);
                sptSplitter.TabIndex = iSplitter * 2 + 9;
                sptSplitter.TabStop = false;
                sptSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.Splitter_Moved);

                iBegin -= i_SizerHeight;
            }
            mb_SaveSpiltterHeightByCreate = false;

            C_ChartAdjustmentsSplitterProps rOrigSplitterProps1 = rOrigChartProperties[rChartProperties.Count - 1];

            rOrigSplitterProps1.SplitterNumber = rChartProperties.Count - 1;
            C_RuntimeChartAdjustmentsSplitterProps rChartAdjustmentsSplitterProps1 = rChartProperties[rChartProperties.Count - 1];
            C_ChartPanel pnlChart1 = new C_ChartPanel(rChartAdjustmentsSplitterProps1, rOrigSplitterProps1, this);
            vControls.Add(pnlChart1);

            pnlChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlChart1.Location = new System.Drawing.Point(0, 0);
            pnlChart1.Name = "ChartPanel" + rChartProperties.Count.ToString();
            pnlChart1.Size = new System.Drawing.Size(m_ChartPanel.Size.Width, iBegin);
            pnlChart1.TabIndex = rChartProperties.Count * 2 + 8;

            // vControls[0] is the bottom-most pane, or the fill pane when N is 1; it draws the
            // x-axis labels.
            C_ChartPanel rFirst = (C_ChartPanel)vControls[0];
            rFirst.SetDrawX_AxisLabeling(true);
            // WinForms docks from the highest child index down, so adding in reverse docks
            // vControls[0] first at the bottom edge and the fill pane last into the remaining
            // space.
            for (int i = vControls.Count - 1 ; i >= 0 ; i--)
            {
                m_ChartPanel.Controls.Add((Control)vControls[i]);
            }
            m_ChartPanel.ResumeLayout(true);
            ResumeLayout(true);
        }

        /// <summary>
        /// Reuses the result form's process unit unless its ID is older than the one last linked.
        /// Example: last linked ID 5, offered ID 4 gives a new private unit with freshly prepared
        /// test securities. A reused unit only has its system test reset.
        /// </summary>
        private bool Link(int iChangedID_)
        {
            mi_LastTradingSystemItemChangedID = iChangedID_;
            StopCalculating();

            GetOrigChartProperties().UnregisterForResultChanges();

            mp_ProcessUnit = mr_TradingResultForm.GetProcessUnitPointer();
            if (mp_ProcessUnit != null && mi_ProcessUnitID > mp_ProcessUnit.ID)
            {
                mp_ProcessUnit = null;
            }
            if (mp_ProcessUnit == null)
            {
                mp_ProcessUnit = new C_ProcessUnit(false, mr_TradingResultForm);
                mp_ProcessUnit.PrepareTestSecurities(null);
            }
            else
            {
                mp_ProcessUnit.ResetSystemTest();
            }
            mi_ProcessUnitID = mp_ProcessUnit.ID;

            // Returns false without linking the interpreter, and leaves mb_DataUpdated unchanged.
            if (mp_ProcessUnit.m_TestSecurities.Count == 0)
            {
                MessageBox.Show(C_RM.GetString("IDS_NO_CHART_DATA_AVAILABLE"), Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                return false;
            }

            mb_DataUpdated = true;
            bool bRet = true;

            // The interpreter context gets the persisted chart properties and the system's signal
            // container before linking.
            mp_ProcessUnit.Interpreter_Context.SetChartAdjustmentsSplitterProps(GetOrigChartProperties());
            mp_ProcessUnit.Interpreter_Context.SetSignalRuntimeContainer(mr_TradingResultForm.GetTradingSystemData().GetSignalRuntimeContainer());

            if (mp_ProcessUnit.Interpreter_Context.Link(false) == false)
            {                
                bRet = false;
            }
            // The registration for chart result changes happens even when linking failed; Link and
            // Dispose undo it through UnregisterForResultChanges.
            mp_ProcessUnit.Interpreter_Context.RegisterForChartResultChanges(mr_TradingResultForm.GetTradingSystemData());

            if (!bRet)
            {
                m_InterpreterErrorList.Clear();
                foreach(C_Interpreter_Error rIntError in mp_ProcessUnit.Interpreter_Context.GetLinkErrorList())
                {
                    m_InterpreterErrorList.Add(rIntError.ToString());
                }
            }
            
            return bRet;
        }

        /// <summary>
        /// Lazily caches the securities of the first linked system data; later Link calls do not
        /// replace the cache.
        /// </summary>
        private C_Securities GetSecurities()
        {
            if (mp_Securities == null)
            {
                mp_Securities = mp_ProcessUnit.Interpreter_Context.GetTradingSystemData().GetSecurities();
            }
            return mp_Securities;
        }
        /// <summary>
        /// Start date of the system data; the constructor uses it to fetch the quote dates for
        /// locating a trade.
        /// </summary>
        private int GetStartDate()
        {
            return mp_ProcessUnit.Interpreter_Context.GetTradingSystemData().mi_StartDate;
        }

        /// <summary>
        /// Wraps the index: with 5 securities, 5 becomes 0 and -1 becomes 4, which is what the next
        /// and previous buttons rely on. It then rebuilds the signal markers, loads the quotes,
        /// resets the scroll window and restarts indicator calculation.
        /// </summary>
        private void SetSecurity(int iIndex_)
        {
            StopCalculating();
            List<C_TestSecurity> vTestSecurities  = mp_ProcessUnit.m_TestSecurities;
            if (vTestSecurities.Count == 0)
            {
                return;
            }

            

            if (iIndex_ >= vTestSecurities.Count)
            {
                iIndex_ = 0;
            }
            else if (iIndex_ < 0)
            { 
                iIndex_ = vTestSecurities.Count - 1;
            }

            mp_Security = null;
            mi_SecurityIndex = iIndex_;
            mp_Security = vTestSecurities[mi_SecurityIndex].SecurityAndTradingActions;
            mp_IndicatorSource = null;
            // With no security object, the indicator source stays null and m_Quotes keeps its
            // previous value.
            if (mp_Security == null)
            {
                return;
            }
            Text = ChartTitle;
            mp_IndicatorSource = vTestSecurities[mi_SecurityIndex].IndicatorSource;

            // All four signal series for the symbol are cleared first, so markers from an earlier
            // selection do not remain.
            C_SignalRuntimeContainer rSignalRuntimeContainer = mp_IndicatorSource.GetSignalRuntimeContainer();
            C_SignalRuntimeData rSignalEnterLong = rSignalRuntimeContainer.GetSignalEnterLong(mp_Security.Symbol);
            rSignalEnterLong.ResetSignals();
            C_SignalRuntimeData rSignalCloseLong = rSignalRuntimeContainer.GetSignalCloseLong(mp_Security.Symbol);
            rSignalCloseLong.ResetSignals();
            C_SignalRuntimeData rSignalEnterShort = rSignalRuntimeContainer.GetSignalEnterShort(mp_Security.Symbol);
            rSignalEnterShort.ResetSignals();
            C_SignalRuntimeData rSignalCloseShort = rSignalRuntimeContainer.GetSignalCloseShort(mp_Security.Symbol);
            rSignalCloseShort.ResetSignals();

            C_DateArray  rDateArray_x = mp_IndicatorSource.GetDateArray();
            // Each trading action becomes a marker at its index in the indicator source's dates;
            // actions whose date is not in that array are skipped. The "AtEnd" variants join the
            // series of their base kind.
            foreach (C_TradingAction rTradingAction in GetSecurity().GetTradingActions())
            {
                C_TradingSignal rSignal = rTradingAction.GetSignal();
                int iDateIndex = rDateArray_x.IndexOf(rSignal.Date);
                if (iDateIndex >= 0)
                {
                    switch (rSignal.TradingSignal)
                    {
                    case E_TradingSignal.EnterLong:
                    case E_TradingSignal.EnterLongAtEnd:
                        rSignalEnterLong.AddSignal(iDateIndex, rSignal.Quote, rSignal.SecuritiesCount);
                        break;
                    case E_TradingSignal.CloseLong:
                    case E_TradingSignal.CloseLongAtEnd:
                        rSignalCloseLong.AddSignal(iDateIndex, rSignal.Quote, rSignal.SecuritiesCount);
                        break;
                    case E_TradingSignal.EnterShort:
                    case E_TradingSignal.EnterShortAtEnd:
                        rSignalEnterShort.AddSignal(iDateIndex, rSignal.Quote, rSignal.SecuritiesCount);
                        break;
                    case E_TradingSignal.CloseShort:
                    case E_TradingSignal.CloseShortAtEnd:
                        rSignalCloseShort.AddSignal(iDateIndex, rSignal.Quote, rSignal.SecuritiesCount);
                        break;
                    default:
                        break;
                    }
                }
            }

            m_Quotes = mp_IndicatorSource.GetQuotes();

            // Ensures no worker or timer exists before CalcIndicatorValuesInThread overwrites
            // those fields.
            StopCalculating();
            // -1 means no trade to centre, so the window comes from the stored end date and range.
            SetHorizontalPos(-1);
            CalcIndicatorValuesInThread();
        }
        /// <summary>
        /// Runs on the worker thread. Each runtime adjustment is active only if it linked
        /// correctly, and its values are computed from the current indicator source. ChartCalc is
        /// set for the duration of the loop.
        /// </summary>
        private void CalcIndicators()
        {
            C_RuntimeChartProperties rChartProperties = mp_ProcessUnit.Interpreter_Context.GetTradingSystemData().ChartProperties;
            C_IndicatorSource  rIndicatorSource = GetIndicatorSource();
            rIndicatorSource.ChartCalc = true;
            try
            {
                for (int iSplitter = 0; iSplitter < rChartProperties.Count; iSplitter++)
                {
                    C_RuntimeChartAdjustmentsSplitterProps rChartAdjustmentsSplitterProps = rChartProperties[iSplitter];
                    for (int iAdj = 0; iAdj < rChartAdjustmentsSplitterProps.Count; iAdj++)
                    {
                        C_RuntimeChartAdjustments  rChartAdj = rChartAdjustmentsSplitterProps[iAdj];
                        rChartAdj.IsActive = rChartAdj.IsLinkOK;
                        rChartAdj.CalcValues(rIndicatorSource);
                    }
                }
            }
            catch(Exception )
            {
            }
            rIndicatorSource.ChartCalc = false;
        }

        /// <summary>
        /// The scrollbar works in date indices: Maximum is the last index, LargeChange the number
        /// of visible bars and Value the first visible bar. An empty series gets the fixed 0..99
        /// range with a page of 100.
        /// </summary>
        private void SetHorizontalPos(int iX_Index_)
        {
            if (mp_Security == null)
            {
                return;
            }
            C_DateArray  rDateArray = GetQuotes().DateArray;
            if (rDateArray.Length <= 0)
            {
                mb_IgnoreScrollbarValueChanged = true;
                m_hScrollBar.Minimum = 0;
                m_hScrollBar.Maximum = 99;
                m_hScrollBar.LargeChange = 100;
                m_hScrollBar.Value = 0;
                mb_IgnoreScrollbarValueChanged = false;
                return;
            }

            int iEnd = 0;
            int iBeg   = 0;
            // A trade index positions the window by the current width. Example: LargeChange 41 and
            // a trade at 100 give a start of 99 for left, 80 for centre and 60 for right, and an
            // end at start + 40, clamped to the last bar.
            if (iX_Index_ >= 0 && GetOrigChartProperties().GetShowTrade() != E_ShowTrade.Trade_ShowNot)
            {
                switch(GetOrigChartProperties().GetShowTrade())
                {
                case E_ShowTrade.Trade_Left:
                    iBeg = iX_Index_ - 1;
                    break;
                case E_ShowTrade.Trade_Center:
                    iBeg = iX_Index_ - (m_hScrollBar.LargeChange - 1) / 2;
                    break;
                case E_ShowTrade.Trade_Right:
                    iBeg = iX_Index_ - (m_hScrollBar.LargeChange - 1);
                    break;
                }
                if (iBeg < 0)
                {
                    iBeg = 0;
                }
                iEnd = iBeg + (m_hScrollBar.LargeChange - 1);
                if (iEnd >= rDateArray.Length)
                {
                    iEnd = rDateArray.Length - 1;
                }
            }
            else
            {
                // The end comes from the stored end date, where -1 or a failed lookup means the
                // last bar, and the start from the stored range. Example: 30 dates, range 50, end
                // 29 gives a start of -20; the window shifts to end 49, clamped to 29, with start
                // 0, so the whole series shows.
                C_ChartProperties rChartProperties = GetOrigChartProperties();
                if (rChartProperties.GetEndDate() == -1)
                {
                    iEnd = rDateArray.Length - 1;
                }
                else
                {
                    iEnd = rDateArray.FindEqualOrGreater(rChartProperties.GetEndDate());
                    if (iEnd < 0)
                    {
                        iEnd = rDateArray.Length - 1;
                    }
                }
                iBeg = iEnd - rChartProperties.GetDateRange() + 1;
                if (iBeg < 0)
                {
                    iEnd += -iBeg;
                    if (iEnd >= rDateArray.Length)
                    {
                        iEnd = rDateArray.Length - 1;
                    }
                    iBeg = 0;
                }
            }

            // The flag suppresses the ValueChanged events that these assignments can raise.
            mb_IgnoreScrollbarValueChanged = true;
            m_hScrollBar.Minimum = 0;
            m_hScrollBar.Maximum = rDateArray.Length - 1;
            m_hScrollBar.LargeChange = iEnd - iBeg + 1;
            m_hScrollBar.Value = iBeg;
            mb_IgnoreScrollbarValueChanged = false;
        }

        /// <summary>
        /// Drops every pane's buffers, bumps mi_PaintID, invalidates the host with its children,
        /// and Update paints them synchronously.
        /// </summary>
        public void InvalidateAndUpdateChartPanel()
        {
            for (int i = 0; i < m_ChartPanel.Controls.Count; i++)
            {
                C_ChartPanel mp = m_ChartPanel.Controls[i] as C_ChartPanel;
                if (mp != null)
                {
                    mp.DisposeBufferedGraphics();
                }
            }
            mi_PaintID++;
            m_ChartPanel.Invalidate(true);
            m_ChartPanel.Update();
        }

        /// <summary>
        /// A nonzero ID equal to the last handled one is a repeat and is skipped; ID 0 always
        /// relinks. Afterwards the panes are rebuilt and the same index is reselected, wrapped by
        /// SetSecurity if the list shrank.
        /// </summary>
        public void RelinkAndUpdateChartView(int iChangedID_)
        {
            if (iChangedID_ != 0 && iChangedID_ == mi_LastTradingSystemItemChangedID)
            {
                return;
            }

            Link(iChangedID_);
            CreateChartWindows();
            SetSecurity(mi_SecurityIndex);
        }

        /// <summary>
        /// The timer is stopped and cleared first, then the worker is aborted and joined. On return
        /// no calculation is running and IsCalculating is false; with no worker, only the abort
        /// menu item is disabled.
        /// </summary>
        public void StopCalculating()
        {
            m_CriticalSection.WaitOne();
            if (mp_CalcThread != null)
            {
                mp_TestCalcFinishedTimer.Stop(); //wichtig !!!
                mp_TestCalcFinishedTimer.Dispose();
                mp_TestCalcFinishedTimer = null; //wichtig !!!
                mp_CalcThread.Abort();
                mp_CalcThread.Join();
                mp_CalcThread = null;
            }
            m_CriticalSection.ReleaseMutex();
            m_AbortCalculatingMenuHandler.Enable(false);
        }
        
        /// <summary>
        /// True from CalcIndicatorValuesInThread until the tick handler sees the thread finished or
        /// StopCalculating clears it.
        /// </summary>
        public bool IsCalculating
        {
            get { return mp_CalcThread != null;	}
        }

		private C_MainForm GetMainForm()
		{
            return (C_MainForm)MdiParent;
		}

        /// <summary>
        /// Converts the scroll window to chart properties. Example: 120 bars, Value 70, LargeChange
        /// 50 gives a last visible index of 119. Because that is the last bar, the end date is
        /// stored as -1, which SetHorizontalPos reads back as the last bar, with a range of 50.
        /// </summary>
        private void UpdateSrollpos()
        {
            C_DateArray  rDateArray = GetQuotes().DateArray;
            int  iEnd = m_hScrollBar.Value + m_hScrollBar.LargeChange - 1;
            int iEndDate = rDateArray[iEnd];
            if (iEnd == rDateArray.Length - 1)
            {
                iEndDate = -1;
            }
            GetOrigChartProperties().SetBeginAndEndDate(null, iEndDate, m_hScrollBar.LargeChange);
        }

        /// <summary>
        /// Reselects the security at mi_SecurityIndex when the reference check fails, which reloads
        /// the markers and restarts calculation. It then places action mi_TradeIndex by its date
        /// through SetHorizontalPos and repaints; a date missing from the quotes ends it silently.
        /// </summary>
        private void DisplayTrade()
        {
            if (!Object.ReferenceEquals(mp_Security, TestSecurities[mi_SecurityIndex].SecurityAndTradingActions.GetSecurity()))
            {
                SetSecurity(mi_SecurityIndex);
            }
            if (GetSecurityPtr() == null)
            {
                return;
            }
            C_TradingAction pTradingAction = GetSecurity().GetTradingActions()[mi_TradeIndex];
            // search for date in Quote.DateArray
            // mark trade in chart
            int iPos = GetQuotes().DateArray.IndexOf(pTradingAction.GetSignal().Date);
            if (iPos < 0)
            {
                return;
            }

            SetHorizontalPos(iPos);
            InvalidateAndUpdateChartPanel();
        }

        #region Designcode

        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(C_ChartForm));
        	this.m_SelectSecurityButton = new System.Windows.Forms.Button();
        	this.m_NextSecurityButton = new System.Windows.Forms.Button();
        	this.m_PrevSecurityButton = new System.Windows.Forms.Button();
        	this.m_NextTradeButton = new System.Windows.Forms.Button();
        	this.m_PrevTradeButton = new System.Windows.Forms.Button();
        	this.m_ExpandViewButton = new System.Windows.Forms.Button();
        	this.m_ShrinkViewButton = new System.Windows.Forms.Button();
        	this.m_hScrollBar = new System.Windows.Forms.HScrollBar();
        	this.m_ChartPanel = new System.Windows.Forms.Panel();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_TitleContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_CopyNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopySymbolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TitleContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SelectSecurityButton
            // 
            this.m_SelectSecurityButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_SelectSecurityButton.FlatStyle = FlatStyle.Flat;
            this.m_SelectSecurityButton.Image = ((Image)(resources.GetObject("m_SelectSecurityButton.Image")));
            this.m_SelectSecurityButton.Location = new System.Drawing.Point(547, 253);
            this.m_SelectSecurityButton.Name = "m_SelectSecurityButton";
            this.m_SelectSecurityButton.Size = new System.Drawing.Size(19, 19);
            this.m_SelectSecurityButton.TabIndex = 8;
            this.m_SelectSecurityButton.Click += new System.EventHandler(this.SelectSecurityButton_Click);
            // 
            // m_NextSecurityButton
            // 
            this.m_NextSecurityButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_NextSecurityButton.FlatStyle = FlatStyle.Flat;
            this.m_NextSecurityButton.Image = ((Image)(resources.GetObject("m_NextSecurityButton.Image")));
            this.m_NextSecurityButton.Location = new System.Drawing.Point(520, 253);
            this.m_NextSecurityButton.Name = "m_NextSecurityButton";
            this.m_NextSecurityButton.Size = new System.Drawing.Size(19, 19);
            this.m_NextSecurityButton.TabIndex = 7;
            this.m_NextSecurityButton.Click += new System.EventHandler(this.NextSecurityButton_Click);
            // 
            // m_PrevSecurityButton
            // 
            this.m_PrevSecurityButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_PrevSecurityButton.FlatStyle = FlatStyle.Flat;
            this.m_PrevSecurityButton.Image = ((Image)(resources.GetObject("m_PrevSecurityButton.Image")));
            this.m_PrevSecurityButton.Location = new System.Drawing.Point(502, 253);
            this.m_PrevSecurityButton.Name = "m_PrevSecurityButton";
            this.m_PrevSecurityButton.Size = new System.Drawing.Size(19, 19);
            this.m_PrevSecurityButton.TabIndex = 6;
            this.m_PrevSecurityButton.Click += new System.EventHandler(this.PrevSecurityButton_Click);
            // 
            // m_NextTradeButton
            // 
            this.m_NextTradeButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_NextTradeButton.FlatStyle = FlatStyle.Flat;
            this.m_NextTradeButton.Image = ((Image)(resources.GetObject("m_NextTradeButton.Image")));
            this.m_NextTradeButton.Location = new System.Drawing.Point(475, 253);
            this.m_NextTradeButton.Name = "m_NextTradeButton";
            this.m_NextTradeButton.Size = new System.Drawing.Size(19, 19);
            this.m_NextTradeButton.TabIndex = 5;
            this.m_NextTradeButton.Click += new System.EventHandler(this.NextTradeButton_Click);
            // 
            // m_PrevTradeButton
            // 
            this.m_PrevTradeButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_PrevTradeButton.FlatStyle = FlatStyle.Flat;
            this.m_PrevTradeButton.Image = ((Image)(resources.GetObject("m_PrevTradeButton.Image")));
            this.m_PrevTradeButton.Location = new System.Drawing.Point(457, 253);
            this.m_PrevTradeButton.Name = "m_PrevTradeButton";
            this.m_PrevTradeButton.Size = new System.Drawing.Size(19, 19);
            this.m_PrevTradeButton.TabIndex = 4;
            this.m_PrevTradeButton.Click += new System.EventHandler(this.PrevTradeButton_Click);
            // 
            // m_ExpandViewButton
            // 
            this.m_ExpandViewButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_ExpandViewButton.FlatStyle = FlatStyle.Flat;
            this.m_ExpandViewButton.Image = ((Image)(resources.GetObject("m_ExpandViewButton.Image")));
            this.m_ExpandViewButton.Location = new System.Drawing.Point(430, 253);
            this.m_ExpandViewButton.Name = "m_ExpandViewButton";
            this.m_ExpandViewButton.Size = new System.Drawing.Size(19, 19);
            this.m_ExpandViewButton.TabIndex = 3;
            this.m_ExpandViewButton.Click += new System.EventHandler(this.ExpandViewButton_Click);
            // 
            // m_ShrinkViewButton
            // 
            this.m_ShrinkViewButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.m_ShrinkViewButton.FlatStyle = FlatStyle.Flat;
            this.m_ShrinkViewButton.Image = ((Image)(resources.GetObject("m_ShrinkViewButton.Image")));
            this.m_ShrinkViewButton.Location = new System.Drawing.Point(412, 253);
            this.m_ShrinkViewButton.Name = "m_ShrinkViewButton";
            this.m_ShrinkViewButton.Size = new System.Drawing.Size(19, 19);
            this.m_ShrinkViewButton.TabIndex = 2;
            this.m_ShrinkViewButton.Click += new System.EventHandler(this.ShrinkViewButton_Click);
            // 
            // m_hScrollBar
            // 
            this.m_hScrollBar.Anchor = ((AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_hScrollBar.Location = new System.Drawing.Point(1, 255);
            this.m_hScrollBar.Name = "m_hScrollBar";
            this.m_hScrollBar.Size = new System.Drawing.Size(408, 16);
            this.m_hScrollBar.TabIndex = 1;
            // 
            // m_ChartPanel
            // 
            this.m_ChartPanel.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_ChartPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_ChartPanel.Location = new System.Drawing.Point(0, 0);
            this.m_ChartPanel.Name = "m_ChartPanel";
            this.m_ChartPanel.Size = new System.Drawing.Size(568, 248);
            this.m_ChartPanel.TabIndex = 0;
            this.m_ChartPanel.SizeChanged += new System.EventHandler(this.ChartPanel_SizeChanged);
            // 
            // m_TitleContextMenuStrip
            // 
            this.m_TitleContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.m_CopyNameToolStripMenuItem,
            this.m_CopySymbolToolStripMenuItem});
            this.m_TitleContextMenuStrip.Name = "m_TitleContextMenuStrip";
            this.m_TitleContextMenuStrip.Size = new System.Drawing.Size(164, 48);
            // 
            // m_CopyNameToolStripMenuItem
            // 
            this.m_CopyNameToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
            this.m_CopyNameToolStripMenuItem.Name = "m_CopyNameToolStripMenuItem";
            this.m_CopyNameToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.m_CopyNameToolStripMenuItem.Text = "Name kopieren";
            this.m_CopyNameToolStripMenuItem.Click += new System.EventHandler(this.m_CopyNameToolStripMenuItem_Click);
            // 
            // m_CopySymbolToolStripMenuItem
            // 
            this.m_CopySymbolToolStripMenuItem.Image = global::Privibex.Eusdoni.EditCopy;
            this.m_CopySymbolToolStripMenuItem.Name = "m_CopySymbolToolStripMenuItem";
            this.m_CopySymbolToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.m_CopySymbolToolStripMenuItem.Text = "Symbol kopieren";
            this.m_CopySymbolToolStripMenuItem.Click += new System.EventHandler(this.m_CopySymbolToolStripMenuItem_Click);
            // 
            // C_ChartForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(568, 273);
            this.ContextMenuStrip = this.m_TitleContextMenuStrip;
            this.Controls.Add(this.m_ChartPanel);
            this.Controls.Add(this.m_hScrollBar);
            this.Controls.Add(this.m_ShrinkViewButton);
            this.Controls.Add(this.m_ExpandViewButton);
            this.Controls.Add(this.m_PrevTradeButton);
            this.Controls.Add(this.m_NextTradeButton);
            this.Controls.Add(this.m_PrevSecurityButton);
            this.Controls.Add(this.m_NextSecurityButton);
            this.Controls.Add(this.m_SelectSecurityButton);            
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "C_ChartForm";
            this.ShowInTaskbar = false;
            this.Text = "C_ChartForm";
            this.Load += new System.EventHandler(this.C_ChartForm_Load);
            this.Move += new System.EventHandler(this.C_ChartForm_Move);
            this.Resize += new System.EventHandler(this.C_ChartForm_Resize);
            this.m_TitleContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Designcode

        private void ChartPanel_SizeChanged(object sender, EventArgs e)
        {
            InvalidateAndUpdateChartPanel();
        }
        
        /// <summary>
        /// The caller must call StopCalculating first, because the thread and timer fields are
        /// overwritten here; SetSecurity does this. The timer ticks every 300 ms until the tick
        /// handler sees the worker finish.
        /// </summary>
        public void CalcIndicatorValuesInThread()
        {
            m_CriticalSection.WaitOne();
            mp_TestCalcFinishedTimer = new System.Windows.Forms.Timer();
            mp_TestCalcFinishedTimer.Interval = 300;
            mp_TestCalcFinishedTimer.Tick += new System.EventHandler(this.TestCalcFinishedTimer_Tick);    
            mi_TestCalcFinishedTimerTickCount = 0;
            mp_TestCalcFinishedTimer.Start();

            mp_CalcThread = new System.Threading.Thread(CalcIndicators);
            mp_CalcThread.Start();
            m_CriticalSection.ReleaseMutex();
            m_AbortCalculatingMenuHandler.Enable(true);
        }
        
        /// <summary>
        /// After repainting, stores each pane's current client height, including the fill pane, in
        /// its persisted splitter properties and, when there is a path, in the database under
        /// "ChartSplitter" plus its SplitterNumber.
        /// </summary>
        private void Splitter_Moved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            InvalidateAndUpdateChartPanel();
            string tsd_Path = mr_TradingResultForm.GetTradingSystemData().Path;
            for (int i = 0; i < m_ChartPanel.Controls.Count; i++)            
            {
                    if (m_ChartPanel.Controls[i] is C_ChartPanel)
                {
                    C_ChartPanel rCP = (C_ChartPanel)m_ChartPanel.Controls[i];
                    rCP.OrigChartProps.SetSplitterHeight(m_ChartPanel.Controls[i].ClientRectangle.Height);
                    if (tsd_Path.Length > 0)
                    {
                        C_WindowSizeAndPositionDatabase.Database().SaveSizeAndPosition(tsd_Path + "\\ChartSplitter" + rCP.OrigChartProps.SplitterNumber.ToString(), 
                            new Rectangle(0, 0, 0, rCP.OrigChartProps.GetSplitterHeight()), FormWindowState.Normal);
                    }
                }
            }
        }

        /// <summary>
        /// Widens the window by moving its start left by half the current width, at least 2 bars,
        /// while the end stays. Example: Value 50, LargeChange 21 gives start 40 and a width of 31.
        /// Near the start, Value 3 gives start -7, so the end moves right by 7 instead: start 0,
        /// end 30, width 31.
        /// </summary>
        private void ShrinkViewButton_Click(object sender, System.EventArgs e)
        {
            if (mp_Security == null)
            {
                return;
            }
            C_DateArray  rDateArray = GetQuotes().DateArray;
            if (rDateArray.Length <= 0)
            {
                return;
            }
            int iBeg =  m_hScrollBar.Value;
            int iEnd = iBeg + m_hScrollBar.LargeChange - 1;
            int i_Diff = (iEnd - iBeg) / 2;
            if (i_Diff < 2)
            {
                i_Diff = 2;
            }
            
            iBeg -= i_Diff;
            if (iBeg < 0)
            {
                i_Diff = -iBeg;
                iBeg = 0;
                iEnd += i_Diff;
                if (iEnd >= rDateArray.Length)
                {
                    iEnd = rDateArray.Length - 1;
                }
            }


            mb_IgnoreScrollbarValueChanged = true;

            m_hScrollBar.LargeChange = iEnd - iBeg + 1;
            m_hScrollBar.Value = iBeg;
            mb_IgnoreScrollbarValueChanged = false;
            // Writes the new window to the chart properties, because ValueChanged was suppressed.
            UpdateSrollpos();
        }

        /// <summary>
        /// Narrows the window by moving its start right by a third of the span while the end stays.
        /// Example: Value 40, LargeChange 31 gives end 70 and start 50, width 21. At three or fewer
        /// bars the third rounds to 0 and the view stops narrowing.
        /// </summary>
        private void ExpandViewButton_Click(object sender, System.EventArgs e)
        {
            if (mp_Security == null)
            {
                return;
            }
            C_DateArray  rDateArray = GetQuotes().DateArray;
            if (rDateArray.Length <= 0)
            {
                return;
            }
            int iBeg =  m_hScrollBar.Value;
            int iEnd = iBeg + m_hScrollBar.LargeChange - 1;
            iBeg  += (iEnd - iBeg) / 3;  
            
            mb_IgnoreScrollbarValueChanged = true;
            m_hScrollBar.LargeChange = iEnd - iBeg + 1;
            m_hScrollBar.Value = iBeg;
            mb_IgnoreScrollbarValueChanged = false;
            UpdateSrollpos();
        }

        /// <summary>
        /// Walks forward through the current security's actions, then through the following
        /// securities, wrapping to 0, and stops at the first entry signal, long or short. Without a
        /// selected security it starts before the first action of security 0. Example: at index 3
        /// of 4 actions, index 4 moves to the next security at -1, then to 0.
        /// </summary>
        private void NextTradeButton_Click(object sender, System.EventArgs e)
        {
            if (GetSecurities().GetEnterTradeCount() < 1)
            {
                Interaction.Beep();
                return;
            }
            if (GetSecurityPtr() == null)
            {
                mi_SecurityIndex = 0;
                mi_TradeIndex    = -1;
            }
            List<C_TestSecurity> vTestSecurities = TestSecurities;
            bool bFound = false;
            while (!bFound)
            {                
                mi_TradeIndex++;
                if (mi_TradeIndex >= vTestSecurities[mi_SecurityIndex].SecurityAndTradingActions.GetTradingActions().Count)
                {
                    mi_TradeIndex = -1;
                    mi_SecurityIndex++;
                    if (mi_SecurityIndex >= vTestSecurities.Count)
                    {
                        mi_SecurityIndex = 0;
                    }
                }
                else
                {
                    switch (vTestSecurities[mi_SecurityIndex].SecurityAndTradingActions[mi_TradeIndex].GetSignal().TradingSignal)
                    {
                    case E_TradingSignal.EnterLong:
                    case E_TradingSignal.EnterLongAtEnd:
                    case E_TradingSignal.EnterShort:
                    case E_TradingSignal.EnterShortAtEnd:
                        bFound = true;
                        break;
                    default:
                        break;
                    }
                }
            }

            DisplayTrade();
        }

        /// <summary>
        /// Mirrors the forward search. On underflow it moves to the previous security, wrapping to
        /// the last, and sets the index to that security's action count, so the next decrement
        /// lands on its last action. Without a selection, index 0 makes the first step go to the
        /// last security.
        /// </summary>
        private void PrevTradeButton_Click(object sender, System.EventArgs e)
        {
            if (GetSecurities().GetEnterTradeCount() < 1)
            {
                Interaction.Beep();
                return;
            }
            if (GetSecurityPtr() == null)
            {
                mi_SecurityIndex = 0;
                mi_TradeIndex    = 0;
            }
            List<C_TestSecurity>  vTestSecurities = TestSecurities;
            bool bFound = false;
            while (!bFound)
            {                
                mi_TradeIndex--;
                if (mi_TradeIndex < 0)
                {
                    mi_SecurityIndex--;
                    if (mi_SecurityIndex < 0)
                    {
                        mi_SecurityIndex = vTestSecurities.Count - 1;
                    }
                    mi_TradeIndex = vTestSecurities[mi_SecurityIndex].SecurityAndTradingActions.GetTradingActions().Count;
                }
                else
                {
                    switch (vTestSecurities[mi_SecurityIndex].SecurityAndTradingActions[mi_TradeIndex].GetSignal().TradingSignal)
                    {
                    case E_TradingSignal.EnterLong:
                    case E_TradingSignal.EnterLongAtEnd:
                    case E_TradingSignal.EnterShort:
                    case E_TradingSignal.EnterShortAtEnd:
                        bFound = true;
                        break;
                    default:
                        break;
                    }
                }
            }

            DisplayTrade();

        }

        /// <summary>
        /// Wrapping past the last security is handled by SetSecurity.
        /// </summary>
        private void NextSecurityButton_Click(object sender, System.EventArgs e)
        {
            SetSecurity(mi_SecurityIndex + 1);
        }

        private void PrevSecurityButton_Click(object sender, System.EventArgs e)
        {
            SetSecurity(mi_SecurityIndex - 1);
        }

        private void SelectSecurityButton_Click(object sender, System.EventArgs e)
        {
            // The dialog returns the chosen symbol or null on cancel; the first test security with
            // that symbol is selected.
            string sSel = C_SelectSecurityForm.SelectSecurity(TestSecurities);
            if (sSel != null)
            {
                for (int i = 0; i < TestSecurities.Count; i++)
                {
                    if (TestSecurities[i].Symbol == sSel)
                    {
                        SetSecurity(i);
                        break;
                    }
                }
            }
        }

        private void hScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            if (mb_IgnoreScrollbarValueChanged)
            {
                return;
            }
            // User scrolling writes the new window to the chart properties.
            UpdateSrollpos();
        }

        /// <summary>
        /// When the worker has finished, the timer and thread fields are cleared, the abort item is
        /// disabled and the chart is repainted. While the worker still runs, ticks are counted and
        /// the second one triggers a single repaint, about 600 ms after the start.
        /// </summary>
        private void TestCalcFinishedTimer_Tick(object sender, EventArgs e)
        {
            m_CriticalSection.WaitOne();
            if (mp_CalcThread != null && !mp_CalcThread.IsAlive)
            {
                mp_TestCalcFinishedTimer.Stop(); //wichtig !!!
                mp_TestCalcFinishedTimer.Dispose();
                mp_TestCalcFinishedTimer = null; //wichtig !!!
                mp_CalcThread = null;
                m_AbortCalculatingMenuHandler.Enable(false);
                InvalidateAndUpdateChartPanel();
            }
            else
            {
                mi_TestCalcFinishedTimerTickCount++;
            }
            m_CriticalSection.ReleaseMutex();

            if (mi_TestCalcFinishedTimerTickCount == 2)
            {
                InvalidateAndUpdateChartPanel();
            }
        }

        public string GetPrintPrefix()
        {
            return CHART_PRINT_PREFIX;
        }
        
        /// <summary>
        /// The document takes the window title as its name; pages are drawn by On_PrintPage.
        /// </summary>
        public void AdjustPrintDocument(PrintDocument rPrintDocument_)
        {
            rPrintDocument_.DocumentName = Text;
            rPrintDocument_.PrintPage += new PrintPageEventHandler(On_PrintPage);
        }

        public Icon GetPrintIcon()
        {
            return C_RM.GetIcon("IDI_CHART_TYPE");
        }

        private void On_PageSetup()
        {
            C_Print.PageSetup(this);
        }

        private void On_PrintPreview()
        {
            C_Print.PrintPreview(this);
        }

        private void On_Print()
        {
            C_Print.Print(this);
        }

        /// <summary>
        /// Prints one page: the title at the top-left margin and the current time, formatted by a
        /// resource string, right-aligned. Below them the panes are drawn. The source rectangle
        /// comes from the host's client area, and an empty one ends the page with nothing drawn.
        /// </summary>
        private void On_PrintPage(object sender, PrintPageEventArgs ev)
        {
            ev.HasMorePages = false;
            int i_SpaceForTitel = 14;
        	Rectangle  rRect = new Rectangle(m_ChartPanel.ClientRectangle.Left, 
			                 m_ChartPanel.ClientRectangle.Top + i_SpaceForTitel, 
			                 m_ChartPanel.ClientRectangle.Right,
            			     m_ChartPanel.ClientRectangle.Bottom);
            if (rRect.Width <= 0 || rRect.Height <= 0)
            {
                return;
            }
            Font f = new Font("Arial", i_SpaceForTitel);
            string sName = ChartTitle;
            ev.Graphics.DrawString(sName, f, Brushes.Black,
                ev.MarginBounds.Left, ev.MarginBounds.Top);

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Far;

            DateTime   rTime = DateTime.Now;
            String sDate = rTime.ToString(C_RM.GetString("IDS_PRINT_DATE_TIME_FORMAT"));
            Font f2 = new Font("Arial", i_SpaceForTitel - 2);
            ev.Graphics.DrawString(sDate, f2, Brushes.Black,
                ev.MarginBounds.Right, ev.MarginBounds.Top, stringFormat);
            f.Dispose();
            f2.Dispose();
            stringFormat.Dispose();
                

            // The chart area is the margin box minus an 18-unit band for the title line.
            Rectangle regionRect = ev.MarginBounds;
            regionRect.Y += i_SpaceForTitel + 4;
            regionRect.Height -= i_SpaceForTitel + 4;

            // A single scale fits the tighter axis. Example: host 568x248 into a region of 650x900
            // gives ratios 0.87 and 0.28, so the width limits and both scales are 650/568, about
            // 1.14.
            bool bWidthLess = rRect.Width / (double)regionRect.Width > rRect.Height / (double)regionRect.Height;
            float i_ScaleX = 0.0f;
            float i_ScaleY = 0.0f;
            float i_OrigX = 0.0f;
            float i_OrigY = 0.0f;
            if (bWidthLess)
            {
                i_ScaleX = (float)regionRect.Width / (float)rRect.Width;
                i_ScaleY = i_ScaleX;
            }
            else
            {
                i_ScaleY = (float)regionRect.Height / (float)rRect.Height;
                i_ScaleX = i_ScaleY;
            }
            // Translate is prepended after Scale, so the offset is applied in unscaled pane units.
            // Dividing the margin offset by the scale makes it land exactly at the region corner.
            i_OrigX = regionRect.Left / i_ScaleX;
            i_OrigY = regionRect.Top / i_ScaleX;
            
            Matrix mOrgTransform = ev.Graphics.Transform.Clone();

            foreach(Control c in m_ChartPanel.Controls)
            {
                if (c is Splitter)
                {
                    ev.Graphics.DrawLine(Pens.Black, rRect.Left, (c.Top + c.Bottom) / 2,
                        rRect.Right, (c.Top + c.Bottom) / 2);
                }
                else if (c is C_ChartPanel)
                {
                    C_ChartPanel rCP = (C_ChartPanel)c;
                    // Each pane gets a fresh copy of the original transform, shifted down by its
                    // own Top, so that the panes keep their on-screen stacking.
                    Matrix mNewTransform = mOrgTransform.Clone();
                    mNewTransform.Scale(i_ScaleX, i_ScaleY);
                    mNewTransform.Translate(i_OrigX , i_OrigY + rCP.Top);                    
                    ev.Graphics.Transform = mNewTransform;
                    rCP.DrawContent(ev.Graphics);
                }
            }
        }

        private void ResultsEnableChanged(bool bEnable_)
        {
            m_ResultsMenuHandler.Enable(bEnable_);
        }
        /// <summary>
        /// While active, the Results item follows the result form's handler through the
        /// ResultsEnableChanged callback; On_Deactivated removes that callback again.
        /// </summary>
        private void On_Activated(object sender, System.EventArgs e)
        {
            m_ResultsMenuHandler.Enable(mr_TradingResultForm.GetResultsMenuHandler().IsEnabled());
            m_MenuHandlerList.Activate();
            mr_TradingResultForm.GetResultsMenuHandler().SetEnableChanged(ResultsEnableChanged);
        }

        private void On_Deactivated(object sender, System.EventArgs e)
        {
            m_MenuHandlerList.Deactivate();
            // The reference is null after Dispose.
            if (mr_TradingResultForm != null)
            {
                mr_TradingResultForm.GetResultsMenuHandler().SetEnableChanged(null);
            }
        }

        /// <summary>
        /// Closes when the result form has no securities. Otherwise it compares serialised copies
        /// of the result form's securities and this chart's cache. A difference, or a newer process
        /// unit, copies the data into the cache, relinks, rebuilds and reselects the shown security
        /// by its position, else the first one.
        /// </summary>
        private void On_SecuritiesChanged(I_TradingResultForm rForm_)
        {
            C_Securities rSec = mr_TradingResultForm.GetTradingSystemData().GetSecurities();
            C_Securities rChartSec = GetSecurities();

            if (rSec.Count == 0)
            {
                Close();
            }
            else
            {
                bool bChanged = false;
                C_ProcessUnit mp = mr_TradingResultForm.GetProcessUnitPointer();
                if (mp != null && mp.ID > mp_ProcessUnit.ID)
                {
                    bChanged = true;
                }

                C_MemorySerialisator  rSecToBuffer = new C_MemorySerialisator();
                rSec.DataToBuffer(rSecToBuffer);

                C_MemorySerialisator rChartSecToBuffer = new C_MemorySerialisator();
                rChartSec.DataToBuffer(rChartSecToBuffer);

                if (bChanged || !rSecToBuffer.Equals(rChartSecToBuffer))
                {
                    StopCalculating();

                    rChartSec.DataFromBuffer(rSecToBuffer.Reader);
                    Link(0);
                    CreateChartWindows();
                    // When no security was selected before, none is selected after the rebuild.
                    if (mp_Security != null)
                    {
                        int iSel = rChartSec.IndexOf(mp_Security);
                        if (iSel >= 0)
                        {
                            SetSecurity(iSel);
                        }
                        else
                        {
                            SetSecurity(0);
                        }
                    }
                }

            }
        }

        private void On_TradingSystem()
        {
            if (mr_TradingResultForm.WindowState == FormWindowState.Minimized)
            {
                mr_TradingResultForm.WindowState = FormWindowState.Normal;
            }
            mr_TradingResultForm.BringToFront();

        }

        private void On_Results()
        {
            mr_TradingResultForm.GetResultsMenuHandler().RaiseEvent();
        }
        /// <summary>
        /// Stops the worker and repaints the panes with whatever values they hold.
        /// </summary>
        private void On_AbortCalculating()
        {
            StopCalculating();
            InvalidateAndUpdateChartPanel();
        }

        /// <summary>
        /// Only bounds in the normal window state are stored, in the chart properties and under the
        /// same database key that the constructor reads.
        /// </summary>
        private void C_ChartForm_Resize(object sender, EventArgs e)
        {
            if (!this.Disposing && WindowState == FormWindowState.Normal)
            {
                GetOrigChartProperties().SetBounds(Bounds);
                string   tsd_Path = mr_TradingResultForm.GetTradingSystemData().Path;
                if (tsd_Path.Length > 0)
                {
                    C_WindowSizeAndPositionDatabase.Database().SaveSizeAndPosition(tsd_Path + "\\C_ChartForm",
                        this.Bounds, FormWindowState.Normal);
                }
            }
        }

        /// <summary>
        /// Same rule as the resize handler: bounds are stored only in the normal window state.
        /// </summary>
        private void C_ChartForm_Move(object sender, EventArgs e)
        {
            if (!this.Disposing && WindowState == FormWindowState.Normal)
            {
                GetOrigChartProperties().SetBounds(Bounds);
                string   tsd_Path = mr_TradingResultForm.GetTradingSystemData().Path;
                if (tsd_Path.Length > 0)
                {
                    C_WindowSizeAndPositionDatabase.Database().SaveSizeAndPosition(tsd_Path + "\\C_ChartForm",
                        this.Bounds, FormWindowState.Normal);
                }

            }
        }

        /// <summary>
        /// Any chart tooltip is removed first. A positive wheel delta narrows the window through
        /// the expand handler; zero or negative widens it through the shrink handler.
        /// </summary>
        private void Control_MouseWheel(object sender, MouseEventArgs e)
        {
            C_ChartToolTip.RemoveToolTip();
            if (e.Delta > 0)
            {
                ExpandViewButton_Click(sender, e);
            }
            else
            {
                ShrinkViewButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Gives the chart host the focus once the form is loaded.
        /// </summary>
        private void C_ChartForm_Load(object sender, EventArgs e)
        {
            m_ChartPanel.Focus();
        }

        /// <summary>
        /// Clipboard errors are ignored; without a selected security the action only beeps.
        /// </summary>
        private void m_CopyNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mp_Security != null)
            {
                try
                {
                    System.Windows.Forms.Clipboard.SetText(mp_Security.GetSecurity().Name);
                }
                catch (Exception )
                {
                }
            }
            else
            {
                Interaction.Beep();
            }
        }

        /// <summary>
        /// Same as copying the name, but puts the symbol on the clipboard.
        /// </summary>
        private void m_CopySymbolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mp_Security != null)
            {
                try
                {
                    System.Windows.Forms.Clipboard.SetText(mp_Security.GetSecurity().Symbol);
                }
                catch (Exception )
                {
                }
            }
            else
            {
                Interaction.Beep();
            }
        }
    } // public class C_ChartForm : System.Windows.Forms.Form
}
