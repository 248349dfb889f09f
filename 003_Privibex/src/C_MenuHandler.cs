/*
 * Keeps one menu command's enabled state and pushes it to the main form's menu through a supplied
 * enable delegate. The handler given at construction stays in m_MenuDelegate, while
 * mp_MenuDelegate holds either that handler (enabled) or null (disabled). No constructor sets it,
 * so a new handler starts disabled. Enable changes that state and refreshes the menu only when the
 * owning MDI child is active. Activate and Deactivate push the current state or a cleared one as
 * the owner window gains or loses focus, and RaiseEvent runs the handler only while enabled.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
  /// <summary>
  /// Zusammenfassung für MenuHandler.
  /// </summary>
  internal class C_MenuHandler
  {
    #region Variablen
    private MenuDelegate m_MenuDelegate = null;
    /// <summary>
    /// Copy of m_MenuDelegate while the command is enabled and null while disabled; IsEnabled and
    /// RaiseEvent test only this field.
    /// </summary>
    private MenuDelegate mp_MenuDelegate = null;
    private D_EnableMenuItemDelegate mp_EnableMenuItemDelegate = null;
    private D_EnableMenuItemWithTextDelegate mp_EnableMenuItemWithTextDelegate = null;
    private D_EnableChanged mp_EnableChangedDelegate = null;

    /// <summary>
    /// Text that Activate hands to the text-taking delegate; Enable(String) sets it.
    /// </summary>
    private string mp_MenuItemText = null;
    /// <summary>
    /// Optional button whose Enabled property follows the command state.
    /// </summary>
    private Button mp_Button = null;
    
    #endregion

    #region Construction
    internal C_MenuHandler(MenuDelegate rMenuDelegate_, D_EnableMenuItemDelegate rEnableMenuItemDelegate_)
    {
      m_MenuDelegate              = rMenuDelegate_;
      mp_EnableMenuItemDelegate   = rEnableMenuItemDelegate_;
    }

    internal C_MenuHandler(MenuDelegate rMenuDelegate_, D_EnableMenuItemDelegate rEnableMenuItemDelegate_, Button rButton_)
    {
      m_MenuDelegate              = rMenuDelegate_;
      mp_EnableMenuItemDelegate   = rEnableMenuItemDelegate_;
      mp_Button                   = rButton_;
    }

    internal C_MenuHandler(MenuDelegate rMenuDelegate_, D_EnableMenuItemWithTextDelegate rEnableMenuItemDelegate_)
    {
      m_MenuDelegate                = rMenuDelegate_;
      mp_EnableMenuItemWithTextDelegate   = rEnableMenuItemDelegate_;
    }


    #endregion

    #region Public Methode
    internal void Activate()
    {
      if (mp_EnableMenuItemDelegate != null)
      {
        mp_EnableMenuItemDelegate( mp_MenuDelegate );
      }
      else
      {
        // Taken when the instance was built with the text-taking delegate, so the stored menu text
        // goes along with the handler.
        mp_EnableMenuItemWithTextDelegate( mp_MenuDelegate, mp_MenuItemText );
      }
    }

    internal void Deactivate()
    {
      if (mp_EnableMenuItemDelegate != null)
      {
        mp_EnableMenuItemDelegate( null );
      }
      else
      {
        mp_EnableMenuItemWithTextDelegate( null, null );
      }
    }


    internal void Enable(bool bEnable_)
    {
      // The XOR is true only when the requested state differs from the current one, e.g.
      // Enable(true) while mp_MenuDelegate is null. Repeated calls with the same value neither
      // touch the button nor raise the change callback.
      if ( bEnable_ ^ ( mp_MenuDelegate != null ) ) // ^ bedeutet XOR
      {
        if (bEnable_)
          mp_MenuDelegate = m_MenuDelegate;
        else
          mp_MenuDelegate = null;
        
        if ( mp_Button != null )
        {
          mp_Button.Enabled = bEnable_;        
        }
      
        if (mp_EnableChangedDelegate != null)
        {
          mp_EnableChangedDelegate( bEnable_ );
        }
      }

      // The menu item is refreshed only if the window that owns the handler is the active MDI
      // child; otherwise the state is kept for Activate to push later.
      if ( object.ReferenceEquals( C_MainForm.m_MainForm.ActiveMdiChild, m_MenuDelegate.Target ) )
      {
        mp_EnableMenuItemDelegate( mp_MenuDelegate );
      }

    }

    internal void Enable(String pMenuItemText_)
    {
      mp_MenuItemText = pMenuItemText_;

      // A null text means disabled and any other text means enabled. The XOR fires only on a
      // change, while the text itself is stored on every call.
      if ( ( pMenuItemText_ == null ) ^ ( mp_MenuDelegate == null ) ) // ^ bedeutet XOR
      {
        if (pMenuItemText_ != null)
          mp_MenuDelegate = m_MenuDelegate;
        else
          mp_MenuDelegate = null;

        if (mp_EnableChangedDelegate != null)
        {
          mp_EnableChangedDelegate( mp_MenuDelegate != null );
        }
      }

      if ( object.ReferenceEquals( C_MainForm.m_MainForm.ActiveMdiChild, m_MenuDelegate.Target ) )
      {
        mp_EnableMenuItemWithTextDelegate( mp_MenuDelegate, pMenuItemText_ );
      }
      
    }

    internal void SetEnableChanged(D_EnableChanged pEnableChanged_)
    {
      mp_EnableChangedDelegate = pEnableChanged_;
    }
    
    internal bool IsEnabled()
    {
      return mp_MenuDelegate != null;
    }

    internal void RaiseEvent()
    {
      if (mp_MenuDelegate!=null)
      {
        mp_MenuDelegate();
      }
    }
    #endregion
  }
}
