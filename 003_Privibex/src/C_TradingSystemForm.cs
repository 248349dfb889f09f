/*
 * Edits one trading system's data on four tab pages and runs its back-test. The constructor fills
 * the pages from C_TradingSystemData and registers each command with a C_MenuHandler bound to an
 * enable callback of the main form. It also takes a serialized snapshot so DataChanged can tell
 * edits from the saved state. StartTest creates a C_TS_ProcessUnit and starts a timer that copies
 * the thread's day counter into the progress bar and polls a finished event. When the run ends,
 * results go back into the data and listeners are notified. Edit commands go to the tree, add-in
 * control or securities list of the selected tab.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Privibex.Controls;
using Privibex.Resources;
using RalvoZa;

namespace Privibex
{
    /// <summary>
    ///		The window of one trading system: its name, comment, test start, securities, back-test values,
    ///		own items and .NET add-ins, the errors of the last test and the test itself. It owns the
    ///		back-test engine C_TS_ProcessUnit, whose thread it watches with a timer.
    /// </summary>
    internal sealed class C_TradingSystemForm : Form, I_TradingResultForm, I_CutCopyPaste
    {
        #region Component Designer
        /// <summary>
        /// The container owns the test timer, so disposing the form also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl m_TabControl;
        private TabPage m_GeneralTabPage;
        private TabPage m_ValuesTabPage;
        private TabPage m_ItemsTabPage;
        private TabPage m_NET_AddInsTabPage;
        private Label m_CommentLabel;
        private TextBox m_CommentTextBox;
        private Label m_StartDateLabel;
        private DateTimePicker m_StartDateTimePicker;
        private Label m_SecuritiesLabel;
        private ListView m_SecuritiesListView;
        private ColumnHeader m_SymbolColumnHeader;
        private ColumnHeader m_NameColumnHeader;
        private ColumnHeader m_MarketColumnHeader;
        private Label m_SummaryLabel;
        private ListBox m_ErrorsListBox;
        private ProgressBar m_TestProgressBar;
        private C_TradingSystemItemTreeCtrl m_ValuesTreeCtrl;
        private C_TradingSystemItemTreeCtrl m_ItemsTreeCtrl;
        private C_NET_ADDInsUserControl m_NET_ADDInsUserControl;
        private System.Windows.Forms.Timer m_TestTimer;

        /// <summary>
        /// Builds the General, Values, Items and add-in pages. The securities list calls the same
        /// handler on Enter as on SelectedIndexChanged, so the Edit menu is refreshed when the list
        /// gets focus. The two trees share one AfterSelect handler, and the timer ticks every 200
        /// ms to poll the running test.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_TabControl = new TabControl();
            this.m_GeneralTabPage = new TabPage();
            this.m_ValuesTabPage = new TabPage();
            this.m_ItemsTabPage = new TabPage();
            this.m_NET_AddInsTabPage = new TabPage();
            this.m_CommentLabel = new Label();
            this.m_CommentTextBox = new TextBox();
            this.m_StartDateLabel = new Label();
            this.m_StartDateTimePicker = new DateTimePicker();
            this.m_SecuritiesLabel = new Label();
            this.m_SecuritiesListView = new ListView();
            this.m_SymbolColumnHeader = new ColumnHeader();
            this.m_NameColumnHeader = new ColumnHeader();
            this.m_MarketColumnHeader = new ColumnHeader();
            this.m_SummaryLabel = new Label();
            this.m_ErrorsListBox = new ListBox();
            this.m_TestProgressBar = new ProgressBar();
            this.m_ValuesTreeCtrl = new C_TradingSystemItemTreeCtrl();
            this.m_ItemsTreeCtrl = new C_TradingSystemItemTreeCtrl();
            this.m_NET_ADDInsUserControl = new C_NET_ADDInsUserControl();
            this.m_TestTimer = new System.Windows.Forms.Timer(this.components);
            this.m_TabControl.SuspendLayout();
            this.m_GeneralTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabControl
            // 
            this.m_TabControl.Controls.Add(this.m_GeneralTabPage);
            this.m_TabControl.Controls.Add(this.m_ValuesTabPage);
            this.m_TabControl.Controls.Add(this.m_ItemsTabPage);
            this.m_TabControl.Controls.Add(this.m_NET_AddInsTabPage);
            this.m_TabControl.Dock = DockStyle.Fill;
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.SelectedIndexChanged += new EventHandler(this.On_TabControlSelectedIndexChanged);
            // 
            // m_GeneralTabPage
            // 
            this.m_GeneralTabPage.Controls.Add(this.m_CommentLabel);
            this.m_GeneralTabPage.Controls.Add(this.m_CommentTextBox);
            this.m_GeneralTabPage.Controls.Add(this.m_StartDateLabel);
            this.m_GeneralTabPage.Controls.Add(this.m_StartDateTimePicker);
            this.m_GeneralTabPage.Controls.Add(this.m_SecuritiesLabel);
            this.m_GeneralTabPage.Controls.Add(this.m_SecuritiesListView);
            this.m_GeneralTabPage.Controls.Add(this.m_SummaryLabel);
            this.m_GeneralTabPage.Controls.Add(this.m_ErrorsListBox);
            this.m_GeneralTabPage.Controls.Add(this.m_TestProgressBar);
            this.m_GeneralTabPage.Name = "m_GeneralTabPage";
            this.m_GeneralTabPage.Padding = new Padding(3);
            this.m_GeneralTabPage.Size = new Size(582, 384); // the size its controls' anchors are placed for
            this.m_GeneralTabPage.Text = "Allgemein";
            // 
            // m_CommentLabel
            // 
            this.m_CommentLabel.Location = new Point(8, 10);
            this.m_CommentLabel.Name = "m_CommentLabel";
            this.m_CommentLabel.Size = new Size(90, 20);
            this.m_CommentLabel.Text = "Kommentar:";
            // 
            // m_CommentTextBox
            // 
            this.m_CommentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_CommentTextBox.Location = new Point(100, 8);
            this.m_CommentTextBox.Multiline = true;
            this.m_CommentTextBox.Name = "m_CommentTextBox";
            this.m_CommentTextBox.Size = new Size(470, 40);
            this.m_CommentTextBox.TextChanged += new EventHandler(this.On_CommentTextChanged);
            // 
            // m_StartDateLabel
            // 
            this.m_StartDateLabel.Location = new Point(8, 58);
            this.m_StartDateLabel.Name = "m_StartDateLabel";
            this.m_StartDateLabel.Size = new Size(90, 20);
            this.m_StartDateLabel.Text = "Testbeginn:";
            // 
            // m_StartDateTimePicker
            // 
            this.m_StartDateTimePicker.Format = DateTimePickerFormat.Short;
            this.m_StartDateTimePicker.Location = new Point(100, 56);
            this.m_StartDateTimePicker.Name = "m_StartDateTimePicker";
            this.m_StartDateTimePicker.Size = new Size(120, 20);
            this.m_StartDateTimePicker.ValueChanged += new EventHandler(this.On_StartDateValueChanged);
            // 
            // m_SecuritiesLabel
            // 
            this.m_SecuritiesLabel.Location = new Point(8, 86);
            this.m_SecuritiesLabel.Name = "m_SecuritiesLabel";
            this.m_SecuritiesLabel.Size = new Size(300, 20);
            this.m_SecuritiesLabel.Text = "Wertpapiere:";
            // 
            // m_SecuritiesListView
            // 
            this.m_SecuritiesListView.AllowDrop = true;
            this.m_SecuritiesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_SecuritiesListView.Columns.AddRange(new ColumnHeader[] { this.m_SymbolColumnHeader, this.m_NameColumnHeader, this.m_MarketColumnHeader });
            this.m_SecuritiesListView.FullRowSelect = true;
            this.m_SecuritiesListView.HideSelection = false;
            this.m_SecuritiesListView.Location = new Point(8, 106);
            this.m_SecuritiesListView.Name = "m_SecuritiesListView";
            this.m_SecuritiesListView.Size = new Size(562, 150);
            this.m_SecuritiesListView.View = View.Details;
            this.m_SecuritiesListView.DragEnter += new DragEventHandler(this.On_SecuritiesDragEnter);
            this.m_SecuritiesListView.DragDrop += new DragEventHandler(this.On_SecuritiesDragDrop);
            this.m_SecuritiesListView.SelectedIndexChanged += new EventHandler(this.On_SecuritiesSelectedIndexChanged);
            this.m_SecuritiesListView.Enter += new EventHandler(this.On_SecuritiesSelectedIndexChanged);
            this.m_SymbolColumnHeader.Text = "Symbol";
            this.m_SymbolColumnHeader.Width = 80;
            this.m_NameColumnHeader.Text = "Name";
            this.m_NameColumnHeader.Width = 260;
            this.m_MarketColumnHeader.Text = "Markt";
            this.m_MarketColumnHeader.Width = 200;
            // 
            // m_SummaryLabel
            // 
            this.m_SummaryLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_SummaryLabel.Location = new Point(8, 262);
            this.m_SummaryLabel.Name = "m_SummaryLabel";
            this.m_SummaryLabel.Size = new Size(562, 34);
            // 
            // m_ErrorsListBox
            // 
            this.m_ErrorsListBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_ErrorsListBox.HorizontalScrollbar = true;
            this.m_ErrorsListBox.Location = new Point(8, 298);
            this.m_ErrorsListBox.Name = "m_ErrorsListBox";
            this.m_ErrorsListBox.Size = new Size(562, 56);
            // 
            // m_TestProgressBar
            // 
            this.m_TestProgressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_TestProgressBar.Location = new Point(8, 360);
            this.m_TestProgressBar.Name = "m_TestProgressBar";
            this.m_TestProgressBar.Size = new Size(562, 16);
            // 
            // m_ValuesTabPage
            // 
            this.m_ValuesTabPage.Controls.Add(this.m_ValuesTreeCtrl);
            this.m_ValuesTabPage.Name = "m_ValuesTabPage";
            this.m_ValuesTabPage.Padding = new Padding(3);
            this.m_ValuesTabPage.Text = "Werte";
            this.m_ValuesTreeCtrl.Dock = DockStyle.Fill;
            this.m_ValuesTreeCtrl.Name = "m_ValuesTreeCtrl";
            this.m_ValuesTreeCtrl.AfterSelect += new TreeViewEventHandler(this.On_TreeCtrlAfterSelect);
            // 
            // m_ItemsTabPage
            // 
            this.m_ItemsTabPage.Controls.Add(this.m_ItemsTreeCtrl);
            this.m_ItemsTabPage.Name = "m_ItemsTabPage";
            this.m_ItemsTabPage.Padding = new Padding(3);
            this.m_ItemsTabPage.Text = "Variable, Funktionen, Indikatoren und Signale";
            this.m_ItemsTreeCtrl.Dock = DockStyle.Fill;
            this.m_ItemsTreeCtrl.Name = "m_ItemsTreeCtrl";
            this.m_ItemsTreeCtrl.AfterSelect += new TreeViewEventHandler(this.On_TreeCtrlAfterSelect);
            // 
            // m_NET_AddInsTabPage
            // 
            this.m_NET_AddInsTabPage.Controls.Add(this.m_NET_ADDInsUserControl);
            this.m_NET_AddInsTabPage.Name = "m_NET_AddInsTabPage";
            this.m_NET_AddInsTabPage.Padding = new Padding(3);
            this.m_NET_AddInsTabPage.Text = ".NET Add-Ins";
            this.m_NET_ADDInsUserControl.Dock = DockStyle.Fill;
            this.m_NET_ADDInsUserControl.Name = "m_NET_ADDInsUserControl";
            // 
            // m_TestTimer
            // 
            this.m_TestTimer.Interval = 200;
            this.m_TestTimer.Tick += new EventHandler(this.On_TestTimerTick);
            // 
            // C_TradingSystemForm
            // 
            this.ClientSize = new Size(590, 410);
            this.Controls.Add(this.m_TabControl);
            this.Name = "C_TradingSystemForm";
            this.Activated += new EventHandler(this.On_Activated);
            this.Deactivate += new EventHandler(this.On_Deactivate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.On_Closing);
            this.Closed += new EventHandler(this.On_Closed);
            this.m_TabControl.ResumeLayout(false);
            this.m_GeneralTabPage.ResumeLayout(false);
            this.m_GeneralTabPage.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposing components also disposes the timer, which is created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Data
        /// <summary>
        /// The data being edited. It is also the object the test reads through this form, and the
        /// object the results are written back to.
        /// </summary>
        private C_TradingSystemData m_TradingSystemData;
        /// <summary>
        /// Serialized state at the last load or save. Null means the system was never saved, so
        /// DataChanged stays true.
        /// </summary>
        private C_MemorySerialisator m_SavedData;
        /// <summary>
        /// A new process unit is created for each test. It is kept after the run so results stay
        /// reachable through GetProcessUnitPointer.
        /// </summary>
        private C_TS_ProcessUnit mp_ProcessUnit;
        /// <summary>
        /// Created signaled, so no test counts as running yet. StartTest resets it; the form only
        /// reads it afterwards, with a zero wait.
        /// </summary>
        private ManualResetEvent m_TestFinishedEvent = new ManualResetEvent(true);
        private C_ErrorAndWarningContainer m_ErrorAndWarningContainer = new C_ErrorAndWarningContainer();
        /// <summary>
        /// True from StartTest until On_TestFinished. It blocks a second start and enables Abort
        /// instead of Results.
        /// </summary>
        private bool mb_Testing;
        /// <summary>
        /// Raised by the test thread and read by the UI timer, so it is only changed through
        /// Interlocked.
        /// </summary>
        private int mi_DaysProcessCount;
        private C_LayoutForm mp_LayoutForm;
        private C_TradingResultsForm mp_TradingResultsForm;
        private C_ChartForm mp_ChartForm;
        /// <summary>
        /// Set while the constructor fills the controls, so programmatic value changes are not
        /// written back as edits.
        /// </summary>
        private bool mb_Loading;

        /// <summary>
        /// Each handler pairs a command of this window with the main form's enable callback. The
        /// list is switched on and off with window activation.
        /// </summary>
        private C_MenuHandlerList m_MenuHandlerList = new C_MenuHandlerList();
        private C_MenuHandler m_FileSaveMenuHandler;
        private C_MenuHandler m_FileSaveAsMenuHandler;
        private C_MenuHandler m_FileCloseMenuHandler;
        private C_MenuHandler m_FileCloneMenuHandler;
        private C_MenuHandler m_StartTestMenuHandler;
        private C_MenuHandler m_AbortTestMenuHandler;
        private C_MenuHandler m_ResultsMenuHandler;
        private C_MenuHandler m_ChartMenuHandler;
        private C_MenuHandler m_TradingSystemMenuHandler;
        private C_MenuHandler m_EditDeleteMenuHandler;
        private C_MenuHandler m_EditInsertMenuHandler;
        private C_MenuHandler m_EditDeleteAllMenuHandler;
        private C_MenuHandler m_EditCutMenuHandler;
        private C_MenuHandler m_EditCopyMenuHandler;
        private C_MenuHandler m_EditPasteMenuHandler;
        private C_MenuHandler m_EditPropertiesMenuHandler;

        public event D_TradingSystemFormDelegate TestFinishedEvent;
        public event D_TradingSystemFormDelegate SecuritiesChangedEvent;
        public event D_TradingSystemFormDelegate NameChangedEvent;
        public event D_TradingSystemFormDelegate LayoutChangedEvent;
        #endregion

        #region Construction
        /// <summary>
        ///		A window over rTradingSystemData_; bNew_ marks a system that was never saved.
        /// </summary>
        public C_TradingSystemForm(C_TradingSystemData rTradingSystemData_, bool bNew_)
        {
            // The data must be set before the controls are filled and before the menu state is
            // computed, because both read it.
            m_TradingSystemData = rTradingSystemData_;

            InitializeComponent();

            mb_Loading = true;
            Text = m_TradingSystemData.Name;
            m_CommentTextBox.Text = m_TradingSystemData.m_Comment;
            // Setting Value raises ValueChanged; mb_Loading keeps the handler from writing the
            // converted date back.
            m_StartDateTimePicker.Value = C_Date.Int2DateTime(m_TradingSystemData.StartDate);
            FillSecuritiesListView();
            mb_Loading = false;

            // Each tree is initialized before it gets the root item it displays.
            m_ValuesTreeCtrl.Initialize();
            m_ValuesTreeCtrl.SetTradingSystemItem(m_TradingSystemData.GetTradingSystemValuesPtrRef());
            m_ItemsTreeCtrl.Initialize();
            m_ItemsTreeCtrl.SetTradingSystemItem(m_TradingSystemData.GetTradingSystemUserItemsPtrRef());
            m_NET_ADDInsUserControl.NET_AddIns = m_TradingSystemData.NET_AddIns;
            m_NET_ADDInsUserControl.CutCopyPasteInterface = this;

            C_MainForm rMainForm = C_MainForm.m_MainForm;
            m_FileSaveMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_FileSave), new D_EnableMenuItemDelegate(rMainForm.EnableFileSave));
            m_FileSaveAsMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_FileSaveAs), new D_EnableMenuItemDelegate(rMainForm.EnableFileSaveAs));
            m_FileCloseMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_FileClose), new D_EnableMenuItemDelegate(rMainForm.EnableFileClose));
            m_FileCloneMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_FileClone), new D_EnableMenuItemDelegate(rMainForm.EnableFileClone));
            m_StartTestMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_StartTest), new D_EnableMenuItemDelegate(rMainForm.EnableStartTest));
            m_AbortTestMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(AbortTest), new D_EnableMenuItemDelegate(rMainForm.EnableAbortTest));
            m_ResultsMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_Results), new D_EnableMenuItemDelegate(rMainForm.EnableResults));
            m_ChartMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_Chart), new D_EnableMenuItemDelegate(rMainForm.EnableChart));
            m_TradingSystemMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_TradingSystem), new D_EnableMenuItemDelegate(rMainForm.EnableTradingSystem));
            m_EditDeleteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditDelete), new D_EnableMenuItemDelegate(rMainForm.EnableEditDelete));
            m_EditInsertMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditInsert), new D_EnableMenuItemWithTextDelegate(rMainForm.EnableEditInsert));
            m_EditDeleteAllMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditDeleteAll), new D_EnableMenuItemDelegate(rMainForm.EnableEditDeleteAll));
            m_EditCutMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditCut), new D_EnableMenuItemDelegate(rMainForm.EnableEditCut));
            m_EditCopyMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditCopy), new D_EnableMenuItemDelegate(rMainForm.EnableEditCopy));
            m_EditPasteMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditPaste), new D_EnableMenuItemDelegate(rMainForm.EnableEditPaste));
            m_EditPropertiesMenuHandler = m_MenuHandlerList.Add(new MenuDelegate(On_EditProperties), new D_EnableMenuItemDelegate(rMainForm.EnableEditProperties));

            // The file and window commands are always available. Edit commands stay off until a
            // selection handler enables them.
            m_FileSaveMenuHandler.Enable(true);
            m_FileSaveAsMenuHandler.Enable(true);
            m_FileCloseMenuHandler.Enable(true);
            m_FileCloneMenuHandler.Enable(true);
            m_TradingSystemMenuHandler.Enable(true);
            // Needs the handlers created above, because it enables them.
            UpdateTestMenus();

            // The snapshot is taken last, after all setup, so an opened file starts unchanged. A
            // new system has no snapshot and counts as changed.
            m_SavedData = bNew_ ? null : DataBuffer();
        }
        #endregion

        #region Properties
        public bool DataChanged
        {
            // Serializes the whole current data on each call and compares it with the snapshot, so
            // the cost grows with the data.
            get { return m_SavedData == null || !m_SavedData.Equals(DataBuffer()); }
        }

        /// <summary> While the group that holds this system tests it, the system cannot be edited </summary>
        public bool FreezeFrom
        {
            // Disabling the tab control disables every page and the controls on it.
            set { m_TabControl.Enabled = !value; }
        }

        public C_LayoutForm LayoutForm
        {
            get { return mp_LayoutForm; }
            set
            {
                // LayoutChangedEvent is raised on every set, even when the same form is assigned
                // again.
                mp_LayoutForm = value;
                if (LayoutChangedEvent != null)
                    LayoutChangedEvent(this);
            }
        }

        public override string ToString()
        {
            return GetTitle();
        }
        #endregion

        #region I_TradingResultForm
        public C_TradingSystemData GetTradingSystemData()
        {
            return m_TradingSystemData;
        }

        public C_ProcessUnit GetProcessUnitPointer()
        {
            return mp_ProcessUnit;
        }

        public C_MenuHandler GetResultsMenuHandler()
        {
            return m_ResultsMenuHandler;
        }

        public string GetTitle()
        {
            return Text;
        }

        /// <summary> Shows the chart at a trade </summary>
        public void ShowChart(C_TradingAction rTradingAction_)
        {
            // An open chart is reused: it is restored if minimized, brought forward and moved to
            // the trade. A new chart is only opened when none exists.
            if (mp_ChartForm != null)
            {
                if (mp_ChartForm.WindowState == FormWindowState.Minimized)
                    mp_ChartForm.WindowState = FormWindowState.Normal;
                mp_ChartForm.BringToFront();
                mp_ChartForm.DisplayTrade(rTradingAction_);
                return;
            }
            OpenChart(rTradingAction_);
        }

        public void On_Chart()
        {
            if (mp_ChartForm != null)
            {
                if (mp_ChartForm.WindowState == FormWindowState.Minimized)
                    mp_ChartForm.WindowState = FormWindowState.Normal;
                mp_ChartForm.BringToFront();
                return;
            }
            OpenChart(null);
        }

        private void OpenChart(C_TradingAction pTradingAction_)
        {
            // The chart shares this window's MDI parent. Its Closed handler clears mp_ChartForm,
            // so the next request opens a fresh chart.
            mp_ChartForm = new C_ChartForm(this, pTradingAction_);
            mp_ChartForm.MdiParent = MdiParent;
            mp_ChartForm.Closed += new EventHandler(On_ChartFormClosed);
            mp_ChartForm.Show();
        }
        #endregion

        #region Back-test
        /// <summary> A system can be tested when it holds securities and no test runs </summary>
        public bool CanTestSystem()
        {
            return !mb_Testing && m_TradingSystemData.GetSecurities().Count > 0;
        }

        /// <summary>
        ///		Starts the back-test on its thread; the errors of the test show in the window, and with
        ///		bShowErrors_ the window shows its general page with them.
        /// </summary>
        public bool StartTest(bool bShowErrors_)
        {
            // Returns false when there are no securities or a test already runs, and changes
            // nothing in that case.
            if (!CanTestSystem())
                return false;

            // Errors and the summary of an earlier run are cleared before the new run can add its
            // own.
            m_ErrorAndWarningContainer.Clear();
            m_ErrorsListBox.Items.Clear();
            m_SummaryLabel.Text = "";
            if (bShowErrors_)
                m_TabControl.SelectedTab = m_GeneralTabPage;

            mp_ProcessUnit = new C_TS_ProcessUnit(this);
            mi_DaysProcessCount = 0;
            m_TestProgressBar.Value = 0;
            // The event is reset before mb_Testing turns true and before the thread starts.
            // Otherwise a poll could read the signaled state left from the last run and end the
            // new test at once.
            m_TestFinishedEvent.Reset();
            mb_Testing = true;
            UpdateTestMenus();
            mp_ProcessUnit.TestSystem();
            // The timer starts only after TestSystem returns; from then on On_TestTimerTick drives
            // the progress bar and the end check.
            m_TestTimer.Start();
            return true;
        }

        public void AbortTest()
        {
            // Only forwards the request. mb_Testing stays true until the timer sees the finished
            // event.
            if (mb_Testing)
                mp_ProcessUnit.AbortTest();
        }

        /// <summary> True when no test runs; a test that has ended is taken over here </summary>
        public bool IsTestFinished()
        {
            // WaitOne(0) does not block. On_TestFinished clears mb_Testing, so it runs once per
            // test even when the timer and another caller both poll.
            if (mb_Testing && m_TestFinishedEvent.WaitOne(0))
                On_TestFinished();
            return !mb_Testing;
        }

        public ManualResetEvent GetTestFinishedEvent()
        {
            return m_TestFinishedEvent;
        }

        public C_ErrorAndWarningContainer GetErrorAndWarningContainer()
        {
            return m_ErrorAndWarningContainer;
        }

        public void SetProgressBarDays(int iDays_)
        {
            // The tick clamps the progress value to this maximum.
            m_TestProgressBar.Maximum = iDays_;
        }

        /// <summary> Called by the test thread for each day it has processed </summary>
        public void IncrementDaysProcessCount()
        {
            // Interlocked keeps each increment from the test thread intact while the UI timer
            // reads the count.
            Interlocked.Increment(ref mi_DaysProcessCount);
        }

        private void On_TestTimerTick(object sender, EventArgs e)
        {
            // The count can run past Maximum; with Maximum 250 and 260 days counted the bar shows
            // 250. A ProgressBar throws when Value exceeds Maximum.
            m_TestProgressBar.Value = Math.Min(mi_DaysProcessCount, m_TestProgressBar.Maximum);
            IsTestFinished();
        }

        /// <summary> The results of the runtime copy become the system's; then the window shows them </summary>
        private void On_TestFinished()
        {
            // The timer is stopped first so no further tick polls a test that is already being
            // handled.
            m_TestTimer.Stop();
            mb_Testing = false;
            if (!mp_ProcessUnit.TestAborted)
            {
                // A run that completes computes its summary into the data's own result object.
                mp_ProcessUnit.CalcTradingSummary(m_TradingSystemData.GetTradingTestResults());
                // The process unit's securities, with their trades, are copied into the data's
                // securities by serializing them into a buffer and reading them back.
                C_MemorySerialisator pBuffer = new C_MemorySerialisator();
                mp_ProcessUnit.Securities.DataToBuffer(pBuffer);
                m_TradingSystemData.GetSecurities().DataFromBuffer(pBuffer.Reader);
            }
            else
            {
                // nothing of an earlier run stays
                m_TradingSystemData.GetTradingTestResults().Assign(new C_TradingTestResults());
                // After an abort, results, trade actions and recalculation counts are reset, so no
                // partial run stays in the data.
                foreach (C_SecurityAndTradingActions rSecurity in m_TradingSystemData.GetSecurities())
                    rSecurity.GetTradingActions().Clear();
                m_TradingSystemData.GetSecurities().SetRecalcCounts();
            }
            // Takes entries until GetFirstErrorOrWarning returns null, so the container is drained
            // into the list box.
            for (C_Interpreter_Error pError = m_ErrorAndWarningContainer.GetFirstErrorOrWarning(); pError != null; pError = m_ErrorAndWarningContainer.GetFirstErrorOrWarning())
            {
                m_ErrorsListBox.Items.Add(pError.ToString());
            }
            m_SummaryLabel.Text = m_TradingSystemData.GetTradingSummary();
            // The bar is shown full even after an abort.
            m_TestProgressBar.Value = m_TestProgressBar.Maximum;
            UpdateTestMenus();

            // Listeners are notified only after mb_Testing, the summary and the menus are updated,
            // so they see the finished state.
            if (TestFinishedEvent != null)
                TestFinishedEvent(this);
            if (SecuritiesChangedEvent != null)
                SecuritiesChangedEvent(this);
        }

        private void UpdateTestMenus()
        {
            // Results are offered only while no test runs and the securities hold at least one
            // transaction.
            bool bTested = !mb_Testing && m_TradingSystemData.GetSecurities().GetTransactionCount() > 0;
            m_StartTestMenuHandler.Enable(CanTestSystem());
            m_AbortTestMenuHandler.Enable(mb_Testing);
            m_ResultsMenuHandler.Enable(bTested);
            m_ChartMenuHandler.Enable(!mb_Testing && m_TradingSystemData.GetSecurities().Count > 0);
        }

        private void On_StartTest()
        {
            StartTest(true);
        }
        #endregion

        #region Files
        /// <summary>
        /// The same serialization serves for the saved snapshot and for the DataChanged comparison,
        /// so both compare like with like.
        /// </summary>
        private C_MemorySerialisator DataBuffer()
        {
            C_MemorySerialisator pBuffer = new C_MemorySerialisator();
            m_TradingSystemData.DataToBuffer(pBuffer);
            return pBuffer;
        }

        private C_VersionExtended GetVersionExtended()
        {
            // Stamps the saved file with the data's version and the time of saving.
            return new C_VersionExtended(m_TradingSystemData.Version, "TradingSystemData", DateTime.Now);
        }

        private void On_FileSave()
        {
            SaveModified();
        }

        private void On_FileSaveAs()
        {
            SaveFileAs();
        }

        /// <summary> Saves the system under its path, or asks for one; false when it is not saved </summary>
        public bool SaveModified()
        {
            // A system without a path goes through Save As. If saving fails, the snapshot is kept,
            // so DataChanged stays true.
            if (m_TradingSystemData.Path.Length == 0)
                return SaveFileAs() == DialogResult.OK;
            if (!C_File.Save(m_TradingSystemData.Path, m_TradingSystemData, GetVersionExtended()))
                return false;
            m_SavedData = DataBuffer();
            return true;
        }

        public DialogResult SaveFileAs()
        {
            SaveFileDialog pSaveFileDialog = new SaveFileDialog();
            pSaveFileDialog.Filter = C_RM.GetString("IDS_FILE_OPEN_FILTER");
            // FilterIndex counts from 1, so the second entry of the filter string is preselected.
            pSaveFileDialog.FilterIndex = 2;
            pSaveFileDialog.DefaultExt = "tsy";
            pSaveFileDialog.RestoreDirectory = true;
            // Suggests the current path, or the system's name when it was never saved.
            pSaveFileDialog.FileName = m_TradingSystemData.Path.Length > 0 ? m_TradingSystemData.Path : m_TradingSystemData.Name;

            DialogResult r = pSaveFileDialog.ShowDialog();
            if (r == DialogResult.OK)
            {
                string rOldPath = m_TradingSystemData.Path;
                // The path is set before saving. If saving fails, it is restored, or reset when
                // there was none.
                m_TradingSystemData.Path = pSaveFileDialog.FileName;
                if (C_MainForm.m_MainForm.RecentFileList.SaveFile(pSaveFileDialog.FileName, m_TradingSystemData, GetVersionExtended()))
                {
                    m_SavedData = DataBuffer();
                    // The title is read again from the data after its path changed, and
                    // NameChangedEvent reports it.
                    Text = m_TradingSystemData.Name;
                    if (NameChangedEvent != null)
                        NameChangedEvent(this);
                }
                else
                {
                    if (rOldPath.Length > 0)
                        m_TradingSystemData.Path = rOldPath;
                    else
                        m_TradingSystemData.ResetPath();
                    // A failed save reports Cancel even though the dialog returned OK, so callers
                    // such as SaveModified treat it as not saved.
                    r = DialogResult.Cancel;
                }
            }
            return r;
        }

        private void On_FileClose()
        {
            Close();
        }

        /// <summary> Opens a copy of the system that is not saved yet </summary>
        private void On_FileClone()
        {
            System.IO.MemoryStream pStream = new System.IO.MemoryStream();
            // The BinaryFormatter round trip gives a deep copy that shares nothing with this
            // window's data.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter pFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            pFormatter.Serialize(pStream, m_TradingSystemData);
            pStream.Position = 0;
            C_TradingSystemData pClone = (C_TradingSystemData)pFormatter.Deserialize(pStream);
            // Without a path, the clone's first save asks for a file; the new window is created as
            // new, so it counts as changed.
            pClone.ResetPath();
            C_MainForm.m_MainForm.TradingSystemFormCreated(new C_TradingSystemForm(pClone, true));
        }

        /// <summary> Asks to save changes; false when the window is to stay open </summary>
        public bool CanCloseForm()
        {
            C_MainForm rMainForm = C_MainForm.m_MainForm;
            // With DoNotSave set, the window closes without asking or saving.
            if (rMainForm.DoNotSave)
                return true;
            // With SaveWithoutAsk set, changed data is saved without asking, and the window stays
            // open if saving fails.
            if (rMainForm.SaveWithoutAsk)
                return !DataChanged || SaveModified();
            if (DataChanged)
            {
                DialogResult result = MessageBox.Show(string.Format(C_RM.GetString("IDS_SAVE_LAYOUT_QUESTION"), GetTitle()),
                    C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Cancel keeps the window open, Yes closes only after a successful save, and No
                // closes without saving.
                if (result == DialogResult.Cancel)
                    return false;
                if (result == DialogResult.Yes)
                    return SaveModified();
            }
            return true;
        }
        #endregion

        #region Results and chart
        private void On_Results()
        {
            // Only one results window exists per system; it is reused and restored if minimized.
            if (mp_TradingResultsForm != null)
            {
                if (mp_TradingResultsForm.WindowState == FormWindowState.Minimized)
                    mp_TradingResultsForm.WindowState = FormWindowState.Normal;
                mp_TradingResultsForm.BringToFront();
                return;
            }
            mp_TradingResultsForm = new C_TradingResultsForm(this);
            // The Closed handler clears the field, so the next request builds a new window.
            mp_TradingResultsForm.Closed += new EventHandler(On_TradingResultsFormClosed);
            mp_TradingResultsForm.Show();
        }

        private void On_TradingResultsFormClosed(object sender, EventArgs e)
        {
            mp_TradingResultsForm = null;
        }

        private void On_ChartFormClosed(object sender, EventArgs e)
        {
            mp_ChartForm = null;
        }

        private void On_TradingSystem()
        {
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            BringToFront();
        }
        #endregion

        #region General page
        private void On_CommentTextChanged(object sender, EventArgs e)
        {
            // The comment goes straight into the data on every keystroke.
            m_TradingSystemData.m_Comment = m_CommentTextBox.Text;
        }

        private void On_StartDateValueChanged(object sender, EventArgs e)
        {
            // Dates are stored as int through C_Date and written only after loading ends.
            if (!mb_Loading)
                m_TradingSystemData.StartDate = C_Date.DateTime2int(m_StartDateTimePicker.Value);
        }

        private void FillSecuritiesListView()
        {
            // The list is rebuilt in full. Each item's Tag keeps its security object so removal
            // can find it in the data.
            m_SecuritiesListView.Items.Clear();
            foreach (C_SecurityAndTradingActions pSecurity in m_TradingSystemData.GetSecurities())
            {
                ListViewItem pItem = new ListViewItem(new string[] {
                    pSecurity.GetSecurity().Symbol, pSecurity.GetSecurity().Name, pSecurity.GetSecurity().GetMarket().Name });
                pItem.Tag = pSecurity;
                m_SecuritiesListView.Items.Add(pItem);
            }
        }

        /// <summary> Adds the securities of the symbols that the securities window drags or copies </summary>
        private void InsertSecurities(C_SecuritySymbols rSymbols_)
        {
            foreach (string rSymbol in rSymbols_.m_SymbolList)
            {
                // One insert per symbol, then a single refresh of the list and menus.
                m_TradingSystemData.GetSecurities().InsertSecurity(rSymbol);
            }
            SecuritiesChanged();
        }

        private void SecuritiesChanged()
        {
            // The list, the test menus and listeners of SecuritiesChangedEvent are updated
            // together after any change to the securities.
            FillSecuritiesListView();
            UpdateTestMenus();
            if (SecuritiesChangedEvent != null)
                SecuritiesChangedEvent(this);
        }

        private void On_SecuritiesDragEnter(object sender, DragEventArgs e)
        {
            // Only C_SecuritySymbols data is accepted, and only as a copy.
            e.Effect = e.Data.GetDataPresent(typeof(C_SecuritySymbols)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void On_SecuritiesDragDrop(object sender, DragEventArgs e)
        {
            C_SecuritySymbols pSymbols = e.Data.GetData(typeof(C_SecuritySymbols)) as C_SecuritySymbols;
            if (pSymbols != null)
                InsertSecurities(pSymbols);
        }

        private void On_SecuritiesSelectedIndexChanged(object sender, EventArgs e)
        {
            // On the securities list only Delete, Delete All and Paste apply; Paste depends on
            // symbols being on the clipboard.
            EnableEditInsert(null);
            EnableEditCopy(false);
            EnableEditCut(false);
            EnableEditProperties(false);
            EnableEditDeleteAll(m_SecuritiesListView.Items.Count > 0);
            EnableEditDelete(m_SecuritiesListView.SelectedItems.Count > 0);
            EnableEditPaste(C_Clipboard.GetDataObject().GetDataPresent(typeof(C_SecuritySymbols)));
        }

        private void RemoveSecurities(IEnumerable rItems_)
        {
            // The items are copied before the loop, so the set being removed is fixed whether
            // SelectedItems or Items is passed.
            foreach (ListViewItem pItem in new ArrayList((ICollection)rItems_))
            {
                m_TradingSystemData.GetSecurities().Remove((C_SecurityAndTradingActions)pItem.Tag);
            }
            SecuritiesChanged();
        }
        #endregion

        #region Edit menu
        public void EnableEditCut(bool bEnable_) { m_EditCutMenuHandler.Enable(bEnable_); }
        public void EnableEditCopy(bool bEnable_) { m_EditCopyMenuHandler.Enable(bEnable_); }
        public void EnableEditPaste(bool bEnable_) { m_EditPasteMenuHandler.Enable(bEnable_); }
        public void EnableEditDelete(bool bEnable_) { m_EditDeleteMenuHandler.Enable(bEnable_); }
        public void EnableEditDeleteAll(bool bEnable_) { m_EditDeleteAllMenuHandler.Enable(bEnable_); }
        /// <summary>
        /// Takes the menu text for the item to insert; callers pass null where nothing can be
        /// inserted.
        /// </summary>
        private void EnableEditInsert(string pNewItemText_) { m_EditInsertMenuHandler.Enable(pNewItemText_); }
        private void EnableEditProperties(bool bEnable_) { m_EditPropertiesMenuHandler.Enable(bEnable_); }

        private C_TradingSystemItemTreeCtrl SelectedTreeCtrl
        {
            get
            {
                // Returns null on the General and add-in pages, which makes the edit commands fall
                // through to those pages' own branches.
                if ((object)m_TabControl.SelectedTab == m_ValuesTabPage) return m_ValuesTreeCtrl;
                if ((object)m_TabControl.SelectedTab == m_ItemsTabPage) return m_ItemsTreeCtrl;
                return null;
            }
        }

        private void On_TreeCtrlAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Both trees use this handler; sender tells which one changed.
            C_TradingSystemItemTreeCtrl rTreeCtrl = (C_TradingSystemItemTreeCtrl)sender;
            EnableEditDeleteAll(false);
            EnableEditPaste(rTreeCtrl.IsPastePossible());
            bool bSelected = rTreeCtrl.SelectedNode != null;
            // Cut and Delete need a selected node that the tree allows to be deleted; Copy only
            // needs a selection.
            bool bDeletePossible = bSelected && rTreeCtrl.IsDeletePossible();
            EnableEditCopy(bSelected);
            EnableEditCut(bDeletePossible);
            EnableEditDelete(bDeletePossible);
            EnableEditInsert(bSelected ? rTreeCtrl.GetNewMenuName() : null);
            EnableEditProperties(bSelected && rTreeCtrl.IsPropertiesPossible());
        }

        private void On_TabControlSelectedIndexChanged(object sender, EventArgs e)
        {
            // Every edit command is switched off on a page change until a selection on the new
            // page enables them again.
            EnableEditCut(false);
            EnableEditCopy(false);
            EnableEditPaste(false);
            EnableEditDelete(false);
            EnableEditDeleteAll(false);
            EnableEditInsert(null);
            EnableEditProperties(false);
        }

        private void On_EditDelete()
        {
            // Dispatch order: a tree page, then the add-in page, otherwise the securities selected
            // on the General page.
            if (SelectedTreeCtrl != null)
                SelectedTreeCtrl.Delete_Clicked(null, null);
            else if ((object)m_TabControl.SelectedTab == m_NET_AddInsTabPage)
                m_NET_ADDInsUserControl.On_DeleteMenuItemClick(null, null);
            else
                RemoveSecurities(m_SecuritiesListView.SelectedItems);
        }

        private void On_EditDeleteAll()
        {
            // On tree pages, Delete All does nothing.
            if ((object)m_TabControl.SelectedTab == m_NET_AddInsTabPage)
                m_NET_ADDInsUserControl.On_DeleteAllMenuItemClick(null, null);
            else if (SelectedTreeCtrl == null)
                RemoveSecurities(m_SecuritiesListView.Items);
        }

        private void On_EditInsert()
        {
            if (SelectedTreeCtrl != null)
                SelectedTreeCtrl.New_Clicked(null, null);
            else if ((object)m_TabControl.SelectedTab == m_NET_AddInsTabPage)
                m_NET_ADDInsUserControl.On_AddNET_CodeItem();
        }

        private void On_EditCut()
        {
            if (SelectedTreeCtrl != null)
                SelectedTreeCtrl.Cut_Clicked(null, null);
            else if ((object)m_TabControl.SelectedTab == m_NET_AddInsTabPage)
            {
                // Cut on the add-in page is a copy followed by a delete.
                m_NET_ADDInsUserControl.On_CopyMenuItemClick(null, null);
                m_NET_ADDInsUserControl.On_DeleteMenuItemClick(null, null);
            }
        }

        private void On_EditCopy()
        {
            if (SelectedTreeCtrl != null)
                SelectedTreeCtrl.Copy_Clicked(null, null);
            else if ((object)m_TabControl.SelectedTab == m_NET_AddInsTabPage)
                m_NET_ADDInsUserControl.On_CopyMenuItemClick(null, null);
        }

        private void On_EditPaste()
        {
            if (SelectedTreeCtrl != null)
                SelectedTreeCtrl.Paste_Clicked(null, null);
            else if ((object)m_TabControl.SelectedTab == m_NET_AddInsTabPage)
                m_NET_ADDInsUserControl.On_PasteMenuItemClick(null, null);
            else
            {
                // On the General page, pasting inserts the securities of the symbols on the
                // clipboard, as a drop does.
                C_SecuritySymbols pSymbols = C_Clipboard.GetDataObject().GetData(typeof(C_SecuritySymbols)) as C_SecuritySymbols;
                if (pSymbols != null)
                    InsertSecurities(pSymbols);
            }
        }

        private void On_EditProperties()
        {
            if (SelectedTreeCtrl != null)
                SelectedTreeCtrl.Properties_Clicked(null, null);
        }
        #endregion

        #region Window events
        private void On_Activated(object sender, EventArgs e)
        {
            // Binds the edit and file commands to this window while it is active.
            m_MenuHandlerList.Activate();
        }

        private void On_Deactivate(object sender, EventArgs e)
        {
            m_MenuHandlerList.Deactivate();
        }

        private void On_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the main form itself is closing, no save question is asked here. Otherwise a
            // refused close cancels the event before the test is aborted.
            if (!C_MainForm.m_MainForm.IsClosing() && !CanCloseForm())
            {
                e.Cancel = true;
                return;
            }
            // A running test is only asked to abort; closing does not wait for its thread to end.
            AbortTest();
        }

        private void On_Closed(object sender, EventArgs e)
        {
            // The commands are unbound and the child windows closed, so none of them outlives this
            // window.
            m_MenuHandlerList.Deactivate();
            if (mp_TradingResultsForm != null)
                mp_TradingResultsForm.Close();
            if (mp_ChartForm != null)
                mp_ChartForm.Close();
        }
        #endregion
    }
}
