/*
 * An MDI child window that groups several open trading system windows into one layout. It lets the
 * user pick members from the other open systems, runs their tests together and merges their
 * trading actions into one securities set for a shared results list and chart. The constructor
 * binds the window to a C_LayoutData and fills two list boxes: members, and other open systems. It
 * subscribes to each tracked form's Closed, LayoutChangedEvent and NameChangedEvent so both boxes
 * follow those forms. On_StartTest starts every testable member and counts their TestFinishedEvent
 * calls on the progress bar; when the last one arrives, GetSecuritiesAndTradingActions filters
 * each member's actions by the Days window, the signal check boxes and the Hold option. The merged
 * result is cached in mp_Securities and cleared when data or a test changes, while the menu
 * handlers built in the constructor keep menu items and toolbar buttons enabled to match.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using Privibex.Resources;
using Privibex.Controls;

namespace Privibex
{
    /// <summary>
    ///				Layout form.
    /// </summary>
    /// <version>1.0.0</version>
    /// <status>release</status>
    #region Class C_LayoutForm
    internal sealed class C_LayoutForm : Form, I_TradingResultForm
    {
        // ************************ Public events ******************************
        // *********************************************** TestFinishedEventHandler
        /// <summary>
        ///				Event, if test is finished.
        /// </summary>
        /// <version>1.0.0</version>
        public event D_TradingSystemFormDelegate TestFinishedEvent
        {
            // Adds a subscriber without a lock. It snapshots the current delegate, builds the
            // combined list and lets Interlocked.CompareExchange store it only if the field still
            // holds the snapshot. If another thread changed the field in between, CompareExchange
            // returns that newer value, which differs from cmp, so the loop retries with it. A
            // first subscriber combines with null and yields just value.
            add
            {
                D_TradingSystemFormDelegate tmp = m_TestFinishedEvent;
                D_TradingSystemFormDelegate cmp;
                do
                {
                    cmp = tmp;
                    D_TradingSystemFormDelegate m = (D_TradingSystemFormDelegate)Delegate.Combine(cmp, value);
                    // tmp receives the value the field held before the exchange; if it equals cmp,
                    // this thread's combined list was stored and the loop ends.
                    tmp = System.Threading.Interlocked.CompareExchange<D_TradingSystemFormDelegate>(ref
                       m_TestFinishedEvent, m, cmp);
                }
                while (tmp != cmp);
            }
            // Mirrors add. Delegate.Remove drops the last matching occurrence of value, and
            // removing a handler that is not subscribed returns the list unchanged. Removing the
            // only handler leaves the field null, which every raise site in this class checks
            // before calling.
            remove
            {
                D_TradingSystemFormDelegate tmp = m_TestFinishedEvent;
                D_TradingSystemFormDelegate cmp;
                do
                {
                    cmp = tmp;
                    D_TradingSystemFormDelegate m = (D_TradingSystemFormDelegate)Delegate.Remove(cmp, value);
                    tmp = System.Threading.Interlocked.CompareExchange<D_TradingSystemFormDelegate>(ref
                        m_TestFinishedEvent, m, cmp);
                }
                while (tmp != cmp);
            }
        }
        // *********************************************** SecuritiesChangedEventHandler
        /// <summary>
        ///				Event, if securities changed.
        /// </summary>
        /// <version>1.0.0</version>
        public event D_TradingSystemFormDelegate SecuritiesChangedEvent
        {
            // Same lock-free compare-and-retry subscription as TestFinishedEvent, on the field
            // that On_Chart raises to make an already open chart redraw.
            add
            {
                D_TradingSystemFormDelegate tmp = m_SecuritiesChangedEvent;
                D_TradingSystemFormDelegate cmp;
                do
                {
                    cmp = tmp;
                    D_TradingSystemFormDelegate m = (D_TradingSystemFormDelegate)Delegate.Combine(cmp, value);
                    tmp = System.Threading.Interlocked.CompareExchange<D_TradingSystemFormDelegate>(ref
                       m_SecuritiesChangedEvent, m, cmp);
                }
                while (tmp != cmp);
            }
            // Lock-free removal matching the add above; once the last handler leaves, the field is
            // null and On_Chart raises nothing.
            remove
            {
                D_TradingSystemFormDelegate tmp = m_SecuritiesChangedEvent;
                D_TradingSystemFormDelegate cmp;
                do
                {
                    cmp = tmp;
                    D_TradingSystemFormDelegate m = (D_TradingSystemFormDelegate)Delegate.Remove(cmp, value);
                    tmp = System.Threading.Interlocked.CompareExchange<D_TradingSystemFormDelegate>(ref
                        m_SecuritiesChangedEvent, m, cmp);
                }
                while (tmp != cmp);
            }
        }

        // ********************** Public methods *******************************
        // ************************************************* C_LayoutForm
        /// <summary>
        ///		Constructor.
        /// </summary>
        /// <version>1.0.0</version>
        public C_LayoutForm(
            C_LayoutData pLayoutData_	// Layout data.
            )
        {
            // These collections are created before anything else runs, so every later step and
            // handler can use them without null checks. m_TestingTradingSystems holds the members
            // whose test this layout started.
            m_MenuHandlerList = new C_MenuHandlerList();
            m_TestingTradingSystems = new List<C_TradingSystemForm>();

            // Builds the controls and wires their events. From here on, setting a check box or a
            // list box in this constructor runs the matching handler.
            InitializeComponent();

            // Records the horizontal gap between the two list boxes as laid out by the designer:
            // the available box starts at 215 and the member box ends at 8 + 168 = 176, giving 39
            // pixels. C_LayoutForm_SizeChanged compares every later gap with this value to share
            // extra width between the boxes.
            mi_ListBoxesDistance = m_AvailableTradingSystemListBox.Bounds.Left - m_LayoutTradingSystemsListBox.Bounds.Right;

            // The form is made an MDI child of the single main form; GetMainForm casts MdiParent
            // back, so it relies on this assignment.
            MdiParent = C_MainForm.m_MainForm;

            // For any OS version other than 4.10, the designer's plain < and > captions are
            // replaced with filled triangle glyphs; on 4.10 the plain captions stay.
            if ( Environment.OSVersion.Version.Major != 4 || Environment.OSVersion.Version.Minor != 10 )
            {   // Not Windows 98.
                m_AddTradingSystemButton.Text = "◄";
                m_RemoveTradingSystemButton.Text = "►";
            }

            // A null argument gives a new, empty layout. Otherwise the passed object itself is
            // used, so edits made in this window change the caller's object.
            if ( pLayoutData_ == null )
            {
                m_LayoutData = new C_LayoutData();
            }
            else
            {
                m_LayoutData = pLayoutData_;
            }
            // The window title is the layout name; ToString and GetTitle return this Text, so list
            // boxes and dialogs show the same name.
            Text = m_LayoutData.Name;
            // The status field only shows load errors (see C_LayoutForm_Load), so it is made
            // read-only and borderless.
            m_StatusDragDropEdit.TextBox.ReadOnly = true;
            m_StatusDragDropEdit.TextBox.BorderStyle = BorderStyle.None;
   
            // Initialize all checkboxes.
            m_DaysNumericUpDown.Value = m_LayoutData.Days;
            // Setting Checked runs the designer-wired CheckedChanged handler whenever the value
            // differs from the designer default, and that handler writes the same flag back into
            // m_LayoutData. No TestFinishedEvent subscriber can exist during construction, so
            // nothing is raised.
            m_EnterLongCheckBox.Checked = m_LayoutData.EnterLong;
            m_EnterLongEndCheckBox.Checked = m_LayoutData.EnterLongEnd;
            m_ExitLongCheckBox.Checked = m_LayoutData.CloseLong;
            m_ExitLongEndCheckBox.Checked = m_LayoutData.CloseLongEnd;
            m_EnterShortCheckBox.Checked = m_LayoutData.EnterShort;
            m_EnterShortEndCheckBox.Checked = m_LayoutData.EnterShortEnd;
            m_CloseShortCheckBox.Checked = m_LayoutData.CloseShort;
            m_CloseShortEndCheckBox.Checked = m_LayoutData.CloseShortEnd;
            m_HoldCheckBox.Checked = m_LayoutData.Hold;

            // Each handler is created once and kept in a field, so the very same delegate instance
            // can later be unsubscribed in Dispose, On_TestFinished and On_TradingSystemClosed.
            m_TradingSystemClosedEventHandler = new EventHandler(On_TradingSystemClosed);
            m_LayoutChangedEventHandler = new D_TradingSystemFormDelegate(On_LayoutChanged);
            m_TradingSystemOpenDelegate = new D_TradingSystemFormDelegate(On_TradingSystemOpen);
            m_TestFinishedEventHandler = new D_TradingSystemFormDelegate(On_TestFinished);
            m_NameChangedEventHandler = new D_TradingSystemFormDelegate(On_NameChanged);
            // Every trading system window the main form reports as newly opened is offered to the
            // available list through On_TradingSystemOpen; Dispose removes this subscription
            // again.
            C_MainForm.m_MainForm.TradingSystemOpenEvent += m_TradingSystemOpenDelegate;
            // Subscribed only after the controls have been filled, so data changes caused by the
            // check box write-backs above never reach On_LayoutData_DataChanged during
            // construction.
            m_LayoutData.DataChangedEvent += new D_DataChangedDelegate(On_LayoutData_DataChanged);

            // Initialize all child forms.
            foreach ( C_TradingSystemForm pTradingSystemForm in m_LayoutData )
            {
                // Members stored in the layout data fill the member box in their stored order.
                // Index i in the box and index i in m_LayoutData stay aligned, and the move code
                // relies on that.
                m_LayoutTradingSystemsListBox.Items.Add(pTradingSystemForm);
                // Marking the member as owned by this layout makes
                // AddTradingSystemToAvailableListBox below skip it, so it never shows in both
                // boxes.
                pTradingSystemForm.LayoutForm = this;
                pTradingSystemForm.Closed += m_TradingSystemClosedEventHandler;
                pTradingSystemForm.LayoutChangedEvent += m_LayoutChangedEventHandler;
                pTradingSystemForm.NameChangedEvent += m_NameChangedEventHandler;
            }

            // The header label shows the member count; the same line is repeated after every add,
            // remove or close so the count stays current.
            m_GroupTradingSystemsLabel.Text = C_RM.Format("IDS_GROUP_TRADING_SYSTEMS",m_LayoutTradingSystemsListBox.Items.Count.ToString());

            // Every trading system window already open in the main form is offered to the
            // available list. Other MDI children fail the as cast and are skipped.
            foreach ( Form form in C_MainForm.m_MainForm.MdiChildren )
            {
                C_TradingSystemForm pTradingSystemForm = form as C_TradingSystemForm;
                if ( pTradingSystemForm != null )
                {
                    AddTradingSystemToAvailableListBox(pTradingSystemForm);
                }
            }

            // Each handler pairs a command method of this form with the main form's matching
            // enable method. The four calls that also pass a toolbar button hand that button to
            // the same handler. The returned handlers are kept in fields for the Enable helpers
            // further down.
            m_FileSaveMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_FileSave),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileSave)
                );
            m_FileSaveAsMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_FileSaveAs),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileSaveAs)
                );
            m_FileCloseMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_FileClose),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableFileClose)
                );
            m_TradingSystemMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_TradingSystem),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableTradingSystem)
                );
            m_StartTestMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_StartTest),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableStartTest),
                    m_StartTestButton
                );
            m_AbortTestMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_AbortTest),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableAbortTest),
                    m_AbortTestButton
                );
            m_ResultsMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_Results),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableResults),
                    m_ResultsButton
                );
            m_ChartMenuHandler = m_MenuHandlerList.Add(
                new MenuDelegate(On_Chart),
                new D_EnableMenuItemDelegate(C_MainForm.m_MainForm.EnableChart),
                    m_ChartButton
                );

            // Initial command state: Save As and Close are always enabled. Save is enabled only
            // for a layout never saved, and Start Test only when there is at least one member.
            // Results, Chart and Abort are not enabled here.
            m_FileSaveAsMenuHandler.Enable(true);
            if ( m_LayoutData.New )
            {
                m_FileSaveMenuHandler.Enable(true);
            }
            m_FileCloseMenuHandler.Enable(true);
            if ( m_LayoutData.Count > 0 )
            {
                m_StartTestMenuHandler.Enable(true);
            }
            // Links this window to its help page for context help.
            C_HelpProvider.SetHelpKeyword(this, "hidr_layout_type.htm");

            // Tool tips for the toolbar buttons and the progress bar come from resource strings
            // rather than from the designer.
            m_ToolTip.SetToolTip(m_ResultsButton, C_RM.GetString("IDS_RESULTS_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_StartTestButton, C_RM.GetString("IDS_START_TEST_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_AbortTestButton, C_RM.GetString("IDS_ABORT_TEST_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_ChartButton, C_RM.GetString("IDS_CHART_TOOLBAR_TEXT"));
            m_ToolTip.SetToolTip(m_TestProgressBar, C_RM.GetString("IDS_TEST_PROGRESS_TOOLBAR_TEXT"));
        }  // C_LayoutForm.

        // ***************************************************** get_LayoutData
        /// <summary>
        ///		Return layout data. Used by save dialogs. Don't use for other purposes.
        /// </summary>
        /// <returns name="LayoutData">
        ///		Layout data.
        /// </returns>
        /// <version>1.0.0</version>
        public C_LayoutData LayoutData
        {
            // Returns the same object this form edits, so changes made through it are seen by this
            // window too.
            get { return m_LayoutData; }
        }  // get_LayoutData.

        // ********************************************************** IsClosing
        /// <summary>
        ///		Is form closing
        /// </summary>
        /// <returns name="Closing">
        ///		Closing.
        /// </returns>
        /// <version>1.0.0</version>
        public bool IsClosing()
        {
            // True from the start of Dispose, and while On_Closing asks about saving; On_Closing
            // resets it when closing is cancelled or its checks are done.
            return mb_Closeing;
        }  // IsClosing.

        // **************************************** AddTradingSystemToAvailableListBox
        /// <summary>
        ///		Add trading system to available listbox, if not in group.
        /// </summary>
        /// <version>1.0.0</version>
        private void AddTradingSystemToAvailableListBox(
            C_TradingSystemForm rForm_	// Trading system form
            )
        {
            // A form that already belongs to a layout, this one or another, is neither subscribed
            // nor listed here.
            if ( rForm_.LayoutForm != null )
            {
                return;
            }
            // Subscriptions are made before the membership check below. A form found in this
            // layout's data is therefore still tracked for closing, layout and name changes, even
            // though it is not added to the available box.
            rForm_.Closed += m_TradingSystemClosedEventHandler;
            rForm_.LayoutChangedEvent += m_LayoutChangedEventHandler;
            rForm_.NameChangedEvent += m_NameChangedEventHandler;
            // A form already stored as a member of this layout is kept out of the available box;
            // the match is by reference, not by name.
            foreach ( C_TradingSystemForm pTradingSystemForm in  m_LayoutData )
            {
                if ( object.ReferenceEquals(rForm_,pTradingSystemForm) )
                {   // The same trading system.
                    return;
                }
            }
            m_AvailableTradingSystemListBox.Items.Add(rForm_);
        }  // AddTradingSystemToAvailableListBo

        // ******************************************************************* ToString
        /// <summary>
        ///		Return layout name.
        /// </summary>
        /// <version>1.0.0</version>
        public override String ToString()
        {
            // List boxes and dialogs that call ToString show the window title, which is the layout
            // name.
            return Text;
        }  // ToString.
        #region Form

        // ************************ Protected methods ******************************
        // ********************************************************** Dispose
        /// <summary>
        ///		Closes form. Disposes components.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        protected override void Dispose(
            bool disposing	// TRUE: Dispose, FALSE: Dispose by Garbage collector.
            )
        {
            // Managed cleanup runs only on an explicit Dispose; the finalizer path goes straight
            // to the base class.
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
                // Set before anything is torn down, so IsClosing reports true to code reached from
                // the steps below, starting with the abort of every member test.
                mb_Closeing = true;
                On_AbortTest();
                // Every subscription made in the constructor and in
                // AddTradingSystemToAvailableListBox is removed from the forms in both list boxes.
                // The still-open trading system windows then no longer call back into this
                // disposed form.
                C_MainForm.m_MainForm.TradingSystemOpenEvent -= m_TradingSystemOpenDelegate;
                foreach ( C_TradingSystemForm pTradingSystemForm in  m_AvailableTradingSystemListBox.Items )
                {
                    pTradingSystemForm.Closed -= m_TradingSystemClosedEventHandler;
                    pTradingSystemForm.LayoutChangedEvent -= m_LayoutChangedEventHandler;
                    pTradingSystemForm.NameChangedEvent -= m_NameChangedEventHandler;
                }
                foreach ( C_TradingSystemForm pTradingSystemForm in  m_LayoutTradingSystemsListBox.Items )
                {
                    pTradingSystemForm.Closed -= m_TradingSystemClosedEventHandler;
                    pTradingSystemForm.LayoutChangedEvent -= m_LayoutChangedEventHandler;
                    pTradingSystemForm.NameChangedEvent -= m_NameChangedEventHandler;
                }
                // Members whose test this layout started were frozen in On_StartTest. They are
                // unfrozen here because On_TestFinished will no longer run for them.
                foreach( C_TradingSystemForm pTradingSystemForm in m_TestingTradingSystems )
                {
                    pTradingSystemForm.FreezeFrom = false;
                }
                m_TestingTradingSystems.Clear();
                // An open results window is closed together with the layout.
                if ( mp_TradingResultsForm != null )
                {
                    mp_TradingResultsForm.Close();
                }
                // The layout data is disposed last, after every handler that could still read it
                // has been detached.
                m_LayoutData.Dispose();
            }
            base.Dispose(disposing);
        }  // Dispose.
        #endregion Form

        // *********************** Interface methods *************************
        #region Method GetTradingSystemData
        // ******************************************** GetTradingSystemData
        /// <summary>
        ///		Return trading system of form.
        /// </summary>
        /// <returns name="TradingSystemData">
        ///		Trading system data
        /// </returns>
        /// <version>1.0.0</version>
        public C_TradingSystemData GetTradingSystemData()
        {
            // Returns the layout's own trading system data. GetSecuritiesAndTradingActions loads
            // the merged securities into it, so after a test it holds the combined result.
            return m_LayoutData.TradingSystemData;
        }  // GetTradingSystemData.
        #endregion Method GetTradingSystemData

        #region Method GetProcessUnitPointer
        // *************************************** GetProcessUnitPointer
        /// <summary>
        ///		Return process unit pointer.
        /// </summary>
        /// <returns name="Pointer">
        ///		Always null for a layout.
        /// </returns>
        /// <version>1.0.0</version>
        public C_ProcessUnit GetProcessUnitPointer()
        {
            // A layout has no process unit of its own, so callers must handle null.
            return null;
        }  // GetProcessUnitPointer.
        #endregion Method GetProcessUnitPointer

        #region Method GetTitle
        // *********************************************** GetTitle
        /// <summary>
        ///		Get title of object.
        /// </summary>
        /// <returns name="sTitle">
        ///		Title of object.
        /// </returns>
        /// <version>1.0.0</version>
        public string GetTitle()
        {
            // The title is the window text, which is the layout name.
            return Text;
        }  // GetTitle.
        #endregion Method GetTitle

        #region GetResultsMenuHandler
        // ************************************ GetResultsMenuHandler
        /// <summary>
        ///		Return menu handler of results.
        /// </summary>
        /// <returns name="MenuHandler">
        ///		Menu handler.
        /// </returns>
        /// <version>1.0.0</version>
        public C_MenuHandler GetResultsMenuHandler()
        {
            // Gives outside code the same handler that enables the Results menu item and button.
            return m_ResultsMenuHandler;
        }  // GetResultsMenuHandler.
        #endregion GetResultsMenuHandler

        #region ShowChart
        // ******************************************** ShowChart
        /// <summary>
        ///		Show chart of trading system.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        public void ShowChart(
            C_TradingAction rTradingAction_	// Trading action
            )
        {
            // The signal carries the identity of the system that produced the action. Members are
            // matched against it by path if they have one, otherwise by name, and only the first
            // match draws the chart.
            string sTradingSystemPath = rTradingAction_.GetSignal().TradingSystemPath;
            foreach ( C_TradingSystemForm pTradingSystemForm in m_LayoutData )
            {
                // An empty path means the member has no file yet, so its name is the only identity
                // it can be matched by.
                if ( pTradingSystemForm.GetTradingSystemData().Path.Length > 0 )
                {	// Check path.
                    if ( pTradingSystemForm.GetTradingSystemData().Path == sTradingSystemPath )
                    {	// Found.
                        pTradingSystemForm.ShowChart(rTradingAction_);
                        break;
                    }
                }
                else
                {	// Check name.
                    if ( pTradingSystemForm.GetTradingSystemData().Name == sTradingSystemPath )
                    {	// Found.
                        pTradingSystemForm.ShowChart(rTradingAction_);
                        break;
                    }
                }
            }
        }   // ShowChart.
        #endregion ShowChart

        #region Method DataChanged
        // ************************************************* DataChanged
        /// <summary>
        ///		Return data changed flag.
        /// </summary>
        /// <returns name="DataChanged">
        ///		TRUE, if data was changed.
        /// </returns>
        /// <version>1.0.0</version>
        public bool DataChanged
        {
            // Reports only the layout's own changed flag; changes inside member trading systems
            // are checked separately in On_Closing.
            get { return m_LayoutData.DataChanged; }
        }  // get_DataChanged.
        #endregion Method DataChanged
        #region Method GetSecurities
          // ***************************************** GetSecurities
        /// <summary>
        ///		Return securities.
        /// </summary>
        /// <returns name="Securities">
        ///		Securities or null, if no securities are stored.
        /// </returns>
        ///<exceptions cref="C_TradingSystemException">
        ///		Windows GDIS error (no more memory)
        ///</exceptions>
        /// <version>1.0.0</version>
        public C_Securities GetSecuritiesAndTradingActions()
        {
            // Builds the merged set once and caches it in mp_Securities. On_TestFinished and
            // On_LayoutData_DataChanged clear the cache, so the next call rebuilds it.
            if (mp_Securities == null)
            {
                // The cutoff is now minus the Days setting, converted to the integer date form
                // that signals use. AddSecurityToSecurities keeps only signals strictly after it,
                // so with Days = 30 a signal dated exactly 30 days ago is left out, unless Hold
                // adds it.
                DateTime pDateFrom = DateTime.Now.AddDays(-m_LayoutData.Days);
                int iDateFrom = C_Date.DateTime2int(pDateFrom);
                mp_Securities = new C_Securities();
                // Only members whose test this layout started are merged; with no such member the
                // result is an empty set.
                foreach (C_TradingSystemForm pTradingSystemForm in m_TestingTradingSystems)
                {
                    AddTradingSystemToSecurities(pTradingSystemForm, iDateFrom);
                }
                // Actions from several members can land in the same security, so each security's
                // list is sorted only after all members have been added.
                foreach (C_SecurityAndTradingActions pSecurityAndTradingActions in mp_Securities)
                {
                    pSecurityAndTradingActions.SortTradingActions();
                }
                {   // New_Block.
                    // The merged set is written into a memory buffer and read back into the
                    // layout's own trading system data. GetTradingSystemData then returns the same
                    // securities, while mp_Securities stays the cached instance.
                    C_MemorySerialisator pMemorySerialisator = new C_MemorySerialisator();
                    mp_Securities.DataToBuffer(pMemorySerialisator);
                    m_LayoutData.TradingSystemData.GetSecurities().DataFromBuffer(pMemorySerialisator.Reader);
                }   // New_Block.
            }
            return mp_Securities;
        }  // GetSecuritiesAndTradingActions.
        #endregion Method GetSecurities

        #region GetVersionExtended
        // **************************************** GetVersionExtended
        /// <summary>
        ///		Get extended version of object.
        ///	</summary>
        /// <returns name="VersionExtended">
        ///		Version extended.
        /// </returns>
        /// <version>1.0.0</version>
        public C_VersionExtended GetVersionExtended()
        {
            // The version record names this document type "Group" and is stamped with the current
            // time, so each save carries the moment it was written.
            return new C_VersionExtended(m_LayoutData.Version, "Group", DateTime.Now);
        }  // GetVersionExtended.
        #endregion GetVersionExtended
        #region SaveModified
        // *********************************************** SaveModified
        /// <summary>
        ///		Save modified trading system.
        /// </summary>
        /// <returns name="bSuccess">
        ///		TRUE, if trading system was saved.
        /// </returns>
        /// <version>1.0.0</version>
        public bool SaveModified()
        {
            // A layout never saved has no path yet, so saving goes through the dialog. The result
            // is true only if the user confirmed and the file was written.
            if (m_LayoutData.New)
            {	// Not saved.
                return (SaveFileAs() == DialogResult.OK);
            }
            // A saved layout with changes is written to its existing path. The changed flag is
            // cleared only when the write succeeds, so after a failed write the layout stays
            // marked as changed.
            if (m_LayoutData.DataChanged)
            {	// Not saved.
                if (C_File.Save(m_LayoutData.Path, m_LayoutData, GetVersionExtended()))
                {	// Success.
                    m_LayoutData.DataChanged = false;
                    return (true);
                }
                else
                {	// Failed.
                    return (false);
                }
            }
            // Nothing to save counts as success.
            return (true);
        }  // SaveModified.
        #endregion SaveModified

        // ************************ Command implementation ************************
        #region On_StartTest
        // ***************************************** On_StartTest
        /// <summary>
        ///		Start trading system test.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        public void On_StartTest()
        {
            // Chart and Results stay disabled for the whole run, because mp_Securities is rebuilt
            // only after every started test has reported its end.
            EnableChart(false);
            EnableResults(false);
            // The list is rebuilt on each start. It decides which members are merged later and how
            // many TestFinishedEvent calls On_TestFinished waits for.
            m_TestingTradingSystems.Clear();
            foreach ( C_TradingSystemForm pTradingSystemForm in m_LayoutData )
            {
                // Members that cannot be tested are skipped and never counted. The wait cursor is
                // shown only around each StartTest call.
                if ( pTradingSystemForm.CanTestSystem() )
                {
                    Cursor = Cursors.WaitCursor;
                    // Only a member whose StartTest returned true is counted, subscribed and
                    // frozen, so the number of expected finish events matches the progress bar
                    // maximum.
                    if ( pTradingSystemForm.StartTest(false) )
                    {
                        m_TestingTradingSystems.Add(pTradingSystemForm);
                        pTradingSystemForm.TestFinishedEvent += m_TestFinishedEventHandler;
                        pTradingSystemForm.FreezeFrom = true;
                    }
                    Cursor = Cursors.Default;
                }
            }

            // If no member started, Start stays enabled, Abort stays disabled and the progress bar
            // keeps its previous range.
            if ( m_TestingTradingSystems.Count > 0 )
            {
                // Progress runs from 0 to the number of started tests in steps of one; with 3
                // tests the bar reaches its maximum on the third finish.
                m_TestProgressBar.Step = 1;
                m_TestProgressBar.Minimum = 0;
                m_TestProgressBar.Maximum = m_TestingTradingSystems.Count;
                m_TestProgressBar.Value = 0;

                EnableStartTest(false);
                EnableAbortTest(true);
            }
        }  // On_StartTest.
        #endregion On_StartTest
        #region On_AbortTest
        // ***************************************** On_AbortTest
        /// <summary>
        ///		Abort trading system test.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        public void On_AbortTest()
        {
            // Asks every member to abort, whether or not this layout started its test. It is
            // called from the Abort command and from Dispose.
            for (int i = 0; i < m_LayoutData.Count; i++)
            {
                m_LayoutData[i].AbortTest();
            }
        }  // On_AbortTest.
        #endregion On_AbortTest
        #region On_TestFinished
        // ****************************************** On_TestFinished
        /// <summary>
        ///   Test finished.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_TestFinished(
            I_TradingResultForm rForm_	// Trading system form.
            )
        {
            // Each finish moves the bar by one. When Value equals the number of started tests, all
            // of them have ended and the merge runs; with 3 started tests that happens on the
            // third call.
            m_TestProgressBar.Value = m_TestProgressBar.Value + 1; ;
            if (m_TestProgressBar.Value == m_TestingTradingSystems.Count)
            {
                // Dropping the cache forces GetSecuritiesAndTradingActions to rebuild from the
                // finished results. Chart and Results are enabled only if the merge holds at least
                // one transaction.
                mp_Securities = null;
                bool bWasSomethingTested = (GetSecuritiesAndTradingActions().GetTransactionCount() > 0);
                EnableChart(bWasSomethingTested);
                EnableResults(bWasSomethingTested);
                EnableAbortTest(false);
                EnableStartTest(true);
                // The finish subscription and the freeze are undone for every started member, so a
                // later test of a single member no longer advances this layout's bar.
                foreach ( C_TradingSystemForm pTradingSystemForm in m_TestingTradingSystems )
                {
                    pTradingSystemForm.TestFinishedEvent -= m_TestFinishedEventHandler;
                    pTradingSystemForm.FreezeFrom = false;
                }

                // Subscribers of this layout's TestFinishedEvent are told last, after the cache,
                // the command states and the member forms have all been updated.
                if ( m_TestFinishedEvent != null )
                {	// Event to fire.
                    m_TestFinishedEvent(this);
                }
            }
        }  // On_Test_Finished.
        #endregion On_TestFinished
        #region Method SaveFileAs
        // ************************************************** SaveFileAs
        /// <summary>
        ///		Save trading system as file.
        /// </summary>
        /// <returns name="DialogResult">
        ///		OK, if trading system was saved.
        /// </returns>
        /// <version>1.0.0</version>
        public DialogResult SaveFileAs()
        {
            // The filter comes from resources. An existing path pre-fills the file name, and
            // RestoreDirectory puts the current directory back after the dialog.
            SaveFileDialog pSaveFileDialog = new SaveFileDialog();
            pSaveFileDialog.Filter = C_RM.GetString("IDS_SAVE_LAYOUT_FILTER");
            pSaveFileDialog.FilterIndex = 1;
            pSaveFileDialog.RestoreDirectory = true;
            if (m_LayoutData.Path.Length > 0)
            {
                pSaveFileDialog.FileName = m_LayoutData.Path;
            }

            DialogResult r = pSaveFileDialog.ShowDialog();
            if (r == DialogResult.OK)
            {
                // The file is written through the main form's recent file list. Only on success do
                // the path, the title and the changed flag change.
                if ( GetMainForm().RecentFileList.SaveFile(pSaveFileDialog.FileName, m_LayoutData, GetVersionExtended()) )
                {
                    m_LayoutData.Path = pSaveFileDialog.FileName;
                    Text = m_LayoutData.Name;
                    m_LayoutData.DataChanged = false;
                }
                else
                {
                    // A failed write is reported as Cancel, so SaveModified and CanCloseForm treat
                    // it like the user backing out.
                    r = DialogResult.Cancel;
                }
            }
            return r;
        }  // SaveFileAs.
        #endregion Method SaveFileAs
        #region EnableStartTest
        // ************************************************* EnableStartTest
        /// <summary>
        ///		Enable start test.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void EnableStartTest(
            bool bEnable_ // TRUE, if item should be enabled.
            )
        {
            // Start Test state is changed only through its menu handler, which also holds the
            // toolbar button given in the constructor; the other Enable helpers below work the
            // same way.
            m_StartTestMenuHandler.Enable(bEnable_);
        }  // EnableStartTest.
        #endregion EnableStartTest
        #region EnableAbortTest
        // ************************************************* EnableAbortTest
        /// <summary>
        ///		Enable abort test.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void EnableAbortTest(
            bool bEnable_ // TRUE, if item should be enabled.
            )
        {
            m_AbortTestMenuHandler.Enable(bEnable_);
        }  // EnableAbortTest.
        #endregion EnableAbortTest
        #region EnableChart
        // ************************************************* EnableChart
        /// <summary>
        ///		Enable Chart.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void EnableChart(
            bool bEnable_ // TRUE, if item should be enabled.
            )
        {
            m_ChartMenuHandler.Enable(bEnable_);
        }  // EnableChart.
        #endregion EnableChart
        #region EnableResults
        // ********************************************** EnableResults
        /// <summary>
        ///		Enable results.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void EnableResults(
            bool bEnable_ // TRUE, if item should be enabled.
            )
        {
            m_ResultsMenuHandler.Enable(bEnable_);
        }  // EnableResults.
        #endregion EnableResults
        #region EnableTradingSystem
        // *************************************** EnableTradingSystem
        /// <summary>
        ///		Enable trading system.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void EnableTradingSystem(
            bool bEnable_ // TRUE, if item should be enabled.
            )
        {
            // The Trading System command is enabled only when exactly one member is selected; see
            // m_LayoutTradingSystemsListBox_SelectedIndexChanged.
            m_TradingSystemMenuHandler.Enable(bEnable_);
        }  // EnableTradingSystem.
        #endregion EnableTradingSystem
        #region EnableFileSave
        // ********************************************* EnableFileSave
        /// <summary>
        ///		Enable file save.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void EnableFileSave(
            bool bEnable_ // TRUE, if item should be enabled.
            )
        {
            m_FileSaveMenuHandler.Enable(bEnable_);
        }  // EnableFileSave.
        #endregion EnableFileSave
        #region GetMainForm
        // ***************************************** GetMainForm
        /// <summary>
        ///		Get main form.
        /// </summary>
        /// <returns name="MainForm">
        ///		Cast MainForm.
        /// </returns>
        /// <version>1.0.0</version>
        private C_MainForm GetMainForm()
        {
            // This relies on the constructor setting MdiParent to the main form; the cast would
            // throw if MdiParent held another form type.
            return (C_MainForm)MdiParent;
        }  // GetMainForm.
        #endregion GetMainForm
        #region On_FileSave
        // ******************************************** On_FileSave
        /// <summary>
        ///		File save.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_FileSave()
        {
            // Same path choice as SaveModified, but the outcome is not reported; a failed write
            // leaves DataChanged set.
            if (m_LayoutData.New)
            {	// Not saved.
                SaveFileAs();
            }
            else
            {   // Saved at least once.
                if (C_File.Save(m_LayoutData.Path, m_LayoutData, GetVersionExtended()))
                {
                    m_LayoutData.DataChanged = false;
                }
            }
        }  // On_FileSave.
        #endregion On_FileSave
        #region On_FileSaveAs
        // ***************************************** On_FileSaveAs
        /// <summary>
        ///		File save as.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_FileSaveAs()
        {
            // Always shows the dialog, even for a layout that already has a path.
            SaveFileAs();
        }  // On_FileSaveAs.
        #endregion On_FileSaveAs
        #region On_FileClose
        // ***************************************** On_FileClose
        /// <summary>
        ///		File close.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_FileClose()
        {
            // Close goes through On_Closing, which may cancel it after the save questions.
            Close();
        }  // On_FileClose.
        #endregion On_FileClose
        #region On_LayoutData_DataChanged
        // **************************************** On_LayoutData_DataChanged
        /// <summary>
        ///		Data changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_LayoutData_DataChanged(
            bool bDataChanged_	// TRUE, if data has changed.
            )
        {
            // A change invalidates the cached merge. While a test runs, which is shown by Abort
            // being enabled, Chart and Results are left alone because On_TestFinished sets them at
            // the end. Otherwise the merge is rebuilt at once to decide whether they stay enabled.
            if (bDataChanged_)
            {
                mp_Securities = null;
                if (!m_AbortTestMenuHandler.IsEnabled())
                {
                    bool bWasSomethingTested = (GetSecuritiesAndTradingActions().GetTransactionCount() > 0);
                    EnableChart(bWasSomethingTested);
                    EnableResults(bWasSomethingTested);
                }
                // Save follows the reported state: enabled after a change, disabled when the data
                // reports false.
                EnableFileSave(true);
            }
            else
            {
                EnableFileSave(false);
            }
        }  // On_LayoutData_DataChanged.
        #endregion On_LayoutData_DataChanged
        #region DoesTradingSignalFit
        // ******************************************** DoesTradingSignalFit
        /// <summary>
        ///		Does trading signal fit?
        /// </summary>
        /// <returns name="bDoesTradingSignalFit_">
        ///		TRUE, if trading signal fits to my filter settings.
        /// </returns>
        /// <version>1.0.0</version>
        private bool DoesTradingSignalFit(
            E_TradingSignal eTradingSignal_	// Trading signal
            )
        {
            // Each signal kind passes only if its matching check box flag is set; an EnterLong
            // signal with EnterLong false falls through to false. A signal value without a case
            // here never passes.
            switch (eTradingSignal_)
            {
                case E_TradingSignal.EnterLong:
                    if (m_LayoutData.EnterLong) return (true);
                    break;
                case E_TradingSignal.EnterLongAtEnd:
                    if (m_LayoutData.EnterLongEnd) return (true);
                    break;
                case E_TradingSignal.CloseLong:
                    if (m_LayoutData.CloseLong) return (true);
                    break;
                case E_TradingSignal.CloseLongAtEnd:
                    if (m_LayoutData.CloseLongEnd) return (true);
                    break;
                case E_TradingSignal.EnterShort:
                    if (m_LayoutData.EnterShort) return (true);
                    break;
                case E_TradingSignal.EnterShortAtEnd:
                    if (m_LayoutData.EnterShortEnd) return (true);
                    break;
                case E_TradingSignal.CloseShort:
                    if (m_LayoutData.CloseShort) return (true);
                    break;
                case E_TradingSignal.CloseShortAtEnd:
                    if (m_LayoutData.CloseShortEnd) return (true);
                    break;
            }
            return (false);
        }  // DoesTradingSignalFit.
        #endregion DoesTradingSignalFit
        #region Method AddSecurityToSecurities
        // ************************************ AddSecurityToSecurities
        /// <summary>
        ///		Add securities.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void AddSecurityToSecurities(
            C_SecurityAndTradingActions rSecuritiesAndTradingActions_,	// Securities and trading actions
            int iDateFrom_	// Date from
            )
        {
            // An empty source adds nothing and, in particular, creates no empty security in the
            // merge.
            if ( rSecuritiesAndTradingActions_.Count > 0 )
            {   // Securities contained.
                // If an earlier member already added this symbol, its security is reused, so
                // actions of several systems on one symbol share one list. Otherwise a security is
                // created only when the first action passes.
                C_SecurityAndTradingActions pSecurity = mp_Securities.GetSecurity(rSecuritiesAndTradingActions_.Symbol);
                C_TradingAction pTradingActionBuyHold = null;
                C_TradingAction pTradingActionSellHold = null;
                // Running open position per direction, summed over all actions of the source
                // regardless of date or filter, so the values left after the loop reflect the full
                // history.
                double dLongHold = 0.0;
                double dShortHold = 0.0;
                for (int i = 0; i < rSecuritiesAndTradingActions_.Count; i++)
                {
                    C_TradingAction pTradingAction = rSecuritiesAndTradingActions_[i];
                    C_TradingSignal pTradingSignal = pTradingAction.GetSignal();
                    switch (pTradingSignal.TradingSignal)
                    {
                        case E_TradingSignal.EnterLong:
                            dLongHold = dLongHold + pTradingAction.SecurityCount;
                            break;
                        case E_TradingSignal.CloseLong:
                            dLongHold = dLongHold - pTradingAction.SecurityCount;
                            // Floating-point residue is snapped to zero so a fully closed position
                            // counts as flat. Buying 0.1 and 0.2 and then selling 0.3 leaves about
                            // 5.6e-17, which becomes 0.
                            if (Math.Abs(dLongHold) < 0.00001)
                            {
                                dLongHold = 0;
                            }
                            break;
                        case E_TradingSignal.EnterShort:
                            dShortHold = dShortHold + pTradingAction.SecurityCount;
                            break;
                        case E_TradingSignal.CloseShort:
                            dShortHold = dShortHold - pTradingAction.SecurityCount;
                            if (Math.Abs(dShortHold) < 0.00001)
                            {
                                dShortHold = 0;
                            }
                            break;
                    }
                    // An action goes into the merge only when it is dated strictly after the
                    // cutoff and its signal kind is enabled. The at-end signals never change the
                    // holdings but are still added when they pass.
                    if (pTradingSignal.Date > iDateFrom_ &&
                        DoesTradingSignalFit(pTradingSignal.TradingSignal))
                    {
                        if ( pSecurity == null )
                        {
                            pSecurity = mp_Securities.InsertSecurity(rSecuritiesAndTradingActions_.Symbol);
                        }
                        // A new C_TradingAction built from the source action is added, not the
                        // source object itself.
                        pSecurity.AddTradingAction(new C_TradingAction(pTradingAction));
                        // Once an entry of one direction is in the merge, the remembered earlier
                        // entry of that direction is dropped, so Hold does not add an older entry
                        // as well.
                        switch (pTradingSignal.TradingSignal)
                        {
                            case E_TradingSignal.EnterLong:
                                pTradingActionBuyHold = null;
                                break;
                            case E_TradingSignal.EnterShort:
                                pTradingActionSellHold = null;
                                break;
                        }
                    }
                    else
                    {
                        // An entry filtered out, by date or by an unchecked box, becomes the
                        // candidate for Hold; a later filtered entry of the same direction
                        // replaces it.
                        switch (pTradingSignal.TradingSignal)
                        {
                            case E_TradingSignal.EnterLong:
                                pTradingActionBuyHold = pTradingAction;
                                break;
                            case E_TradingSignal.EnterShort:
                                pTradingActionSellHold = pTradingAction;
                                break;
                        }
                    }
                }

                // With Hold on, a position still open at the end of the history whose last entry
                // was filtered out gets that entry added. Example: EnterLong 10 before the cutoff,
                // then CloseLong 4 after it, gives dLongHold 6. The entry is still the candidate,
                // so it is added even though its date lies outside the window.
                if ( m_LayoutData.Hold )
                {
                    // Both conditions are needed: a flat position (below 0.00001) adds nothing,
                    // and a null candidate means no filtered entry is pending for that direction.
                    if (Math.Abs(dLongHold) >= 0.00001 && pTradingActionBuyHold != null)
                    {
                        if ( pSecurity == null )
                        {
                            pSecurity = mp_Securities.InsertSecurity(rSecuritiesAndTradingActions_.Symbol);
                        }
                        pSecurity.AddTradingAction(new C_TradingAction(pTradingActionBuyHold));
                    }
                    if (Math.Abs(dShortHold) >= 0.00001 && pTradingActionSellHold != null)
                    {
                        if ( pSecurity == null )
                        {
                            pSecurity = mp_Securities.InsertSecurity(rSecuritiesAndTradingActions_.Symbol);
                        }
                        pSecurity.AddTradingAction(new C_TradingAction(pTradingActionSellHold));
                    }
                }
            }
        }  // AddSecurityToSecurities.
        #endregion Method AddSecurityToSecurities
        #region Method AddTradingSystemToSecurities
        // ************************************ AddTradingSystemToSecurities
        /// <summary>
        ///		Add trading system to securities.
        /// </summary>
        /// <version>1.0.0</version>
        private void AddTradingSystemToSecurities(
            C_TradingSystemForm rTradingSystemForm,
            int iDateFrom_
            )
        {
            // Every security of the member's trading system data is merged with the same cutoff.
            foreach (C_SecurityAndTradingActions pSecurityAndTradingActions in rTradingSystemForm.GetTradingSystemData().GetSecurities())
            {
                AddSecurityToSecurities(pSecurityAndTradingActions, iDateFrom_);
            }
        }  // AddTradingSystemToSecurities.
        #endregion Method AddTradingSystemToSecurities
        #region Method can_close_form
        // ********************************************* can_close_form
        /// <summary>
        ///		Can form be closed.
        /// </summary>
        /// <returns name="bCanClose">
        ///		TRUE, if form can be closed.
        /// </returns>
        /// <version>1.0.0</version>
        public bool CanCloseForm()
        {
            // During a save-all or discard-all decided in On_Closing, the main form flags decide
            // without asking: DoNotSave closes without saving, and SaveWithoutAsk saves first.
            // Only when neither is set is the user asked.
            if (GetMainForm().DoNotSave)
            {	// Do not save.
                return true;
            }
            if (GetMainForm().SaveWithoutAsk)
            {
                if (!SaveModified())
                {	// Aborted by user.
                    return (false);
                }
            }
            else if (m_LayoutData.DataChanged)
            {	// Ask.
                // Yes saves, No closes without saving and Cancel keeps the form open. A save that
                // fails, or whose dialog is cancelled, also keeps it open.
                DialogResult result = MessageBox.Show(string.Format(C_RM.GetString("IDS_SAVE_LAYOUT_QUESTION"), GetTitle()),
                    C_RM.GetString("IDS_EUSDONI"),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return (false);
                }
                else if (result == DialogResult.Yes)
                {
                    if (!SaveModified())
                    {	// Aborted by user.
                        return (false);
                    }
                }
            }
            // An unchanged layout closes without a question.
            return true;
        }  // can_close_form.
        #endregion Method can_close_form
        #region Method On_TradingSystemOpen
        // *********************************** On_TradingSystemOpen
        /// <summary>
        ///		Add trading system to available trading system listbox.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_TradingSystemOpen(
            I_TradingResultForm rForm_	// I_TradingResultForm
            )
        {
            // The main form's event carries the interface type. The cast assumes that only trading
            // system forms are reported; any other implementation would throw.
            C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)rForm_;
            AddTradingSystemToAvailableListBox(pTradingSystemForm);
        }  // On_TradingSystemOpen.
        #endregion Method On_TradingSystemOpen
        #region Method On_LayoutChanged
        // *********************************** On_LayoutChanged
        /// <summary>
        ///		Layout changed.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_LayoutChanged(
            I_TradingResultForm rForm_	// I_TradingResultForm
            )
        {
            C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)rForm_;
            // LayoutChangedEvent arrives for every tracked form. A form that now has a layout
            // owner leaves the available box; a form whose owner was cleared is added to it.
            if (pTradingSystemForm.LayoutForm != null)
            {	// Removed form available list box.
                for ( int i = 0; i < m_AvailableTradingSystemListBox.Items.Count; i++ )
                {
                    // Matched by reference; only the first match is removed before returning.
                    if (object.ReferenceEquals(rForm_, m_AvailableTradingSystemListBox.Items[i]))
                    {
                        m_AvailableTradingSystemListBox.Items.RemoveAt( i );
                        return;
                    }
                }
            }
            else
            {	// Entferned from layout list.
                // A form taken out of a layout, this one or another, is listed as available again
                // here.
                m_AvailableTradingSystemListBox.Items.Add(pTradingSystemForm);
            }
        }  // On_LayoutChanged.
        #endregion Method On_LayoutChanged
        #region Method On_NameChanged
        // *********************************** On_NameChanged
        /// <summary>
        ///		Name of Trading system changed.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_NameChanged(
            I_TradingResultForm rForm_	// Form that was changed.
            )
        {
            // Writing the same object back into its slot makes the list box read ToString again
            // and show the new name. The available box is searched first, then the member box.
            for (int i = 0; i < m_AvailableTradingSystemListBox.Items.Count; i++)
            {
                if (object.ReferenceEquals(rForm_, m_AvailableTradingSystemListBox.Items[i]))
                {
                    m_AvailableTradingSystemListBox.Items[i] = rForm_;
                    return;
                }
            }
            for (int i = 0; i < m_LayoutTradingSystemsListBox.Items.Count; i++)
            {
                if (object.ReferenceEquals(rForm_, m_LayoutTradingSystemsListBox.Items[i]))
                {
                    m_LayoutTradingSystemsListBox.Items[i] = rForm_;
                    // Renaming a member changes what the layout shows, so the layout is marked as
                    // changed; renaming a non-member does not mark it.
                    m_LayoutData.DataChanged = true;
                    return;
                }
            }
        }  // On_NameChanged.
        #endregion Method On_NameChanged
        #region On_Results
        // ************************************************** On_Results
        /// <summary>
        ///		Open results.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_Results()
        {
            // There is at most one results window per layout: an existing one is restored if
            // minimized and raised instead of creating another.
            if (mp_TradingResultsForm != null)
            {	// Trading results open.
                if (mp_TradingResultsForm.WindowState == FormWindowState.Minimized)
                {	// Is minimized.
                    mp_TradingResultsForm.WindowState = FormWindowState.Normal;
                }
                mp_TradingResultsForm.BringToFront();
                return;
            }
            // The new window receives this layout as its source. Its Closed handler clears the
            // field, so the next call creates a fresh window.
            mp_TradingResultsForm = new C_TradingResultsForm(this);
            mp_TradingResultsForm.Closed += new EventHandler(mp_TradingResultsForm_Closed);
            mp_TradingResultsForm.Show();
        }  // On_Results.
        #endregion
        #region On_Chart
        // ***************************************************** On_Chart
        /// <summary>
        ///		Show chart.
        /// </summary>
        /// <version>1.0.0</version>
        public void On_Chart()
        {
            // An open chart is restored, raised and told through SecuritiesChangedEvent to redraw
            // with the current data.
            if (mp_ChartForm != null)
            {	// Chart open.
                if (mp_ChartForm.WindowState == FormWindowState.Minimized)
                {	// Is minimized.
                    mp_ChartForm.WindowState = FormWindowState.Normal;
                }
                mp_ChartForm.BringToFront();
                if (m_SecuritiesChangedEvent != null)
                {	// Force redraw.
                    m_SecuritiesChangedEvent(this);
                }
            }
            else
            {
                // Finds the earliest StartDate among the members, with int.MaxValue marking "none
                // found"; members with 300 and 120 give 120. With no members, the layout's start
                // date is left as it was.
                int i = int.MaxValue;
                foreach (C_TradingSystemForm pTradingSystemForm in m_LayoutTradingSystemsListBox.Items)
                {
                    if (pTradingSystemForm.GetTradingSystemData().StartDate < i)
                    {
                        i = pTradingSystemForm.GetTradingSystemData().StartDate;
                    }
                }
                if (i != int.MaxValue)
                {
                    GetTradingSystemData().StartDate = (int)i;
                }

                // The chart becomes another MDI child of the main form; mp_ChartForm_Closed clears
                // the field when it closes.
                mp_ChartForm = new C_ChartForm(this,null);
                mp_ChartForm.MdiParent = GetMainForm();
                mp_ChartForm.Closed += new EventHandler(mp_ChartForm_Closed);
                mp_ChartForm.Show();
            }
        }  // On_Chart.
        #endregion
        #region On_TradingSystem
        // ************************************************ On_TradingSystem
        /// <summary>
        ///		Open trading system.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_TradingSystem()
        {
            // Uses the first selected index. Callers reach this only with exactly one member
            // selected, because the command and the context menu item are enabled only then, and
            // an empty selection would throw here.
            C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)m_LayoutTradingSystemsListBox.Items[m_LayoutTradingSystemsListBox.SelectedIndices[0]];
            if (pTradingSystemForm.WindowState == FormWindowState.Minimized)
            {	// Is minimized.
                pTradingSystemForm.WindowState = FormWindowState.Normal;
            }
            pTradingSystemForm.BringToFront();
        }  // On_TradingSystem.
        #endregion

        // ************************* Private attributes ****************************
        // ********************************************* m_FileSaveMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_FileSaveMenuHandler = null;

        // ********************************************* m_FileSaveAsMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_FileSaveAsMenuHandler = null;

        // ********************************************* m_FileCloseMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_FileCloseMenuHandler = null;

        // ********************************************* m_StartTestMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_StartTestMenuHandler = null;

        // ********************************************* m_AbortTestMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_AbortTestMenuHandler = null;

        // ********************************************* m_ResultsMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_ResultsMenuHandler = null;

        // ********************************************* m_ChartMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_ChartMenuHandler = null;

        // ********************************************* m_TradingSystemMenuHandler
        /// <summary>
        ///		Menu handler for command.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandler m_TradingSystemMenuHandler = null;
        // ********************************************* m_MenuHandlerList
        /// <summary>
        ///		Menu handler lsit.
        /// </summary>
        /// <version>1.0.0</version>
        private C_MenuHandlerList m_MenuHandlerList = null;
        // ****************************************************** m_LayoutData
        /// <summary>
        ///		Layout data.
        /// </summary>
        /// <version>1.0.0</version>
        private C_LayoutData m_LayoutData = null;
        // **************************************** mp_TradingResultsForm
        /// <summary>
        ///		Results form or null, if not opened.
        /// </summary>
        /// <version>1.0.0</version>
        private C_TradingResultsForm mp_TradingResultsForm;
        // *******************************************  mp_ChartForm
        /// <summary>
        ///		Chart form or null, if not opened.
        /// </summary>
        /// <version>1.0.0</version>
        private C_ChartForm mp_ChartForm;
        // ************************************* m_TradingSystemOpenDelegate
        /// <summary>
        ///		Event handler.
        /// </summary>
        /// <version>1.0.0</version>
        private D_TradingSystemFormDelegate m_TradingSystemOpenDelegate;
        // ***************************************** m_TradingSystemClosedEventHandler
        /// <summary>
        ///		Event handler.
        /// </summary>
        /// <version>1.0.0</version>
        private EventHandler m_TradingSystemClosedEventHandler;
        // ***************************************** m_LayoutChangedEventHandler
        /// <summary>
        ///		Event handler.
        /// </summary>
        /// <version>1.0.0</version>
        private D_TradingSystemFormDelegate m_LayoutChangedEventHandler;
        // ********************************************* m_TestFinishedEventHandler
        /// <summary>
        ///		Event handler.
        /// </summary>
        /// <version>1.0.0</version>
        private D_TradingSystemFormDelegate m_TestFinishedEventHandler;
        // ********************************************* m_NameChangedEventHandler
        /// <summary>
        ///		Event handler.
        /// </summary>
        /// <version>1.0.0</version>
        private D_TradingSystemFormDelegate m_NameChangedEventHandler;
        // ********************************************* m_TestFinishedEvent
        /// <summary>
        ///		Subscribers of the test finished event.
        /// </summary>
        /// <version>1.0.0</version>
        private D_TradingSystemFormDelegate m_TestFinishedEvent;
        // ********************************************* m_SecuritiesChangedEvent
        /// <summary>
        ///		Subscribers of the securities changed event.
        /// </summary>
        /// <version>1.0.0</version>
        private D_TradingSystemFormDelegate m_SecuritiesChangedEvent;
        // ************************************************ mp_Securities
        /// <summary>
        ///		Create securities from trading systems.
        /// </summary>
        /// <version>1.0.0</version>
        private C_Securities mp_Securities = null;
        // ***************************************** mi_ListBoxesDistance
        /// <summary>
        ///		Distance between list boxes.
        /// </summary>
        /// <version>1.0.0</version>
        private int mi_ListBoxesDistance = 0;
        // ******************************************** mb_Closeing
        /// <summary>
        ///		Program is closing.
        /// </summary>
        /// <version>1.0.0</version>
        private bool mb_Closeing = false;
        /// <summary>
        /// Members whose test was started by the last On_StartTest. Their count is the progress bar
        /// maximum, and only they are merged by GetSecuritiesAndTradingActions.
        /// </summary>
        private System.Collections.Generic.List<C_TradingSystemForm> m_TestingTradingSystems;

        #region Windows Forms Designer code
        // ************************* Windows Forms Designer code *******************
        // ******************** m_AddTradingSystemButton ******************************
        /// <summary>
        ///		Add trading system button.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Button m_AddTradingSystemButton;
        // ******************** m_RemoveTradingSystemButton ******************************
        /// <summary>
        ///		Remove trading system button.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Button m_RemoveTradingSystemButton;
        // ******************** m_LayoutTradingSystemsListBox ******************************
        /// <summary>
        ///		My trading systems list box.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.ListBox m_LayoutTradingSystemsListBox;
        // ******************** m_AvailableTradingSystemListBox ******************************
        /// <summary>
        ///		Other trading systems list box.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.ListBox m_AvailableTradingSystemListBox;
        // ******************** m_GroupTradingSystemsLabel ******************************
        /// <summary>
        ///		Group trading systems label.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Label m_GroupTradingSystemsLabel;
        // ****************************** groupBox1 ********************************
        /// <summary>
        ///		Group box of trading system testing settings.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.GroupBox groupBox1;
        // ****************************** label3 ********************************
        /// <summary>
        ///		Label for trading system days.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Label label3;
        // ************************* m_DaysNumericUpDown ********************************
        /// <summary>
        ///		Numeric field for the number of days.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.NumericUpDown m_DaysNumericUpDown;
        // ********************************** m_EnterLongCheckBox ******************************
        /// <summary>
        ///		Checkbox for enter long.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_EnterLongCheckBox;
        // ********************************** m_EnterLongEndCheckBox ******************************
        /// <summary>
        ///		Checkbox for enter long at end.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_EnterLongEndCheckBox;
        // ********************************** m_ExitLongEndCheckBox ******************************
        /// <summary>
        ///		Checkbox for exit long at end.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_ExitLongEndCheckBox;
        // ********************************** m_ExitLongCheckBox ******************************
        /// <summary>
        ///		Checkbox for exit long.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_ExitLongCheckBox;
        // ********************************** m_EnterShortEndCheckBox ******************************
        /// <summary>
        ///		Checkbox for enter short at end.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_EnterShortEndCheckBox;
        // ********************************** m_EnterShortCheckBox ******************************
        /// <summary>
        ///		Checkbox for enter short.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_EnterShortCheckBox;
        // ********************************** m_CloseShortCheckBox ******************************
        /// <summary>
        ///		Checkbox for close short.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_CloseShortCheckBox;
        // ********************************** m_CloseShortEndCheckBox ******************************
        /// <summary>
        ///		Checkbox for close short at end.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_CloseShortEndCheckBox;
        // ********************************** m_HoldCheckBox ******************************
        /// <summary>
        ///		Checkbox for hold.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.CheckBox m_HoldCheckBox;
        // ******************************* m_StatusDragDropEdit *********************************
        /// <summary>
        ///		Status drag drop edit.
        /// </summary>
        /// <version>1.0.0</version>
        private C_DragDropEdit m_StatusDragDropEdit;
        // ******************************** m_ChartButton ********************************
        /// <summary>
        ///		Chart button.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Button m_ChartButton;
        // ******************************** m_ResultsButton ********************************
        /// <summary>
        ///		Results button.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Button m_ResultsButton;
        // ******************************** m_AbortTestButton ********************************
        /// <summary>
        ///		Abort test button.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Button m_AbortTestButton;
        // ********************************** m_StartTestButton ********************************
        /// <summary>
        ///		Start test button.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Button m_StartTestButton;
        // ***************************** m_AvailableTradingSystemLabel ***************************
        /// <summary>
        ///		Label for available trading systems.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.Label m_AvailableTradingSystemLabel;
        // ********************************* m_ToolTip *******************************************
        /// <summary>
        ///		Tool tips.
        /// </summary>
        /// <version>1.0.0</version>
        private System.Windows.Forms.ToolTip m_ToolTip;
        // ***************************** m_TestProgressBar ***************************
        /// <summary>
        ///		Test progress bar.
        /// </summary>
        /// <version>1.0.0</version>
        private RalvoZa.Controls.C_ProgressBar m_TestProgressBar;
        /// <summary>
        /// Context menu of the available list box: show one system, or add the selected systems to
        /// the layout.
        /// </summary>
        private ContextMenuStrip m_OtherTradingSystemsContextMenuStrip;
        private ToolStripMenuItem m_ShowOtherTradingSystemToolStripMenuItem;
        private ToolStripMenuItem m_AddOtherTradingSystemToolStripMenuItem;
        /// <summary>
        /// Context menu of the member list box: show, remove, move up and move down.
        /// </summary>
        private ContextMenuStrip m_TradingSystemContextMenuStrip;
        private ToolStripMenuItem m_ShowTradingSystemToolStripMenuItem;
        private ToolStripMenuItem m_RemoveTradingSystemToolStripMenuItem;
        private ToolStripMenuItem m_MoveTopToolStripMenuItem;
        private ToolStripMenuItem m_MoveBottomToolStripMenuItem;
        /// <summary>
        /// Opens the chart of every member; see m_OpenAllChartsButton_Click.
        /// </summary>
        private Button m_OpenAllChartsButton;
        // ********************************* components *************************
        /// <summary>
        ///		Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        // ********************************* InitializeComponent *************************
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        /// <version>1.0.0</version>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_LayoutForm));
            this.m_LayoutTradingSystemsListBox = new System.Windows.Forms.ListBox();
            this.m_TradingSystemContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ShowTradingSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RemoveTradingSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MoveTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MoveBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AddTradingSystemButton = new System.Windows.Forms.Button();
            this.m_RemoveTradingSystemButton = new System.Windows.Forms.Button();
            this.m_AvailableTradingSystemListBox = new System.Windows.Forms.ListBox();
            this.m_OtherTradingSystemsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ShowOtherTradingSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AddOtherTradingSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_GroupTradingSystemsLabel = new System.Windows.Forms.Label();
            this.m_AvailableTradingSystemLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_CloseShortEndCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CloseShortCheckBox = new System.Windows.Forms.CheckBox();
            this.m_EnterShortEndCheckBox = new System.Windows.Forms.CheckBox();
            this.m_EnterShortCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExitLongEndCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExitLongCheckBox = new System.Windows.Forms.CheckBox();
            this.m_EnterLongEndCheckBox = new System.Windows.Forms.CheckBox();
            this.m_EnterLongCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.m_HoldCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ChartButton = new System.Windows.Forms.Button();
            this.m_ResultsButton = new System.Windows.Forms.Button();
            this.m_AbortTestButton = new System.Windows.Forms.Button();
            this.m_StartTestButton = new System.Windows.Forms.Button();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_TestProgressBar = new RalvoZa.Controls.C_ProgressBar();
            this.m_StatusDragDropEdit = new C_DragDropEdit();
            this.m_OpenAllChartsButton = new System.Windows.Forms.Button();
            this.m_TradingSystemContextMenuStrip.SuspendLayout();
            this.m_OtherTradingSystemsContextMenuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_DaysNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // m_LayoutTradingSystemsListBox
            // 
            this.m_LayoutTradingSystemsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_LayoutTradingSystemsListBox.ContextMenuStrip = this.m_TradingSystemContextMenuStrip;
            this.m_LayoutTradingSystemsListBox.IntegralHeight = false;
            this.m_LayoutTradingSystemsListBox.Location = new System.Drawing.Point(8, 32);
            this.m_LayoutTradingSystemsListBox.Name = "m_LayoutTradingSystemsListBox";
            this.m_LayoutTradingSystemsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_LayoutTradingSystemsListBox.Size = new System.Drawing.Size(168, 226);
            this.m_LayoutTradingSystemsListBox.TabIndex = 0;
            this.m_LayoutTradingSystemsListBox.SelectedIndexChanged += new System.EventHandler(this.m_LayoutTradingSystemsListBox_SelectedIndexChanged);
            this.m_LayoutTradingSystemsListBox.DoubleClick += new System.EventHandler(this.m_LayoutTradingSystemsListBox_DoubleClick);
            this.m_LayoutTradingSystemsListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_LayoutTradingSystemsListBox_KeyDown);
            // 
            // m_TradingSystemContextMenuStrip
            // 
            this.m_TradingSystemContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ShowTradingSystemToolStripMenuItem,
            this.m_RemoveTradingSystemToolStripMenuItem,
            this.m_MoveTopToolStripMenuItem,
            this.m_MoveBottomToolStripMenuItem});
            this.m_TradingSystemContextMenuStrip.Name = "m_TradingSystemContextMenuStrip";
            this.m_TradingSystemContextMenuStrip.Size = new System.Drawing.Size(204, 92);
            this.m_TradingSystemContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_TradingSystemContextMenuStrip_Opening);
            // 
            // m_ShowTradingSystemToolStripMenuItem
            // 
            this.m_ShowTradingSystemToolStripMenuItem.Image = global::Privibex.Eusdoni.TradingSystem;
            this.m_ShowTradingSystemToolStripMenuItem.Name = "m_ShowTradingSystemToolStripMenuItem";
            this.m_ShowTradingSystemToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.m_ShowTradingSystemToolStripMenuItem.Text = "Handelssystem anzeigen";
            this.m_ShowTradingSystemToolStripMenuItem.Click += new System.EventHandler(this.m_ShowTradingSystemMenuItem_Click);
            // 
            // m_RemoveTradingSystemToolStripMenuItem
            // 
            this.m_RemoveTradingSystemToolStripMenuItem.Image = global::Privibex.Eusdoni.EditDelete;
            this.m_RemoveTradingSystemToolStripMenuItem.Name = "m_RemoveTradingSystemToolStripMenuItem";
            this.m_RemoveTradingSystemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.m_RemoveTradingSystemToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.m_RemoveTradingSystemToolStripMenuItem.Text = "Entfernen";
            this.m_RemoveTradingSystemToolStripMenuItem.Click += new System.EventHandler(this.m_RemoveTradingSystemButton_Click);
            // 
            // m_MoveTopToolStripMenuItem
            // 
            this.m_MoveTopToolStripMenuItem.Image = global::Privibex.Eusdoni.MoveUp;
            this.m_MoveTopToolStripMenuItem.Name = "m_MoveTopToolStripMenuItem";
            this.m_MoveTopToolStripMenuItem.ShortcutKeyDisplayString = "+";
            this.m_MoveTopToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.F17)
                        | System.Windows.Forms.Keys.Control));
            this.m_MoveTopToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.m_MoveTopToolStripMenuItem.Text = "Nach oben";
            this.m_MoveTopToolStripMenuItem.Click += new System.EventHandler(this.m_MoveTopToolStripMenuItem_Click);
            // 
            // m_MoveBottomToolStripMenuItem
            // 
            this.m_MoveBottomToolStripMenuItem.Image = global::Privibex.Eusdoni.MoveDown;
            this.m_MoveBottomToolStripMenuItem.Name = "m_MoveBottomToolStripMenuItem";
            this.m_MoveBottomToolStripMenuItem.ShortcutKeyDisplayString = "-";
            this.m_MoveBottomToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Back)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.F17)
                        | System.Windows.Forms.Keys.Control));
            this.m_MoveBottomToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.m_MoveBottomToolStripMenuItem.Text = "Nach unten";
            this.m_MoveBottomToolStripMenuItem.Click += new System.EventHandler(this.m_MoveBottomToolStripMenuItem_Click);
            // 
            // m_AddTradingSystemButton
            // 
            this.m_AddTradingSystemButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AddTradingSystemButton.Location = new System.Drawing.Point(184, 120);
            this.m_AddTradingSystemButton.Name = "m_AddTradingSystemButton";
            this.m_AddTradingSystemButton.Size = new System.Drawing.Size(24, 23);
            this.m_AddTradingSystemButton.TabIndex = 1;
            this.m_AddTradingSystemButton.Text = "<";
            this.m_AddTradingSystemButton.Click += new System.EventHandler(this.m_AddTradingSystemButton_Click);
            // 
            // m_RemoveTradingSystemButton
            // 
            this.m_RemoveTradingSystemButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RemoveTradingSystemButton.Location = new System.Drawing.Point(184, 152);
            this.m_RemoveTradingSystemButton.Name = "m_RemoveTradingSystemButton";
            this.m_RemoveTradingSystemButton.Size = new System.Drawing.Size(24, 23);
            this.m_RemoveTradingSystemButton.TabIndex = 2;
            this.m_RemoveTradingSystemButton.Text = ">";
            this.m_RemoveTradingSystemButton.Click += new System.EventHandler(this.m_RemoveTradingSystemButton_Click);
            // 
            // m_AvailableTradingSystemListBox
            // 
            this.m_AvailableTradingSystemListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AvailableTradingSystemListBox.ContextMenuStrip = this.m_OtherTradingSystemsContextMenuStrip;
            this.m_AvailableTradingSystemListBox.IntegralHeight = false;
            this.m_AvailableTradingSystemListBox.Location = new System.Drawing.Point(215, 32);
            this.m_AvailableTradingSystemListBox.Name = "m_AvailableTradingSystemListBox";
            this.m_AvailableTradingSystemListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_AvailableTradingSystemListBox.Size = new System.Drawing.Size(168, 226);
            this.m_AvailableTradingSystemListBox.TabIndex = 3;
            this.m_AvailableTradingSystemListBox.DoubleClick += new System.EventHandler(this.m_AvailableTradingSystemListBox_DoubleClick);
            // 
            // m_OtherTradingSystemsContextMenuStrip
            // 
            this.m_OtherTradingSystemsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ShowOtherTradingSystemToolStripMenuItem,
            this.m_AddOtherTradingSystemToolStripMenuItem});
            this.m_OtherTradingSystemsContextMenuStrip.Name = "m_OtherTradingSystemsContextMenuStrip";
            this.m_OtherTradingSystemsContextMenuStrip.Size = new System.Drawing.Size(204, 48);
            this.m_OtherTradingSystemsContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_ShowOtherTradingSystemsContextMenuStrip_Opening);
            // 
            // m_ShowOtherTradingSystemToolStripMenuItem
            // 
            this.m_ShowOtherTradingSystemToolStripMenuItem.Image = global::Privibex.Eusdoni.TradingSystem;
            this.m_ShowOtherTradingSystemToolStripMenuItem.Name = "m_ShowOtherTradingSystemToolStripMenuItem";
            this.m_ShowOtherTradingSystemToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.m_ShowOtherTradingSystemToolStripMenuItem.Text = "Handelssystem anzeigen";
            this.m_ShowOtherTradingSystemToolStripMenuItem.Click += new System.EventHandler(this.m_ShowOtherTradingSystemToolStripMenuItem_Click);
            // 
            // m_AddOtherTradingSystemToolStripMenuItem
            // 
            this.m_AddOtherTradingSystemToolStripMenuItem.Name = "m_AddOtherTradingSystemToolStripMenuItem";
            this.m_AddOtherTradingSystemToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.m_AddOtherTradingSystemToolStripMenuItem.Text = "Hinzufügen";
            this.m_AddOtherTradingSystemToolStripMenuItem.Click += new System.EventHandler(this.m_AddOtherTradingSystemToolStripMenuItem_Click);
            // 
            // m_GroupTradingSystemsLabel
            // 
            this.m_GroupTradingSystemsLabel.Location = new System.Drawing.Point(8, 8);
            this.m_GroupTradingSystemsLabel.Name = "m_GroupTradingSystemsLabel";
            this.m_GroupTradingSystemsLabel.Size = new System.Drawing.Size(189, 16);
            this.m_GroupTradingSystemsLabel.TabIndex = 4;
            this.m_GroupTradingSystemsLabel.Text = "Handelssysteme der Gruppe";
            // 
            // m_AvailableTradingSystemLabel
            // 
            this.m_AvailableTradingSystemLabel.Location = new System.Drawing.Point(216, 8);
            this.m_AvailableTradingSystemLabel.Name = "m_AvailableTradingSystemLabel";
            this.m_AvailableTradingSystemLabel.Size = new System.Drawing.Size(136, 16);
            this.m_AvailableTradingSystemLabel.TabIndex = 5;
            this.m_AvailableTradingSystemLabel.Text = "Sonstige Handelssysteme";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_CloseShortEndCheckBox);
            this.groupBox1.Controls.Add(this.m_CloseShortCheckBox);
            this.groupBox1.Controls.Add(this.m_EnterShortEndCheckBox);
            this.groupBox1.Controls.Add(this.m_EnterShortCheckBox);
            this.groupBox1.Controls.Add(this.m_ExitLongEndCheckBox);
            this.groupBox1.Controls.Add(this.m_ExitLongCheckBox);
            this.groupBox1.Controls.Add(this.m_EnterLongEndCheckBox);
            this.groupBox1.Controls.Add(this.m_EnterLongCheckBox);
            this.groupBox1.Controls.Add(this.m_DaysNumericUpDown);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(391, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 200);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Signale:";
            // 
            // m_CloseShortEndCheckBox
            // 
            this.m_CloseShortEndCheckBox.Location = new System.Drawing.Point(8, 176);
            this.m_CloseShortEndCheckBox.Name = "m_CloseShortEndCheckBox";
            this.m_CloseShortEndCheckBox.Size = new System.Drawing.Size(152, 16);
            this.m_CloseShortEndCheckBox.TabIndex = 16;
            this.m_CloseShortEndCheckBox.Text = "Leerverkauf glattstellen ?";
            this.m_CloseShortEndCheckBox.CheckedChanged += new System.EventHandler(this.m_CloseShortEndCheckBox_CheckedChanged);
            // 
            // m_CloseShortCheckBox
            // 
            this.m_CloseShortCheckBox.Location = new System.Drawing.Point(8, 160);
            this.m_CloseShortCheckBox.Name = "m_CloseShortCheckBox";
            this.m_CloseShortCheckBox.Size = new System.Drawing.Size(144, 16);
            this.m_CloseShortCheckBox.TabIndex = 15;
            this.m_CloseShortCheckBox.Text = "Leerverkauf glattstellen";
            this.m_CloseShortCheckBox.CheckedChanged += new System.EventHandler(this.m_CloseShortCheckBox_CheckedChanged);
            // 
            // m_EnterShortEndCheckBox
            // 
            this.m_EnterShortEndCheckBox.Location = new System.Drawing.Point(8, 144);
            this.m_EnterShortEndCheckBox.Name = "m_EnterShortEndCheckBox";
            this.m_EnterShortEndCheckBox.Size = new System.Drawing.Size(112, 16);
            this.m_EnterShortEndCheckBox.TabIndex = 14;
            this.m_EnterShortEndCheckBox.Text = "Leer verkaufen ?";
            this.m_EnterShortEndCheckBox.CheckedChanged += new System.EventHandler(this.m_EnterShortEndCheckBox_CheckedChanged);
            // 
            // m_EnterShortCheckBox
            // 
            this.m_EnterShortCheckBox.Location = new System.Drawing.Point(8, 128);
            this.m_EnterShortCheckBox.Name = "m_EnterShortCheckBox";
            this.m_EnterShortCheckBox.Size = new System.Drawing.Size(104, 16);
            this.m_EnterShortCheckBox.TabIndex = 13;
            this.m_EnterShortCheckBox.Text = "Leer verkaufen";
            this.m_EnterShortCheckBox.CheckedChanged += new System.EventHandler(this.m_EnterShortCheckBox_CheckedChanged);
            // 
            // m_ExitLongEndCheckBox
            // 
            this.m_ExitLongEndCheckBox.Location = new System.Drawing.Point(8, 104);
            this.m_ExitLongEndCheckBox.Name = "m_ExitLongEndCheckBox";
            this.m_ExitLongEndCheckBox.Size = new System.Drawing.Size(104, 16);
            this.m_ExitLongEndCheckBox.TabIndex = 12;
            this.m_ExitLongEndCheckBox.Text = "Verkaufen ?";
            this.m_ExitLongEndCheckBox.CheckedChanged += new System.EventHandler(this.m_ExitLongEndCheckBox_CheckedChanged);
            // 
            // m_ExitLongCheckBox
            // 
            this.m_ExitLongCheckBox.Location = new System.Drawing.Point(8, 88);
            this.m_ExitLongCheckBox.Name = "m_ExitLongCheckBox";
            this.m_ExitLongCheckBox.Size = new System.Drawing.Size(104, 16);
            this.m_ExitLongCheckBox.TabIndex = 11;
            this.m_ExitLongCheckBox.Text = "Verkaufen";
            this.m_ExitLongCheckBox.CheckedChanged += new System.EventHandler(this.m_ExitLongCheckBox_CheckedChanged);
            // 
            // m_EnterLongEndCheckBox
            // 
            this.m_EnterLongEndCheckBox.Location = new System.Drawing.Point(8, 72);
            this.m_EnterLongEndCheckBox.Name = "m_EnterLongEndCheckBox";
            this.m_EnterLongEndCheckBox.Size = new System.Drawing.Size(104, 16);
            this.m_EnterLongEndCheckBox.TabIndex = 10;
            this.m_EnterLongEndCheckBox.Text = "Kaufen ?";
            this.m_EnterLongEndCheckBox.CheckedChanged += new System.EventHandler(this.m_EnterLongEndCheckBox_CheckedChanged);
            // 
            // m_EnterLongCheckBox
            // 
            this.m_EnterLongCheckBox.Location = new System.Drawing.Point(8, 56);
            this.m_EnterLongCheckBox.Name = "m_EnterLongCheckBox";
            this.m_EnterLongCheckBox.Size = new System.Drawing.Size(104, 16);
            this.m_EnterLongCheckBox.TabIndex = 9;
            this.m_EnterLongCheckBox.Text = "Kaufen";
            this.m_EnterLongCheckBox.CheckedChanged += new System.EventHandler(this.m_EnterLongCheckBox_CheckedChanged);
            // 
            // m_DaysNumericUpDown
            // 
            this.m_DaysNumericUpDown.Location = new System.Drawing.Point(48, 24);
            this.m_DaysNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.m_DaysNumericUpDown.Name = "m_DaysNumericUpDown";
            this.m_DaysNumericUpDown.Size = new System.Drawing.Size(64, 20);
            this.m_DaysNumericUpDown.TabIndex = 8;
            this.m_DaysNumericUpDown.ValueChanged += new System.EventHandler(this.m_DaysNumericUpDown_ValueChanged);
            this.m_DaysNumericUpDown.Validated += new System.EventHandler(this.m_DaysNumericUpDown_Validated);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 7;
            this.label3.Text = "Tage:";
            // 
            // m_HoldCheckBox
            // 
            this.m_HoldCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_HoldCheckBox.Location = new System.Drawing.Point(399, 214);
            this.m_HoldCheckBox.Name = "m_HoldCheckBox";
            this.m_HoldCheckBox.Size = new System.Drawing.Size(104, 16);
            this.m_HoldCheckBox.TabIndex = 17;
            this.m_HoldCheckBox.Text = "Halten";
            this.m_HoldCheckBox.CheckedChanged += new System.EventHandler(this.m_HoldCheckBox_CheckedChanged);
            // 
            // m_ChartButton
            // 
            this.m_ChartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ChartButton.Enabled = false;
            this.m_ChartButton.Image = ((System.Drawing.Image)(resources.GetObject("m_ChartButton.Image")));
            this.m_ChartButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_ChartButton.Location = new System.Drawing.Point(535, 266);
            this.m_ChartButton.Name = "m_ChartButton";
            this.m_ChartButton.Size = new System.Drawing.Size(26, 26);
            this.m_ChartButton.TabIndex = 20;
            this.m_ChartButton.Click += new System.EventHandler(this.m_ChartButton_Click);
            // 
            // m_ResultsButton
            // 
            this.m_ResultsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ResultsButton.Enabled = false;
            this.m_ResultsButton.Image = ((System.Drawing.Image)(resources.GetObject("m_ResultsButton.Image")));
            this.m_ResultsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_ResultsButton.Location = new System.Drawing.Point(511, 266);
            this.m_ResultsButton.Name = "m_ResultsButton";
            this.m_ResultsButton.Size = new System.Drawing.Size(26, 26);
            this.m_ResultsButton.TabIndex = 21;
            this.m_ResultsButton.Click += new System.EventHandler(this.m_ResultsButton_Click);
            // 
            // m_AbortTestButton
            // 
            this.m_AbortTestButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AbortTestButton.Enabled = false;
            this.m_AbortTestButton.Image = ((System.Drawing.Image)(resources.GetObject("m_AbortTestButton.Image")));
            this.m_AbortTestButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_AbortTestButton.Location = new System.Drawing.Point(487, 266);
            this.m_AbortTestButton.Name = "m_AbortTestButton";
            this.m_AbortTestButton.Size = new System.Drawing.Size(26, 26);
            this.m_AbortTestButton.TabIndex = 22;
            this.m_AbortTestButton.Click += new System.EventHandler(this.m_AbortTestButton_Click);
            // 
            // m_StartTestButton
            // 
            this.m_StartTestButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_StartTestButton.Image = ((System.Drawing.Image)(resources.GetObject("m_StartTestButton.Image")));
            this.m_StartTestButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_StartTestButton.Location = new System.Drawing.Point(463, 266);
            this.m_StartTestButton.Name = "m_StartTestButton";
            this.m_StartTestButton.Size = new System.Drawing.Size(26, 26);
            this.m_StartTestButton.TabIndex = 23;
            this.m_StartTestButton.Click += new System.EventHandler(this.m_StartTestButton_Click);
            // 
            // m_TestProgressBar
            // 
            this.m_TestProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TestProgressBar.BarBorderStyle = RalvoZa.Controls.E_BorderStyles.FLAT;
            this.m_TestProgressBar.Color = System.Drawing.SystemColors.Highlight;
            this.m_TestProgressBar.Location = new System.Drawing.Point(351, 266);
            this.m_TestProgressBar.Maximum = 100;
            this.m_TestProgressBar.Minimum = 0;
            this.m_TestProgressBar.Name = "m_TestProgressBar";
            this.m_TestProgressBar.Size = new System.Drawing.Size(112, 24);
            this.m_TestProgressBar.Step = 10;
            this.m_TestProgressBar.Style = RalvoZa.Controls.E_Styles.SUN_VALLEY;
            this.m_TestProgressBar.TabIndex = 24;
            this.m_TestProgressBar.Value = 0;
            // 
            // m_StatusDragDropEdit
            // 
            this.m_StatusDragDropEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_StatusDragDropEdit.Location = new System.Drawing.Point(8, 266);
            this.m_StatusDragDropEdit.Name = "m_StatusDragDropEdit";
            this.m_StatusDragDropEdit.Size = new System.Drawing.Size(343, 23);
            this.m_StatusDragDropEdit.TabIndex = 18;
            // 
            // m_OpenAllChartsButton
            // 
            this.m_OpenAllChartsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OpenAllChartsButton.Image = ((System.Drawing.Image)(resources.GetObject("m_OpenAllChartsButton.Image")));
            this.m_OpenAllChartsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_OpenAllChartsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_OpenAllChartsButton.Location = new System.Drawing.Point(391, 232);
            this.m_OpenAllChartsButton.Name = "m_OpenAllChartsButton";
            this.m_OpenAllChartsButton.Size = new System.Drawing.Size(168, 26);
            this.m_OpenAllChartsButton.TabIndex = 25;
            this.m_OpenAllChartsButton.Text = "Alle Charts öffnen";
            this.m_OpenAllChartsButton.Click += new System.EventHandler(this.m_OpenAllChartsButton_Click);
            // 
            // C_LayoutForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(567, 295);
            this.Controls.Add(this.m_OpenAllChartsButton);
            this.Controls.Add(this.m_TestProgressBar);
            this.Controls.Add(this.m_StartTestButton);
            this.Controls.Add(this.m_AbortTestButton);
            this.Controls.Add(this.m_ResultsButton);
            this.Controls.Add(this.m_ChartButton);
            this.Controls.Add(this.m_StatusDragDropEdit);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_AvailableTradingSystemLabel);
            this.Controls.Add(this.m_AvailableTradingSystemListBox);
            this.Controls.Add(this.m_RemoveTradingSystemButton);
            this.Controls.Add(this.m_GroupTradingSystemsLabel);
            this.Controls.Add(this.m_AddTradingSystemButton);
            this.Controls.Add(this.m_LayoutTradingSystemsListBox);
            this.Controls.Add(this.m_HoldCheckBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 329);
            this.Name = "C_LayoutForm";
            this.ShowInTaskbar = false;
            this.Text = "C_LayoutForm";
            this.Activated += new System.EventHandler(this.On_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.On_Closing);
            this.Deactivate += new System.EventHandler(this.On_Deactivate);
            this.Load += new System.EventHandler(this.C_LayoutForm_Load);
            this.SizeChanged += new System.EventHandler(this.C_LayoutForm_SizeChanged);
            this.m_TradingSystemContextMenuStrip.ResumeLayout(false);
            this.m_OtherTradingSystemsContextMenuStrip.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_DaysNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }  // InitializeComponent.
        #endregion

        #region On_TradingSystemClosed
        // ************************************* On_TradingSystem_Closed
        /// <summary>
        ///		Trading system form was closed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_TradingSystemClosed(
            Object sender,	// Sender of event.
            EventArgs e		// Event args.
            )
        {
            // Runs when any tracked trading system window closes. The form is removed from the
            // started-test list, from the member box together with the layout data, and from the
            // available box. Only the last of these paths also unsubscribes Closed and returns
            // early.
            C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)sender;
            int i;

            for (i = 0; i < m_TestingTradingSystems.Count; i++)
            {
                if (object.ReferenceEquals(pTradingSystemForm, m_TestingTradingSystems[i]))
                {
                    m_TestingTradingSystems.RemoveAt(i);
                    break;
                }
            }
            // The member box and m_LayoutData are kept aligned by removing from both in the same
            // step.
            for (i = 0; i < m_LayoutTradingSystemsListBox.Items.Count; i++)
            {
                if (object.ReferenceEquals(sender, m_LayoutTradingSystemsListBox.Items[i]))
                {
                    m_LayoutTradingSystemsListBox.Items.RemoveAt(i);
                    m_LayoutData.Remove(pTradingSystemForm);
                }
            }
            // The member count label is refreshed after a possible removal.
            m_GroupTradingSystemsLabel.Text = C_RM.Format("IDS_GROUP_TRADING_SYSTEMS", m_LayoutTradingSystemsListBox.Items.Count.ToString());

            for (i = 0; i < m_AvailableTradingSystemListBox.Items.Count; i++)
            {
                if (object.ReferenceEquals(sender, m_AvailableTradingSystemListBox.Items[i]))
                {
                    m_AvailableTradingSystemListBox.Items.RemoveAt(i);
                    pTradingSystemForm.Closed -= m_TradingSystemClosedEventHandler;
                    return;
                }
            }
        }  // On_TradingSystemClosed.
        #endregion On_TradingSystemClosed

        #region On_AddTradingSystemButton_Click
        // ************************** On_AddTradingSystemButton_Click
        /// <summary>
        ///		Add trading system button click.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_AddTradingSystemButton_Click(
            object sender, System.EventArgs e
            )
        {
            // With nothing selected this is a no-op, and Start Test state is not touched.
            if (m_AvailableTradingSystemListBox.SelectedIndices.Count <= 0)
            {
                return;
            }
            // The loop takes the first selected index each time but does not remove that item from
            // the available box itself. It relies on the item leaving the box after its LayoutForm
            // is set below, which On_LayoutChanged does for forms with a non-null owner.
            while (m_AvailableTradingSystemListBox.SelectedIndices.Count > 0)
            {
                int i = m_AvailableTradingSystemListBox.SelectedIndices[0];
                C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)m_AvailableTradingSystemListBox.Items[i];
                m_LayoutTradingSystemsListBox.Items.Add(pTradingSystemForm);
                // Box and data receive the new member at the same end, keeping their indexes
                // aligned.
                m_LayoutData.Add(pTradingSystemForm);
                pTradingSystemForm.LayoutForm = this;
            }
            m_GroupTradingSystemsLabel.Text = C_RM.Format("IDS_GROUP_TRADING_SYSTEMS", m_LayoutTradingSystemsListBox.Items.Count.ToString());
            // Start Test is enabled only when there are members and no test runs; a running test
            // is detected by the Abort command being enabled.
            EnableStartTest((m_LayoutData.Count > 0 && !m_AbortTestMenuHandler.IsEnabled()));
        }  // On_AddTradingSystemButton_Click.
        #endregion On_AddTradingSystemButton_Click

        #region On_RemoveTradingSystemButton_Click
        // ********************************* On_RemoveTradingSystemButton_Click
        /// <summary>
        ///		Remove trading system button click.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_RemoveTradingSystemButton_Click(
            object sender, System.EventArgs e
            )
        {
            // Same empty-selection guard as the add handler.
            if (m_LayoutTradingSystemsListBox.SelectedIndices.Count <= 0)
            {
                return;
            }
            while (m_LayoutTradingSystemsListBox.SelectedIndices.Count > 0)
            {
                // Here the item is removed from the member box directly, so the selection shrinks
                // on each pass. Setting LayoutForm to null afterwards lets On_LayoutChanged put
                // the form back into the available box.
                int i = m_LayoutTradingSystemsListBox.SelectedIndices[0];
                C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)m_LayoutTradingSystemsListBox.Items[i];
                m_LayoutTradingSystemsListBox.Items.RemoveAt(i);
                if (!m_AbortTestMenuHandler.IsEnabled())
                {	// a running group test still counts its end, and frees it then
                    m_TestingTradingSystems.Remove(pTradingSystemForm);
                }
                m_LayoutData.Remove(pTradingSystemForm);
                pTradingSystemForm.LayoutForm = null;
            }
            m_GroupTradingSystemsLabel.Text = C_RM.Format("IDS_GROUP_TRADING_SYSTEMS", m_LayoutTradingSystemsListBox.Items.Count.ToString());
            EnableStartTest((m_LayoutData.Count > 0 && !m_AbortTestMenuHandler.IsEnabled()));
        }  // On_RemoveTradingSystemButton_Click.
        #endregion On_RemoveTradingSystemButton_Click

        #region On_Activated
        // ************************************************** On_Activated
        /// <summary>
        ///		Form was activated.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_Activated(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Paired with On_Deactivate, so the menu handlers registered in the constructor follow
            // this window's active state in the MDI frame.
            m_MenuHandlerList.Activate();
        }  // On_Activated.
        #endregion On_Activated

        #region On_Deactivate
        // ************************************************** On_Deactivate
        /// <summary>
        ///		Form was deactivated.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void On_Deactivate(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            m_MenuHandlerList.Deactivate();
        }  // On_Deactivate.
        #endregion On_Deactivate

        #region m_EnterLongCheckBox_CheckedChanged
        // ******************************* m_EnterLongCheckBox_CheckedChanged
        /// <summary>
        ///		Enter long changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_EnterLongCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Stores the flag and raises TestFinishedEvent, so subscribers refresh with the
            // changed filter; no test is restarted.
            m_LayoutData.EnterLong = m_EnterLongCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_EnterLongCheckBox_CheckedChanged.
        #endregion m_EnterLongCheckBox_CheckedChanged

        #region m_EnterLongEndCheckBox_CheckedChanged
        // ******************************* m_EnterLongEndCheckBox_CheckedChanged
        /// <summary>
        ///		Enter long end changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_EnterLongEndCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Enter long at end filter, with the same store-and-notify steps as the EnterLong box.
            m_LayoutData.EnterLongEnd = m_EnterLongEndCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_EnterLongEndCheckBox_CheckedChanged.
        #endregion m_EnterLongEndCheckBox_CheckedChanged

        #region m_ExitLongCheckBox_CheckedChanged
        // ******************************* m_ExitLongCheckBox_CheckedChanged
        /// <summary>
        ///		Exit long changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_ExitLongCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // The Exit Long box maps to CloseLong in the layout data, which DoesTradingSignalFit
            // checks for CloseLong signals.
            m_LayoutData.CloseLong = m_ExitLongCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_ExitLongCheckBox_CheckedChanged.
        #endregion m_ExitLongCheckBox_CheckedChanged

        #region m_ExitLongEndCheckBox_CheckedChanged
        // ******************************* m_ExitLongEndCheckBox_CheckedChanged
        /// <summary>
        ///		Exit long end changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_ExitLongEndCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // The Exit Long at end box maps to CloseLongEnd, checked for CloseLongAtEnd signals.
            m_LayoutData.CloseLongEnd = m_ExitLongEndCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_ExitLongEndCheckBox_CheckedChanged.
        #endregion m_ExitLongEndCheckBox_CheckedChanged

        #region m_EnterShortEndCheckBox_CheckedChanged
        // ******************************* m_EnterShortEndCheckBox_CheckedChanged
        /// <summary>
        ///		Enter short end changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_EnterShortEndCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Maps to EnterShortEnd, which is checked for EnterShortAtEnd signals.
            m_LayoutData.EnterShortEnd = m_EnterShortEndCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_EnterShortEndCheckBox_CheckedChanged.
        #endregion m_EnterShortEndCheckBox_CheckedChanged

        #region m_EnterShortCheckBox_CheckedChanged
        // ******************************* m_EnterShortCheckBox_CheckedChanged
        /// <summary>
        ///		Enter short changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_EnterShortCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Maps to EnterShort, which is checked for EnterShort signals.
            m_LayoutData.EnterShort = m_EnterShortCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_EnterShortCheckBox_CheckedChanged.
        #endregion m_EnterShortCheckBox_CheckedChanged

        #region m_CloseShortCheckBox_CheckedChanged
        // ******************************* m_CloseShortCheckBox_CheckedChanged
        /// <summary>
        ///		Close short changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_CloseShortCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Maps to CloseShort, which is checked for CloseShort signals.
            m_LayoutData.CloseShort = m_CloseShortCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_CloseShortCheckBox_CheckedChanged.
        #endregion m_CloseShortCheckBox_CheckedChanged

        #region m_CloseShortEndCheckBox_CheckedChanged
        // ******************************* m_CloseShortEndCheckBox_CheckedChanged
        /// <summary>
        ///		Close short end changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_CloseShortEndCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Maps to CloseShortEnd, which is checked for CloseShortAtEnd signals.
            m_LayoutData.CloseShortEnd = m_CloseShortEndCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_CloseShortEndCheckBox_CheckedChanged.
        #endregion m_CloseShortEndCheckBox_CheckedChanged

        #region m_HoldCheckBox_CheckedChanged
        // ******************************* m_HoldCheckBox_CheckedChanged
        /// <summary>
        ///		Hold changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_HoldCheckBox_CheckedChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Hold decides in AddSecurityToSecurities whether filtered entries of positions still
            // open are added to the merge.
            m_LayoutData.Hold = m_HoldCheckBox.Checked;
            if (m_TestFinishedEvent != null)
            {
                m_TestFinishedEvent(this);
            }
        }  // m_HoldCheckBox_CheckedChanged.
        #endregion m_HoldCheckBox_CheckedChanged

        #region m_DaysNumericUpDown_ValueChanged
        // ******************************* m_DaysNumericUpDown_ValueChanged
        /// <summary>
        ///		Days changed.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_DaysNumericUpDown_ValueChanged(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // The value is a decimal in the designer range 0 to 9999, so the cast to int is exact.
            // Only a real change is stored and announced. Validated runs the same check, so
            // whichever of the two comes first does the work and the other finds nothing to do.
            if (m_LayoutData.Days != (int)m_DaysNumericUpDown.Value)
            {
                m_LayoutData.Days = (int)m_DaysNumericUpDown.Value;
                if (m_TestFinishedEvent != null)
                {
                    m_TestFinishedEvent(this);
                }
            }
        }  // m_DaysNumericUpDown_ValueChanged.
        #endregion m_DaysNumericUpDown_ValueChanged

        #region m_DaysNumericUpDown_Validated
        // ******************************* m_DaysNumericUpDown_Validated
        /// <summary>
        ///		Validated.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_DaysNumericUpDown_Validated(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Same guard and notification as the ValueChanged handler.
            if (m_LayoutData.Days != (int)m_DaysNumericUpDown.Value)
            {
                m_LayoutData.Days = (int)m_DaysNumericUpDown.Value;
                if (m_TestFinishedEvent != null)
                {
                    m_TestFinishedEvent(this);
                }
            }
        }  // m_DaysNumericUpDown_Validated.
        #endregion m_DaysNumericUpDown_Validated

        #region m_StartTestButton_Click
        // ************************************** m_StartTestButton_Click
        /// <summary>
        ///		Start test button clicked.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_StartTestButton_Click(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // The toolbar button runs the same command as the menu item.
            On_StartTest();
        }  // m_StartTestButton_Click.
        #endregion m_StartTestButton_Click

        #region m_AbortTestButton_Click
        // ************************************************* m_AbortTestButton_Click
        /// <summary>
        ///		Abort test button clicked.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_AbortTestButton_Click(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            // Same effect as On_AbortTest, but it enumerates the layout data instead of indexing
            // it.
            foreach ( C_TradingSystemForm pTradingSystemForm in m_LayoutData )
            {
                pTradingSystemForm.AbortTest();
            }
        }  // m_AbortTestButton_Click.
        #endregion m_AbortTestButton_Click

        #region m_ResultsButton_Click
        // ******************************** m_ResultsButton_Click
        /// <summary>
        ///		Results button clicked.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_ResultsButton_Click(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            On_Results();
        }  // m_ResultsButton_Click.
        #endregion m_ResultsButton_Click

        #region m_ChartButton_Click
        // *********************************** m_ChartButton_Click
        /// <summary>
        ///		Chart button clicked.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void m_ChartButton_Click(
            object sender,	// Sender of event.
            System.EventArgs e		// Event args.
            )
        {
            On_Chart();
        }  // m_ChartButton_Click.
        #endregion m_ChartButton_Click

        #region On_Closing
        // *********************************** On_Closing
        /// <summary>
        ///   Form is closing.
        /// </summary>
        /// <version>1.0.0</version>
        private void On_Closing(
            object sender,	// The sender of the event.
            System.ComponentModel.CancelEventArgs e		// Cancel event args.
            )
        {
            // When the whole application is closing, the main form handles saving, so this window
            // closes without its own questions.
            if (GetMainForm().IsClosing())
            {	// Main form closing.
                return;
            }

            // While this flag is set, IsClosing reports true during the save questions below.
            mb_Closeing = true;
            ArrayList arrObjectsChanged = new ArrayList();
            // Collects only member trading systems with unsaved changes; the layout itself is
            // added below only if at least one member changed.
            for (int i = 0; i < m_LayoutData.Count; i++)
            {
                if (m_LayoutData[i].DataChanged)
                {
                    arrObjectsChanged.Add(m_LayoutData[i]);
                }
            }

            if (arrObjectsChanged.Count >= 1)
            {
                if (DataChanged)
                {
                    // The layout is placed at index 0, so it is also the first form checked in the
                    // loop below.
                    arrObjectsChanged.Insert(0, this);
                }
                // One question covers all changed forms. Yes and No set main form flags that make
                // each CanCloseForm save or skip without asking, and Cancel stops the close. Any
                // other result leaves the flags unset, so each form then asks on its own.
                switch (C_SaveQuestionMessageBox.Show(arrObjectsChanged))
                {
                    case DialogResult.Yes:
                        GetMainForm().SaveWithoutAsk = true;
                        break;
                    case DialogResult.No:
                        GetMainForm().DoNotSave = true;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        mb_Closeing = false;
                        return;
                }

                // Each changed form, layout or member, is checked in order. The first refusal
                // cancels the close and clears both main form flags, so later questions behave
                // normally.
                for (int i = 0; i < arrObjectsChanged.Count; i++)
                {
                    C_LayoutForm pLayoutForm = arrObjectsChanged[i] as C_LayoutForm;
                    if (pLayoutForm != null)
                    {
                        if (!pLayoutForm.CanCloseForm())
                        {
                            e.Cancel = true;
                            GetMainForm().SaveWithoutAsk = false;
                            GetMainForm().DoNotSave = false;
                            mb_Closeing = false;
                            return;
                        }
                    }
                    else
                    {
                        C_TradingSystemForm pTradingSystemForm = arrObjectsChanged[i] as C_TradingSystemForm;
                        if (pTradingSystemForm != null && !pTradingSystemForm.CanCloseForm())
                        {
                            e.Cancel = true;
                            GetMainForm().SaveWithoutAsk = false;
                            GetMainForm().DoNotSave = false;
                            mb_Closeing = false;
                            return;
                        }
                    }
                }
                // Both flags are cleared after a successful pass so they do not carry over into
                // later closes of other windows.
                GetMainForm().DoNotSave = false;
                GetMainForm().SaveWithoutAsk = false;
            }
            mb_Closeing = false;
            // When no member changed, only the layout's own changes matter, and CanCloseForm asks
            // about them alone.
            if (arrObjectsChanged.Count == 0 && !CanCloseForm())
            {
                e.Cancel = true;
            }
        }  // On_Closing.
        #endregion On_Closing
        #region mp_TradingResultsForm_Closed
        // ********************************* mp_TradingResultsForm_Closed
        /// <summary>
        ///   Trading results form was closed.
        /// </summary>
        /// <version>1.0.0</version>
        private void mp_TradingResultsForm_Closed(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // Clearing the field lets On_Results create a new window next time.
            mp_TradingResultsForm = null;
        }  // mp_TradingResultsForm_Closed.
        #endregion
        #region mp_ChartForm_Closed
        // ********************************* mp_ChartForm_Closed
        /// <summary>
        ///   Chart form was closed.
        /// </summary>
        /// <version>1.0.0</version>
        private void mp_ChartForm_Closed(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // Clearing the field lets On_Chart create a new chart next time instead of raising a
            // closed one.
            mp_ChartForm = null;
        }  // mp_ChartForm_Closed.
        #endregion
        #region m_ShowTradingSystemMenuItem_Click
        // ********************************* m_ShowTradingSystemMenuItem_Click
        /// <summary>
        ///   Show trading system.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_ShowTradingSystemMenuItem_Click(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            On_TradingSystem();
        }  // m_ShowTradingSystemMenuItem_Click.
        #endregion
        #region m_LayoutTradingSystemsListBox_SelectedIndexChanged
        // ****************************** m_LayoutTradingSystemsListBox_SelectedIndexChanged
        /// <summary>
        ///   m_LayoutTradingSystemsListBox selection changed.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_LayoutTradingSystemsListBox_SelectedIndexChanged(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // The Trading System command needs exactly one member; zero or several selected
            // members disable it.
            EnableTradingSystem(m_LayoutTradingSystemsListBox.SelectedIndices.Count == 1);
        }  // m_LayoutTradingSystemsListBox_SelectedIndexChanged.
        #endregion

        #region C_LayoutForm_SizeChanged
        // ********************************* C_LayoutForm_SizeChanged
        /// <summary>
        ///   Form is resized.
        /// </summary>
        /// <version>1.0.0</version>
        private void C_LayoutForm_SizeChanged(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // *** Modify layout ***
            Rectangle p = m_AvailableTradingSystemListBox.Bounds;
            // Anchoring changes the gap on resize: the member box is anchored left and the
            // available box right. Widening the form by 40 pixels moves the available box right by
            // 40, so the gap grows from 39 to 79.
            int iListBoxesDistance = m_AvailableTradingSystemListBox.Bounds.Left - m_LayoutTradingSystemsListBox.Bounds.Right;
            // Half the gap change goes to each box, and integer division truncates: a change of 41
            // gives 20, and the leftover pixel stays in the gap until the next resize. A change of
            // 1 or -1 gives 0 and nothing moves. Shrinking gives a negative delta and reverses
            // every step.
            int iListBoxesDistanceDelta = (iListBoxesDistance - mi_ListBoxesDistance) / 2;
            if (iListBoxesDistanceDelta == 0)
            {
                return;
            }
            // With delta 20 the member box widens by 20, and the available box widens by 20 and
            // moves left by 20, its left edge going from 255 to 235. That restores the 39-pixel
            // gap between 196 and 235.
            Rectangle r = m_LayoutTradingSystemsListBox.Bounds;
            r.Width = r.Width + iListBoxesDistanceDelta;
            m_LayoutTradingSystemsListBox.Bounds = r;
            r = m_AvailableTradingSystemListBox.Bounds;
            r.Width = r.Width + iListBoxesDistanceDelta;
            r.Offset(-iListBoxesDistanceDelta, 0);
            m_AvailableTradingSystemListBox.Bounds = r;
            // The available label and both arrow buttons are not anchored right, so they are
            // shifted right by the same delta. The label stays above the available box, and the
            // buttons move from 184 to 204, still inside the gap.
            r = m_AvailableTradingSystemLabel.Bounds;
            r.Offset(iListBoxesDistanceDelta, 0);
            m_AvailableTradingSystemLabel.Bounds = r;
            r = m_AddTradingSystemButton.Bounds;
            r.Offset(iListBoxesDistanceDelta, 0);
            m_AddTradingSystemButton.Bounds = r;
            r = m_RemoveTradingSystemButton.Bounds;
            r.Offset(iListBoxesDistanceDelta, 0);
            m_RemoveTradingSystemButton.Bounds = r;
        }  // C_LayoutForm_SizeChanged.
        #endregion
        #region C_LayoutForm_Load
        // ********************************* C_LayoutForm_Load
        /// <summary>
        ///   Form was loaded.
        /// </summary>
        /// <version>1.0.0</version>
        private void C_LayoutForm_Load(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // Errors collected while opening the layout are shown twice: on one line in the status
            // field and in full in a message box.
            if (m_LayoutData.OpenErrors.Length > 0)
            {
                string sMessage = C_RM.GetString("IDS_LAYOUT_OPEN_ERROR")
                    + Environment.NewLine + Environment.NewLine
                    + m_LayoutData.OpenErrors;
                // Both the platform newline and bare line feeds become spaces, so the single-line
                // status field shows the whole message.
                m_StatusDragDropEdit.TextBox.Text = sMessage.Replace(Environment.NewLine, " ").Replace("\n", " ");
                C_InfoMessageBox.Show(sMessage, C_RM.GetString("IDS_EUSDONI"),
                    MessageBoxButtons.OK, "LayoutOpenError");
            }

        }  // C_LayoutForm_Load.
        #endregion

        #region m_LayoutTradingSystemsListBox_DoubleClick
        // ********************************* m_LayoutTradingSystemsListBox_DoubleClick
        /// <summary>
        ///   My trading system list box is double clicked.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_LayoutTradingSystemsListBox_DoubleClick(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // Double-click shows a member only for a single selection; any other selection beeps.
            if (m_LayoutTradingSystemsListBox.SelectedIndices.Count == 1)
            {
                C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)m_LayoutTradingSystemsListBox.Items[m_LayoutTradingSystemsListBox.SelectedIndices[0]];
                if (pTradingSystemForm.WindowState == FormWindowState.Minimized)
                {	// Is minimized.
                    pTradingSystemForm.WindowState = FormWindowState.Normal;
                }
                pTradingSystemForm.BringToFront();
            }
            else
            {
                Interaction.Beep();
            }
        }  // m_LayoutTradingSystemsListBox_DoubleClick.
        #endregion m_LayoutTradingSystemsListBox_DoubleClick

        #region m_AvailableTradingSystemListBox_DoubleClick
        // ********************************* m_AvailableTradingSystemListBox_DoubleClick
        /// <summary>
        ///   m_AvailableTradingSystemListBox is double clicked.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_AvailableTradingSystemListBox_DoubleClick(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // Same single-selection rule as the member box double-click.
            if (m_AvailableTradingSystemListBox.SelectedIndices.Count == 1)
            {
                C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)m_AvailableTradingSystemListBox.Items[m_AvailableTradingSystemListBox.SelectedIndices[0]];
                if (pTradingSystemForm.WindowState == FormWindowState.Minimized)
                {	// Is minimized.
                    pTradingSystemForm.WindowState = FormWindowState.Normal;
                }
                pTradingSystemForm.BringToFront();
            }
            else
            {
                Interaction.Beep();
            }
        }  // m_AvailableTradingSystemListBox_DoubleClick.
        #endregion m_AvailableTradingSystemListBox_DoubleClick

        #region m_ShowOtherTradingSystemsContextMenuStrip_Opening
        // ****************************** m_ShowOtherTradingSystemsContextMenuStrip_Opening
        /// <summary>
        ///   Other trading systems context menu is opening.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_ShowOtherTradingSystemsContextMenuStrip_Opening(
            object sender,	// The sender of the event.
            System.ComponentModel.CancelEventArgs e		// The event.
            )
        {
            // Show needs exactly one selected available system, while Add works on any non-empty
            // selection.
            m_ShowOtherTradingSystemToolStripMenuItem.Enabled = m_AvailableTradingSystemListBox.SelectedIndices.Count == 1;
            m_AddOtherTradingSystemToolStripMenuItem.Enabled = m_AvailableTradingSystemListBox.SelectedIndices.Count > 0;
        }  // m_ShowOtherTradingSystemsContextMenuStrip_Opening.
        #endregion m_ShowOtherTradingSystemsContextMenuStrip_Opening

        #region m_ShowOtherTradingSystemToolStripMenuItem_Click
        // ****************************** m_ShowOtherTradingSystemToolStripMenuItem_Click
        /// <summary>
        ///   Show others trading systems.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_ShowOtherTradingSystemToolStripMenuItem_Click(
            object sender,	// The sender of the event.
            System.EventArgs e		// The event.
            )
        {
            // The Opening handler enables this item only for a single selection, so index 0 is the
            // one selected form.
            C_TradingSystemForm pTradingSystemForm = (C_TradingSystemForm)m_AvailableTradingSystemListBox.Items[m_AvailableTradingSystemListBox.SelectedIndices[0]];
            if (pTradingSystemForm.WindowState == FormWindowState.Minimized)
            {	// Is minimized.
                pTradingSystemForm.WindowState = FormWindowState.Normal;
            }
            pTradingSystemForm.BringToFront();
        }  // m_ShowOtherTradingSystemToolStripMenuItem_Click.
        #endregion m_ShowOtherTradingSystemToolStripMenuItem_Click

        #region m_AddOtherTradingSystemToolStripMenuItem_Click
        //************************** m_AddOtherTradingSystemToolStripMenuItem_Click
        /// <summary>
        ///   Add other trading system.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_AddOtherTradingSystemToolStripMenuItem_Click(
            object sender,	// The sender of the event.
            System.EventArgs e		// The event.
            )
        {
            // Hands the work to the add button handler, so the menu item and the button share one
            // code path.
            if (m_AvailableTradingSystemListBox.SelectedIndices.Count <= 0)
            {
                return;
            }
            m_AddTradingSystemButton_Click(sender, e);
        }  // m_AddOtherTradingSystemToolStripMenuItem_Click
        #endregion m_AddOtherTradingSystemToolStripMenuItem_Click

        #region MoveTradingSystemsToTop
        // **************************************** MoveTradingSystemsToTop
        /// <summary>
        ///		Move selected trading systems to top.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void MoveTradingSystemsToTop()
        {
            // Moves every selected member one position up and keeps the box and the layout data
            // aligned. iTopSelected counts the selected items already packed at the top: for {0,
            // 1, 4, 6}, items 0 and 1 stay put and the count is 2.
            if (m_LayoutTradingSystemsListBox.SelectedIndices.Count == 0)
            {
                return;
            }
            int[] selectedIndices = new int[m_LayoutTradingSystemsListBox.SelectedIndices.Count];
            m_LayoutTradingSystemsListBox.SelectedIndices.CopyTo(selectedIndices, 0);
            int iTopSelected = 0;
            for (; iTopSelected < selectedIndices.Length; iTopSelected++)
            {
                // A selected index larger than its position in the selection marks the first item
                // that still has room above it.
                if (selectedIndices[iTopSelected] > iTopSelected)
                {
                    break;
                }
            }
            // All selected items already fill the top rows, so nothing moves.
            if (iTopSelected >= selectedIndices.Length)
            {	// Items cannot moved.
                return;
            }
            // Processed in ascending order, so adjacent selected items move up as a block. With
            // {3, 4}, item 3 swaps with 2, then item 4 swaps with the old item 2, which now sits
            // at 3. SwapWithPrevTradingSystems applies the same swap to the layout data.
            for (int i = iTopSelected; i < selectedIndices.Length; i++)
            {	// Move selected item.
                Object o = m_LayoutTradingSystemsListBox.Items[selectedIndices[i] - 1];
                m_LayoutTradingSystemsListBox.Items[selectedIndices[i] - 1] = m_LayoutTradingSystemsListBox.Items[selectedIndices[i]];
                m_LayoutTradingSystemsListBox.Items[selectedIndices[i]] = o;
                m_LayoutData.SwapWithPrevTradingSystems(selectedIndices[i], false);
            }
            m_LayoutTradingSystemsListBox.ClearSelected();
            // Reselects the items at their new positions: {0, 1, 4, 6} becomes {0, 1, 3, 5}.
            for (int i = 0; i < selectedIndices.Length; i++)
            {	// Select items.
                if (i < iTopSelected)
                {
                    m_LayoutTradingSystemsListBox.SetSelected(selectedIndices[i], true );
                }
                else
                {
                    m_LayoutTradingSystemsListBox.SetSelected(selectedIndices[i] - 1, true);
                }
            }
            // The order is part of the layout, so moving marks it as changed.
            m_LayoutData.DataChanged = true;
        }  // MoveTradingSystemsToTop.
        #endregion MoveTradingSystemsToTop

        #region MoveTradingSystemsToBottom
        // ****************************************** MoveTradingSystemsToBottom
        /// <summary>
        ///		Move selected trading systems to bottom.
        /// </summary>
        /// <returns name="None">
        ///		None.
        /// </returns>
        /// <version>1.0.0</version>
        private void MoveTradingSystemsToBottom()
        {
            // Moves every selected member one position down. iBottomSelected counts the selected
            // items already packed at the bottom: with 7 items and {1, 5, 6}, items 6 and 5 cannot
            // move, the count is 2 and only item 1 moves.
            if (m_LayoutTradingSystemsListBox.SelectedIndices.Count == 0)
            {
                return;
            }
            int[] selectedIndices = new int[m_LayoutTradingSystemsListBox.SelectedIndices.Count];
            m_LayoutTradingSystemsListBox.SelectedIndices.CopyTo(selectedIndices, 0);
            int iBottomSelected = 0;
            for (; iBottomSelected < selectedIndices.Length; iBottomSelected++)
            {
                if (selectedIndices[selectedIndices.Length - 1 - iBottomSelected]
                    < m_LayoutTradingSystemsListBox.Items.Count - 1 - iBottomSelected)
                {
                    break;
                }
            }
            if (iBottomSelected >= selectedIndices.Length)
            {	// Items cannot moved.
                return;
            }
            // Processed from the last movable selection downward, so adjacent selected items move
            // as a block. In the data, the swap with the next item is done by swapping index + 1
            // with its predecessor.
            for (int i = selectedIndices.Length - 1 - iBottomSelected; i >= 0; i--)
            {
                Object o = m_LayoutTradingSystemsListBox.Items[selectedIndices[i] + 1];
                m_LayoutTradingSystemsListBox.Items[selectedIndices[i] + 1] = m_LayoutTradingSystemsListBox.Items[selectedIndices[i]];
                m_LayoutTradingSystemsListBox.Items[selectedIndices[i]] = o;
                m_LayoutData.SwapWithPrevTradingSystems(selectedIndices[i] + 1, false);
            }
            m_LayoutTradingSystemsListBox.ClearSelected();
            // Items counted as packed at the bottom keep their index, and the rest are reselected
            // one lower: {1, 5, 6} becomes {2, 5, 6}.
            for (int i = 0; i < selectedIndices.Length; i++)
            {
                if (i > selectedIndices.Length - 1 - iBottomSelected)
                {
                    m_LayoutTradingSystemsListBox.SetSelected(selectedIndices[i], true);
                }
                else
                {
                    m_LayoutTradingSystemsListBox.SetSelected(selectedIndices[i] + 1, true);
                }
            }
            m_LayoutData.DataChanged = true;
        }  // MoveTradingSystemsToBottom.
        #endregion MoveTradingSystemsToBottom

        #region m_LayoutTradingSystemsListBox_KeyDown
        // ******************************** m_LayoutTradingSystemsListBox_KeyDown
        /// <summary>
        ///	Keydown event handled.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_LayoutTradingSystemsListBox_KeyDown(
            object sender,	// The sender of the event.
            KeyEventArgs e	// The event arguments.
            )
        {
            // Plus keys, on the keypad or the main row, move the selection up; minus keys move it
            // down.
            if (e.KeyCode == Keys.Add
                || e.KeyCode == Keys.Oemplus)
            {
                MoveTradingSystemsToTop();
            }
            else if (e.KeyCode == Keys.Subtract
                || e.KeyCode == Keys.OemMinus)
            {
                MoveTradingSystemsToBottom();
            }
        }  // m_LayoutTradingSystemsListBox_KeyDown.
        #endregion m_LayoutTradingSystemsListBox_KeyDown

        #region m_MoveBottomToolStripMenuItem_Click
        // ********************************* m_MoveBottomToolStripMenuItem_Click
        /// <summary>
        ///		Move bottom menu item clicked.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_MoveBottomToolStripMenuItem_Click(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            MoveTradingSystemsToBottom();
        }  // m_MoveBottomToolStripMenuItem_Click.
        #endregion m_MoveBottomToolStripMenuItem_Click

        #region m_MoveTopToolStripMenuItem_Click
        // ********************************* m_MoveTopToolStripMenuItem_Click
        /// <summary>
        ///		Move top menu item clicked.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_MoveTopToolStripMenuItem_Click(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            MoveTradingSystemsToTop();
        }  // m_MoveTopToolStripMenuItem_Click.
        #endregion m_MoveTopToolStripMenuItem_Click

        #region m_TradingSystemContextMenuStrip_Opening
        // ********************************* m_TradingSystemContextMenuStrip_Opening
        /// <summary>
        ///		Layout context menu is opening.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_TradingSystemContextMenuStrip_Opening(
            object sender,	// The sender of the event.
            System.ComponentModel.CancelEventArgs e		// The event.
            )
        {
            // Show needs exactly one selected member; Remove accepts any non-empty selection.
            m_ShowTradingSystemToolStripMenuItem.Enabled = m_LayoutTradingSystemsListBox.SelectedIndices.Count == 1;
            m_RemoveTradingSystemToolStripMenuItem.Enabled = m_LayoutTradingSystemsListBox.SelectedIndices.Count > 0;

            bool bTopMenuActivated = false;
            bool bBottomMenuActivated = false;
            int iSelectedIndices = m_LayoutTradingSystemsListBox.SelectedIndices.Count;
            // Move up is possible if any selected index is at least the number of selected items.
            // With {0, 1} nothing can move; with {0, 3}, index 3 can.
            for (int i = 0; i < iSelectedIndices; i++)
            {
                if (m_LayoutTradingSystemsListBox.SelectedIndices[i] >= iSelectedIndices)
                {
                    bTopMenuActivated = true;
                    break;
                }
            }
            // Move down is possible if any selected index lies below Items.Count minus the
            // selection size; with 5 items and {3, 4} nothing can move.
            for (int i = 0; i < m_LayoutTradingSystemsListBox.SelectedIndices.Count; i++)
            {
                if (m_LayoutTradingSystemsListBox.SelectedIndices[i] < m_LayoutTradingSystemsListBox.Items.Count - iSelectedIndices)
                {
                    bBottomMenuActivated = true;
                    break;
                }
            }
            m_MoveTopToolStripMenuItem.Enabled = bTopMenuActivated;
            m_MoveBottomToolStripMenuItem.Enabled = bBottomMenuActivated;
        }  // m_TradingSystemContextMenuStrip_Opening.
        #endregion m_TradingSystemContextMenuStrip_Opening

        #region m_OpenAllChartsButton_Click
        // ********************************* m_OpenAllChartsButton_Click
        /// <summary>
        ///		Open all charts.
        /// </summary>
        /// <version>1.0.0</version>
        private void m_OpenAllChartsButton_Click(
            object sender,	// The sender of the event.
            EventArgs e		// The event.
            )
        {
            // The members are first copied into a list, so the loop runs over a fixed snapshot
            // even if opening charts changes the list box. Charts are then opened from the last
            // member to the first.
            List<C_TradingSystemForm> pLayoutMemberList = new List<C_TradingSystemForm>(m_LayoutTradingSystemsListBox.Items.Count);
            foreach ( C_TradingSystemForm pTradingSystemForm in m_LayoutTradingSystemsListBox.Items )
            {
                pLayoutMemberList.Add(pTradingSystemForm);
            }
            for ( int i = pLayoutMemberList.Count - 1; i >= 0; i-- )
            {
                pLayoutMemberList[i].On_Chart();
            }
        }  // m_OpenAllChartsButton_Click.
        #endregion m_OpenAllChartsButton_Click

        #region BringToFront
        // ************************************** BringToFront
        /// <summary>
        ///		Bring to front.
        /// </summary>
        /// <version>1.0.0</version>
        void I_TradingResultForm.BringToFront()
        {
            // Explicit interface implementation that forwards to the Form method of the same name.
            base.BringToFront();
        }  // BringToFront.
        #endregion BringToFront
        #region WindowState
        // ********************************* WindowState
        /// <summary>
        ///		Window state property.
        /// </summary>
        /// <version>1.0.0</version>
        FormWindowState I_TradingResultForm.WindowState
        {
            // Explicit interface property that forwards both get and set to the form's own
            // WindowState.
            get
            {
                return WindowState;
            }
            set
            {
                WindowState = value;
            }
        }  // WindowState.
        #endregion WindowState
    }
    #endregion Class C_LayoutForm
}
