/*
 * Holds the layout of the trading-results list: one C_ColConfig per column, plus the sort column
 * and direction. As an IComparer it sorts ListViewItems tagged with C_TradingAction. The settings
 * are loaded from and saved to the registry as a binary profile, and can also travel through .NET
 * serialization. Both loading paths leave a byte snapshot in m_OldBuffer. Save writes and raises a
 * change notification only when the current state serializes differently from that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Privibex.Resources;
using Registry = Privibex.Controls.C_Registry;

namespace Privibex
{
    [Serializable]
    sealed internal class C_TradingResultsConfig : C_TradingSystemItem, IComparer, ISerializable

    {
        /// <summary>
        /// Serialized form of the last loaded or saved state; Save compares against it to skip
        /// unchanged writes.
        /// </summary>
        private C_MemorySerialisator    m_OldBuffer;
        /// <summary>
        /// C_ColConfig entries in display order; the default constructor fills eleven, one per
        /// column kind.
        /// </summary>
        private ArrayList               m_ColConfiguration = new ArrayList();
        private E_TradingResultsColumn  me_SortColumn      = E_TradingResultsColumn.NameCol;
        private bool                    mb_Ascending       = true;

        /// <summary>
        /// Defaults are added first because DataFromBuffer overwrites existing entries in place and
        /// reads only as many entries as the list already holds.
        /// </summary>
        public C_TradingResultsConfig() : base(null, E_TradingSystemType.TradingResultsConfig)
        {
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.ActionCol,    85));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.DateCol,     80));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.NameCol,    120));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.MarketCol,  120));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.SymbolCol,   60));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.ProfitCol,   65));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.MaxQuoteCol, 60));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.MinQuoteCol, 60));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.CountCol,    50));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.CommentCol,  60));
            m_ColConfiguration.Add(new C_ColConfig(true, E_TradingResultsColumn.QuoteCol,    60));

            // Without a stored profile, m_OldBuffer stays null and the defaults remain.
            byte[] Buffer = Registry.GetProfileBinary("RESULTS_CONFIG");
            if (Buffer != null)
            {
                m_OldBuffer = new C_MemorySerialisator(Buffer);
                DataFromBuffer(m_OldBuffer.Reader);
            }
        }

        /// <summary>
        /// Field initializers still run here, so the list starts empty. It ends with exactly iSize
        /// entries, read under the keys "0", "1" and so on.
        /// </summary>
        public C_TradingResultsConfig(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
        {
            me_SortColumn  = (E_TradingResultsColumn)info_.GetInt32("me_SortColumn");
            mb_Ascending   = info_.GetBoolean("mb_Ascending");

            int iSize = info_.GetInt32("iSize");
            for (int i=0; i<iSize; i++)
            {
                m_ColConfiguration.Add(C_Type.GetValue(i.ToString(), info_));
            }

            // Snapshot of the restored state, so a later Save writes only after something has
            // changed.
            m_OldBuffer    = new C_MemorySerialisator();
            DataToBuffer(m_OldBuffer);
        }

        /// <summary>
        /// The key names and the index-string scheme must match the deserializing constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            base.GetObjectData(info_, context_);

            info_.AddValue("me_SortColumn",    (int)me_SortColumn);
            info_.AddValue("mb_Ascending",     mb_Ascending);

            info_.AddValue("iSize", m_ColConfiguration.Count);
            for (int i=0; i<m_ColConfiguration.Count; i++)
            {
                C_Type.AddValue(i.ToString(), m_ColConfiguration[i], info_);
            }
        }

        /// <summary>
        /// A fresh buffer is compared with the snapshot. On a difference the snapshot is replaced
        /// and written to the registry, and SendTradingSystemItemChanged is raised.
        /// </summary>
        public void Save()
        {
            C_MemorySerialisator SaveBuffer = new C_MemorySerialisator();

            DataToBuffer(SaveBuffer);
            if (!SaveBuffer.Equals(m_OldBuffer))
            {
                m_OldBuffer = SaveBuffer;
                Registry.SetProfileBinary("RESULTS_CONFIG", m_OldBuffer.GetBuffer());
                SendTradingSystemItemChanged(null);
            }
        }

        /// <summary>
        /// Names compare case-insensitively through ToUpper. Ties fall to the symbol, which
        /// compares case-sensitively.
        /// </summary>
        public static int CompareSecurity(C_TradingAction rAction1_, C_TradingAction rAction2_)
        {
            int iResult = rAction1_.GetSignal().Security.Name.ToUpper().CompareTo(rAction2_.GetSignal().Security.Name.ToUpper());

            if(iResult == 0)
            {
                iResult = CompareSymbol(rAction1_, rAction2_);
            }

            return iResult;
        }

        public static int CompareDate(C_TradingAction rAction1_, C_TradingAction rAction2_)
        {
            // Dates are ints subtracted directly. Equal dates fall back to security name and then
            // symbol.
            int iResult = rAction1_.GetSignal().Date - rAction2_.GetSignal().Date;
            if(iResult == 0)
            {
                return CompareSecurity(rAction1_, rAction2_);
            }

            return iResult;
        }

        public static int CompareSymbol(C_TradingAction rAction1_, C_TradingAction rAction2_)
        {
            return rAction1_.GetSignal().Security.Symbol.CompareTo(rAction2_.GetSignal().Security.Symbol);
        }

        /// <summary>
        /// Both arguments must be ListViewItems whose Tag is a C_TradingAction; otherwise the casts
        /// throw InvalidCastException.
        /// </summary>
        public int Compare(object x_, object y_)
        {
            C_TradingAction Action1 = (C_TradingAction)((ListViewItem)x_).Tag;
            C_TradingAction Action2 = (C_TradingAction)((ListViewItem)y_).Tag;
            int iResult = 0;

            switch (me_SortColumn)
            {
                // The action, market, comment and quote columns compare the second action against
                // the first, so before the direction flip they sort descending. E.g. Action1 with
                // TradingSignal 2 and Action2 with 1 gives 1 - 2 = -1, placing the higher signal
                // first.
                case E_TradingResultsColumn.ActionCol:
                    iResult = Action2.GetSignal().TradingSignal - Action1.GetSignal().TradingSignal;
                    break;
                case E_TradingResultsColumn.DateCol:
                    iResult = CompareDate(Action1, Action2);
                    break;
                case E_TradingResultsColumn.NameCol:
                    iResult = CompareSecurity(Action1, Action2);
                    break;
                case E_TradingResultsColumn.MarketCol:
                    iResult = Action2.GetSignal().MarketName.ToUpper().CompareTo(Action1.GetSignal().MarketName.ToUpper());
                    if(iResult == 0)
                    {
                        iResult = CompareSecurity(Action1, Action2);
                    }
                    break;
                case E_TradingResultsColumn.SymbolCol:
                    iResult = CompareSymbol(Action1, Action2);
                    break;
                case E_TradingResultsColumn.ProfitCol:
                    iResult = C_Math.CompareNumbersForSort(C_TradingResultsForm.CalcProfit(Action1), C_TradingResultsForm.CalcProfit(Action2));
                    break;
                case E_TradingResultsColumn.MaxQuoteCol:
                    iResult = C_Math.CompareNumbersForSort(Action1.GetSignal().MaxLimit, Action2.GetSignal().MaxLimit);
                    break;
                case E_TradingResultsColumn.MinQuoteCol:
                    iResult = C_Math.CompareNumbersForSort(Action1.GetSignal().MinLimit, Action2.GetSignal().MinLimit);
                    break;
                case E_TradingResultsColumn.CountCol:
                    iResult = C_Math.CompareNumbersForSort(Action1.SecurityCount, Action2.SecurityCount);
                    break;
                case E_TradingResultsColumn.CommentCol:
                    iResult = Action2.GetSignal().GetComment().ToUpper().CompareTo(Action1.GetSignal().GetComment().ToUpper());
                    if(iResult == 0)
                    {
                        iResult = CompareSecurity(Action1, Action2);
                    }
                    break;
                case E_TradingResultsColumn.QuoteCol:
                    iResult = C_Math.CompareNumbersForSort(Action2.GetSignal().Quote, Action1.GetSignal().Quote);
                    if(iResult == 0)
                    {
                        iResult = CompareSecurity(Action1, Action2);
                    }
                    break;
            }

            // Also covers a sort column that no case handles, which leaves iResult at 0.
            if(iResult == 0) 
            {
                iResult = CompareSecurity(Action1, Action2);
            }

            // Negation reverses the whole order, including the security tie-break.
            if (!mb_Ascending) iResult = -iResult;

            return iResult;
        }

        public bool GetCompareAscending()
        {
            return mb_Ascending;
        }

        /// <summary>
        /// Unlike SetSortColumn, this raises a change notification. Neither method writes to the
        /// registry; only Save does.
        /// </summary>
        public void SetCompareAscending(bool bValue_)
        {
            mb_Ascending = bValue_;
            SendTradingSystemItemChanged(null);
        }
    	
        /// <summary>
        /// Counts only visible columns, so with the first two configs hidden, index 0 selects the
        /// third. An index past the last visible column changes nothing and sends no notification.
        /// </summary>
        public void SetCompareCol(int iVisibleIndex_)
        {
            foreach(C_ColConfig Config in m_ColConfiguration)
            {
	            if(Config.mb_Visible)
	            {
		            if(iVisibleIndex_ == 0)
		            {
			            SetSortColumn(Config.me_Column);
			            SendTradingSystemItemChanged(null);
			            return;
		            }
		            iVisibleIndex_--;
	            }
            }
        }

        /// <summary>
        /// Column headers come from resource strings; an unknown column gets an empty string.
        /// </summary>
        public static string GetColName(E_TradingResultsColumn eColumn_)
        {
            switch(eColumn_)
            {
	            case E_TradingResultsColumn.ActionCol:
		            return C_RM.GetString("IDS_TRADING_ACTION");
	            case E_TradingResultsColumn.DateCol:
		            return C_RM.GetString("IDS_DATE");
	            case E_TradingResultsColumn.NameCol:
		            return C_RM.GetString("IDS_SECURITY");
	            case E_TradingResultsColumn.MarketCol:
		            return C_RM.GetString("IDS_MARKET");
	            case E_TradingResultsColumn.SymbolCol:
		            return C_RM.GetString("IDS_SYMBOL");
	            case E_TradingResultsColumn.ProfitCol:
		            return C_RM.GetString("IDS_PROFIT");
	            case E_TradingResultsColumn.MaxQuoteCol:
		            return C_RM.GetString("IDS_MAX_QUOTE");
	            case E_TradingResultsColumn.MinQuoteCol:
		            return C_RM.GetString("IDS_MIN_QUOTE");
	            case E_TradingResultsColumn.CountCol:
		            return C_RM.GetString("IDS_COUNT");
	            case E_TradingResultsColumn.CommentCol:
		            return C_RM.GetString("IDS_COMMENT");
	            case E_TradingResultsColumn.QuoteCol:
		            return C_RM.GetString("IDS_QUOTE");
	            default:
		            return "";
            }
        }

        /// <summary>
        /// Numeric columns align right: profit, max and min quote, count, and quote. All other
        /// columns and unknown values align left.
        /// </summary>
        public static HorizontalAlignment GetAlignment(E_TradingResultsColumn eColumn_)
        {
            switch(eColumn_)
            {
                case E_TradingResultsColumn.ActionCol:
                    return HorizontalAlignment.Left;
                case E_TradingResultsColumn.DateCol:
                    return HorizontalAlignment.Left;
                case E_TradingResultsColumn.NameCol:
                    return HorizontalAlignment.Left;
                case E_TradingResultsColumn.MarketCol:
                    return HorizontalAlignment.Left;
                case E_TradingResultsColumn.SymbolCol:
                    return HorizontalAlignment.Left;
                case E_TradingResultsColumn.ProfitCol:
                    return HorizontalAlignment.Right;
                case E_TradingResultsColumn.MaxQuoteCol:
                    return HorizontalAlignment.Right;
                case E_TradingResultsColumn.MinQuoteCol:
                    return HorizontalAlignment.Right;
                case E_TradingResultsColumn.CountCol:
                    return HorizontalAlignment.Right;
                case E_TradingResultsColumn.CommentCol:
                    return HorizontalAlignment.Left;
                case E_TradingResultsColumn.QuoteCol:
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Left;
            }
        }

        public int GetColCount()
        {
            return m_ColConfiguration.Count;
        }

        public C_ColConfig GetColConfig(int iColumn_)
        {
            return (C_ColConfig)m_ColConfiguration[iColumn_];
        }

        /// <summary>
        /// Replaces the entry with no notification; the change is persisted only by a later Save.
        /// </summary>
        public void SetColConfig(int iColumn_, C_ColConfig rConfig_)
        {
            m_ColConfiguration[iColumn_] = rConfig_;
        }

        public E_TradingResultsColumn GetSortColumn()
        {
            return me_SortColumn;
        }

        public void SetSortColumn(E_TradingResultsColumn eColumn_)
        {
            me_SortColumn = eColumn_;
        }

        /// <summary>
        /// The write order must match DataFromBuffer: count, each column's data, the sort column as
        /// an int, then the direction flag.
        /// </summary>
        override internal void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            rBuffer_.Write(m_ColConfiguration.Count);
            foreach(C_ColConfig Config in m_ColConfiguration)
            {
                Config.DataToBuffer(rBuffer_);
            }
            rBuffer_.Write((int)me_SortColumn);
            rBuffer_.Write(mb_Ascending);
        }

        override internal void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            // The stored count is read to advance the buffer, but the loop reads as many entries
            // as the list currently holds, which is eleven after the default constructor.
            int iSize = rBuffer_.ReadInt();
            for(int i=0; i<m_ColConfiguration.Count; i++)
            {
                m_ColConfiguration[i] = new C_ColConfig(rBuffer_);
            }
            me_SortColumn = (E_TradingResultsColumn)rBuffer_.ReadInt();
            mb_Ascending = rBuffer_.ReadBoolean();
        }
    }
}
