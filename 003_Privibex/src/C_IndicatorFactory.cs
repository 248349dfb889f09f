/*
 * Lazily created singleton that holds the indicator list offered to the user and manages the
 * global custom items file. m_NamesAndKeys starts with the built-in interpreter indicators,
 * followed by custom and .NET add-in indicators that are rebuilt from m_CustomItems when an item
 * changes, is added or is deleted. ReadGlobalCustomItems loads the file into m_CustomItems and
 * keeps a serialized snapshot. SaveGlobalCustomItems writes the file only when the current items
 * serialize differently from that snapshot. A change of the global directory saves, re-reads and
 * refreshes, and Close removes custom entries, unregisters and saves.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Antlr.Runtime.Tree;

using System.IO;

using Privibex.Resources;
using Privibex.Controls;

namespace Privibex
{
    /// <summary>
    /// Factory class to get a new indicator
    /// </summary>
    internal sealed class C_IndicatorFactory : C_TradingSystemItemFactory, I_TradingSystemItemEditor
    {
        /// <summary>
        /// Custom items from the global file. A read copies data into this same object instead of
        /// replacing it, so references handed out earlier stay valid.
        /// </summary>
        private C_TradingSystemUserItems m_CustomItems;
        /// <summary>
        /// Wrapper around m_CustomItems returned by GetCustomItemsPtrRef.
        /// </summary>
        private C_TradingSystemItemConstTypeAbsorber m_CustomItemsAbsorber;
        /// <summary>
        /// Singleton instance, assigned by the constructor itself and cleared in Close. After
        /// CloseFactory, GetFactory builds a fresh factory that reads the file again.
        /// </summary>
        private static C_IndicatorFactory mp_Factory = null;

        /// <summary>
        /// Count of built-in entries at the front of m_NamesAndKeys. Entries past this index are
        /// the ones trimmed by RefreshCustomIndicators and Close.
        /// </summary>
        private int mi_BuildinIndicatorSize = 0;

        /// <summary>
        /// When false, GlobalCustomItemsDirectoryChanged skips its first save and sets the flag
        /// back to true. Clearing it skips writing the current items to the previously read file
        /// name before the re-read.
        /// </summary>
        private bool mb_SaveGlobalCustomItems = true;

        /// <summary>
        /// Items this factory is registered with for change notifications. It is emptied and
        /// rebuilt on each read and emptied on Close.
        /// </summary>
        private C_TradingSystemItemMap m_TradingSystemItems = new C_TradingSystemItemMap();

        #region CTOR's DTOR's

        /// <summary>
        /// Returns the factory and creates it if needed.
        /// </summary>
        /// <returns></returns>
        public static C_IndicatorFactory GetFactory()
        {
            // Created on first call. The constructor also assigns mp_Factory itself, early in its
            // run.
            if (mp_Factory == null)
            {
                mp_Factory = new C_IndicatorFactory();
            }
            return mp_Factory;
        }

        private C_IndicatorFactory()
        {
            m_NamesAndKeys = new List<C_TradingSystemItem>();

            mi_BuildinIndicatorSize = 0;
            this.m_CustomItems = new C_TradingSystemUserItems();
            this.m_CustomItemsAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_CustomItems);
            // Assigned before the file is read and handlers are attached, so any GetFactory call
            // made during the rest of construction returns this instance instead of creating a
            // second one.
            mp_Factory = this;

            // build in indicators
            foreach (C_Interpreter_Indicator buildIn_ in C_Interpreter_Context.GlobalIndicatorList)
            {
                m_NamesAndKeys.Add(buildIn_);
            }

            // Everything appended after this point counts as custom.
            mi_BuildinIndicatorSize = m_NamesAndKeys.Count;

            // read user indicators
            bool b1, b2, bSwitched = false;
            {
                // read elements from the global settings directory
                b2 = ReadGlobalCustomItems(true, out b1);

                // b2 is true only when the file was read and accepted. b1 marks items older than
                // version 2.1, which triggers copying the application's own file into the global
                // directory.
                if (b2) // if the global elements were read
                {
                    if (b1)
                    {
                        // True only when the copy succeeded, in which case the items are re-read
                        // at the end of the constructor.
                        bSwitched = BackupEusdoniGIE();
                    }
                }
                // From here on, every change of the global directory runs
                // GlobalCustomItemsDirectoryChanged.
                C_Properties.GetProperties().GlobalCustomItemsDirectoryChangedEvent += new ChangedDelegate(GlobalCustomItemsDirectoryChanged);
            }

            if (!C_Properties.GetProperties().GlobalItemsDirectorySet)
            {
                // If folder creation returns null, the global directory is set to the app data
                // folder name with the first save suppressed, and construction ends without the
                // re-read below.
                if (C_Properties.CreateAppDataPrivibexFolder() == null)
                {
                    mb_SaveGlobalCustomItems = false;
                    C_Properties.GetProperties().SetGlobalItemsDirectory(C_Properties.AppDataPrivibexFolderName());
                    mb_SaveGlobalCustomItems = true;
                    return;
                }
            }

            // activate interpreter indiciators
            if (bSwitched)
            {
                mb_SaveGlobalCustomItems = false;
                // Re-reads the copied file with the first save suppressed. Without this, the old
                // items just read would be written over the copy before it is loaded.
                this.GlobalCustomItemsDirectoryChanged();
                mb_SaveGlobalCustomItems = true;
            }
        }

        /// <summary>
        /// Does nothing when no factory exists.
        /// </summary>
        public static void CloseFactory()
        {
            if (mp_Factory != null)
            {
                mp_Factory.Close();
            }
        }

        private void Close()
        {
            // remove interpreter indiciators
            for (int i = m_NamesAndKeys.Count - 1; i >= mi_BuildinIndicatorSize; i--)
            {
                // Walks backwards so RemoveAt does not shift entries not yet visited. Only
                // interpreter indicators past the built-in boundary are removed.
                if (m_NamesAndKeys[i] is C_Interpreter_Indicator)
                {
                    m_NamesAndKeys.RemoveAt(i);
                }
            }

            // Cleared before the save, so a later GetFactory call constructs a new factory.
            mp_Factory = null;
            // unregister user for updates
            foreach (KeyValuePair<int, C_TradingSystemItem> kv in m_TradingSystemItems)
            {
                kv.Value.UnRegisterForUpdate(this);
            }
            m_TradingSystemItems.Clear();

            // Writes the file only if the items differ from the last read or saved snapshot.
            this.SaveGlobalCustomItems();
        }

        #endregion

        public void TradingSystemItemChanged(C_TradingSystemItem pTradingSystemItem_, I_TradingSystemItemEditor pSender_, int iChangedID_)
        {
            // A changed interpreter indicator rebuilds the custom part of the list. A changed
            // signal is passed to the signal factory.
            if (pTradingSystemItem_ is C_Interpreter_Indicator)
            {
                this.RefreshCustomIndicators(null);
            }
            else if (pTradingSystemItem_ is C_Interpreter_Signal)
            {
                C_SignalFactory.GetFactory().RefreshCustomSignals(null);
            }
        }

        public void TradingSystemItemDeleted(C_TradingSystemItem pTradingSystemItem_, int iLevel_, int iChangedID_)
        {
            // The deleted item is passed on, so the rebuild skips it even if m_CustomItems still
            // lists it.
            this.UnRegisterForUpdate(pTradingSystemItem_);

            if (pTradingSystemItem_ is C_Interpreter_Indicator)
            {
                this.RefreshCustomIndicators(pTradingSystemItem_);
            }
            else  if (pTradingSystemItem_ is C_Interpreter_Signal)
            {
                C_SignalFactory.GetFactory().RefreshCustomSignals(pTradingSystemItem_);
            }
        }

        public void ChildAdded(C_TradingSystemItem rParent_, C_TradingSystemItem rChild_, int iLevel_, int iChangedID_)
        {
            // The new child is registered through RegisterForUpdateRecursiv before the list is
            // rebuilt.
            rChild_.RegisterForUpdateRecursiv(this);

            if (rChild_ is C_Interpreter_Indicator)
            {
                this.RefreshCustomIndicators(null);
            }
            else if (rChild_ is C_Interpreter_Signal)
            {
                C_SignalFactory.GetFactory().RefreshCustomSignals(null);
            }
        }

        public void DragItemReplaced(C_TradingSystemItem rOldItem_, C_TradingSystemItem rNewItem_, int iChangedID_)
        {
            // Moves the registration from the replaced item to its replacement.
            UnRegisterForUpdate(rOldItem_);
            RegisterForUpdate(rNewItem_);
        }


        public bool RegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            // The item is added to m_TradingSystemItems only when its own registration reports
            // success.
            if (pTradingSystemItem_.RegisterForUpdate(this))
            {
                m_TradingSystemItems.Insert(pTradingSystemItem_);
                return true;
            }
            return false;
        }

        public void UnRegisterForUpdate(C_TradingSystemItem pTradingSystemItem_)
        {
            pTradingSystemItem_.UnRegisterForUpdate(this);

            m_TradingSystemItems.RemoveTradingSystemItem(pTradingSystemItem_);
        }


        public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_)
        {
            return GetNewIndicator(rBuffer_);
        }

        public override C_TradingSystemItem GetNew(C_TradingSystemItem rTradingSystemItem_)
        {
            if (rTradingSystemItem_ is C_Interpreter_Indicator)
            {
                C_Interpreter_Indicator cTradingSystemItem = (C_Interpreter_Indicator)rTradingSystemItem_;

                C_Indicator pNewFilterItem = null;
                // The indicator text is parsed as a single function call. A parse error is shown
                // in a message box, and null is returned instead of an exception.
                C_IndicatorParser parser = C_IndicatorParser.CreateParser(cTradingSystemItem.GetSelectionText());
                try
                {
                    IndicatorParser.function_call_return ruleReturn  = parser.function_call();
                    ITree tree = (ITree)ruleReturn.Tree;
                    pNewFilterItem = new C_Indicator(tree, parser);
                    pNewFilterItem.Name = cTradingSystemItem.Name;
                    pNewFilterItem.SetInterpreterText(cTradingSystemItem.GetSelectionText());
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                return pNewFilterItem;
            }

            // Any other item is cast with as and cloned through CloneMe.
            C_Indicator pIndicator = rTradingSystemItem_ as C_Indicator;
            return pIndicator.CloneMe();
        }

        public override String GetNewMenuName()
        {
            return C_RM.GetString("IDS_NEW_INDICATOR");
        }

        public override object Drop(IDataObject rDataObject_)
        {
            // Returns the data of the first format that holds a C_Indicator, unchanged, or a
            // C_Interpreter_Indicator converted through GetNew. Returns null when no format holds
            // either.
            foreach (string s in rDataObject_.GetFormats(false))
            {
                object newObj = rDataObject_.GetData(s);
                if (newObj != null)
                {
                    if (newObj is C_Indicator)
                    {
                        return newObj;
                    }
                    else if (newObj is C_Interpreter_Indicator)
                    {
                        return GetNew((C_Interpreter_Indicator)newObj);
                    }
                }
            }
            return null;
        }


        public static C_Indicator GetNewIndicator(I_SerializeRead rBuffer_)
        {
            // read the type
            rBuffer_.ReadInt();

            // The leading type int has already been read and dropped, so the buffer must be
            // positioned at that type field on entry.
            C_Indicator pNewIndicator = new C_Indicator(rBuffer_);
            return pNewIndicator;
        }

        public static C_RuntimeIndicatorExpression GetNewIndicatorRuntime(I_SerializeRead rBuffer_)
        {
            // read the type
            rBuffer_.ReadInt();

            // Same layout as GetNewIndicator, but this builds the runtime expression form.
            C_RuntimeIndicatorExpression pNewIndicator = new C_RuntimeIndicatorExpression(rBuffer_);
            return pNewIndicator;
        }

        /// <summary>
        /// Returns the user items.
        /// </summary>
        /// <returns></returns>
        public C_TradingSystemUserItems GetCustomItems()
        {
            return m_CustomItems;
        }

        /// <summary>
        /// Returns the user indiators.
        /// </summary>
        /// <returns></returns>
        public C_TradingSystemItemConstTypeAbsorber GetCustomItemsPtrRef()
        {
            return m_CustomItemsAbsorber;
        }


        public void AddInterpreterIndicator(C_Interpreter_Indicator pInterpreter_Indicator_)
        {
            // Appends after every existing entry, so custom indicators follow the built-ins in the
            // order they are added.
            m_NamesAndKeys.Add(pInterpreter_Indicator_);
        }

        public void RemoveInterpreterIndicator(C_Interpreter_Indicator pInterpreter_Indicator_)
        {
            m_NamesAndKeys.Remove(pInterpreter_Indicator_);
        }

        public void RefreshCustomIndicators(C_TradingSystemItem pDeletedIndicator_)
        {
            // Without the main form nothing is rebuilt, and the list keeps its current custom
            // entries.
            if (C_MainForm.m_MainForm == null)
            {
                return;
            }
            // Trims back to the built-in count. For example, 40 built-ins plus 7 custom entries
            // leaves 40, then the indicator list and the add-ins are appended again in order.
            while (m_NamesAndKeys.Count > mi_BuildinIndicatorSize)
            {
                // remove the added indicators from vector list.
                m_NamesAndKeys.RemoveAt(m_NamesAndKeys.Count - 1);
            }

            C_Interpreter_IndicatorList aRef =  m_CustomItems.GetIndicatorList(); 
            for (int i = 0; i < aRef.Count; i++)
            {
                // Compared by reference. With null, nothing is skipped.
                if (pDeletedIndicator_ != aRef[i])
                {
                    AddInterpreterIndicator((C_Interpreter_Indicator)aRef[i]);
                }
            }

            foreach (C_Interpreter_Indicator iind in m_CustomItems.NET_AddIns.IndicatorList)
            {
                if (pDeletedIndicator_ != iind)
                {
                    AddInterpreterIndicator(iind);
                }
            }

            // update indicators
            C_MainForm.m_MainForm.UpdateIndicators();
        }


        private void GlobalCustomItemsDirectoryChanged()
        {
            // The prompt depends on which windows are open. Answering anything but Yes skips the
            // save, reload and refresh entirely.
            if (m_CustomItems.AreEditorsOpen() && C_CustomIndicatorsForm.IsOpen())
            {
                if (MessageBox.Show(C_RM.GetString("IDS_SAVE_GLOBAL_ELEMENTS_DIR"), C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    return;
                }
            }
            else  if (m_CustomItems.AreEditorsOpen()) // only editor open
            {
                if (MessageBox.Show(C_RM.GetString("IDS_SAVE_GLOBAL_ELEMENTS_DIR_EDITORS_OPEN"), C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (C_CustomIndicatorsForm.IsOpen())
            {
                if (MessageBox.Show(C_RM.GetString("IDS_SAVE_GLOBAL_ELEMENTS_DIR_GLOBAL_WINDOW_OPEN"), C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    return;
                }
            }
            // With the flag set, the current items are saved to the file name of the previous read
            // before the new directory is read. Otherwise that save is skipped once and the flag
            // is restored.
            if (mb_SaveGlobalCustomItems)
            {
                this.SaveGlobalCustomItems();
            }
            else
            {
                mb_SaveGlobalCustomItems = true;
            }
            // The custom indicators form is closed before its items are replaced.
            C_CustomIndicatorsForm.CloseForm();
            bool b;
            // Re-reads from the new directory without the not-found message. Then the list is
            // rebuilt, and a save runs that writes only when the items differ from the new
            // snapshot.
            this.ReadGlobalCustomItems(false, out b);
            this.RefreshCustomIndicators(null);
            this.SaveGlobalCustomItems();
        }

        private bool BackupEusdoniGIE()
        {
            bool bSwitched = false;
            // copy eusdoni.gie

            string sTo = C_Properties.GetProperties().GetGlobalItemsDirectory();
            // Both paths get a trailing backslash, so the case-insensitive comparison and the file
            // names built below line up.
            if (!sTo.EndsWith("\\"))
            {
                sTo += "\\";
            }

            string sFrom = Application.StartupPath;
            if (!sFrom.EndsWith("\\"))
            {
                sFrom += "\\";
            }

            // When the global directory is the startup folder, nothing is copied and false is
            // returned.
            if (sFrom.ToLower().CompareTo(sTo.ToLower()) == 0)
            {
                return bSwitched;
            }

            bool bMoved = false;
            try
            {
                // First move the file to .bak, if old eusdoni (temporary).
                File.Move(sTo + "Eusdoni.gie", sTo + "Eusdoni.gie.bak54");
                // The existing file is moved aside before copying. If the global directory has no
                // such file, Move throws and no copy is made.
                bMoved = true;
                // Second copy the file form eusdoni to the other.
                File.Copy(sFrom + "Eusdoni.gie", sTo + "Eusdoni.gie");
                // Set only after both the move and the copy succeeded.
                bSwitched = true;
            }
            catch (Exception e)
            {
                // The move is undone only if the copy left no target file. Errors while undoing
                // are ignored, and the original error is shown.
                if (bMoved && !File.Exists(sTo + "Eusdoni.gie"))
                {
                    try
                    {
                        File.Move(sTo + "Eusdoni.gie.bak54", sTo + "Eusdoni.gie");
                    }
                    catch (Exception)
                    {
                    }
                }
                MessageBox.Show(e.Message, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return bSwitched;
        }

        /// <summary>
        /// Full path of the global items file, set on each read and used by every later save until
        /// the next read.
        /// </summary>
        private string m_GlobalCustomItemsFileName;
        /// <summary>
        /// Serialized items as last read or successfully saved. Null means no snapshot, for example
        /// after a failed read.
        /// </summary>
        private C_MemorySerialisator mp_GCE_MemorySerialisator = null;

        /// <summary>
        /// Returns true only when the file was opened, deserialized and accepted, and it sets
        /// bOldVersion_ for accepted items older than 2.1. In every case, the indicators held in
        /// m_CustomItems are then appended to m_NamesAndKeys and registered, even after a failed
        /// read.
        /// </summary>
        private bool ReadGlobalCustomItems(bool bShowFileNotFoundMessage_, out bool bOldVersion_)
        {
            bool b = false;
            bOldVersion_ = false;
            // Cleared first, so any failed read leaves no snapshot behind.
            mp_GCE_MemorySerialisator = null;

            // unregister user for updates
            foreach (KeyValuePair<int, C_TradingSystemItem> kv in m_TradingSystemItems)
            {
                // Registrations from the previous read are dropped here and rebuilt at the end.
                kv.Value.UnRegisterForUpdate(this);
            }
            m_TradingSystemItems.Clear();

            // read global custom items
            m_GlobalCustomItemsFileName = C_Properties.GetProperties().GetGlobalItemsDirectory();
            if (!m_GlobalCustomItemsFileName.EndsWith("\\"))
            {
                m_GlobalCustomItemsFileName += "\\";
            }
            m_GlobalCustomItemsFileName += "Eusdoni.gie";

            C_TradingSystemUserItems userItems = null;

            Stream stream = null;


            FileInfo fileInfo = new FileInfo(m_GlobalCustomItemsFileName);

            bool b_ReadOnly = false;

            // Open the file in ReadWrite Mode
            try
            {
                // Read/write is tried first, and only an access-denied error falls back to
                // read-only below. Other failures leave stream null and show a message, except
                // that not-found errors stay silent when bShowFileNotFoundMessage_ is false.
                stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite);
            }
            catch (UnauthorizedAccessException)
            {
                b_ReadOnly = true;
            }
            catch (FileNotFoundException)
            {
                if (bShowFileNotFoundMessage_)
                {
                    String msg = String.Format(C_RM.GetString("IDS_CUSTOM_ITEMS_FILE_NOT_FOUND"), m_GlobalCustomItemsFileName);
                    MessageBox.Show(msg, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (DirectoryNotFoundException)
            {
                if (bShowFileNotFoundMessage_)
                {
                    String msg = String.Format(C_RM.GetString("IDS_CUSTOM_ITEMS_DIRECTORY_NOT_FOUND"), m_GlobalCustomItemsFileName);
                    MessageBox.Show(msg, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Security.SecurityException)
            {
                String msg = String.Format(C_RM.GetString("IDS_CUSTOM_ITEMS_SECURITY_EXCEPTION"), m_GlobalCustomItemsFileName);
                MessageBox.Show(msg, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                String msg = C_RM.Format("IDS_CUSTOM_ITEMS_UNKNOWN_OPEN_ERROR", e.Message);
                MessageBox.Show(msg, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Open the file in Read only Mode
            if (b_ReadOnly)
            {
                try
                {
                    stream = fileInfo.Open(FileMode.Open, FileAccess.Read);
                }
                catch (Exception e)
                {
                    String msg = C_RM.Format("IDS_CUSTOM_ITEMS_UNKNOWN_OPEN_ERROR", e.Message);
                    MessageBox.Show(msg, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                if (stream != null)
                {
                    // A successful read-only open shows a notice only when the global directory
                    // has been set explicitly.
                    if (Resources.C_Properties.GetProperties().GlobalItemsDirectorySet)
                    {
                        String msg = C_RM.GetString("IDS_CUSTOM_ITEMS_READ_ONLY");
                        C_InfoMessageBox.Show(msg, null, MessageBoxButtons.OK, "DisplayGCE_ReadOnly");
                    }
                }
                else
                {
                    String msg = String.Format(C_RM.GetString("IDS_CUSTOM_ITEMS_SECURITY_EXCEPTION"), m_GlobalCustomItemsFileName);
                    MessageBox.Show(msg, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }


            // read data from stream
            try
            {

                BinaryFormatter bf = new BinaryFormatter();
                if (stream != null)
                {
                    // The binder receives the file name. The stream holds either an optional
                    // C_VersionExtended header followed by the items, or the items alone.
                    bf.Binder = new C_EusdoniNET_Eusdoni_SerializationBinder(m_GlobalCustomItemsFileName);
                    C_VersionExtended ext = null;
                    object userItemsOb = bf.Deserialize(stream);
                    if (userItemsOb is C_VersionExtended)
                    {
                        ext = userItemsOb as C_VersionExtended;
                        // A header with another identifier or a main version above 2 rejects the
                        // file. userItems stays null, and the items object is not read.
                        if (ext.Identifier != "GlobalCustomItems")
                        {
                            MessageBox.Show(C_RM.Format("IDS_NO_GCE_FILE", m_GlobalCustomItemsFileName), 
                                                C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        else if (ext.MainVersion > 2)
                        {
                            MessageBox.Show(C_RM.GetString("IDS_NEW_GLOBAL_ELEMENTS_VERSION"),
                                                C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        else
                        {
                            userItems = (C_TradingSystemUserItems)bf.Deserialize(stream);
                        }
                    }
                    else
                    {
                        // A file without a header holds the items object directly.
                        userItems = (C_TradingSystemUserItems)userItemsOb;
                    }
                    stream.Close();
                    stream = null;

                    // Items with a main version above 2 are rejected even when the header passed.
                    if (userItems != null && userItems.GetVersion().MainVersion > 2) // only compatible for build 5.x
                    {
                        MessageBox.Show(C_RM.GetString("IDS_NEW_GLOBAL_ELEMENTS_VERSION"),
                                            C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        userItems = null;
                    }
                    else if (userItems != null)
                    {
                        // Examples: 2.1 or 2.3 counts as current, while 2.0 or 1.5 is marked old.
                        if (userItems.GetVersion().MainVersion < 2 || userItems.GetVersion().SubVersion < 1)
                        { // old version before 5.2 or 5.0
                            bOldVersion_ = true;
                        }

                        // save the items for the save on exit, if nothing is changed - no more idle save
                        this.mp_GCE_MemorySerialisator = new C_MemorySerialisator();
                        // Items and version are serialized into the snapshot buffer and read back
                        // into m_CustomItems. The existing object receives the file's data, and
                        // later saves compare against exactly this serialization.
                        userItems.DataToBuffer(this.mp_GCE_MemorySerialisator);
                        userItems.GetVersion().DataToBuffer(this.mp_GCE_MemorySerialisator);


                        I_SerializeRead buffer = this.mp_GCE_MemorySerialisator.Reader;
                        m_CustomItems.DataFromBuffer(buffer);
                        m_CustomItems.GetVersion().DataFromBuffer(buffer);

                        b = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any error while deserializing closes the stream, shows a message and drops the
                // snapshot, and b stays false.
                if (stream != null)
                {
                    stream.Close();
                }
                if (e is FileNotFoundException)
                {
                    FileNotFoundException ex = (FileNotFoundException)e;
                    String msg = String.Format(C_RM.GetString("IDS_CUSTOM_ITEMS_FILE_NOT_FOUND"), ex.FileName);
                    MessageBox.Show(msg, Resources.C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (e is SerializationException)
                {
                    SerializationException ex = (SerializationException)e;
                    System.Windows.Forms.MessageBox.Show(e.Message, Resources.C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(e.Message, Resources.C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                this.mp_GCE_MemorySerialisator = null;
            }

            // Appended without trimming. The directory-change handler follows its read with
            // RefreshCustomIndicators, which trims and rebuilds.
            C_Interpreter_IndicatorList aRef =  m_CustomItems.GetIndicatorList(); 
            for (int i = 0; i < aRef.Count; i++)
            {
                AddInterpreterIndicator((C_Interpreter_Indicator)aRef[i]);
            }

            foreach (C_Interpreter_Indicator iind in m_CustomItems.NET_AddIns.IndicatorList)
            {
                AddInterpreterIndicator(iind);
            }

            // register custom items for update
            m_CustomItems.RegisterForUpdateRecursiv(this);
            // .NET add-ins are registered separately from the other custom items.
            m_CustomItems.NET_AddIns.RegisterForUpdateRecursiv(this);

            return b;
        }

        private void SaveGlobalCustomItems()
        {
            // The version is stamped to 2.1 on m_CustomItems itself before serializing, so after
            // any save the in-memory version reads 2.1.
            int iRealMain = m_CustomItems.GetVersion().MainVersion;
            string sRealVersion = iRealMain.ToString() + "." + m_CustomItems.GetVersion().SubVersion.ToString();

            m_CustomItems.GetVersion().MainVersion = 2;
            m_CustomItems.GetVersion().SubVersion = 1;

            // Serialized in the same order as the snapshot in ReadGlobalCustomItems, so unchanged
            // items compare equal and nothing is written.
            C_MemorySerialisator memNew = new C_MemorySerialisator();
            m_CustomItems.DataToBuffer(memNew);
            m_CustomItems.GetVersion().DataToBuffer(memNew);
            if (!memNew.Equals(this.mp_GCE_MemorySerialisator))
            {
                // The identifier "GlobalCustomItems" matches the header check in
                // ReadGlobalCustomItems, and the current time is stored with it.
                C_VersionExtended ext = new C_VersionExtended(m_CustomItems.GetVersion(), "GlobalCustomItems", DateTime.Now);
                bool isSave = C_File.Save(m_GlobalCustomItemsFileName, m_CustomItems, ext);
                if(isSave)
                {
                    // The snapshot is replaced only after a successful save, so a failed save is
                    // attempted again on the next call.
                    this.mp_GCE_MemorySerialisator = memNew;
                }
            }
        }
    }
}
