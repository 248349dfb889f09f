/*
 * Maps securities by symbol, compared without regard to case through upper-cased keys. Insert
 * keeps the first security seen for a symbol. A later one is refused, and a message naming both
 * securities and their markets goes to the log form. GetSecurity returns null for an unknown
 * symbol.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Privibex.Resources;

namespace Privibex
{
    internal class C_SymbolToSecurityMap : Dictionary<string, C_Security>
    {
        public C_SymbolToSecurityMap()
        {

        }

        public bool Insert(C_Security pNewSecurity_)
        {
            string szSymbol = pNewSecurity_.Symbol.ToUpper();
            C_Security pOldSecurity;
            if (!TryGetValue(szSymbol, out pOldSecurity))
            {
                Add(szSymbol, pNewSecurity_);
                return true;
            }

            string szMessage = C_RM.GetString("IDS_SECURITY_ALREADY_EXIST");

            C_LogForm.AddMessage(String.Format(szMessage, 
                                    pNewSecurity_.Name, 
                                    pNewSecurity_.Symbol, 
                                    pNewSecurity_.GetMarket().Name,
                                    pOldSecurity.Name,
                                    pOldSecurity.GetMarket().Name));

            return false;
        }

        public C_Security GetSecurity(string pSymbol_)
        {
            C_Security pSecurity;
            // Upper-cases its argument in the same way as Insert, so a null symbol throws.
            if (TryGetValue(pSymbol_.ToUpper(), out pSecurity))
                return pSecurity;

            return null;
        }
    }
}
