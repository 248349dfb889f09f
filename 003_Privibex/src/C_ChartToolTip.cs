using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Privibex
{
    /// <summary>
    /// ToolTip Klasse, koppelt sich an C_ChartPanel an und ermittelt mit der Position des Schnittkreuzes, welche Indikatoren am Point angezeigt werden muessen.
    /// </summary>
    class C_ChartToolTip : ToolTip
    {
        /// <summary>
        /// Instanz von C_ChartToolTip, um anzulegen und löschen
        /// </summary>
        static C_ChartToolTip mp_ChartToolTip;

        /// <summary>
        /// Zeigt auf das aktive C_ChartPanel
        /// </summary>
        C_ChartPanel mp_ActiveChartPanel = null;

        /// <summary>
        /// Zustand des ToolTips
        /// </summary>
        E_ToolTipState me_ToolTipState = E_ToolTipState.StartTimer;

        /// <summary>
        /// Zeigt auf das C_ChartPanel, auf dem der ToolTip angezeigt wird
        /// </summary>
        C_ChartPanel mp_ToolTipChartPanel = null;

        /// <summary>
        /// Funktion wird von C_ChartPanel aufgerufen, um die ChartToolTip Klasse an das ChartPanel zu koppeln.
        /// </summary>
        /// <param name="rChartPanel_">ChartPanel was ChartToolTip verwenden will</param>
        public static void ChartPanelCreated(C_ChartPanel rChartPanel_)
        {
            if (mp_ChartToolTip == null)
            {
                mp_ChartToolTip = new C_ChartToolTip();
            }

            //** Register Control on C_ChartToolTip
            rChartPanel_.MouseMove += mp_ChartToolTip.ChartPanel_MouseMove;
            rChartPanel_.Disposed += mp_ChartToolTip.mr_ChartPanel_Disposed;
            rChartPanel_.ContextMenuStrip.Opened += mp_ChartToolTip.ChartPanelContextMenuPopup;
            mp_ChartToolTip.mp_ActiveChartPanel = null;
        }

        /// <summary>
        /// Timer
        /// </summary>
        Timer m_Timer = new Timer();

        /// <summary>
        /// Texte fuer den ToolTip
        /// </summary>
        List<string> m_ToolTipTexte = new List<string>();

        /// <summary>
        /// gespeicherte Cursor Pos
        /// </summary>
        Point m_CursorPos = new Point(-1, -1);

        /// <summary>
        /// gespeicherte ToolTip Pos
        /// </summary>
        Point m_ToolTipPos = new Point(-1, -1);
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        C_ChartToolTip()
        {
            InitialDelay = 0;
            m_Timer.Interval = 800;
            m_Timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// ToolTip ausblenden
        /// </summary>
        public static void RemoveToolTip()
        {
            if (mp_ChartToolTip != null)
                mp_ChartToolTip.HideToolTip();
        }

        /// <summary>
        /// Erzeuge ToolTip mit List<string>
        /// </summary>
        /// <param name="Point_">Position des ToolTips</param>
        private bool CreateToolTip(Point Point_)
        {
            // Kein aktives ChartPanel, Abbruch
            if (mp_ActiveChartPanel == null)
                return false;

            // Texte fuer den ToolTip holen
            m_ToolTipTexte.Clear();
            mp_ActiveChartPanel.GetToolTipTextList(Point_, m_ToolTipTexte);

            // Falls Nichts vorhanden, Abbruch
            if (m_ToolTipTexte.Count == 0)
                return false;

            Point p = Point_;
            p.Y = p.Y + 20;

            // Texte im Array verbinden, mit Enter als Trenner
            StringBuilder sb = new StringBuilder();

            // Trenner setzen, falls nicht am Anfang
            foreach (string s in m_ToolTipTexte)
            {
                if (sb.Length > 0)
                    sb.Append(Environment.NewLine);

                // Naechsten Text anhaengen
                sb.Append(s);
            }

            // ToolTip Anzeigen
            mp_ToolTipChartPanel = mp_ActiveChartPanel;
            Show(sb.ToString(), mp_ToolTipChartPanel, p);
            me_ToolTipState = E_ToolTipState.ToolTipVisible;
            return true;
        }

        /// <summary>
        /// Mouse Move Event - ToolTip ausblenden und ggf. neu setzen
        /// </summary>
        private void ChartPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // ChartPanel holen
            mp_ActiveChartPanel = (C_ChartPanel)sender;

            // Cursor Pos im Control holen
            Point p = mp_ActiveChartPanel.PointToClient(Cursor.Position);

            // Falls gleich, raus
            if (p == m_CursorPos)
                return;
            // p merken
            m_CursorPos = p;

            switch (me_ToolTipState)
            {
                case E_ToolTipState.TimerStarted:
                    m_Timer.Stop();
                    if (e.Button != MouseButtons.None)
                    {
                        me_ToolTipState = E_ToolTipState.StartTimer;
                        return;
                    }
                    m_Timer.Start();
                    return;

                case E_ToolTipState.StartTimer:
                    if (e.Button != MouseButtons.None)
                    {
                        me_ToolTipState = E_ToolTipState.StartTimer;
                        return;
                    }
                    me_ToolTipState = E_ToolTipState.TimerStarted;
                    m_Timer.Start();
                    return;

                case E_ToolTipState.ToolTipVisible:
                    HideToolTip();
                    return;
            }
        }

        /// <summary>
        /// Timer Tick. Wird benutzt um den ToolTip einzublenden, stoppt den Timer wieder
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Controls holen
            if (mp_ActiveChartPanel == null)
                return;

            // Cursor Pos im Control und Cursor vom Desktop holen
            Point p = Cursor.Position;
            Point pp = mp_ActiveChartPanel.PointToClient(p);

            switch (me_ToolTipState)
            {
                case E_ToolTipState.TimerStarted:
                    // Falls gleich, ToolTip einblenden
                    if ((pp == m_CursorPos) && CreateToolTip(m_CursorPos))
                    {
                        m_ToolTipPos = p;
                    }
                    else
                    {
                        m_Timer.Stop();
                        me_ToolTipState = E_ToolTipState.StartTimer;
                    }
                    return;

                case E_ToolTipState.ToolTipVisible:
                    if (p != m_ToolTipPos)
                        HideToolTip();
                    return;
            }
        }

        /// <summary>
        /// ContextMenu des ChartPanels hat open bekommen
        /// </summary>
        private void ChartPanelContextMenuPopup(object sender, EventArgs e)
        {
            // ToolTip immer ausblenden
            HideToolTip();
        }

        /// <summary>
        /// ToolTip ausblenden
        /// </summary>
        private void HideToolTip()
        {
            switch (me_ToolTipState)
            {
                case E_ToolTipState.TimerStarted:
                    m_Timer.Stop();
                    me_ToolTipState = E_ToolTipState.StartTimer;
                    return;

                case E_ToolTipState.ToolTipVisible:
                    m_Timer.Stop();
                    me_ToolTipState = E_ToolTipState.StartTimer;
                    if (mp_ToolTipChartPanel != null)
                    {
                        // ToolTip ausblenden
                        Hide(mp_ToolTipChartPanel);
                        mp_ToolTipChartPanel = null;
                    }
                    break;
            }
        }
        /// <summary>
        /// ChartPanel wird disposed.
        /// </summary>
        private void mr_ChartPanel_Disposed(object sender, EventArgs e)
        {
            mp_ActiveChartPanel = (C_ChartPanel)sender;
            // ToolTip ausblenden
            HideToolTip();

            // ChartPanel abmelden
            mp_ActiveChartPanel.MouseMove -= ChartPanel_MouseMove;
            mp_ActiveChartPanel.Disposed -= mr_ChartPanel_Disposed; 
            mp_ActiveChartPanel.ContextMenuStrip.Opened -= ChartPanelContextMenuPopup;
            mp_ActiveChartPanel = null;
        }
    }
}
