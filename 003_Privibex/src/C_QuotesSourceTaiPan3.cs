using System;
using TPAccessLib;

namespace Privibex
{
    sealed internal class C_QuotesSourceTaiPan3 : C_QuotesSource
    {
        private TaiPan mp_TaiPan = null;

        public C_QuotesSourceTaiPan3()
        {}

        public override string GetQuotesProvider()
        {
            return ("Tai-Pan");
        }

        public override Boolean Initialize()
        {
            if (mp_TaiPan != null)
            {
                return true;
            }

            try
            {
                mp_TaiPan = new TaiPanClass();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                System.Windows.Forms.MessageBox.Show(global::Privibex.Resources.C_RM.GetString("IDS_TAI_PAN_NOT_FOUND"),
                    global::Privibex.Resources.C_RM.GetString("IDS_EUSDONI"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return false;
            }

            if (mp_TaiPan == null)
            {
                System.Windows.Forms.MessageBox.Show(global::Privibex.Resources.C_RM.GetString("IDS_TAI_PAN_NOT_FOUND"), 
                    global::Privibex.Resources.C_RM.GetString("IDS_EUSDONI"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);

                return false;
            }

            Katalogliste katalogListe = mp_TaiPan.Katalogliste;

            foreach (object oCatalogItem in katalogListe)
            {
                Katalog catalogItem = (Katalog)oCatalogItem;

                if (catalogItem != null)
                {
                    C_Market market = new C_Market(catalogItem.Name);
                    m_Markets.Add(market);

                    Wertpapierliste wertpapiere = catalogItem.Wertpapierliste;

                    foreach (object oWertpapier in wertpapiere)
                    {
                        String wpk = ((Wertpapier)oWertpapier).WPK.TrimEnd();
                        String name = ((Wertpapier)oWertpapier).Name;
  
                        C_SecurityTaiPan3 security = new C_SecurityTaiPan3(market, wpk, name);

                        C_Security foundSecurity = m_Securities.GetSecurity(security.Symbol);

                        if (foundSecurity != null)
                        {
                            market.AddSecurity(foundSecurity);
                        }
                        else
                        {
                            m_Securities.Insert(security);
                            market.AddSecurity(security);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns all prices of a given type.
        /// If there is no such security or no prices there, the method returns null.
        /// </summary>
        /// <param name="WPK_"></param>
        /// <param name="eKurstyp_"></param>

        public double[] GetKurse(String WPK_, Kurstyp eKurstyp_)
        {
            // Kursreihe is the common interface for all
            // the kinds of time series. Because we are interested in the times series
            // of raw data we have to do a typecast.
            if (mp_TaiPan == null)
            {
                return null;
            }

            Kursreihe kursReihe = mp_TaiPan.get_Kursreihe(WPK_, eKurstyp_);

            // If there is no such time series, the method fails as well.
            // (The result is a NULL-Pointer)
            if (kursReihe == null)
            {
                return null;
            }

            KursreiheQuickAccess kursReiheQuick = kursReihe as KursreiheQuickAccess;

            if (kursReiheQuick == null)
            {
                return null;
            }

            // Ask the time series how many rates it contains
            int iSize = kursReiheQuick.Size;

            // A time step has an average value, something like a closing price, and a time attribute. But getting
            // the prices and times are seperate functions.
            double[] dAverageValue = new double[iSize*2];

            // Now the average value is read. The first parameter is a size of array,
            // the second one is the array where the prices will be stored in.
            if (iSize > 0)
            {
                kursReiheQuick.Daten(iSize, out dAverageValue[0]);
            }

            return dAverageValue;
        }
    }
}
