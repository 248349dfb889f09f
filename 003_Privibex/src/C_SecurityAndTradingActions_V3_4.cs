/*
 * Serializable holder of a symbol, market name and trading action list. ConvertTradingActions
 * replaces U+0080 in the symbol with the euro sign and discards the stored actions.
 */
using System;
using System.Collections;

namespace Privibex
{
	/// <summary>
	/// Binary serialization stores these private fields by name, so renaming them breaks reading
	/// existing data.
	/// </summary>
	[Serializable]
	internal sealed class C_SecurityAndTradingActions_V3_4
	{
        /////////////////////////////////////////////////////////////////////////
        public void ConvertTradingActions()
        {
            m_Symbol = m_Symbol.Replace('\u0080', '€');
            // All trading actions are dropped; only the symbol and market name survive the
            // conversion.
            m_TradingActions.Clear();
        }
        /////////////////////////////////////////////////////////////////////////
        public string Symbol
        {
            get { return m_Symbol; }
        }
        //////////////////////////////////////////////////////////////////////
        private ArrayList m_TradingActions = new ArrayList();
        private String m_Symbol;
        private String m_MarketName;
    }
}
