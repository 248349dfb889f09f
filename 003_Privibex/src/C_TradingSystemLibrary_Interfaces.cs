/*
 * Declares the contracts that UI and trading system parts implement: a parameterless command,
 * per-command enabling of the edit menu, printing hooks, a form that shows trading results, and an
 * editor notified about changes to trading system items. Only signatures are given here, so
 * behaviour depends on each implementation.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace Privibex
{
    /// <summary>
    /// Executable command
    /// </summary>
    public interface I_Command
    {
        void Execute();
    }

    /// <summary>
    /// Enabling of the edit commands
    /// </summary>
    internal interface I_CutCopyPaste
    {
        /// <summary>
        /// Each method takes one flag and has the same shape as D_EnableChanged, so any of them can
        /// be bound to that delegate.
        /// </summary>
        void EnableEditCut(bool bEnable_);
        void EnableEditCopy(bool bEnable_);
        void EnableEditPaste(bool bEnable_);
        void EnableEditDelete(bool bEnable_);
        void EnableEditDeleteAll(bool bEnable_);
    }

    /// <summary>
    /// Printable document
    /// </summary>
    internal interface I_PrintDocument
    {
        string GetPrintPrefix();
        void AdjustPrintDocument(PrintDocument rPrintDocument_);
        Icon GetPrintIcon();
    }

    /// <summary>
    /// Form showing trading results
    /// </summary>
    internal interface I_TradingResultForm
    {
        /// <summary>
        /// Both events use D_TradingSystemFormDelegate, whose handlers receive an
        /// I_TradingResultForm.
        /// </summary>
        event D_TradingSystemFormDelegate TestFinishedEvent;
        event D_TradingSystemFormDelegate SecuritiesChangedEvent;
        C_TradingSystemData GetTradingSystemData();
        C_ProcessUnit GetProcessUnitPointer();
        C_MenuHandler GetResultsMenuHandler();
        void ShowChart(C_TradingAction rTradingAction_);
        void On_Chart();
        string GetTitle();
        /// <summary>
        /// BringToFront and WindowState match public members of Form, so a Form subclass fulfils
        /// these two through its inherited members.
        /// </summary>
        void BringToFront();
        FormWindowState WindowState { get; set; }
    }

    /// <summary>
    /// Editor for trading system items
    /// </summary>
    internal interface I_TradingSystemItemEditor
    {
        void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_);
        void TradingSystemItemDeleted(C_TradingSystemItem rTradingSystemItem_, int iLevel_, int iChangedID_);
        void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_);
        void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_);
        bool RegisterForUpdate(C_TradingSystemItem rTradingSystemItem_);
        void UnRegisterForUpdate(C_TradingSystemItem rTradingSystemItem_);
    }
}
