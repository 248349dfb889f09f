/*
 * Root runtime object of a trading system, rebuilt from a buffer: dates, comment, securities,
 * trading-system values, the system's user items, and path, directory and name. It also copies the
 * global custom items from C_IndicatorFactory by serializing them into a memory buffer and reading
 * them back as a new runtime item set, and it exposes the .NET add-ins of both sets. Test results,
 * depot, account and signal container start empty. LinkNamesAndParameter links the global items
 * and their add-ins first, then the system's own items and add-ins, each group on a new variable
 * and function level.
 */
using System;
using Privibex.Resources;

namespace Privibex {
    internal sealed class C_RuntimeTradingSystemData : C_RuntimeItem {
        /// <summary>
        /// Main part of m_Version; the minor part is 0 here.
        /// </summary>
        private const int mi_CurrentMainVerion = 3;
        public string m_Comment;
        private int mi_CreationDate;
        public int mi_StartDate;
        private C_Securities m_Securities;
        private string m_Path = "";
        private string m_Directory = "";
        private C_RuntimeTradingSystemValues m_TradingSystemValues;
        private C_RuntimeTradingSystemUserItems m_TradingSystemUserItems;
        private C_RuntimeTradingSystemUserItems m_GlobalCustomItems;
        private C_SignalRuntimeContainer m_SignalRuntimeContainer;
        private C_TradingTestResults m_TradingTestResults;
        private C_Depot m_Depot;
        private C_Account m_Account;
        private C_RuntimeChartProperties mp_ChartProperties;
        private C_TradingResultsConfig mp_TradingResultsConfig;
        private C_Version m_Version = new C_Version(mi_CurrentMainVerion, 0);
        private C_NET_AddInsRuntime m_NET_AddIns;
        private C_NET_AddInsRuntime m_GlobalNET_AddIns;

        #region constructor
        /// <summary>
        /// Fields are read in a fixed order (creation date, comment, start date, securities,
        /// values, user items, path, directory, name) that must match the written layout.
        /// </summary>
        public C_RuntimeTradingSystemData(I_SerializeRead rBuffer_) : base(null, E_TradingSystemType.TradingSystemData) {

            // Zeiten
            mi_CreationDate = rBuffer_.ReadInt();

            // Kommentar
            m_Comment = rBuffer_.ReadString();

            // Startdatum
            mi_StartDate = rBuffer_.ReadInt();

            // Wertpapiere laden
            m_Securities = new C_Securities();
            m_Securities.DataFromBuffer(rBuffer_);

            // Werte des Handelssystems
            m_TradingSystemValues = new C_RuntimeTradingSystemValues(rBuffer_);

            // User Kram laden
            m_TradingSystemUserItems = new C_RuntimeTradingSystemUserItems(rBuffer_);

            // Name und Path mitnehmen
            m_Path = rBuffer_.ReadString();
            m_Directory = rBuffer_.ReadString();
            // The name is taken as stored, not derived from the path as the Path setter does.
            m_Name = rBuffer_.ReadString();

            // These result holders are not part of the buffer and start fresh on every load.
            m_TradingTestResults = new C_TradingTestResults();
            m_Depot = new C_Depot();
            m_Account = new C_Account();
            m_SignalRuntimeContainer = new C_SignalRuntimeContainer();

            // An alias of the add-ins owned by the system's user items, so both references point
            // at one object.
            m_NET_AddIns = m_TradingSystemUserItems.NET_AddIns;
            // Writing the factory's global custom items to a memory buffer and reading them back
            // builds a runtime item set from the serialized data.
            C_MemorySerialisator Buffer = new C_MemorySerialisator();
            C_IndicatorFactory.GetFactory().GetCustomItems().DataToBuffer(Buffer);
            m_GlobalCustomItems = new C_RuntimeTradingSystemUserItems(Buffer.Reader);
            m_GlobalNET_AddIns = m_GlobalCustomItems.NET_AddIns;

            // Childs
            m_Childs.Add(m_TradingSystemUserItems);
            // Child order is user items, global items, values, then both add-in sets; code that
            // walks m_Childs sees them in this order.
            m_Childs.Add(m_GlobalCustomItems);
            m_Childs.Add(m_TradingSystemValues);
            m_Childs.Add(m_NET_AddIns);
            m_Childs.Add(m_GlobalNET_AddIns);
        }
        #endregion constructor

        #region methodes

        public string Directory {
            get { return m_Directory; }
        }

        public string Path {
            get {
                return m_Path;
            }
            set {
                m_Path = value;
                m_Directory = "";
                // Setting a path rederives the name and directory. The last segment after any
                // slash or backslash, minus its last extension, becomes the name, and the earlier
                // segments are joined with backslashes. Example: data/sys/alpha.v1.tsd gives the
                // name alpha.v1 and the directory data\sys\.
                string[] StrArray = m_Path.Split(new char[] { '\\', '/' });
                m_Name = StrArray[StrArray.Length - 1];
                int nIndex = m_Name.LastIndexOf('.');
                // A name without a dot keeps its full text; a name that starts with a dot becomes
                // empty.
                if (nIndex >= 0) {
                    m_Name = m_Name.Substring(0, nIndex);
                }
                // The directory ends with a backslash, or stays empty when the path has no
                // separator.
                for (int i = 0; i < StrArray.Length - 1; i++) {
                    m_Directory += StrArray[i] + "\\";
                }
            }
        }

        public int CreationDate {
            get { return mi_CreationDate; }
        }

        public C_RuntimeChartProperties ChartProperties {
            get { return mp_ChartProperties; }
        }

        public void SetChartProperties(C_ChartProperties rChartProperties_) {
            C_MemorySerialisator Buffer = new C_MemorySerialisator();
            rChartProperties_.DataToBuffer(Buffer);
            // The runtime chart properties are built from the serialized form of the passed
            // object.
            mp_ChartProperties = new C_RuntimeChartProperties(Buffer.Reader);
        }

        public C_TradingResultsConfig TradingResultsConfig {
            get {
                // Created on first access and reused after that.
                if (mp_TradingResultsConfig == null) {
                    mp_TradingResultsConfig = new C_TradingResultsConfig();
                }
                return mp_TradingResultsConfig;
            }
        }

        public int StartDate {
            get {
                return mi_StartDate;
            }
            set {
                if (value != mi_StartDate) {
                    mi_StartDate = value;
                }
            }
        }

        public C_Securities GetSecurities() {
            return m_Securities;
        }

        public int GetTransactionCount() {
            // The count comes from the depot, which starts empty at load.
            int ntransactcount = m_Depot.GetTransactionCount();
            return ntransactcount;
        }

        public C_RuntimeTradingSystemValues GetTradingSystemValues() {
            return m_TradingSystemValues;
        }

        public C_RuntimeTradingSystemUserItems GetTradingSystemUserItems() {
            return m_TradingSystemUserItems;
        }

        public C_TradingTestResults GetTradingTestResults() {
            return m_TradingTestResults;
        }

        public C_RuntimeTradingSystemUserItems GetGlobalCustomItems() {
            return m_GlobalCustomItems;
        }

        public C_Depot GetDepot() {
            return m_Depot;
        }

        public C_Account GetAccount() {
            return m_Account;
        }

        public C_SignalRuntimeContainer GetSignalRuntimeContainer() {
            return m_SignalRuntimeContainer;
        }

        public void SetSignalRuntimeContainer(C_SignalRuntimeContainer rSignalRuntimeContainer_) {
            C_MemorySerialisator Buffer = new C_MemorySerialisator();
            rSignalRuntimeContainer_.DataToBuffer(Buffer);
            // The given container's content is copied into the existing container through a
            // buffer, so references returned earlier by GetSignalRuntimeContainer see the new
            // data.
            m_SignalRuntimeContainer.DataFromBuffer(Buffer.Reader);
        }

        public string GetTradingSummary() {
            return m_TradingTestResults.GetTradingSummary();
        }

        #region old
        /// <summary>
        /// These lookups search only the system's own user items; the global custom items are not
        /// searched here.
        /// </summary>
        public C_RuntimeFunction GetIndicator(string rName_) {
            return GetTradingSystemUserItems().GetIndicator(rName_);
        }
        public C_RuntimeFunction GetSignal(string rName_) {
            return GetTradingSystemUserItems().GetSignal(rName_);
        }
        #endregion

        public C_RuntimeFunction GetFunction(string rName_) {
            return GetTradingSystemUserItems().GetFunction(rName_);
        }
        /// <summary>
        /// The same object as m_NET_AddIns, read through the user items on each access.
        /// </summary>
        public C_NET_AddInsRuntime NET_AddIns {
            get { return m_TradingSystemUserItems.NET_AddIns; }
        }
        /*
         * Reihenfolge beruecksichtigen!
         */
        public bool LinkNamesAndParameter(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) {
            // Each item group gets its own variable level and function level; the global group is
            // opened first, so the system's own items are linked after the global ones.
            rFunctionAndVariableList_.NewVariableLevel();
            rFunctionAndVariableList_.NewFunctionLevel(E_FunctionEnvironment.GlobalCustomItems);
            bool bResult = GetGlobalCustomItems().LinkNamesAndParameter(rFunctionAndVariableList_);
            // For add-ins only the environment changes; they share the level opened for their item
            // group.
            rFunctionAndVariableList_.FunctionEnvironment = E_FunctionEnvironment.GlobalNETAddIn;
            // The ternary keeps a false result once it is set, while still running the linking of
            // each later group.
            bResult = GetGlobalCustomItems().NET_AddIns.LinkNamesAndParameter(rFunctionAndVariableList_) ? bResult : false;
            rFunctionAndVariableList_.NewVariableLevel();
            rFunctionAndVariableList_.NewFunctionLevel(E_FunctionEnvironment.TradingSystemUserItems);
            bResult = GetTradingSystemUserItems().LinkNamesAndParameter(rFunctionAndVariableList_) ? bResult : false;
            rFunctionAndVariableList_.FunctionEnvironment = E_FunctionEnvironment.TradingSystemNETAddIn;
            bResult = NET_AddIns.LinkNamesAndParameter(rFunctionAndVariableList_) ? bResult : false;
            return bResult;
        }
        #endregion methodes
    }
}
