/*
 * Orders trading actions by the date of their signal, and actions on the same date by the numeric
 * value of their signal kind.
 */
using System.Collections.Generic;

namespace Privibex
{
    sealed class C_CompareTradingActionsDate : IComparer<C_TradingAction>
    {
        public int Compare( C_TradingAction x, C_TradingAction y )
        {
            int iRet = x.GetSignal().Date - y.GetSignal().Date;
            if ( iRet == 0 )
            {
                iRet = (int)x.GetSignal().TradingSignal - (int)y.GetSignal().TradingSignal;
            }
            return iRet;
        }
    }
}
