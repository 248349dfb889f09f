/*
 * Holds the members of a group as an ordered collection of forms, plus nine signal-filter flags
 * and a day count. Every change is reported through DataChanged, which raises DataChangedEvent.
 * Add, Remove (when the form was found), swaps requested with bDataChanged_, and the setting
 * setters via Set all mark the group changed. Serialization stores only the version, the settings
 * and the member paths. Deserializing reopens each path and then clears the changed flag. Setting
 * Path derives Name and clears New.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace Privibex
{
    /// <summary>
    ///		The document of a trading-system group (C_LayoutForm): its member trading-system windows and
    ///		the settings that filter their signals. It is saved behind C_VersionExtended("Group") with the
    ///		paths of its members; reading it back reopens them through the program's open path and
    ///		collects what failed in OpenErrors.
    /// </summary>
    [Serializable]
    internal sealed class C_LayoutData : IEnumerable, ISerializable
    {
        /// <summary>
        /// The version given to new groups; a deserialized group instead keeps the version that was
        /// stored.
        /// </summary>
        public const int mi_CurrentMainVersion = 2;

        private C_TradingSystemFormCollection m_TradingSystemForms = new C_TradingSystemFormCollection();
        /// <summary>
        /// Not serialized; it is released in Dispose.
        /// </summary>
        private C_TradingSystemData m_TradingSystemData = new C_TradingSystemData(null);
        private C_Version m_Version = new C_Version(mi_CurrentMainVersion, 0);
        /// <summary>
        /// Default name, used until Path is set.
        /// </summary>
        private string m_Name = "Gruppe";
        private string m_Path = "";
        private string m_OpenErrors = "";
        private bool mb_New = true;
        private bool mb_DataChanged;
        /// <summary>
        /// Defaults for a new group: 5 days, with every signal kind enabled.
        /// </summary>
        private int mi_Days = 5;
        private bool mb_EnterLong = true, mb_EnterLongEnd = true, mb_CloseLong = true, mb_CloseLongEnd = true;
        private bool mb_EnterShort = true, mb_EnterShortEnd = true, mb_CloseShort = true, mb_CloseShortEnd = true;
        private bool mb_Hold = true;

        public event D_DataChangedDelegate DataChangedEvent;

        public C_LayoutData()
        {
        }

        #region Serialization
        public C_LayoutData(SerializationInfo info_, StreamingContext context_)
        {
            // The stored version replaces the default, so Version reports the file's version.
            m_Version = (C_Version)info_.GetValue("m_Version", typeof(C_Version));
            mi_Days = info_.GetInt32("mi_Days");
            mb_EnterLong = info_.GetBoolean("mb_EnterLong");
            mb_EnterLongEnd = info_.GetBoolean("mb_EnterLongEnd");
            mb_CloseLong = info_.GetBoolean("mb_CloseLong");
            mb_CloseLongEnd = info_.GetBoolean("mb_CloseLongEnd");
            mb_EnterShort = info_.GetBoolean("mb_EnterShort");
            mb_EnterShortEnd = info_.GetBoolean("mb_EnterShortEnd");
            mb_CloseShort = info_.GetBoolean("mb_CloseShort");
            mb_CloseShortEnd = info_.GetBoolean("mb_CloseShortEnd");
            mb_Hold = info_.GetBoolean("mb_Hold");
            mb_New = false;

            StringBuilder rOpenErrors = new StringBuilder();
            string[] aPaths = (string[])info_.GetValue("m_TradingSystemPaths", typeof(string[]));
            foreach (string rPath in aPaths)
            {
                // Each path is opened through the main form's recent-file list, so the main form
                // must already exist. Anything that is not a trading-system form counts as a
                // failure. For example, with three paths where the second fails, the group gets
                // two members and OpenErrors holds the second path followed by a newline.
                C_TradingSystemForm rForm = C_MainForm.m_MainForm.RecentFileList.OpenTradingSystem(C_MainForm.m_MainForm, rPath, false) as C_TradingSystemForm;
                if (rForm != null)
                    Add(rForm);
                else
                    rOpenErrors.Append(rPath).Append(Environment.NewLine);
            }
            m_OpenErrors = rOpenErrors.ToString();
            // Each successful Add set the flag, so it is reset here; a freshly loaded group counts
            // as unchanged. No handler can be attached yet, so no event goes out.
            mb_DataChanged = false;
        }

        public void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            // Paths are stored in member order, so reopening restores the same order.
            string[] aPaths = new string[Count];
            for (int i = 0; i < Count; i++)
                aPaths[i] = this[i].GetTradingSystemData().Path;

            info_.AddValue("m_Version", m_Version);
            info_.AddValue("mi_Days", mi_Days);
            info_.AddValue("mb_EnterLong", mb_EnterLong);
            info_.AddValue("mb_EnterLongEnd", mb_EnterLongEnd);
            info_.AddValue("mb_CloseLong", mb_CloseLong);
            info_.AddValue("mb_CloseLongEnd", mb_CloseLongEnd);
            info_.AddValue("mb_EnterShort", mb_EnterShort);
            info_.AddValue("mb_EnterShortEnd", mb_EnterShortEnd);
            info_.AddValue("mb_CloseShort", mb_CloseShort);
            info_.AddValue("mb_CloseShortEnd", mb_CloseShortEnd);
            info_.AddValue("mb_Hold", mb_Hold);
            // The key must match the one read in the serialization constructor.
            info_.AddValue("m_TradingSystemPaths", aPaths);
        }
        #endregion

        #region Member trading systems
        public int Count
        {
            get { return m_TradingSystemForms.Count; }
        }

        public C_TradingSystemForm this[int iIndex_]
        {
            get { return m_TradingSystemForms[iIndex_]; }
        }

        public void Add(C_TradingSystemForm rForm_)
        {
            m_TradingSystemForms.Add(rForm_);
            DataChanged = true;
        }

        public void Remove(C_TradingSystemForm rForm_)
        {
            // Removing a form that is not a member leaves DataChanged untouched.
            if (m_TradingSystemForms.Remove(rForm_))
                DataChanged = true;
        }

        /// <summary> Swaps the member at iIndex_ with the one before it </summary>
        public void SwapWithPrevTradingSystems(int iIndex_, bool bDataChanged_)
        {
            // Requires 1 <= iIndex_ < Count. Example: with [A,B,C] and iIndex_ 2, C is removed and
            // reinserted at 1, giving [A,C,B].
            C_TradingSystemForm rForm = m_TradingSystemForms[iIndex_];
            m_TradingSystemForms.RemoveAt(iIndex_);
            m_TradingSystemForms.Insert(iIndex_ - 1, rForm);
            // Passing false lets a caller reorder members without marking the group changed.
            if (bDataChanged_)
                DataChanged = true;
        }

        public IEnumerator GetEnumerator()
        {
            return m_TradingSystemForms.GetEnumerator();
        }
        #endregion

        #region Settings
        public C_TradingSystemData TradingSystemData { get { return m_TradingSystemData; } }
        public C_Version Version { get { return m_Version; } }
        public string Name { get { return m_Name; } }
        public bool New { get { return mb_New; } }
        public string OpenErrors { get { return m_OpenErrors; } }

        /// <summary> Setting the path names the group after its file </summary>
        public string Path
        {
            get { return m_Path; }
            set
            {
                m_Path = value;
                // Both separators are split on. For example, "C:\Data/grp.lay" leaves "grp.lay",
                // which gives the Name "grp". A path ending in a separator gives an empty Name.
                string[] arrSlash = m_Path.Split(new char[] { '\\', '/' });
                m_Name = System.IO.Path.GetFileNameWithoutExtension(arrSlash[arrSlash.Length - 1]);
                mb_New = false;
            }
        }

        public bool DataChanged
        {
            get { return mb_DataChanged; }
            set
            {
                // The event fires on every assignment, even an unchanged value; only the setting
                // setters filter out non-changes through Set.
                mb_DataChanged = value;
                if (DataChangedEvent != null)
                    DataChangedEvent(value);
            }
        }

        public int Days { get { return mi_Days; } set { Set(ref mi_Days, value); } }
        public bool EnterLong { get { return mb_EnterLong; } set { Set(ref mb_EnterLong, value); } }
        public bool EnterLongEnd { get { return mb_EnterLongEnd; } set { Set(ref mb_EnterLongEnd, value); } }
        public bool CloseLong { get { return mb_CloseLong; } set { Set(ref mb_CloseLong, value); } }
        public bool CloseLongEnd { get { return mb_CloseLongEnd; } set { Set(ref mb_CloseLongEnd, value); } }
        public bool EnterShort { get { return mb_EnterShort; } set { Set(ref mb_EnterShort, value); } }
        public bool EnterShortEnd { get { return mb_EnterShortEnd; } set { Set(ref mb_EnterShortEnd, value); } }
        public bool CloseShort { get { return mb_CloseShort; } set { Set(ref mb_CloseShort, value); } }
        public bool CloseShortEnd { get { return mb_CloseShortEnd; } set { Set(ref mb_CloseShortEnd, value); } }
        public bool Hold { get { return mb_Hold; } set { Set(ref mb_Hold, value); } }

        /// <summary> Only a real change of a setting marks the group changed </summary>
        private void Set<T>(ref T rField_, T value_)
        {
            // Compares by value for the int and bool settings. Setting Days from 5 to 5 changes
            // nothing and raises no event.
            if (!Equals(rField_, value_))
            {
                rField_ = value_;
                DataChanged = true;
            }
        }
        #endregion

        public void Dispose()
        {
            // Clear only drops the references; the forms themselves are not closed here.
            m_TradingSystemForms.Clear();
            m_TradingSystemData.Dispose(1);
        }
    }
}
