/*
 * Settings for one column of the trading results list: whether it is shown, which column it is and
 * its width. It can be saved by .NET serialisation or through DataToBuffer, and the buffer
 * constructor reads the same three values in the order DataToBuffer writes them.
 */
using System;

namespace Privibex
{
    /// <summary>
    /// One column of the results list: whether it is shown, which column it is and how wide
    /// </summary>
    [Serializable]
    internal sealed class C_ColConfig
    {
        public bool                     mb_Visible;
        public E_TradingResultsColumn   me_Column;
        public int                      mi_ColWidth;

        public C_ColConfig(bool bVisible_, E_TradingResultsColumn eColumn_, int iColWidth_)
        {
            mb_Visible  = bVisible_;
            me_Column   = eColumn_;
            mi_ColWidth = iColWidth_;
        }

        public C_ColConfig(I_SerializeRead rBuffer_)
        {
            mb_Visible  = rBuffer_.ReadBoolean();
            // The column is stored as its int value, and the number read back is cast to the enum
            // without any check.
            me_Column   = (E_TradingResultsColumn)rBuffer_.ReadInt();
            mi_ColWidth = rBuffer_.ReadInt();
        }

        public void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            rBuffer_.Write(mb_Visible);
            rBuffer_.Write((int)me_Column);
            rBuffer_.Write(mi_ColWidth);
        }
    }
}
