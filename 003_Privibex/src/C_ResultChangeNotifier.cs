/*
 * Tracks trading-system items for a callback so that any change that can alter results triggers
 * it. Registration walks the trading-system values recursively. Every newly registered item is
 * recorded in a map so that UnregisterAll can detach each one. Most change notifications tear down
 * all registrations, rebuild them, then invoke the callback with the change ID. Deletions and
 * additions do so only at level 1.
 */
using System.Collections.Generic;

namespace Privibex
{
  internal class C_ResultChangeNotifier : I_TradingSystemItemEditor
  {
    public C_ResultChangeNotifier(C_TradingSystemData rTradingSystemData_, D_ResultWillChange rResultWillChange_)
    {
      mr_TradingSystemData = rTradingSystemData_;
      mr_ResultWillChange = rResultWillChange_;
      RegisterForResultChanges();
    }

    // muss nach jeder Änderung aufgerufen werden, weil eine Änderung neue Regeln erzeugt oder eine Regel löscht
    private void RegisterForResultChanges()
    {
      C_FunctionAndVariableList pTradingSystemItems = new C_FunctionAndVariableList();
      // Names and parameters are linked into a fresh list first, and the recursive registration
      // then receives that list.
      mr_TradingSystemData.LinkNamesAndParameterForUpdate(pTradingSystemItems);
      mr_TradingSystemData.GetTradingSystemValues().RegisterForResultChangesRecursiv(this, pTradingSystemItems, true);
    }

    public void UnregisterAll()
    {
      foreach (KeyValuePair<int, C_TradingSystemItem> p in m_RegisteredTradingSystemItems)
      {
        p.Value.UnRegisterForUpdate(this);
      }
      m_RegisteredTradingSystemItems.Clear();
    }

    // I_TradingSystemItemEditor
    public void TradingSystemItemChanged(C_TradingSystemItem rTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
    {
      // Unregistering first matters: RegisterForUpdate records an item only when the item reports
      // it as new, so already-registered items would not re-enter the cleared map.
      UnregisterAll();
      RegisterForResultChanges();
      mr_ResultWillChange(iChangedID_);
    }

    public void TradingSystemItemDeleted(C_TradingSystemItem pTradingSystemItem_, int iLevel_, int iChangedID_)
    {
      // The deleted item is dropped from the map and detached at once, even at deeper levels that
      // trigger no rebuild.
      m_RegisteredTradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
      pTradingSystemItem_.UnRegisterForUpdate(this);

      if (iLevel_ == 1)
      {
        UnregisterAll();
        RegisterForResultChanges();
        mr_ResultWillChange(iChangedID_);
      }
    }

    public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
    {
      rChild_.RegisterForUpdateRecursiv(this);
      if (iLevel_ == 1)
      {
        UnregisterAll();
        RegisterForResultChanges();
        mr_ResultWillChange(iChangedID_);
      }
    }

    public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
    {
      UnregisterAll();
      RegisterForResultChanges();
      mr_ResultWillChange(iChangedID_);
    }

    public bool RegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
    {
      bool bIsNew = pTradingSystemItem_.RegisterForUpdate(this);
      // Duplicates are rejected by the item itself, so the map holds each item once.
      if (bIsNew)
      {
        m_RegisteredTradingSystemItems.Insert(pTradingSystemItem_);
        return true;
      }
      return false;
    }

    public void UnRegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
    {
      pTradingSystemItem_.UnRegisterForUpdate(this);
      m_RegisteredTradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
    }

    private C_TradingSystemData mr_TradingSystemData;
    private D_ResultWillChange mr_ResultWillChange;
    private C_TradingSystemItemMap m_RegisteredTradingSystemItems = new C_TradingSystemItemMap();
  }
}
