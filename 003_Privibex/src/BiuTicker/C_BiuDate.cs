using System;

namespace Privibex.BiuTicker
{    
    /// <summary>
    /// In dieser Klasse wird nur die einzige Instanz von C_BiuDate realisiert
    /// Wird hier nicht public gemacht, um nicht von aussen zugreifen zu koennen.
    /// </summary>
    class C_BiuDate
    {
        static C_BiuDate mp_BiuDate;
        
        int[] m_Dates = new int[32768];

        C_BiuDate()
        {
            FillDateArray();
            mp_BiuDate = this;
        }

        void FillDateArray()
        {
            DateTime rDate = new DateTime(1900, 1, 1);
            for (int i = 0; i <= 32767; i++)
            {
                m_Dates[i] = rDate.Year * 10000 + rDate.Month * 100 + rDate.Day;
                do
                {
                    rDate = rDate.AddDays(1.0);
                }
                while ((rDate.DayOfWeek == DayOfWeek.Sunday) || (rDate.DayOfWeek == DayOfWeek.Saturday));
            }  
        }

        public static int GetDate(int iIndex_)
        {
            // falls mp_BiuDate==null, erzeugen
            if (mp_BiuDate == null) mp_BiuDate = new C_BiuDate();
            return mp_BiuDate.m_Dates[iIndex_];
        }
    }
}
