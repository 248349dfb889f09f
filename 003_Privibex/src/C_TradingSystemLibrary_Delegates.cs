using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Privibex
{    
    /// <summary>
    /// Delegate used for a generalized function call in event handling.
    /// </summary>
    /// <param name="rFilename_">Filename string</param>
    /// <param name="pObject_">An arbitrary object</param>
    /// <returns>True if successfully created</returns>
    internal delegate bool D_FileSaveDelegate(string rFilename_, object pObject_, C_VersionExtended rVersionExtended_);

    /// <summary>
    /// A delegate type for hooking up change events.
    /// </summary>
    /// <param name="bEnable_">Is stuff enabled?</param>
    internal delegate void D_EnableChanged(bool bEnable_);

    /// <summary>
    /// Methodpointer type used for a generalized menu action.
    /// </summary>
    /// <param name="rMenuItemText_">The menuitem text</param>
    internal delegate void D_EnableMenuItemWithTextDelegate(MenuDelegate pMenuDelegate_, string rMenuItemText_);

    /// <summary>
    /// Methodpointer type used for a generalized menu action.
    /// </summary>
    internal delegate void D_EnableMenuItemDelegate(MenuDelegate pMenuDelegate_);

    /// <summary>
    /// Event: Kursdaten werden geändert
    /// </summary>
    internal delegate void D_DataChangedDelegate(bool bDataChanged);
    /// <summary>
    /// Event - Trading results changed will be fired previous to the change to
    /// see the old result.
    /// </summary>
    internal delegate void D_ResultWillChange(int iChangedID_);
    internal delegate void D_TradingSystemFormDelegate(I_TradingResultForm rForm_);
}
