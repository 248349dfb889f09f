/*
 * Draws one pane of a price chart in a Windows Forms panel: quotes as bars or candlesticks,
 * indicators, signal markers, trade entry and exit lines, and axis labels along the bottom and
 * right edges. Each pass has two steps. PreparePainting takes the visible bar window from the
 * form's horizontal scroll bar, collects the value range and the log or linear choice from the
 * active runtime items, and lays out the chart rectangle and the axis bands. DrawContent then
 * draws every item through IndexToXPos and ValueToYPos. The form's PaintID links the two steps,
 * and the panel redraws its off-screen buffer only when that ID changes. The panel also builds
 * tooltip texts and per-item context menu entries, accepts dragged indicators and signals, and
 * shares a crosshair position with its form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Privibex.Resources;
using Privibex.Controls;

namespace Privibex
{
    /// <summary>
    /// Holds two views of its items. The original splitter props are the editable settings, and
    /// menu actions and drops write to them. The runtime props are what drawing, tooltips and
    /// scaling read.
    /// </summary>
    class C_ChartPanel : Panel
    {
        /// <summary>
        /// Factors that StepSize applies in turn to shrink a power-of-ten step. Starting from 10
        /// they give 10, 5, 1, 0.5, 0.1, so steps follow a 1-5-10 pattern within each decade.
        /// </summary>
        private double[] mul_faktoren = new double[] { 0.5, 0.2 };
        /// <summary>
        /// Font used for day numbers, month names, item names and most labels. Dispose(true)
        /// disposes it and sets it to null, so nothing may read RegularFont after disposal.
        /// </summary>
        private System.Drawing.Font m_Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Exposed through SmallFont and disposed together with m_Font.
        /// </summary>
        private System.Drawing.Font m_SmallFont = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// Pixel width held back to the right of the chart for the y-axis labels when
        /// PreparePainting first sizes ChartRect. DrawCandlesticks also uses it to work out candle
        /// width. DrawContent later replaces the chart width using the width the form's
        /// PreparePainting returns.
        /// </summary>
        private const int mi_Y_AxisLabelingWidth = 50;

        /// <summary>
        /// The constructor registers this panel with these props through SetChartView(this), and
        /// ChartPanel_Disposed undoes that registration.
        /// </summary>
        private C_ChartAdjustmentsSplitterProps m_OrigChartProps = null;        // Eigenschaften
        /// <summary>
        /// PropertiesMenuItem_Click and ItemPropertiesMenuItem_Click read this list by the same
        /// index as the original adjustments list. The i-th runtime item must therefore belong to
        /// the i-th original item.
        /// </summary>
        private C_RuntimeChartAdjustmentsSplitterProps mr_ChartProps = null;    // referenziert das Arbeitshandelssystem
        private C_ChartForm mr_ChartForm = null;
        /// <summary>
        /// Data area of the pane. PreparePainting sets it to the client area less a 2-pixel margin
        /// at top and bottom. Calc_X_AxisLabels then reduces its height by the x-axis band, and
        /// DrawContent resets its width.
        /// </summary>
        private System.Drawing.Rectangle m_ChartRect = new System.Drawing.Rectangle();
        /// <summary>
        /// The first visible bar index, or -1 while no window has been set. Tooltip and
        /// context-menu code bail out while it is negative.
        /// </summary>
        private int mi_StartIndex = -1;
        private int mi_EndIndex = -1;
        /// <summary>
        /// The number of visible bars, EndIndex - StartIndex + 1. For example, indices 100..199
        /// give 100. IndexToXPos and Calc_X_AxisLabels divide by it, so it must be set before any
        /// mapping.
        /// </summary>
        private int mi_IndexRange = 0;
        /// <summary>
        /// Length in pixels of the short ticks in the x-axis band.
        /// </summary>
        private int mi_LineHeight = 5;
        /// <summary>
        /// Height of one text row in pixels. It sets the height of the x-axis bands, the number of
        /// y-label slots (ChartRect.Height / mi_TextHeight) and the vertical offset of labels.
        /// </summary>
        private int mi_TextHeight = 12 + 2;
        /// <summary>
        /// Starts inverted (minimum at double.MaxValue, maximum at double.MinValue) so the first
        /// UpdateMinMax call replaces both. Min greater than max after collection means no item
        /// supplied a range, and DrawContent stops on that condition.
        /// </summary>
        private double md_MinQuote = double.MaxValue;
        private double md_MaxQuote = double.MinValue;
        /// <summary>
        /// Set from outside through SetDrawX_AxisLabeling. While false, Calc_X_AxisLabels reserves
        /// no band and X_AxisLabeling draws nothing.
        /// </summary>
        private bool mb_DrawX_AxisLabeling = false;
        /// <summary>
        /// Height of the x-axis band below ChartRect: 0, one text row, a text row plus a tick, or
        /// two text rows. X_AxisLabeling draws a middle separator only in the two-row case.
        /// </summary>
        private int mi_X_AxisLabelingHeight = 0;
        /// <summary>
        /// Height of the month and year boundary lines that DrawMonthDown draws upward from the
        /// bottom edge.
        /// </summary>
        private int mi_MonthLineHeight = 0;
        /// <summary>
        /// PreparePainting copies it from each valid quotes item in turn, so the last one wins. If
        /// there is no valid quotes item, it comes from the first active indicator.
        /// </summary>
        private bool mb_LogScale = true;        // Wert ist bedeutungslos, wenn md_MinQuote <= 0

        /// <summary>
        /// Shared stock pen and brush. They are not created here, so Dispose leaves them alone.
        /// </summary>
        private System.Drawing.Pen m_ActivePen = System.Drawing.Pens.Black;
        private System.Drawing.Brush m_ActiveBrush = System.Drawing.Brushes.Black;
        /// <summary>
        /// Light background that DrawContent fills behind item names so they stay readable over the
        /// plot. Dispose(true) disposes it.
        /// </summary>
        private System.Drawing.Brush m_LightBlueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(240, 240, 255));
        /// <summary>
        /// Compared with mr_ChartForm.PaintID. An equal value makes PreparePainting return its
        /// cached width, and OnPaint reuses the buffered bitmap.
        /// </summary>
        private int mi_PaintID = -1;    // Zeitstempel der letzten Signalanzeige

        /// <summary>
        /// Flags chosen by Calc_X_AxisLabels and passed to X_AxisLabeling. It is reset to Nothing
        /// at each preparation.
        /// </summary>
        private E_X_AxisLabeling me_X_AxisLabels = E_X_AxisLabeling.Nothing;
        /// <summary>
        /// The width PreparePainting returns. It comes from the y-axis labeler, and the cached
        /// value is returned again while the PaintID is unchanged.
        /// </summary>
        private int mi_X_AxisLabelsWidth = 0;
        /// <summary>
        /// Created anew by each full PreparePainting. DrawContent calls Y_AxisLabeling on it only
        /// after checking that the value range is not inverted; every early return in
        /// PreparePainting leaves the range inverted.
        /// </summary>
        private C_Y_AxisLabeler mp_Y_AxisLabeler = null;
        /// <summary>
        /// Once true, PostRelinkAndUpdateChartView stops forwarding further requests to the form.
        /// </summary>
        private bool mb_RelinkAndUpdatChartViewPosted = false;
        /// <summary>
        /// A non-zero change ID equal to this value makes PostRelinkAndUpdateChartView return at
        /// once.
        /// </summary>
        private int mi_LastTradingSystemItemChangedID = 0;
        /// <summary>
        /// Both drag cursors are loaded the first time an indicator is dragged over the panel and
        /// are then reused.
        /// </summary>
        private System.Windows.Forms.Cursor m_AddIndicatorCursor = null;
        private System.Windows.Forms.Cursor m_AddChartPanelCursor = null;
        private System.Drawing.Point m_OldMousePosition = System.Drawing.Point.Empty;

        /// <summary>
        /// Copied from the global properties in the constructor and in UpdateCursor. While true,
        /// the system cursor is replaced and OnPaint draws crosshair lines.
        /// </summary>
        private bool mb_UseCrosshairCursor = false;
        /// <summary>
        /// Off-screen image of the full chart. OnPaint rebuilds it only when the PaintID changes
        /// and otherwise copies it to the screen. It is disposed whenever a different Graphics is
        /// prepared, or when the panel is disposed.
        /// </summary>
        private System.Drawing.BufferedGraphics mp_BufferedGraphics = null;

        /// <summary>
        /// Wires menu, mouse and drag handlers and registers this panel with its original props.
        /// The panel holds references to both prop sets and the form but does not create them.
        /// </summary>
        public C_ChartPanel(C_RuntimeChartAdjustmentsSplitterProps rChartProps_, C_ChartAdjustmentsSplitterProps rOrigChartProps_, C_ChartForm rChartForm_)
        {
            // Must run first, because it creates the menu items and the ContextMenuStrip that the
            // following lines attach handlers to.
            InitializeComponent();

            m_PropertiesToolStripMenuItem.Click += new EventHandler(PropertiesMenuItem_Click);
            m_TradingSystemToolStripMenuItem.Click += new EventHandler(TradingSystemMenuItem_Click);
            m_DeleteToolStripMenuItem.Click += new EventHandler(DeleteMenuItem_Click);
            m_DrawQuotesToolStripMenuItem.Click += new EventHandler(DrawQuotesMenuItem_Click);
            m_DrawEnterLeftToolStripMenuItem.Click += new EventHandler(DrawEnterLeftMenuItem_Click);
            m_DrawEnterCenterToolStripMenuItem.Click += new EventHandler(DrawEnterCenterMenuItem_Click);
            m_DrawEnterRightToolStripMenuItem.Click += new EventHandler(DrawEnterRightMenuItem_Click);
            m_DrawEnterNotToolStripMenuItem.Click += new EventHandler(DrawEnterNotMenuItem_Click);
            m_CrosshairCursorToolStripMenuItem.Click += CrosshairCursor_Click;

            m_OrigChartProps = rOrigChartProps_;
            mr_ChartProps = rChartProps_;
            // Registers this panel as the view of its original props. The Disposed handler
            // attached below sets this back to null.
            m_OrigChartProps.SetChartView(this);
            mr_ChartForm = rChartForm_;
            BackColor = System.Drawing.Color.White;

            // Drag and Drop erlauben
            AllowDrop = true;

            // When the crosshair is enabled, the normal pointer is replaced by a resource cursor,
            // and OnPaint draws the crosshair lines instead.
            mb_UseCrosshairCursor = C_Properties.GetProperties().CorsshairCursor;
            if (mb_UseCrosshairCursor)
                Cursor = C_RM.GetCursor("IDC_EMPTY");

            Disposed += new EventHandler(ChartPanel_Disposed);
            // A second Opening handler, besides m_ContextMenuStrip_Opening from
            // InitializeComponent. This one sets enabled and checked states; the other adds
            // per-item entries.
            ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);

            DragOver += new System.Windows.Forms.DragEventHandler(this.On_DragOver);
            DragDrop += new System.Windows.Forms.DragEventHandler(this.On_DragDrop);
            DragLeave += new System.EventHandler(this.On_DragLeave);

            // Registers the new panel with C_ChartToolTip.
            C_ChartToolTip.ChartPanelCreated(this);
            MouseMove += new System.Windows.Forms.MouseEventHandler(C_ChartPanel_MouseMove);
            MouseLeave += new EventHandler(C_ChartPanel_MouseLeave);
        }

        /// <summary>
        /// Brings the fixed menu items into line with the current state before the menu shows.
        /// Delete is enabled only while the form has more than one pane, so the last pane cannot be
        /// removed. The quotes item shows a check mark when quotes are drawn and an image
        /// otherwise.
        /// </summary>
        void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            m_DeleteToolStripMenuItem.Enabled = (mr_ChartForm.GetOrigChartProperties().Count > 1);
            if (IsDrawQuotesEnabled())
            {
                m_DrawQuotesToolStripMenuItem.Image = null;
                m_DrawQuotesToolStripMenuItem.Checked = true;
            }
            else
            {
                m_DrawQuotesToolStripMenuItem.Image = global::Privibex.Eusdoni.Quotes;
                m_DrawQuotesToolStripMenuItem.Checked = false;
            }
            // All four trade-position items are cleared first, so that at most the one matching
            // GetShowTrade ends up checked.
            m_DrawEnterLeftToolStripMenuItem.Checked = false;
            m_DrawEnterCenterToolStripMenuItem.Checked = false;
            m_DrawEnterRightToolStripMenuItem.Checked = false;
            m_DrawEnterNotToolStripMenuItem.Checked = false;
            m_CrosshairCursorToolStripMenuItem.Checked = mb_UseCrosshairCursor;
            switch (mr_ChartForm.GetOrigChartProperties().GetShowTrade())
            {
                case E_ShowTrade.Trade_Left:
                    m_DrawEnterLeftToolStripMenuItem.Checked = true;
                    break;
                case E_ShowTrade.Trade_Center:
                    m_DrawEnterCenterToolStripMenuItem.Checked = true;
                    break;
                case E_ShowTrade.Trade_Right:
                    m_DrawEnterRightToolStripMenuItem.Checked = true;
                    break;
                case E_ShowTrade.Trade_ShowNot:
                    m_DrawEnterNotToolStripMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Re-reads the global crosshair setting and sets the cursor to match.
        /// CrosshairCursor_Click reaches this method by calling UpdateCursor on every chart form
        /// after toggling the setting.
        /// </summary>
        internal void UpdateCursor()
        {
            mb_UseCrosshairCursor = C_Properties.GetProperties().CorsshairCursor;
            if (mb_UseCrosshairCursor)
                Cursor = C_RM.GetCursor("IDC_EMPTY");
            else
                Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clearing the form's hovered panel makes every pane's OnPaint skip the crosshair.
        /// InvalidatePanels then repaints all panes so the lines disappear.
        /// </summary>
        void C_ChartPanel_MouseLeave(object sender, EventArgs e)
        {
            if (mb_UseCrosshairCursor)
            {
                Cursor = Cursors.Default;
                mr_ChartForm.mp_MouseOverChartPanel = null;
                mr_ChartForm.InvalidatePanels();
            }
        }

        /// <summary>
        /// Restores the cursor that MouseLeave set back to the default.
        /// </summary>
        void C_ChartPanel_MouseEnter(object sender, EventArgs e)
        {
            if (mb_UseCrosshairCursor)
                Cursor = C_RM.GetCursor("IDC_EMPTY");
        }

        /// <summary>
        /// Stores this panel and the mouse position on the form and repaints all panes. The hovered
        /// pane draws both crosshair lines; the others draw only the vertical line at the same X,
        /// so the time position lines up across panes.
        /// </summary>
        void C_ChartPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mb_UseCrosshairCursor)
            {
                mr_ChartForm.mp_MouseOverChartPanel = this;
                mr_ChartForm.CursorPos = e.Location;
                mr_ChartForm.InvalidatePanels();
            }
        }

        /// <summary>
        /// Releases the buffer whether or not disposing is true. The fonts, the brush and the
        /// designer components are released only when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            DisposeBufferedGraphics();
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                m_Font.Dispose();
                m_Font = null;
                m_SmallFont.Dispose();
                m_SmallFont = null;
                m_LightBlueBrush.Dispose();
            }
        }

        /// <summary>
        /// Safe to call repeatedly: the buffer is disposed once and the field is set to null. The
        /// next OnPaint then allocates a new buffer.
        /// </summary>
        internal void DisposeBufferedGraphics()
        {
            if (mp_BufferedGraphics != null)
            {
                mp_BufferedGraphics.Dispose();
                mp_BufferedGraphics = null;
            }
        }

        // adjustment-Properties
        public C_ChartAdjustmentsSplitterProps OrigChartProps { get { return m_OrigChartProps; } }
        // runtime-Properties gelten immer fürs Arbeitshandelssystem
        // sie existieren daher nicht für editierbare Dummies
        // damit generell auch nicht für Handelssystem Params
        public C_RuntimeChartAdjustmentsSplitterProps WorkChartProps { get { return mr_ChartProps; } }

        /// <summary>
        /// Range filled by PreparePainting. It is valid only after a preparation that found data,
        /// and MaxQuote is then greater than MinQuote.
        /// </summary>
        public double MaxQuote { get { return md_MaxQuote; } }
        public double MinQuote { get { return md_MinQuote; } }
        public bool LogScale { get { return mb_LogScale; } }
        public int TextHeight { get { return mi_TextHeight; } }
        public System.Drawing.Pen ActivePen { get { return m_ActivePen; } }
        public System.Drawing.Brush ActiveBrush { get { return m_ActiveBrush; } }
        public System.Drawing.Font RegularFont { get { return m_Font; } }
        public System.Drawing.Font SmallFont { get { return m_SmallFont; } }

        /// <summary>
        /// Maps a bar index to a pixel column using integer arithmetic, multiplying before
        /// dividing. Example: Left 0, Width 500, StartIndex 100, IndexRange 100, index 150 gives 0
        /// + 50 * 500 / 100 = 250. EndIndex lands one bar width before the right edge.
        /// </summary>
        public int IndexToXPos(int iIndex_)
        {
            return ChartRect.Left + (iIndex_ - StartIndex) * ChartRect.Width / IndexRange;
        }

        /// <summary>
        /// Inverse of IndexToXPos in floating point. With the numbers above, x = 253 gives 100 *
        /// 253 / 500 + 100 = 150.6, and callers round with +0.5, giving 151.
        /// </summary>
        public double XPosToIndex(int iXPos_)
        {
            return (double)IndexRange * (iXPos_ - ChartRect.Left) / ChartRect.Width + StartIndex;
        }

        /// <summary>
        /// Uses the panel's own value range, as quotes, signals and axis labels do.
        /// </summary>
        public int ValueToYPos(double dValue_, bool bLogarithic_)
        {
            return ValueToYPos(dValue_, md_MinQuote, md_MaxQuote, bLogarithic_);
        }

        /// <summary>
        /// Maps a value to a pixel row, with larger values higher. Values above max are clamped to
        /// Top and values below min to Bottom. Log example: min 10, max 1000, height 200, bottom
        /// 202; value 100 is half of the log span, so the result is 202 - 100 = 102. Linear
        /// example: min 0, max 100, value 25, height 200 gives Bottom - 50. The log branch needs
        /// dMin_ greater than 0.
        /// </summary>
        public int ValueToYPos(double dValue_, double dMin_, double dMax_, bool bLogarithic_)
        {
            if (dValue_ > dMax_)
                return ChartRect.Top;
            if (dValue_ < dMin_)
                return ChartRect.Bottom;
            if (bLogarithic_)
                return ChartRect.Bottom - (int)((Math.Log10(dValue_) - Math.Log10(dMin_)) * ChartRect.Height / (Math.Log10(dMax_) - Math.Log10(dMin_)));
            else
                return ChartRect.Bottom - (int)((dValue_ - dMin_) * ChartRect.Height / (dMax_ - dMin_));
        }

        public C_ChartForm ChartForm { get { return mr_ChartForm; } }

        /// <summary>
        /// Called from outside the panel. It affects the next preparation, where Calc_X_AxisLabels
        /// reserves or drops the band.
        /// </summary>
        public void SetDrawX_AxisLabeling(bool bDraw_) 
        {
            mb_DrawX_AxisLabeling = bDraw_; 
        }

        public System.Drawing.Rectangle ChartRect { get { return m_ChartRect; } }
        public int StartIndex { get { return mi_StartIndex; } }
        public int EndIndex { get { return mi_EndIndex; } }

        /// <summary>
        /// Keeps IndexRange consistent with the two indices. Example: 100 and 199 give 100. Equal
        /// indices give 1.
        /// </summary>
        public void SetStartAndEndIndex(int iStartIndex_, int iEndIndex_)
        {
            mi_StartIndex = iStartIndex_;
            mi_EndIndex = iEndIndex_;
            mi_IndexRange = mi_EndIndex - mi_StartIndex + 1;
        }

        public int IndexRange { get { return mi_IndexRange; } }

        public double GetMinQuote() { return md_MinQuote; }
        public double GetMaxQuote() { return md_MaxQuote; }

        /// <summary>
        /// Requests a relink and update from the form. A non-zero ID equal to the last handled one
        /// is ignored. Otherwise the request is forwarded only if none is pending, so repeated
        /// calls reach the form once while the flag stays set.
        /// </summary>
        public void PostRelinkAndUpdateChartView(int iChangedID_)
        {
            if ((iChangedID_ != 0) && (iChangedID_ == mi_LastTradingSystemItemChangedID))
                return;
            if (mb_RelinkAndUpdatChartViewPosted == false)
            {
                mb_RelinkAndUpdatChartViewPosted = true;
                mr_ChartForm.RelinkAndUpdateChartView(iChangedID_);
            }
        }

        /// <summary>
        /// Fills ToolTipTexte_ with the lines for a mouse point. It returns early unless the data
        /// is updated, quotes exist, the window is set, the range is valid and the chart has
        /// height. Each runtime item appends its own text, and trade actions at the point come
        /// next. A date line is put first, and the list is capped.
        /// </summary>
        public void GetToolTipTextList(System.Drawing.Point thePoint_, List<string> ToolTipTexte_)
        {
            if (mr_ChartForm.DataUpdated == false)
                return;

            C_IndicatorValues closeIndicatorValues = mr_ChartForm.GetQuotes().CloseArray;
            if (closeIndicatorValues.Length == 0)
                return;

            if ((StartIndex < 0) || (EndIndex < StartIndex))
                return;

            if (md_MinQuote >= md_MaxQuote)
                return;

            if (ChartRect.Height <= 0)
                return;

            // Shared counter that the runtime items update through ref while appending their
            // texts.
            int iOrigineeCount = 0;
            for (int i = 0; i < mr_ChartProps.Count; i++)
            {
                C_RuntimeChartAdjustments rChartAdjustments = mr_ChartProps[i];
                rChartAdjustments.AppendToolTipText(this, thePoint_, ToolTipTexte_, ref iOrigineeCount);
            }

            // Rounds to the nearest bar. Points outside the visible window get no trade or date
            // lines, but the item texts already appended stay.
            int iIndex = (int)(XPosToIndex(thePoint_.X) + 0.5);
            if ((iIndex < StartIndex) || (iIndex > EndIndex))
                return;

            C_DateArray dateArray = mr_ChartForm.GetQuotes().DateArray;

            // Trade actions are listed only when the mouse is within 1 pixel of a bar column.
            if (Math.Abs(thePoint_.X - IndexToXPos(iIndex)) <= 1)
            {
                int iRefDate = dateArray[iIndex];
                List<C_TradingAction> tradingActions = mr_ChartForm.GetSecurity().GetTradingActions();
                foreach (C_TradingAction tradingAction in tradingActions)
                {
                    // Each action's signal date is looked up in the date array. Actions whose date
                    // is not a bar are skipped.
                    int iIndexS = dateArray.IndexOf(tradingAction.GetSignal().Date);
                    if (iIndexS >= 0)
                    {
                        int i = IndexToXPos(iIndexS);
                        // Stops at the first action drawn to the right of the point. This gives
                        // the full set of matches only when the actions come in ascending date
                        // order.
                        if (i > thePoint_.X + 1)
                            break;
                        if (i >= thePoint_.X - 1)
                            AddSignalToToolTipTextList(tradingAction, iRefDate, ToolTipTexte_);
                    }
                }
            }

            // The date of the hovered bar goes first, and only when some line was added. Example:
            // with no items and no trades at the point, the list stays empty and no tooltip text
            // results.
            if ((ToolTipTexte_.Count > 0) && (iIndex >= 0) && (iIndex < dateArray.Length))
            {
                DateTime dTime = C_Date.Int2DateTime(dateArray[iIndex]);
                ToolTipTexte_.Insert(0, dTime.ToString(C_RM.GetString("IDS_DATE_FORMAT")));
            }
            // Caps the list at 15 entries, the date included, and adds "..." as a 16th to show
            // that lines were dropped. Example: 20 entries become the first 15 plus "...".
            if (ToolTipTexte_.Count > 15)
            {
                ToolTipTexte_.RemoveRange(15, ToolTipTexte_.Count - 15);
                ToolTipTexte_.Add("...");
            }
        }

        /// <summary>
        /// Adds the signal name, prefixed with the signal's own date when that differs from the
        /// hovered bar's date, since signals up to a pixel away can share a column. EnterLong and
        /// EnterShort then add the quote formatted with "#,0.00". CloseLong and CloseShort add the
        /// profit percent. Other signal kinds add only the name.
        /// </summary>
        public void AddSignalToToolTipTextList(C_TradingAction TradingAction_, int iRefDate_, List<string> ToolTipTexte_)
        {
            if (iRefDate_ != TradingAction_.GetSignal().Date)
            {
                DateTime d = C_Date.Int2DateTime(TradingAction_.GetSignal().Date);
                ToolTipTexte_.Add(string.Format("{0} {1}", d.ToString(C_RM.GetString("IDS_DATE_FORMAT")), C_TradingSignal.GetTradingSignalName(TradingAction_.GetSignal().TradingSignal)));
            }
            else
            {
                ToolTipTexte_.Add(C_TradingSignal.GetTradingSignalName(TradingAction_.GetSignal().TradingSignal));
            }

            switch (TradingAction_.GetSignal().TradingSignal)
            {
                case E_TradingSignal.EnterLong:
                case E_TradingSignal.EnterShort:
                    ToolTipTexte_.Add(C_RM.Format("IDS_QUOTE_FORMAT", TradingAction_.GetSignal().Quote.ToString("#,0.00")));
                    break;
                case E_TradingSignal.CloseLong:
                case E_TradingSignal.CloseShort:
                    ToolTipTexte_.Add(C_RM.Format("IDS_PROFIT_PERCENT_FORMAT", TradingAction_.ProfitPercent));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws a tick and the day number for every visible bar along the top of the x-axis band.
        /// The first bar of each week gets a full-row tick. A week starts on a Monday, or on any
        /// bar whose weekday number is lower than the previous bar's, for example a Tuesday after a
        /// Friday when Monday has no bar.
        /// </summary>
        private void DrawDaysLongOnTop(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            System.Drawing.Rectangle clientRect = ClientRectangle;
            // Sunday is weekday 0, so no first bar compares as lower. The first bar gets a long
            // tick only if it is a Monday.
            System.DayOfWeek lastDayOfWeek = System.DayOfWeek.Sunday;

            for (int i = StartIndex; i <= EndIndex; i++)
            {
                DateTime date = C_Date.Int2DateTime(dateArray[i]);
                int xPos = IndexToXPos(i);
                int y = clientRect.Bottom - mi_X_AxisLabelingHeight;
                if ((date.DayOfWeek == DayOfWeek.Monday) || ((int)date.DayOfWeek < (int)lastDayOfWeek))
                {
                    pDC_.DrawLine(m_ActivePen, xPos, y, xPos, y + mi_TextHeight);
                }
                else
                {
                    pDC_.DrawLine(m_ActivePen, xPos, y, xPos, y + mi_LineHeight);
                }
                string sText = date.Day.ToString();
                pDC_.DrawString(sText, m_Font, ActiveBrush, xPos + 2, y + 1);
                lastDayOfWeek = date.DayOfWeek;
            }
        }

        /// <summary>
        /// Uses the same week test as DrawDaysLongOnTop. The day number is drawn only at week
        /// starts, and other bars get a short tick only, for views too narrow for a number per bar.
        /// </summary>
        private void DrawDaysShortOnTop(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            System.Drawing.Rectangle clientRect = ClientRectangle;
            System.DayOfWeek lastDayOfWeek = System.DayOfWeek.Sunday;

            for (int i = StartIndex; i <= EndIndex; i++)
            {
                DateTime date = C_Date.Int2DateTime(dateArray[i]);
                int xPos = IndexToXPos(i);
                int y = clientRect.Bottom - mi_X_AxisLabelingHeight;
                if ((date.DayOfWeek == DayOfWeek.Monday) || ((int)date.DayOfWeek < (int)lastDayOfWeek))
                {
                    pDC_.DrawLine(m_ActivePen, xPos, y, xPos, y + mi_TextHeight);
                    string sText = date.Day.ToString();
                    pDC_.DrawString(sText, RegularFont, ActiveBrush, xPos + 2, y + 1);
                }
                else
                {
                    pDC_.DrawLine(m_ActivePen, xPos, y, xPos, y + mi_LineHeight);
                }
                lastDayOfWeek = date.DayOfWeek;
            }
        }

        /// <summary>
        /// Walks Mondays from the first visible date. FindEqualOrGreater maps each Monday to the
        /// first bar on or after it, and the walk stops when there is no such bar or it lies past
        /// the visible end. The label is the Monday's day of month. minXPos holds the right end of
        /// the last label, and a label that would start inside it is skipped.
        /// </summary>
        private void DrawWeeksLongOnTop(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            int iStart = dateArray[StartIndex];
            int iEnd = dateArray[EndIndex];
            System.Drawing.Rectangle clientRect = ClientRectangle;
            System.DateTime date = C_Date.Int2DateTime(iStart);

            // Moves forward to the first Monday on or after the start date. Example: a Wednesday
            // start moves ahead five days.
            while (date.DayOfWeek != System.DayOfWeek.Monday)
                date = date.AddDays(1);

            int minXPos = 0;
            for (;;)
            {
                int iIndex = dateArray.FindEqualOrGreater(C_Date.DateTime2int(date));
                if (iIndex < 0)
                    break;
                if (dateArray[iIndex] > iEnd)
                    break;
                int xPos = IndexToXPos(iIndex);
                int fromY = clientRect.Bottom - mi_X_AxisLabelingHeight + mi_TextHeight;
                int toY = clientRect.Bottom - mi_X_AxisLabelingHeight;
                pDC_.DrawLine(m_ActivePen, xPos, fromY, xPos, toY);
                string sText = date.Day.ToString();
                // When a gap in the data spans several Mondays, consecutive lookups return the
                // same bar. This check then stops the label being drawn twice at that column.
                if (minXPos < xPos + 2)
                    pDC_.DrawString(sText, RegularFont, ActiveBrush, xPos + 2, toY + 1);
                minXPos = xPos + (int)(pDC_.MeasureString(sText, RegularFont).Width);
                date = date.AddDays(7);
            }
        }

        /// <summary>
        /// Like DrawWeeksLongOnTop, but draws only a short tick at the first bar of each week, with
        /// no label.
        /// </summary>
        private void DrawWeeksShortOnTop(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            int iStart = dateArray[StartIndex];
            int iEnd = dateArray[EndIndex];
            System.Drawing.Rectangle clientRect = ClientRectangle;
            System.DateTime date = C_Date.Int2DateTime(iStart);

            while (date.DayOfWeek != System.DayOfWeek.Monday)
                date = date.AddDays(1);

            for (;;)
            {
                int iIndex = dateArray.FindEqualOrGreater(C_Date.DateTime2int(date));
                if (iIndex < 0)
                    break;
                if (dateArray[iIndex] > iEnd)
                    break;
                int xPos = IndexToXPos(iIndex);
                int fromY = clientRect.Bottom - mi_X_AxisLabelingHeight + mi_LineHeight;
                int toY = clientRect.Bottom - mi_X_AxisLabelingHeight;
                pDC_.DrawLine(m_ActivePen, xPos, fromY, xPos, toY);
                date = date.AddDays(7);
            }
        }

        /// <summary>
        /// Draws a short tick at the first bar of each month within the visible dates.
        /// </summary>
        private void DrawMonthsShortOnTop(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            int iStart = dateArray[StartIndex];
            int iEnd = dateArray[EndIndex];
            System.Drawing.Rectangle clientRect = ClientRectangle;
            int iYear = C_Date.GetYear(iStart);
            int iMonth = C_Date.GetMonth(iStart);

            // A start that is not the 1st begins with the next month. Example: a start of 15
            // December 2020 begins with January 2021.
            if (C_Date.GetDay(iStart) != 1)
            {
                ++iMonth;
                if (iMonth > 12)
                {
                    iMonth = 1;
                    ++iYear;
                }
            }

            for (;;)
            {
                int iIndex = dateArray.FindEqualOrGreater(C_Date.YearMonthDay2int(iYear, iMonth, 1));
                if (iIndex < 0)
                    break;
                if (dateArray[iIndex] > iEnd)
                    break;
                int xPos = IndexToXPos(iIndex);
                int fromY = clientRect.Bottom - mi_X_AxisLabelingHeight + mi_LineHeight;
                int toY = clientRect.Bottom - mi_X_AxisLabelingHeight;
                pDC_.DrawLine(m_ActivePen, xPos, fromY, xPos, toY);

                ++iMonth;
                if (iMonth > 12)
                {
                    iMonth = 1;
                    ++iYear;
                }
            }
        }

        /// <summary>
        /// Draws the full first visible date at the bottom left and the last at the bottom right.
        /// The end date is drawn only if it does not overlap the start label. Between them, each
        /// year boundary gets a line across the band and its year number, where it clears both
        /// labels.
        /// </summary>
        private void DrawYearsDown(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            int iStart = dateArray[StartIndex];
            int iEnd = dateArray[EndIndex];
            System.Drawing.Rectangle clientRect = ClientRectangle;
            int iYear = C_Date.GetYear(iStart);

            // Begins with the following year unless the first visible date is 1 January. Example:
            // a start of 5 March 2019 gives 2020 as the first boundary.
            if ((C_Date.GetMonth(iStart) != 1) || (C_Date.GetDay(iStart) != 1))
                ++iYear;

            int minTextXPos = IndexToXPos(StartIndex);
            DateTime dTime = C_Date.Int2DateTime(iStart);
            string sText = dTime.ToString(C_RM.GetString("IDS_DATE_FORMAT"));
            pDC_.DrawString(sText, RegularFont, ActiveBrush, minTextXPos, clientRect.Bottom - mi_TextHeight + 1);
            // From here on, minTextXPos is the first column free of the start label, including a
            // 2-pixel gap.
            minTextXPos += 2 + (int)(pDC_.MeasureString(sText, RegularFont).Width);

            int maxTextXPos = IndexToXPos(EndIndex);
            dTime = C_Date.Int2DateTime(iEnd);
            sText = dTime.ToString(C_RM.GetString("IDS_DATE_FORMAT"));
            // maxTextXPos becomes the left edge of the end-date label. Year labels whose text
            // would run past it stop the loop.
            maxTextXPos -= (int)(pDC_.MeasureString(sText, RegularFont).Width);
            if (maxTextXPos >= minTextXPos)
                pDC_.DrawString(sText, RegularFont, ActiveBrush, maxTextXPos, clientRect.Bottom - mi_TextHeight + 1);
            maxTextXPos -= 2;

            for (;;)
            {
                int iIndex = dateArray.FindEqualOrGreater(C_Date.YearMonthDay2int(iYear, 1, 1));
                if (iIndex < 0)
                    break;
                if (dateArray[iIndex] > iEnd)
                    break;

                int xPos = IndexToXPos(iIndex);
                if (xPos >= minTextXPos)
                {
                    sText = iYear.ToString();
                    if (xPos + pDC_.MeasureString(sText, RegularFont).Width > maxTextXPos)
                        break;
                    int fromY = clientRect.Bottom;
                    int toY = clientRect.Bottom - mi_X_AxisLabelingHeight;
                    pDC_.DrawLine(m_ActivePen, xPos, fromY, xPos, toY);
                    pDC_.DrawString(sText, RegularFont, ActiveBrush, xPos + 2, clientRect.Bottom - mi_TextHeight + 1);
                }
                ++iYear;
            }
        }

        /// <summary>
        /// Writes the start and end dates at the bottom corners. It then labels each month span in
        /// the bottom row at the span's left boundary. A span is drawn only once the next month's
        /// start is known, so the last, partial span gets no label.
        /// </summary>
        private void DrawMonthDown(System.Drawing.Graphics pDC_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            int iStart = dateArray[StartIndex];
            int iEnd = dateArray[EndIndex];
            System.Drawing.Rectangle clientRect = ClientRectangle;
            int iYear = C_Date.GetYear(iStart);
            int iMonth = C_Date.GetMonth(iStart);

            if (C_Date.GetDay(iStart) != 1)
            {
                ++iMonth;
                if (iMonth > 12)
                {
                    iMonth = 1;
                    ++iYear;
                }
            }

            // fromXPos and iFirstMonth describe the span waiting for a label. -1 means no month
            // start has been found yet.
            int fromXPos = -1;
            int iFirstMonth = 0;
            int fromY = clientRect.Bottom;
            int toY = clientRect.Bottom - mi_MonthLineHeight;
            DateTime d = C_Date.Int2DateTime(iStart);
            string sText = d.ToString(C_RM.GetString("IDS_DATE_FORMAT"));
            int minTextXPos = IndexToXPos(StartIndex);
            pDC_.DrawString(sText, RegularFont, ActiveBrush, minTextXPos, clientRect.Bottom - mi_TextHeight + 1);
            minTextXPos += 2 + (int)(pDC_.MeasureString(sText, RegularFont).Width);
            d = C_Date.Int2DateTime(iEnd);
            sText = d.ToString(C_RM.GetString("IDS_DATE_FORMAT"));
            int maxTextXPos = IndexToXPos(EndIndex);
            maxTextXPos -= (int)(pDC_.MeasureString(sText, RegularFont).Width);
            if (maxTextXPos >= minTextXPos)
                pDC_.DrawString(sText, RegularFont, ActiveBrush, maxTextXPos, clientRect.Bottom - mi_TextHeight + 1);
            maxTextXPos -= 2;
            for (;;)
            {
                int iIndex = dateArray.FindEqualOrGreater(C_Date.YearMonthDay2int(iYear, iMonth, 1));
                if (iIndex < 0)
                    break;
                if (dateArray[iIndex] > iEnd)
                    break;

                int xPos = IndexToXPos(iIndex);
                if (fromXPos == -1)
                {
                    iFirstMonth = iMonth;
                    fromXPos = xPos;
                }
                else
                {
                    // January spans show the year; other months show the full name, then the
                    // three-letter name, then the first letter, whichever fits with 4 pixels to
                    // spare. Names follow the current culture. Example: a 60-pixel span whose full
                    // name needs 62 pixels falls back to the three-letter name.
                    sText = "";
                    if (iFirstMonth == 1)
                    {
                        sText = iYear.ToString();
                        System.Drawing.SizeF size = pDC_.MeasureString(sText, m_Font);
                        if (size.Width > xPos - fromXPos - 4)
                            sText = "";
                    }
                    else
                    {
                        d = new DateTime(iYear, iFirstMonth, 1);
                        sText = d.ToString("MMMM");
                        System.Drawing.SizeF size = pDC_.MeasureString(sText, m_Font);
                        if (size.Width > xPos - fromXPos - 4)
                            sText = d.ToString("MMM");
                        size = pDC_.MeasureString(sText, m_Font);
                        if (size.Width > xPos - fromXPos - 4)
                            sText = sText.Substring(0, 1);
                    }
                    // A year label that did not fit leaves the span open, so the year waits until
                    // a later month start gives enough room. Example: year text 30 pixels wide
                    // with months 20 pixels apart. January to February leaves 16, too small;
                    // January to March leaves 36, so the year is drawn at January and February
                    // gets no label.
                    if (sText.Length > 0)
                    {
                        if (fromXPos + pDC_.MeasureString(sText, RegularFont).Width > maxTextXPos)
                            break;
                        // Boundaries that would cross the start-date label get no line or text,
                        // but the loop still moves past them.
                        if (fromXPos >= minTextXPos)
                        {
                            pDC_.DrawLine(m_ActivePen, fromXPos, fromY, fromXPos, toY);
                            pDC_.DrawString(sText, RegularFont, ActiveBrush, fromXPos + 2, fromY - mi_TextHeight + 1);
                        }
                        iFirstMonth = iMonth;
                        fromXPos = xPos;
                    }
                }

                ++iMonth;
                if (iMonth > 12)
                {
                    iMonth = 1;
                    ++iYear;
                }
            }
        }

        /// <summary>
        /// Runs every drawer whose flag is set, so a top-row and a bottom-row layout can combine.
        /// It then draws the band's top border and, for two-row bands, the line between the rows.
        /// </summary>
        private void X_AxisLabeling(System.Drawing.Graphics pDC_, E_X_AxisLabeling eX_AxisLabels_)
        {
            if (mb_DrawX_AxisLabeling == false)
                return;

            if ((eX_AxisLabels_ & E_X_AxisLabeling.DaysLongOnTop) == E_X_AxisLabeling.DaysLongOnTop)
                DrawDaysLongOnTop(pDC_);
            if ((eX_AxisLabels_ & E_X_AxisLabeling.DaysShortOnTop) == E_X_AxisLabeling.DaysShortOnTop)
                DrawDaysShortOnTop(pDC_);
            if ((eX_AxisLabels_ & E_X_AxisLabeling.WeeksLongOnTop) == E_X_AxisLabeling.WeeksLongOnTop)
                DrawWeeksLongOnTop(pDC_);
            if ((eX_AxisLabels_ & E_X_AxisLabeling.WeeksShortOnTop) == E_X_AxisLabeling.WeeksShortOnTop)
                DrawWeeksShortOnTop(pDC_);
            if ((eX_AxisLabels_ & E_X_AxisLabeling.MonthsShortOnTop) == E_X_AxisLabeling.MonthsShortOnTop)
                DrawMonthsShortOnTop(pDC_);
            if ((eX_AxisLabels_ & E_X_AxisLabeling.YearsDown) == E_X_AxisLabeling.YearsDown)
                DrawYearsDown(pDC_);
            if ((eX_AxisLabels_ & E_X_AxisLabeling.MonthsDown) == E_X_AxisLabeling.MonthsDown)
                DrawMonthDown(pDC_);

            System.Drawing.Rectangle clientRect = ClientRectangle;
            if (mi_X_AxisLabelingHeight == 2 * mi_TextHeight)
                pDC_.DrawLine(System.Drawing.Pens.Black, ChartRect.Left, clientRect.Bottom - mi_TextHeight, ChartRect.Right, clientRect.Bottom - mi_TextHeight);
            int baseLine = clientRect.Bottom - mi_X_AxisLabelingHeight;
            pDC_.DrawLine(System.Drawing.Pens.Black, ChartRect.Left, baseLine, ChartRect.Right, baseLine);
        }

        /// <summary>
        /// Picks a round value between |dMin_| and |dMax_| with as few significant digits as
        /// possible. It returns 0 when the range includes zero and negates the result when the
        /// range is negative. Example: 123.4 and 167.8 scale to 1.234 and 1.678. The first digits
        /// match, giving 1. Next come 2 and 6, giving 12, which rises to 13 to reach at least
        /// 123.4. Five lies between 3 and 6, so the value becomes 15, which scales back to 150.
        /// </summary>
        private double FindBestLog10Labeling(double dMin_, double dMax_)
        {
            if ((dMin_ <= 0) && (dMax_ >= 0))       // Wechsel des Vorzeichens
                return 0.0;

            double dAbsMin = Math.Abs(dMin_);
            double dAbsMax = Math.Abs(dMax_);
            // Orders the magnitudes so that the digit walk always starts from the smaller absolute
            // value.
            if (dAbsMin > dAbsMax)
            {
                dAbsMax = Math.Abs(dMin_);
                dAbsMin = Math.Abs(dMax_);
            }

            double dlog10Min = Math.Log10(dAbsMin);
            double dlog10Max = Math.Log10(dAbsMax);
            // Scales so that the smaller magnitude has exactly one digit before the decimal point.
            // For 123.4 the factor is 0.01.
            double d10Fak = Math.Pow(10, -Math.Floor(Math.Log10(dAbsMin)));
            double d1 = dAbsMin * d10Fak;
            double d2 = dAbsMax * d10Fak;
            double dRet = 0;
            // Compares up to 12 digit positions. If the two values agree on all of them, dMin_
            // itself is returned.
            for (int i = 0; i < 12; i++)
            {
                double di1 = Math.Floor(d1);
                double di2 = Math.Floor(d2);
                dRet = 10 * dRet + di1;
                if (di1 != di2)
                {
                    // Raises the prefix by one unit at the current digit until, scaled back, it is
                    // no longer below the minimum.
                    while (dRet / (d10Fak * Math.Pow(10, i)) < dAbsMin)
                    {
                        ++dRet;
                        ++di1;
                    }
                    if (di1 != 0)
                    {
                        // Prefers 5 at the first differing digit when 5 lies between the raised
                        // minimum digit and the maximum digit.
                        if ((di1 <= 5) && (di2 >= 5))
                            dRet += (5 - di1);
                    }
                    dRet /= d10Fak * Math.Pow(10, i);
                    if (dMax_ < 0)
                        return -dRet;
                    else
                        return dRet;
                }
                d1 = (d1 - Math.Floor(d1)) * 10;
                d2 = (d2 - Math.Floor(d2)) * 10;
            }
            return dMin_;
        }

        /// <summary>
        /// Draws the right-hand axis line and log-spaced labels. The log range is cut into one step
        /// per text row. In each window of 1.5 steps a round value from FindBestLog10Labeling is
        /// ticked and labeled, and the next window starts two steps above it, so labels stay at
        /// least two rows apart. Example: height 140 with rows of 14 gives 10 steps.
        /// </summary>
        private void Y_AxisLog10Labeling(System.Drawing.Graphics pDC_)
        {
            double dLog10Range = Math.Log10(md_MaxQuote) - Math.Log10(md_MinQuote);
            int iCount = ChartRect.Height / mi_TextHeight;
            pDC_.DrawLine(m_ActivePen, ChartRect.Right, ChartRect.Top, ChartRect.Right, ChartRect.Bottom);

            double dLog10Step = dLog10Range / iCount;
            double dMinQuote = md_MinQuote;
            double dMaxQuote = Math.Pow(10, Math.Log10(dMinQuote) + dLog10Step * 1.5);
            for (int i = 0; i < iCount; i++)
            {
                double Q = FindBestLog10Labeling(dMinQuote, dMaxQuote);
                int Y = ValueToYPos(Q, true);
                pDC_.DrawLine(m_ActivePen, ChartRect.Right, Y, ChartRect.Right + 10, Y);
                string szText = Q.ToString();
                pDC_.DrawString(szText, RegularFont, ActiveBrush, ChartRect.Right + 2, Y - mi_TextHeight + 1);
                dMinQuote = Math.Pow(10, Math.Log10(Q) + dLog10Step * 2.0);
                dMaxQuote = Math.Pow(10, Math.Log10(dMinQuote) + dLog10Step * 2.0);
                if (dMaxQuote >= md_MaxQuote)
                    break;
            }
        }

        /// <summary>
        /// Chooses the x-axis layout from 2000 times the pixels per bar. The product is divided as
        /// integers before it becomes a double. Example: Width 500 and 100 bars give 10000, which
        /// is not above 10000, so weekly ticks plus month names are used; 250 bars give 4000, month
        /// names only. The chosen band height is subtracted from ChartRect.
        /// </summary>
        private E_X_AxisLabeling Calc_X_AxisLabels()
        {
            E_X_AxisLabeling eRet = E_X_AxisLabeling.Nothing;
            if (mb_DrawX_AxisLabeling == true)
            {
                // The thresholds 30000, 15000, 10000, 7500, 2000, 500 and 100 correspond to 15,
                // 7.5, 5, 3.75, 1, 0.25 and 0.05 pixels per bar.
                double dIAbstand = 2000 * ChartRect.Width / IndexRange;
                if (dIAbstand > 30000)
                {
                    eRet = E_X_AxisLabeling.DaysLongOnTop | E_X_AxisLabeling.MonthsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight + mi_TextHeight;
                    mi_MonthLineHeight = mi_TextHeight;
                }
                else if (dIAbstand > 15000)
                {
                    eRet = E_X_AxisLabeling.DaysShortOnTop | E_X_AxisLabeling.MonthsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight + mi_TextHeight;
                    mi_MonthLineHeight = mi_TextHeight;
                }
                else if (dIAbstand > 10000)
                {
                    eRet = E_X_AxisLabeling.WeeksLongOnTop | E_X_AxisLabeling.MonthsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight + mi_TextHeight;
                    mi_MonthLineHeight = mi_TextHeight;
                }
                else if (dIAbstand > 7500)
                {
                    eRet = E_X_AxisLabeling.WeeksShortOnTop | E_X_AxisLabeling.MonthsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight + mi_LineHeight;
                    mi_MonthLineHeight = mi_TextHeight + mi_LineHeight;
                }
                else if (dIAbstand > 2000)
                {
                    eRet = E_X_AxisLabeling.MonthsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight;
                    mi_MonthLineHeight = mi_TextHeight;
                }
                else if (dIAbstand > 500)
                {
                    eRet = E_X_AxisLabeling.MonthsShortOnTop | E_X_AxisLabeling.YearsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight + mi_LineHeight;
                    mi_MonthLineHeight = mi_TextHeight + mi_LineHeight;
                }
                else if (dIAbstand > 100)
                {
                    eRet = E_X_AxisLabeling.YearsDown;
                    mi_X_AxisLabelingHeight = mi_TextHeight;
                    mi_MonthLineHeight = mi_TextHeight;
                }
                else
                {
                    mi_X_AxisLabelingHeight = 0;
                    mi_MonthLineHeight = 0;
                }

                m_ChartRect.Height = ChartRect.Height - mi_X_AxisLabelingHeight;
            }
            else
            {
                mi_X_AxisLabelingHeight = 0;
                mi_MonthLineHeight = 0;
            }
            return eRet;
        }

        /// <summary>
        /// Returns a label step from the 1-5-10 series for a value range. It starts at the power of
        /// ten not above the range and shrinks until there are at least as many steps as text rows,
        /// then widens while there are more than rows + 1. Example: range 37 with 10 rows: 10
        /// becomes 5 and then 1 (37 steps), then widens back to 5 (7.4 steps), which is returned.
        /// </summary>
        internal double StepSize(double dRange_)
        {
            int i = 0;
            double d10 = Math.Exp(Math.Floor(Math.Log(dRange_) / Math.Log(10.0)) * Math.Log(10.0));
            double d = Math.Pow(10, Math.Floor(Math.Log10(dRange_)));
            // Rows are counted with integer division, ChartRect.Height / mi_TextHeight.
            while (dRange_ / d10 < ChartRect.Height / mi_TextHeight)
            {
                d10 *= mul_faktoren[i++];
                i %= mul_faktoren.Length;
            }
            while (dRange_ / d10 > (ChartRect.Height / mi_TextHeight) + 1)
            {
                // Walks the factor index backwards, so each division undoes the last
                // multiplication.
                if (--i < 0)
                    i = mul_faktoren.Length - 1;
                d10 /= mul_faktoren[i];
            }
            return d10;
        }

        /// <summary>
        /// Draws a dashed full-height line at each trading action dated within the visible range,
        /// sorted by date first. Enter signals are blue. Close signals are red when the profit is
        /// negative and green otherwise, zero included. Other signal kinds are not drawn. The three
        /// pens are created per call and disposed at the end.
        /// </summary>
        private void DrawSignale(System.Drawing.Graphics pDC_, C_SecurityAndTradingActions rSecurity_)
        {
            C_DateArray dateArray = ChartForm.GetQuotes().DateArray;
            int iStartDate = dateArray[StartIndex];
            int iEndDate = dateArray[EndIndex];
            List<C_TradingAction> sortedTradingActions = new List<C_TradingAction>();
            foreach (C_TradingAction ts in rSecurity_.GetTradingActions())
            {
                if ((ts.GetSignal().Date >= iStartDate) && (ts.GetSignal().Date <= iEndDate))
                    sortedTradingActions.Add(ts);
            }
            sortedTradingActions.Sort(new C_CompareTradingActionsDate());

            System.Drawing.Pen enterPen = new System.Drawing.Pen(System.Drawing.Brushes.Blue);
            enterPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            System.Drawing.Pen exitPenLose = new System.Drawing.Pen(System.Drawing.Brushes.Red);
            exitPenLose.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            System.Drawing.Pen exitPenWin = new System.Drawing.Pen(System.Drawing.Brushes.Green);
            exitPenWin.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            foreach (C_TradingAction ts in sortedTradingActions)
            {
                int iIndex = dateArray.IndexOf(ts.GetSignal().Date);
                if (iIndex >= 0)
                {
                    int xPos = IndexToXPos(iIndex);
                    int fromY = ChartRect.Bottom;
                    int toY = ChartRect.Top;
                    switch (ts.GetSignal().TradingSignal)
                    {
                        case E_TradingSignal.EnterLong:
                        case E_TradingSignal.EnterLongAtEnd:
                        case E_TradingSignal.EnterShort:
                        case E_TradingSignal.EnterShortAtEnd:
                            {
                                pDC_.DrawLine(enterPen, xPos, fromY, xPos, toY);
                                break;
                            }
                        case E_TradingSignal.CloseLong:
                        case E_TradingSignal.CloseShort:
                        case E_TradingSignal.CloseLongAtEnd:
                        case E_TradingSignal.CloseShortAtEnd:
                            {
                                if (ts.Profit < 0)
                                    pDC_.DrawLine(exitPenLose, xPos, fromY, xPos, toY);
                                else
                                    pDC_.DrawLine(exitPenWin, xPos, fromY, xPos, toY);
                                break;
                            }
                    }
                }
            }
            enterPen.Dispose();
            exitPenLose.Dispose();
            exitPenWin.Dispose();
        }

        /// <summary>
        /// Draws one indicator. Bar k shows unshifted value k - PeriodsShift, so a positive shift
        /// moves the curve right. The visible end is clamped to the available values. Example:
        /// EndIndex 199, shift 5, 190 values; 194 is at least 190, so the end becomes 189 + 5 =
        /// 194.
        /// </summary>
        private void DrawIndicator(C_RuntimeChartAdjustmentsIndicator rChartAdjustments_, System.Drawing.Graphics pDC_)
        {
            C_IndicatorValues indicatorValues = rChartAdjustments_.GetIndicatorValues();
            int iPeriodsShift = rChartAdjustments_.PeriodsShift;

            int iEndIndex = EndIndex;
            if (iEndIndex - iPeriodsShift >= indicatorValues.Length)
                iEndIndex = indicatorValues.Length - 1 + iPeriodsShift;

            // Finds the first visible bar with a real (non-NaN) value. If none exists, nothing is
            // drawn, not even horizontal lines.
            int iIndex;
            for (iIndex = StartIndex; iIndex <= iEndIndex; iIndex++)
            {
                int iNotShiftedIndex = iIndex - iPeriodsShift;
                if (iNotShiftedIndex < 0)
                    continue;
                if (double.IsNaN(indicatorValues[iNotShiftedIndex]))
                    continue;
                break;
            }
            if (iIndex > iEndIndex)
                return;

            double dMaxValue = double.MinValue;
            double dMinValue = double.MaxValue;
            // An indicator with its own scale uses the min and max of its finite visible values. A
            // flat series such as all 3 gets the range 3 to 4, so the mapping never divides by
            // zero.
            if (rChartAdjustments_.ScaleWithChart == false)
            {
                for (int k = iIndex; k <= iEndIndex; k++)
                {
                    double dCheck = indicatorValues[k - iPeriodsShift];
                    if (C_Math.IsFinite(dCheck))
                    {
                        if (dCheck > dMaxValue)
                            dMaxValue = dCheck;
                        if (dCheck < dMinValue)
                            dMinValue = dCheck;
                    }
                }
                if (dMaxValue < dMinValue)
                    return;
                if (dMaxValue == dMinValue)
                    ++dMaxValue;
            }
            else
            {
                dMaxValue = md_MaxQuote;
                dMinValue = md_MinQuote;
            }
            // Stores the chosen range on the runtime item, and GetDisplayMin reads it back on the
            // next line.
            rChartAdjustments_.SetDisplayMaxMin(dMaxValue, dMinValue);

            // A chart-scaled indicator follows the panel's log setting. An own-scaled one uses its
            // own setting only when its minimum is positive, since log10 needs positive values.
            bool bLogScale = rChartAdjustments_.ScaleWithChart ? LogScale : ((rChartAdjustments_.GetDisplayMin() > 0) ? rChartAdjustments_.LogScale : false);
            // Horizontal lines are drawn before the pen-style switch, so they appear even for
            // Invisible indicators.
            foreach(C_ChartHorizontalLine rHorLine in rChartAdjustments_.GetHorizontalLines())
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(rHorLine.GetColor());
                pen.DashStyle = rHorLine.GetPenStyle();
                int iY = ValueToYPos(rHorLine.GetValue(), dMinValue, dMaxValue, bLogScale);
                pDC_.DrawLine(pen, ChartRect.Left, iY, ChartRect.Right, iY);
                pen.Dispose();
            }
         
            switch (rChartAdjustments_.PenStyle)
            {
                case E_ChartPenStyle.Invisible:
                    return;
                case E_ChartPenStyle.VerticalLines:
                    {
                        System.Drawing.Pen pen = new System.Drawing.Pen(rChartAdjustments_.Color);
                        // Bars grow from the zero line. When zero lies outside the range it is
                        // clamped to the bottom or top edge.
                        int zeroY = ValueToYPos(0, dMinValue, dMaxValue, bLogScale);
                        for (int k = iIndex; k <= iEndIndex; k++)
                        {
                            int iNotShiftedIndex = k - iPeriodsShift;
                            double dValue = indicatorValues[iNotShiftedIndex];
                            // Infinite values become the top or bottom pixel directly, and NaN
                            // values are skipped.
                            if (C_Math.IsFinite(dValue) == false)
                            {
                                if (double.IsNaN(dValue))
                                    continue;
                                if (dValue > 0)
                                    dValue = ChartRect.Top;
                                else
                                    dValue = ChartRect.Bottom;
                            }
                            else
                                dValue = ValueToYPos(dValue, dMinValue, dMaxValue, bLogScale);
                            int xPos = IndexToXPos(k);
                            pDC_.DrawLine(pen, xPos, (int)dValue, xPos, zeroY);
                        }
                        pen.Dispose();
                        return;
                    }
                case E_ChartPenStyle.Circle:
                    {
                        System.Drawing.Pen pen = new System.Drawing.Pen(rChartAdjustments_.Color);
                        int iDiameter = rChartAdjustments_.CircleDiameter;
                        int iHalfDiameter = iDiameter / 2;
                        for (int k = iIndex; k <= iEndIndex; k++)
                        {
                            double dValue = indicatorValues[k - iPeriodsShift];
                            if (C_Math.IsFinite(dValue))
                            {
                                int iX = IndexToXPos(k) - iHalfDiameter;
                                int iY = ValueToYPos(dValue, dMinValue, dMaxValue, bLogScale) - iHalfDiameter;
                                pDC_.DrawEllipse(pen, iX, iY, iDiameter, iDiameter);
                            }
                        }
                        pen.Dispose();
                        return;
                    }
                default:
                    {
                        System.Drawing.Pen pen = new System.Drawing.Pen(rChartAdjustments_.Color);
                        switch (rChartAdjustments_.PenStyle)
                        {
                            case E_ChartPenStyle.Solid:
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                                break;
                            case E_ChartPenStyle.Dash:
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                break;
                            case E_ChartPenStyle.DashDot:
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                                break;
                            case E_ChartPenStyle.DashDotDot:
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                                break;
                            case E_ChartPenStyle.Dot:
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                break;
                        }
                        int iDiameter = rChartAdjustments_.CircleDiameter;
                        int iHalfDiameter = iDiameter / 2;
                        List<System.Drawing.Point> PointList = new List<System.Drawing.Point>();
                        for (int k = iIndex; k <= iEndIndex; k++)
                        {
                            double dValue = indicatorValues[k - iPeriodsShift];
                            // NaN ends the current polyline unless DoNotBreakLine is set, in which
                            // case the line bridges the gap. A segment of a single point cannot be
                            // drawn as a line, so it is drawn as a circle of CircleDiameter.
                            if (double.IsNaN(dValue))
                            {
                                if (!rChartAdjustments_.DoNotBreakLine)
                                {
                                    if (PointList.Count > 1)
                                    {
                                        pDC_.DrawLines(pen, C_Array.PointList2PointArray(PointList));
                                        PointList.Clear();
                                    }
                                    else if (PointList.Count == 1)
                                    {
                                        int iX = PointList[0].X - iHalfDiameter;
                                        int iY = PointList[0].Y - iHalfDiameter;
                                        pDC_.DrawEllipse(pen, iX, iY, iDiameter, iDiameter);
                                        PointList.Clear();
                                    }
                                }
                            }
                            else
                            {
                                int iX = IndexToXPos(k);
                                // Infinities are pinned to the chart edges rather than passed to
                                // ValueToYPos.
                                if (double.IsNegativeInfinity(dValue))
                                {
                                    PointList.Add(new System.Drawing.Point(iX, ChartRect.Bottom));
                                }
                                else if(double.IsPositiveInfinity(dValue))
                                {
                                    PointList.Add(new System.Drawing.Point(iX, ChartRect.Top));
                                }
                                else
                                {
                                    int iY = ValueToYPos(dValue, dMinValue, dMaxValue, bLogScale);
                                    PointList.Add(new System.Drawing.Point(iX, iY));
                                }
                            }
                        }
                        // Flushes the last segment with the same rules as a NaN break.
                        if (PointList.Count > 1)
                        {
                            pDC_.DrawLines(pen, C_Array.PointList2PointArray(PointList));
                            PointList.Clear();
                        }
                        else if (PointList.Count == 1)
                        {
                            int iX = PointList[0].X - iHalfDiameter;
                            int iY = PointList[0].Y - iHalfDiameter;
                            pDC_.DrawEllipse(pen, iX, iY, iDiameter, iDiameter);
                        }
                        pen.Dispose();
                        return;
                    }
            }
        }

        /// <summary>
        /// Draws a marker for each signal in its list. The list holds unshifted bar indices, and
        /// the marker sits at the indicator value on the panel's own scale. Indices before
        /// StartIndex are skipped, and the first one past EndIndex ends the loop, which relies on
        /// ascending order. Markers are 10-pixel circles, crosses, full-height lines, or arrows 12
        /// pixels long.
        /// </summary>
        private void DrawSignal(C_RuntimeChartAdjustmentsSignal rChartAdjustments_, System.Drawing.Graphics pDC_)
        {
            C_IndicatorValues indicatorValues = rChartAdjustments_.GetIndicatorValues();
            C_IndexArray signalValues = rChartAdjustments_.GetSignalValues();

            System.Drawing.Pen pen = new System.Drawing.Pen(rChartAdjustments_.GetColor());
            pen.DashStyle = rChartAdjustments_.PenStyle;

            for (int i = 0; i < signalValues.Length; i++)
            {
                int iIndex = signalValues[i] + rChartAdjustments_.PeriodsShift;
                if (iIndex < StartIndex)
                    continue;
                if (iIndex > EndIndex)
                    break;
                double dValue = indicatorValues[signalValues[i]];
                if (double.IsNaN(dValue))
                    continue;
                int iX = IndexToXPos(iIndex);
                int iY = ValueToYPos(dValue, mb_LogScale);
                switch (rChartAdjustments_.GetSignalDrawType())
                {
                    case E_SignalDrawType.Draw_Circle:
                        pDC_.DrawEllipse(pen, iX - 5, iY - 5, 10, 10);
                        break;
                    case E_SignalDrawType.Draw_Cross:
                        pDC_.DrawLine(pen, iX - 3, iY + 3, iX + 4, iY - 4);
                        pDC_.DrawLine(pen, iX - 3, iY - 3, iX + 4, iY + 4);
                        break;
                    case E_SignalDrawType.Draw_VerticalLine:
                        pDC_.DrawLine(pen, iX, ChartRect.Top, iX, ChartRect.Bottom);
                        break;
                    case E_SignalDrawType.Draw_UpArrow:
                        pDC_.DrawLine(pen, iX, iY + 4, iX, iY - 8);
                        pDC_.DrawLine(pen, iX, iY - 8, iX - 4, iY - 4);
                        pDC_.DrawLine(pen, iX, iY - 8, iX + 4, iY - 4);
                        break;
                    case E_SignalDrawType.Draw_DownArrow:
                        pDC_.DrawLine(pen, iX, iY - 4, iX, iY + 8);
                        pDC_.DrawLine(pen, iX, iY + 8, iX - 4, iY + 4);
                        pDC_.DrawLine(pen, iX, iY + 8, iX + 4, iY + 4);
                        break;
                }
            }
            pen.Dispose();
        }

        /// <summary>
        /// Draws open-high-low-close bars, or hands off to DrawCandlesticks. Each bar has a
        /// low-to-high line, an open tick on the left and a close tick on the right. Bars with no
        /// close are skipped, and a missing open, high or low takes the close. The rising color is
        /// used only when close is above open, so unchanged bars use the falling color.
        /// </summary>
        private void DrawQuotes(C_RuntimeChartAdjustmentsQuotes rChartAdjustments_, System.Drawing.Graphics pDC_)
        {
            if (rChartAdjustments_.ChartType == E_ChartType.Candlestick_Chart)
            {
                DrawCandlesticks(rChartAdjustments_, pDC_);
                return;
            }

            System.Drawing.Pen pen_Wick = new System.Drawing.Pen(rChartAdjustments_.RisingQuotesColor);
            System.Drawing.Pen pen_Mark = new System.Drawing.Pen(rChartAdjustments_.FallingQuotesColor);

            C_IndicatorValues high = rChartAdjustments_.GetHighIndicatorValues();
            C_IndicatorValues low = rChartAdjustments_.GetLowIndicatorValues();
            C_IndicatorValues open = rChartAdjustments_.GetOpenIndicatorValues();
            C_IndicatorValues close = rChartAdjustments_.GetCloseIndicatorValues();

            for (int i = StartIndex; i <= EndIndex; i++)
            {
                double open_ = open[i];
                double high_ = high[i];
                double low_ = low[i];
                double close_ = close[i];
                if (double.IsNaN(close_))
                    continue;

                if (double.IsNaN(open_))
                    open_ = close_;
                if (double.IsNaN(high_))
                    high_ = close_;
                if (double.IsNaN(low_))
                    low_ = close_;

                int xPos = IndexToXPos(i);
                int yLow = ValueToYPos(low_, mb_LogScale);
                int yHigh = ValueToYPos(high_, mb_LogScale);
                int yOpen = ValueToYPos(open_, mb_LogScale);
                int yClose = ValueToYPos(close_, mb_LogScale);

                if (open_ < close_)
                {
                    pDC_.DrawLine(pen_Wick, xPos, yLow, xPos, yHigh);
                    pDC_.DrawLine(pen_Wick, xPos - 3, yOpen, xPos, yOpen);
                    pDC_.DrawLine(pen_Wick, xPos + 1, yClose, xPos + 3, yClose);
                }
                else
                {
                    pDC_.DrawLine(pen_Mark, xPos, yLow, xPos, yHigh);
                    pDC_.DrawLine(pen_Mark, xPos - 3, yOpen, xPos, yOpen);
                    pDC_.DrawLine(pen_Mark, xPos + 1, yClose, xPos + 3, yClose);
                }
            }
            pen_Wick.Dispose();
            pen_Mark.Dispose();
        }

        /// <summary>
        /// Draws candles: a wick line plus a body between open and close. Rising or unchanged
        /// candles (close &gt;= open) get an outlined body; falling ones get a filled body. A body
        /// that would pass ChartRect.Right is cut to end there. An unchanged candle whose open and
        /// close map to the same row is drawn as a horizontal line.
        /// </summary>
        private void DrawCandlesticks(C_RuntimeChartAdjustmentsQuotes rChartAdjustments_, System.Drawing.Graphics pDC_)
        {
            System.Drawing.Pen pen_Wick = new System.Drawing.Pen(rChartAdjustments_.RisingQuotesColor);
            System.Drawing.Pen pen_Mark = new System.Drawing.Pen(rChartAdjustments_.FallingQuotesColor);
            System.Drawing.Brush brush_White = System.Drawing.Brushes.White;
            System.Drawing.Brush brush_Mark = new System.Drawing.SolidBrush(rChartAdjustments_.FallingQuotesColor);

            C_IndicatorValues high = rChartAdjustments_.GetHighIndicatorValues();
            C_IndicatorValues low = rChartAdjustments_.GetLowIndicatorValues();
            C_IndicatorValues open = rChartAdjustments_.GetOpenIndicatorValues();
            C_IndicatorValues close = rChartAdjustments_.GetCloseIndicatorValues();

            int numberQuotesToPaint = IndexRange;
            // Candle width is the pixel share of one bar times (1 + MinDayDistanceWithoutQuotes),
            // then trimmed to leave gaps. Example: (600 - 50) / 50 bars = 11, which is above 10,
            // so the width is 7, half 3. Widths below 3 become 3, and exactly 3 stays 3.
            int candleWith = ((ClientSize.Width - mi_Y_AxisLabelingWidth) / numberQuotesToPaint) * (1 + rChartAdjustments_.MinDayDistanceWithoutQuotes);

            if (candleWith > 20)
                candleWith -= 8;
            else if (candleWith > 10)
                candleWith -= 4;
            else if (candleWith > 3)
                candleWith -= 2;
            else if (candleWith < 3)
                candleWith = 3;

            int halfCandleWith = candleWith / 2;

            for (int i = StartIndex; i <= EndIndex; i++)
            {
                double open_ = open[i];
                double high_ = high[i];
                double low_ = low[i];
                double close_ = close[i];
                if (double.IsNaN(close_))
                    continue;

                if (double.IsNaN(open_))
                    open_ = close_;
                if (double.IsNaN(high_))
                    high_ = close_;
                if (double.IsNaN(low_))
                    low_ = close_;

                int xPos = IndexToXPos(i);
                int yLow = ValueToYPos(low_, mb_LogScale);
                int yHigh = ValueToYPos(high_, mb_LogScale);
                int yOpen = ValueToYPos(open_, mb_LogScale);
                int yClose = ValueToYPos(close_, mb_LogScale);

                if (close_ >= open_)
                {
                    pDC_.DrawLine(pen_Wick, xPos, yLow, xPos, yOpen);            // below, border
                    pDC_.DrawLine(pen_Wick, xPos, yClose, xPos, yHigh);          // above, border
                    if (yClose == yOpen)
                    {
                        pDC_.DrawLine(pen_Wick, xPos - halfCandleWith, yOpen, xPos + halfCandleWith, yOpen);
                    }
                    else
                    {
                        if (xPos + halfCandleWith < ChartRect.Right)
                            pDC_.DrawRectangle(pen_Wick, xPos - halfCandleWith, yClose, 2 * halfCandleWith, yOpen - yClose);
                        else
                            pDC_.DrawRectangle(pen_Wick, xPos - halfCandleWith, yClose, ChartRect.Right - (xPos - halfCandleWith), yOpen - yClose);
                    }
                }
                else
                {
                    pDC_.DrawLine(pen_Mark, xPos, yLow, xPos, yClose);           // below, border
                    pDC_.DrawLine(pen_Mark, xPos, yOpen, xPos, yHigh);           // above, border
                    if (xPos + halfCandleWith < ChartRect.Right)
                        pDC_.FillRectangle(brush_Mark, xPos - halfCandleWith, yOpen, 2 * halfCandleWith + 1, yClose - yOpen);
                    else
                        pDC_.FillRectangle(brush_Mark, xPos - halfCandleWith, yOpen, ChartRect.Right - (xPos - halfCandleWith), yClose - yOpen);
                }
            }
            pen_Wick.Dispose();
            pen_Mark.Dispose();
            brush_Mark.Dispose();
        }

        /// <summary>
        /// bereitet die Anzeige vor und liefert die Breite des Bereichs zur Anzeige der y-Werte
        /// </summary>
        public int PreparePainting(System.Drawing.Graphics pDC)
        {
            // Preparation runs at most once per form PaintID. A repeat call returns the cached
            // width and leaves all state as it is.
            if (mr_ChartForm.PaintID == mi_PaintID)
                return mi_X_AxisLabelsWidth;
            mi_PaintID = mr_ChartForm.PaintID;      // bereits für diese Darstellung vorbereitet
            // A Graphics other than the panel's own buffer means the buffer is stale, so it is
            // dropped. OnPaint then allocates a new one.
            if ((mp_BufferedGraphics != null) && (object.ReferenceEquals(pDC, mp_BufferedGraphics.Graphics) == false))
            {
                mp_BufferedGraphics.Dispose();
                mp_BufferedGraphics = null;
            }
            md_MinQuote = double.MaxValue;
            md_MaxQuote = double.MinValue;

            // No quote data means no window and no range. Returning here leaves min and max
            // inverted, and that is what makes DrawContent stop.
            C_IndicatorValues closeArray = mr_ChartForm.GetQuotes().HighArray;
            if (closeArray.Length == 0)
            {
                mi_X_AxisLabelsWidth = 0;
                return mi_X_AxisLabelsWidth;
            }

            System.Windows.Forms.HScrollBar horizontalScrollBar = mr_ChartForm.GetHorizontalScrollBar();
            int iStart = horizontalScrollBar.Value;
            // The window is the scroll position plus one page, capped at the last bar. Example:
            // Value 100, LargeChange 100, Maximum 999 and 1000 bars give 100..199; Value 950 gives
            // 950..999.
            int iEnd = Math.Min(closeArray.Length - 1, horizontalScrollBar.Value + Math.Min(horizontalScrollBar.LargeChange - 1, horizontalScrollBar.Maximum));
            SetStartAndEndIndex(iStart, iEnd);

            if ((StartIndex < 0) || ((EndIndex < StartIndex)))
            {
                mi_X_AxisLabelsWidth = 0;
                return mi_X_AxisLabelsWidth;
            }

            C_RuntimeChartAdjustmentsIndicator rChartAdjustmentsIndicator = null; ;
            bool bFoundValidQuotes = false;

            // Collects the value range. Active quotes items with valid values always contribute
            // and set the log scale. Indicators contribute only when ScaleWithChart is set. The
            // first active, valid indicator is remembered in case there is no range.
            for (int i = 0; i < mr_ChartProps.Count; i++)
            {
                switch (mr_ChartProps[i].RuntimeItemType)
                {
                    case E_TradingSystemType.Quotes_ChartAdjustments:           // Quotes ganz am Anfang, damit in jedem Fall Min und Max gesetzt werden und LogScale definiert wird
                        {
                            if (!mr_ChartProps[i].IsActive)
                                continue;
                            if (!mr_ChartProps[i].GetValuesValid())
                                continue;
                            bFoundValidQuotes = true;
                            mr_ChartProps[i].UpdateMinMax(ref md_MinQuote, ref md_MaxQuote, StartIndex, EndIndex, mr_ChartForm.GetIndicatorSource());
                            C_RuntimeChartAdjustmentsQuotes rQuotes = (C_RuntimeChartAdjustmentsQuotes)mr_ChartProps[i];
                            mb_LogScale = rQuotes.LogScale;
                            continue;
                        }
                    case E_TradingSystemType.Indicator_ChartAdjutments:
                        {
                            C_RuntimeChartAdjustmentsIndicator rChartAdjustmentsIndicator_ = (C_RuntimeChartAdjustmentsIndicator)mr_ChartProps[i];
                            if (rChartAdjustmentsIndicator_.IsActive && rChartAdjustmentsIndicator_.GetValuesValid())
                            {
                                if (rChartAdjustmentsIndicator_.ScaleWithChart)
                                    mr_ChartProps[i].UpdateMinMax(ref md_MinQuote, ref md_MaxQuote, StartIndex, EndIndex, mr_ChartForm.GetIndicatorSource());
                                // Erster maximierender Indiktor muss bestimmen (falls nichts anderes da ist), ob logarithmische oder lineare Anzeige.
                                // Später eingefügte haben keinen Einfluss darauf.
                                if (rChartAdjustmentsIndicator == null)
                                    rChartAdjustmentsIndicator = rChartAdjustmentsIndicator_;
                            }
                            continue;
                        }
                    default:
                        continue;
                }
            }
            // Without valid quotes, the first active indicator decides between log and linear
            // scale.
            if (!bFoundValidQuotes && rChartAdjustmentsIndicator != null)
                mb_LogScale = rChartAdjustmentsIndicator.LogScale;

            // If nothing supplied a range, the remembered indicator is switched to chart scaling
            // on the runtime item and supplies the range. Without any such indicator the range is
            // 0 to 1.
            if (md_MinQuote > md_MaxQuote)
            {
                if (rChartAdjustmentsIndicator != null)
                {
                    rChartAdjustmentsIndicator.ScaleWithChart = true;
                    rChartAdjustmentsIndicator.UpdateMinMax(ref md_MinQuote, ref md_MaxQuote, StartIndex, EndIndex, mr_ChartForm.GetIndicatorSource());
                }
                else
                {
                    // es sind nicht nur keine Chartadjustments da, es sind überhaupt keine oder nur deaktivierte Indikatoren vorhanden
                    md_MinQuote = 0;
                    md_MaxQuote = 1;
                }
            }
            // A flat range such as 50..50 becomes 49..51. Values so large that subtracting 1
            // changes nothing, such as 1e20, fall back to 0 to 1.
            if (md_MinQuote >= md_MaxQuote)
            {
                md_MinQuote = md_MaxQuote - 1;
                ++md_MaxQuote;
                if (md_MinQuote >= md_MaxQuote)
                {
                    md_MinQuote = 0;
                    md_MaxQuote = 1;
                }
            }

            // sehr kleine Differenzen vermeiden, verursachen Probleme bei der Berechnung der Labeling-Schritte
            double maxMinMax = (Math.Abs(md_MaxQuote) > Math.Abs(md_MinQuote)) ? Math.Abs(md_MaxQuote) : Math.Abs(md_MinQuote);
            // A span below 0.001 percent of the larger magnitude is widened by a tenth of that
            // magnitude on each side. Example: 1000 to 1000.001 becomes about 900 to 1100.
            if ((md_MaxQuote - md_MinQuote) / maxMinMax < 0.00001)
            {
                md_MinQuote -= maxMinMax / 10;
                md_MaxQuote += maxMinMax / 10;
            }

            // Log scale is switched off whenever the range reaches zero or below, since
            // ValueToYPos would take the log of a non-positive value.
            if (md_MinQuote <= 0)
                mb_LogScale = false;

            m_ChartRect = new System.Drawing.Rectangle(
                ClientRectangle.Left, ClientRectangle.Top + 2,
                ClientRectangle.Width - mi_Y_AxisLabelingWidth, ClientRectangle.Height - 4);

            me_X_AxisLabels = E_X_AxisLabeling.Nothing;
            if (md_MinQuote > md_MaxQuote)
            {
                mi_X_AxisLabelsWidth = 0;
                return mi_X_AxisLabelsWidth;
            }

            // Runs before the labeler is created, because it shrinks ChartRect.Height by the
            // x-axis band.
            me_X_AxisLabels = Calc_X_AxisLabels();

            mp_Y_AxisLabeler = new C_Y_AxisLabeler(this);
            mi_X_AxisLabelsWidth = mp_Y_AxisLabeler.CalculateLabelWidthAndPositions(pDC);
            return mi_X_AxisLabelsWidth;
        }

        /// <summary>
        /// Draws the pane into the given Graphics. It first asks the form to prepare and uses the
        /// width the form returns for the chart, then draws the axes, then each runtime item in
        /// list order, so later items cover earlier ones. Trade lines come last.
        /// </summary>
        internal void DrawContent(System.Drawing.Graphics pDC_)
        {
            // Inactive items stack an error icon and their name down the left edge, 16 pixels
            // apart. Indicators with ShowName use the same stack.
            int yPosControlSignal = 0;
            int X_AxisLabelsWidth = mr_ChartForm.PreparePainting(pDC_);
            if (md_MinQuote > md_MaxQuote)
                return;

            m_ChartRect.Width = ClientRectangle.Width - X_AxisLabelsWidth;
            if (mb_DrawX_AxisLabeling == true)
                X_AxisLabeling(pDC_, me_X_AxisLabels);
            // A band taller than the pane leaves no height for the plot, so only the x-axis labels
            // are drawn.
            if (ChartRect.Height <= 0)
                return;

            mp_Y_AxisLabeler.Y_AxisLabeling(pDC_);

            for (int i = 0; i < mr_ChartProps.Count; i++)
            {
                if (mr_ChartProps[i] is C_RuntimeChartAdjustmentsSignal)
                {
                    C_RuntimeChartAdjustmentsSignal rChartAdjustmentsSignal = (C_RuntimeChartAdjustmentsSignal)mr_ChartProps[i];
                    if (rChartAdjustmentsSignal.IsActive == false)
                    {
                        // icon error.gif zeichnen zusätzlich zu Name und vor dem Haltesignal
                        pDC_.DrawIcon(C_RM.GetIcon("IDI_ERROR"), 0, yPosControlSignal);

                        System.Drawing.SizeF size = pDC_.MeasureString(rChartAdjustmentsSignal.Name, m_Font);
                        pDC_.FillRectangle(m_LightBlueBrush, 16, yPosControlSignal, (int)size.Width, (int)size.Height);
                        pDC_.DrawString(rChartAdjustmentsSignal.Name, m_Font, ActiveBrush, 16, yPosControlSignal);
                        yPosControlSignal += 16;
                    }
                    else
                    {
                        if (rChartAdjustmentsSignal.GetValuesValid())
                            DrawSignal(rChartAdjustmentsSignal, pDC_);
                    }
                }
                else if (mr_ChartProps[i] is C_RuntimeChartAdjustmentsIndicator)        // außer dh oder nh
                {
                    C_RuntimeChartAdjustmentsIndicator rChartAdjustmentsIndicator = (C_RuntimeChartAdjustmentsIndicator)mr_ChartProps[i];
                    if (rChartAdjustmentsIndicator.IsActive == false)
                    {
                        // icon error.gif zeichnen zusätzlich vor dem Namen des Indikators
                        pDC_.DrawIcon(C_RM.GetIcon("IDI_ERROR"), 0, yPosControlSignal);

                        System.Drawing.SizeF size = pDC_.MeasureString(rChartAdjustmentsIndicator.Name, m_Font);
                        pDC_.FillRectangle(m_LightBlueBrush, 16, yPosControlSignal, (int)size.Width, (int)size.Height);
                        pDC_.DrawString(rChartAdjustmentsIndicator.Name, m_Font, ActiveBrush, 16, yPosControlSignal);
                        yPosControlSignal += 16;
                    }
                    else
                    {
                        if (rChartAdjustmentsIndicator.ShowName == true)
                        {
                            System.Drawing.SizeF size = pDC_.MeasureString(rChartAdjustmentsIndicator.Name, m_Font);
                            pDC_.FillRectangle(m_LightBlueBrush, 0, yPosControlSignal, (int)size.Width, (int)size.Height);
                            pDC_.DrawString(rChartAdjustmentsIndicator.Name, m_Font, ActiveBrush, 0, yPosControlSignal);
                            yPosControlSignal += 16;
                        }
                        if (rChartAdjustmentsIndicator.GetValuesValid())
                            DrawIndicator(rChartAdjustmentsIndicator, pDC_);
                    }
                }
                else
                {
                    // Any item that is neither a signal nor an indicator is cast to the quotes
                    // type, so the runtime list may hold only these three kinds.
                    C_RuntimeChartAdjustmentsQuotes rChartAdjustmentsQuotes = (C_RuntimeChartAdjustmentsQuotes)mr_ChartProps[i];
                    if (rChartAdjustmentsQuotes.IsActive == false)
                    {
                        // icon error.gif zeichnen
                        pDC_.DrawIcon(C_RM.GetIcon("IDI_ERROR"), 0, yPosControlSignal);
                        yPosControlSignal += 16;
                    }
                    else
                    {
                        if (rChartAdjustmentsQuotes.GetValuesValid())
                            DrawQuotes(rChartAdjustmentsQuotes, pDC_);
                    }
                }
            }

            // Trade lines are hidden only by the Trade_ShowNot setting; the left, center and right
            // settings all draw them here.
            if (ChartForm.GetOrigChartProperties().GetShowTrade() != E_ShowTrade.Trade_ShowNot)
                DrawSignale(pDC_, mr_ChartForm.GetSecurity());
        }

        /// <summary>
        /// Left empty so that the background is not erased before each paint. OnPaint fills every
        /// pixel itself from the white-filled buffer.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e_)
        {
        }

        /// <summary>
        /// While the form is calculating, the panel shows a white area with one computing icon per
        /// runtime item, 16 pixels apart. Otherwise it rebuilds the buffered image when it is
        /// missing or the PaintID has changed, copies it to the screen, and draws the crosshair on
        /// top. Mouse moves therefore only copy the image again rather than redrawing the chart.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (mr_ChartForm.IsCalculating)
            {
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, DisplayRectangle);
                for (int i = 0; i < mr_ChartProps.Count; i++)
                {
                    e.Graphics.DrawIcon(C_RM.GetIcon("IDI_COMPUTING"), i * 16, 0);
                }
            }
            else
            {
                if ((mp_BufferedGraphics == null) || (mi_PaintID != mr_ChartForm.PaintID))
                {
                    if (mp_BufferedGraphics != null)
                        mp_BufferedGraphics.Dispose();

                    System.Drawing.BufferedGraphicsContext gfxContext = System.Drawing.BufferedGraphicsManager.Current;
                    System.Drawing.Graphics targetGraphics = CreateGraphics();
                    mp_BufferedGraphics = gfxContext.Allocate(targetGraphics, DisplayRectangle);
                    mp_BufferedGraphics.Graphics.FillRectangle(System.Drawing.Brushes.White, DisplayRectangle);
                    // DrawContent leads to PreparePainting, which records the current PaintID.
                    // Later paints with the same ID reuse this buffer.
                    DrawContent(mp_BufferedGraphics.Graphics);
                    mp_BufferedGraphics.Render();
                    targetGraphics.Dispose();
                }

                mp_BufferedGraphics.Render(e.Graphics);
                if (mb_UseCrosshairCursor && mr_ChartForm.mp_MouseOverChartPanel != null)
                {
                    // Half-transparent gray pen, so the chart stays visible under the lines.
                    System.Drawing.Pen crosshairPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, 128, 128, 128));
                    System.Drawing.Point CursorPos = mr_ChartForm.CursorPos;
                    if (object.ReferenceEquals(this, mr_ChartForm.mp_MouseOverChartPanel))
                    {
                        e.Graphics.DrawLine(crosshairPen, ClientRectangle.Left, CursorPos.Y, ClientRectangle.Right, CursorPos.Y);
                        e.Graphics.DrawLine(crosshairPen, CursorPos.X, ClientRectangle.Top, CursorPos.X, ClientRectangle.Bottom);
                    }
                    else
                    {
                        e.Graphics.DrawLine(crosshairPen, CursorPos.X, ClientRectangle.Top, CursorPos.X, ClientRectangle.Bottom);
                    }
                    crosshairPen.Dispose();
                }
            }
        }

        #region Component Designer-generated code

        private IContainer components;
        private ContextMenuStrip m_ContextMenuStrip;
        private ToolStripMenuItem m_PropertiesToolStripMenuItem;
        private ToolStripMenuItem m_TradingSystemToolStripMenuItem;
        private ToolStripMenuItem m_DeleteToolStripMenuItem;
        private ToolStripMenuItem m_DrawQuotesToolStripMenuItem;
        private ToolStripMenuItem m_DrawEnterToolStripMenuItem;
        private ToolStripMenuItem m_DrawEnterLeftToolStripMenuItem;
        private ToolStripMenuItem m_DrawEnterCenterToolStripMenuItem;
        private ToolStripMenuItem m_CrosshairCursorToolStripMenuItem;
        private ToolStripMenuItem m_DrawEnterRightToolStripMenuItem;
        private ToolStripMenuItem m_DrawEnterNotToolStripMenuItem;
        /// <summary>
        /// Number of entries m_ContextMenuStrip_Opening appended at the end of the menu, separator
        /// included. The next opening removes that many from the end before adding new ones.
        /// </summary>
        private int m_ContextMenuItemsAddedCount = 0;

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_PropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_TradingSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DrawQuotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DrawEnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DrawEnterLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DrawEnterCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DrawEnterRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DrawEnterNotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CrosshairCursorToolStripMenuItem = new ToolStripMenuItem();
            this.m_ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ContextMenuStrip
            // 
            this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_PropertiesToolStripMenuItem,
            this.m_TradingSystemToolStripMenuItem,
            this.m_DeleteToolStripMenuItem,
            this.m_DrawQuotesToolStripMenuItem,
            this.m_DrawEnterToolStripMenuItem,
            this.m_CrosshairCursorToolStripMenuItem});
            this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
            this.m_ContextMenuStrip.Size = new System.Drawing.Size(207, 136);
            this.m_ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ContextMenuStrip_Opening);
            // 
            // m_PropertiesToolStripMenuItem
            // 
            this.m_PropertiesToolStripMenuItem.Image = global::Privibex.Eusdoni.Properties;
            this.m_PropertiesToolStripMenuItem.Name = "m_PropertiesToolStripMenuItem";
            this.m_PropertiesToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_PropertiesToolStripMenuItem.Text = "Eigenschaften ...";
            // 
            // m_TradingSystemToolStripMenuItem
            // 
            this.m_TradingSystemToolStripMenuItem.Image = global::Privibex.Eusdoni.TradingSystem;
            this.m_TradingSystemToolStripMenuItem.Name = "m_TradingSystemToolStripMenuItem";
            this.m_TradingSystemToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_TradingSystemToolStripMenuItem.Text = "Handelssystem";
            // 
            // m_DeleteToolStripMenuItem
            // 
            this.m_DeleteToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
            this.m_DeleteToolStripMenuItem.Name = "m_DeleteToolStripMenuItem";
            this.m_DeleteToolStripMenuItem.ShortcutKeys = ((Keys)(Keys.Delete));
            this.m_DeleteToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_DeleteToolStripMenuItem.Text = "Löschen";
            // 
            // m_DrawQuotesToolStripMenuItem
            // 
            this.m_DrawQuotesToolStripMenuItem.Image = global::Privibex.Eusdoni.Quotes;
            this.m_DrawQuotesToolStripMenuItem.Name = "m_DrawQuotesToolStripMenuItem";
            this.m_DrawQuotesToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_DrawQuotesToolStripMenuItem.Text = "Kurse zeichnen";
            // 
            // m_DrawEnterToolStripMenuItem
            // 
            this.m_DrawEnterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_DrawEnterLeftToolStripMenuItem,
            this.m_DrawEnterCenterToolStripMenuItem,
            this.m_DrawEnterRightToolStripMenuItem,
            this.m_DrawEnterNotToolStripMenuItem});
            this.m_DrawEnterToolStripMenuItem.Name = "m_DrawEnterToolStripMenuItem";
            this.m_DrawEnterToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_DrawEnterToolStripMenuItem.Text = "Einstiegssignale anzeigen";
            // 
            // m_DrawEnterLeftToolStripMenuItem
            // 
            this.m_DrawEnterLeftToolStripMenuItem.Name = "m_DrawEnterLeftToolStripMenuItem";
            this.m_DrawEnterLeftToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.m_DrawEnterLeftToolStripMenuItem.Text = "Links";
            // 
            // m_DrawEnterCenterToolStripMenuItem
            // 
            this.m_DrawEnterCenterToolStripMenuItem.Name = "m_DrawEnterCenterToolStripMenuItem";
            this.m_DrawEnterCenterToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.m_DrawEnterCenterToolStripMenuItem.Text = "Mitte";
            // 
            // m_DrawEnterRightToolStripMenuItem
            // 
            this.m_DrawEnterRightToolStripMenuItem.Name = "m_DrawEnterRightToolStripMenuItem";
            this.m_DrawEnterRightToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.m_DrawEnterRightToolStripMenuItem.Text = "Rechts";
            // 
            // m_DrawEnterNotToolStripMenuItem
            // 
            this.m_DrawEnterNotToolStripMenuItem.Name = "m_DrawEnterNotToolStripMenuItem";
            this.m_DrawEnterNotToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.m_DrawEnterNotToolStripMenuItem.Text = "Nichts anzeigen";
            //
            // m_CrosshairCursorToolStripMenuItem
            //
            this.m_CrosshairCursorToolStripMenuItem.Name = "m_CrosshairCursorToolStripMenuItem";
            this.m_CrosshairCursorToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_CrosshairCursorToolStripMenuItem.Text = "Fadenkreuz Mauszeiger";
            // 
            // C_ChartPanel
            //
            this.ContextMenuStrip = this.m_ContextMenuStrip;
            this.Cursor = Cursors.Default;
            this.MouseEnter += new EventHandler(this.C_ChartPanel_MouseEnter);
            this.m_ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Unregisters the panel from its original props, undoing SetChartView(this) from the
        /// constructor.
        /// </summary>
        void ChartPanel_Disposed(object sender, EventArgs e)
        {
            m_OrigChartProps.SetChartView(null);
        }

        /// <summary>
        /// True when the original adjustments list holds at least one quotes adjustment. It drives
        /// the check mark of the quotes menu item.
        /// </summary>
        private bool IsDrawQuotesEnabled()
        {
            for (int i = 0; i < m_OrigChartProps.GetChartAdjustmentsList().Count; i++)
            {
                if (m_OrigChartProps.GetChartAdjustmentsList()[i] is C_ChartAdjustmentsQuotes)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the trade position to right. Only when trades were hidden before does it also
        /// enable next and previous trade and repaint. Switching between left, center and right
        /// relies on SetShowTrade alone.
        /// </summary>
        private void DrawEnterRightMenuItem_Click(object sender, EventArgs e)
        {
            bool bInvalidate = (mr_ChartForm.GetOrigChartProperties().GetShowTrade() == E_ShowTrade.Trade_ShowNot);

            mr_ChartForm.GetOrigChartProperties().SetShowTrade(E_ShowTrade.Trade_Right, mr_ChartForm);
            if (bInvalidate)
            {
                mr_ChartForm.EnableNextPrevTrade(true);
                ChartForm.InvalidateAndUpdateChartPanel();
            }
        }

        private void DrawEnterCenterMenuItem_Click(object sender, EventArgs e)
        {
            bool bInvalidate = (mr_ChartForm.GetOrigChartProperties().GetShowTrade() == E_ShowTrade.Trade_ShowNot);

            mr_ChartForm.GetOrigChartProperties().SetShowTrade(E_ShowTrade.Trade_Center, mr_ChartForm);
            if (bInvalidate)
            {
                mr_ChartForm.EnableNextPrevTrade(true);
                ChartForm.InvalidateAndUpdateChartPanel();
            }
        }

        private void DrawEnterLeftMenuItem_Click(object sender, EventArgs e)
        {
            bool bInvalidate = (mr_ChartForm.GetOrigChartProperties().GetShowTrade() == E_ShowTrade.Trade_ShowNot);

            mr_ChartForm.GetOrigChartProperties().SetShowTrade(E_ShowTrade.Trade_Left, mr_ChartForm);
            if (bInvalidate)
            {
                mr_ChartForm.EnableNextPrevTrade(true);
                ChartForm.InvalidateAndUpdateChartPanel();
            }
        }

        /// <summary>
        /// Hiding trades always disables next and previous trade and repaints.
        /// </summary>
        private void DrawEnterNotMenuItem_Click(object sender, EventArgs e)
        {
            mr_ChartForm.GetOrigChartProperties().SetShowTrade(E_ShowTrade.Trade_ShowNot, mr_ChartForm);
            mr_ChartForm.EnableNextPrevTrade(false);
            ChartForm.InvalidateAndUpdateChartPanel();
        }

        /// <summary>
        /// Toggles quotes. If a quotes adjustment exists, the last one in the list is removed;
        /// otherwise a new one is appended.
        /// </summary>
        private void DrawQuotesMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = m_OrigChartProps.GetChartAdjustmentsList().Count - 1; i >= 0; i--)
            {
                if (m_OrigChartProps.GetChartAdjustmentsList()[i] is C_ChartAdjustmentsQuotes)
                {
                    m_OrigChartProps.GetChartAdjustmentsList().GetTradingSystemItemList().DeleteAt(i);
                    return;
                }
            }
            m_OrigChartProps.GetChartAdjustmentsList().Append(new C_ChartAdjustmentsQuotes(), 1);
        }

        /// <summary>
        /// The new global setting is the opposite of this panel's current state. Every chart window
        /// in the main form then re-reads it, so all panes switch together.
        /// </summary>
        private void CrosshairCursor_Click(object sender, EventArgs e)
        {
            C_Properties.GetProperties().CorsshairCursor = !mb_UseCrosshairCursor;
            foreach (Form mdiMdiChild in C_MainForm.m_MainForm.MdiChildren)
            {
                C_ChartForm rChartForm = mdiMdiChild as C_ChartForm;
                if (rChartForm != null)
                    rChartForm.UpdateCursor();
            }
        }

        /// <summary>
        /// Removes this pane's props from the form's splitter list. The menu disables this action
        /// while only one pane remains.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            int iIndex = mr_ChartForm.GetOrigChartProperties().GetSplitterProperties().IndexOf(m_OrigChartProps);
            mr_ChartForm.GetOrigChartProperties().GetSplitterProperties().DeleteAt(iIndex);
            Invalidate(true);
            Update();
        }

        /// <summary>
        /// Restores the chart window if it is minimized, then brings its trading result form to the
        /// front.
        /// </summary>
        private void TradingSystemMenuItem_Click(object sender, EventArgs e)
        {
            if (mr_ChartForm.WindowState == FormWindowState.Minimized)
                mr_ChartForm.WindowState = FormWindowState.Normal;
            mr_ChartForm.TradingResultForm.BringToFront();
        }

        /// <summary>
        /// Copies the runtime active state and interpreter error text onto the original items by
        /// index, so the editor shows the current runtime state, and then opens the editor for the
        /// whole pane.
        /// </summary>
        private void PropertiesMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mr_ChartProps.Count; i++)
            {
                m_OrigChartProps.GetChartAdjustmentsList()[i].IsActive = mr_ChartProps[i].IsActive;
                m_OrigChartProps.GetChartAdjustmentsList()[i].InterpreterErrorText = mr_ChartProps[i].InterpreterErrorText;
            }
            m_OrigChartProps.Properties(null, E_TradingSystemItemEditorFunction.EditItem);
        }

        /// <summary>
        /// Decides the drop effect and feedback cursor. Indicator data is always a copy. Within 10
        /// pixels of the top or bottom edge it shows the new-pane cursor; elsewhere it shows the
        /// add-to-pane cursor. Signal data is copied when copy is the only allowed effect or when
        /// Ctrl (key state bit 8) is held and copy is allowed; otherwise it is moved if moving is
        /// allowed. Other data is refused.
        /// </summary>
        private void On_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Cleared on every pass, so a non-indicator drag never keeps the indicator cursor.
            C_DragAndDrop.mp_GiveFeedbackCursor = null;

            bool bQuoteObject = false;
            string[] sFormats = e.Data.GetFormats(false);
            foreach (string s in sFormats)
            {
                object o = e.Data.GetData(s);
                if (o is C_Interpreter_Indicator)
                {
                    if (m_AddIndicatorCursor == null)
                    {
                        m_AddIndicatorCursor = C_Cursor.GetAddIndicatorCursor();
                        m_AddChartPanelCursor = C_Cursor.GetAddChartPanelCursor();
                    }
                    System.Drawing.Point pt = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    if ((pt.Y < 10) || (pt.Y > this.ClientRectangle.Bottom - 10))
                        C_DragAndDrop.mp_GiveFeedbackCursor = m_AddChartPanelCursor;
                    else
                        C_DragAndDrop.mp_GiveFeedbackCursor = m_AddIndicatorCursor;
                    e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                    return;
                }
                bQuoteObject |= o is C_Interpreter_Signal;
            }
            if (bQuoteObject)
            {
                if (e.AllowedEffect == System.Windows.Forms.DragDropEffects.Copy)
                    e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                else if (((e.KeyState & 8) == 8) && ((e.AllowedEffect & System.Windows.Forms.DragDropEffects.Copy) == System.Windows.Forms.DragDropEffects.Copy))
                    e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                else if ((e.AllowedEffect & System.Windows.Forms.DragDropEffects.Move) != 0)
                    e.Effect = System.Windows.Forms.DragDropEffects.Move;
                else
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
            else
                e.Effect = System.Windows.Forms.DragDropEffects.None;
        }

        /// <summary>
        /// Turns the dropped data into a chart adjustment through the factory; null means the data
        /// is not usable. Near the top or bottom edge it opens the editor for a new pane holding
        /// the item, and the flag passed is true at the bottom edge. Elsewhere it opens the item's
        /// editor to add it to this pane's list.
        /// </summary>
        private void On_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            object oResult = C_ChartAdjustmentsFactory.GetFactory().Drop(e.Data);
            if (oResult == null)
                return;

            // setze erst einmal alle alten Höhen
            for (int i = 0; i < this.Parent.Controls.Count; i++)
            {
                if (this.Parent.Controls[i] is C_ChartPanel)
                    ((C_ChartPanel)this.Parent.Controls[i]).OrigChartProps.SetSplitterHeight(this.Parent.Controls[i].ClientRectangle.Height);
            }
            C_ChartAdjustments rChartAjustments = (C_ChartAdjustments)oResult;

            System.Drawing.Point pt = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
            if ((pt.Y < 10) || (pt.Y > this.ClientRectangle.Bottom - 10))           // setze ein neues ChartPanel davor oder danach
            {
                C_ChartAdjustmentsSplitterProps newChartAdjustmentsSplitterProps = new C_ChartAdjustmentsSplitterProps();
                newChartAdjustmentsSplitterProps.GetChartAdjustmentsList().Append(rChartAjustments, 1);
                C_ChartProperties chartProperties = mr_ChartForm.GetOrigChartProperties();
                int iAt = chartProperties.GetSplitterProperties().IndexOf(OrigChartProps);
                C_CreateChartPanel createChartPanel = new C_CreateChartPanel(chartProperties[iAt], (pt.Y >= 10), newChartAdjustmentsSplitterProps);
                createChartPanel.Properties(chartProperties, E_TradingSystemItemEditorFunction.CreateNewItem);
            }
            else
            {
                rChartAjustments.Properties(OrigChartProps.GetChartAdjustmentsList(), E_TradingSystemItemEditorFunction.CreateNewItem);
            }
        }

        private void On_DragLeave(object sender, EventArgs e)
        {
            C_DragAndDrop.mp_GiveFeedbackCursor = null;
        }

        /// <summary>
        /// The menu item's Tag holds the list index set by m_ContextMenuStrip_Opening. Runtime
        /// state is copied onto that original item before its editor opens.
        /// </summary>
        private void ItemPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            int iIndex = (int)item.Tag;
            m_OrigChartProps.GetChartAdjustmentsList()[iIndex].IsActive = mr_ChartProps[iIndex].IsActive;
            m_OrigChartProps.GetChartAdjustmentsList()[iIndex].InterpreterErrorText = mr_ChartProps[iIndex].InterpreterErrorText;
            m_OrigChartProps.GetChartAdjustmentsList()[iIndex].Properties(null, E_TradingSystemItemEditorFunction.EditItem);
        }

        /// <summary>
        /// Removes the item at the index stored in the menu item's Tag from the original list.
        /// </summary>
        private void ItemDeleteMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            int iIndex = (int)item.Tag;
            m_OrigChartProps.GetChartAdjustmentsList().GetTradingSystemItemList().DeleteAt(iIndex);
        }

        /// <summary>
        /// Rebuilds the per-item part of the context menu. It first removes last time's additions,
        /// then applies the same guards as GetToolTipTextList. For each runtime item that reports a
        /// hit at the cursor, it adds a submenu with Properties and Delete, tagged with the item's
        /// index. Example: two hits add a separator and two submenus, so the count becomes 3.
        /// </summary>
        private void m_ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            for (int i = 0; i < m_ContextMenuItemsAddedCount; i++)
                m_ContextMenuStrip.Items.RemoveAt(m_ContextMenuStrip.Items.Count - 1);
            m_ContextMenuItemsAddedCount = 0;

            if (mr_ChartForm.DataUpdated == false)
                return;

            C_IndicatorValues closeIndicatorValues = mr_ChartForm.GetQuotes().CloseArray;
            if (closeIndicatorValues.Length == 0)
                return;

            if ((StartIndex < 0) || (EndIndex < StartIndex))
                return;

            if (md_MinQuote >= md_MaxQuote)
                return;

            if (ChartRect.Height <= 0)
                return;

            int iOrigineeCount = 0;
            System.Drawing.Point CursorPos = PointToClient(Cursor.Position);
            for (int i = 0; i < mr_ChartProps.Count; i++)
            {
                C_RuntimeChartAdjustments rChartAdjustments = mr_ChartProps[i];
                // A null text list asks only whether the item lies under the point; no tooltip
                // text is collected.
                if (rChartAdjustments.AppendToolTipText(this, CursorPos, null, ref iOrigineeCount))
                {
                    // The separator is added once, before the first hit, and is counted so that it
                    // is removed with the rest.
                    if (m_ContextMenuItemsAddedCount == 0)
                    {
                        m_ContextMenuStrip.Items.Add(new ToolStripSeparator());
                        m_ContextMenuItemsAddedCount = 1;
                    }

                    ToolStripMenuItem pItem = new ToolStripMenuItem(rChartAdjustments.Name);
                    ToolStripMenuItem pSubItemProperties = new ToolStripMenuItem(C_RM.GetString("IDS_PROPERTIES_CONTEXTMENU"), global::Privibex.Eusdoni.Properties, ItemPropertiesMenuItem_Click);
                    pSubItemProperties.Tag = i;
                    ToolStripMenuItem pSubItemDelete = new ToolStripMenuItem(C_RM.GetString("IDM_DELETE"), global::Privibex.Eusdoni.EditDelete, ItemDeleteMenuItem_Click);
                    pSubItemDelete.Tag = i;
                    pItem.DropDownItems.Add(pSubItemProperties);
                    pItem.DropDownItems.Add(pSubItemDelete);
                    m_ContextMenuStrip.Items.Add(pItem);
                    m_ContextMenuItemsAddedCount++;
                }
            }
        }
    }
}
