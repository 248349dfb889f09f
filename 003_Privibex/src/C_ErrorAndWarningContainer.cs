using System.Collections.Generic;
using System.Threading;

namespace Privibex
{
    /// <summary>
    /// Klasse fuer die Verwaltung der Fehler und Warnungen
    /// Unterstuetzt Threadsicheren Zugriff.
    /// </summary>
    internal sealed class C_ErrorAndWarningContainer
    {
        /// <summary>
        /// Fehler und Warnungen
        /// </summary>
        Queue<C_Interpreter_Error> m_ErrorsAndWarnings;

        /// <summary>
        /// Kritischer Bereich
        /// </summary>
        Mutex m_CriticalSection = new Mutex();

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public C_ErrorAndWarningContainer()
        {
            m_ErrorsAndWarnings = new Queue<C_Interpreter_Error>();            
        }

        /// <summary>
        /// Fehler oder Warnung zur Liste hinzufuegen
        /// </summary>
        public void AddErrorOrWarning(string rDescription_)
        {
            // Kritischen Bereich betreten
            m_CriticalSection.WaitOne();

            // Fehler und Warnung zur Liste hinzufuegen
            m_ErrorsAndWarnings.Enqueue(new C_Interpreter_Error(rDescription_));

            m_CriticalSection.ReleaseMutex();

        }

        /// <summary>
        /// Bereich von Fehlern und Warnungen
        /// </summary>
        /// <param name="rErrorsAndWarnings_"></param>
        public void AddErrorsAndWarnings(List<C_Interpreter_Error> rErrorsAndWarnings_)
        {
            // Kritischen Bereich betreten
            m_CriticalSection.WaitOne();

            for (int i = 0; i < rErrorsAndWarnings_.Count; i++)
            {
                m_ErrorsAndWarnings.Enqueue(rErrorsAndWarnings_[i]);
            }
            rErrorsAndWarnings_.Clear();
            // Kritischen Bereich verlassen
            m_CriticalSection.ReleaseMutex();

        }

        /// <summary>
        /// Den ersten Eintrag zurueckgeben, ist nicht mehr in Liste enthalten
        /// </summary>
        public C_Interpreter_Error GetFirstErrorOrWarning()
        {
            C_Interpreter_Error rInterpreter_Error = null;

            // Kritischen Bereich betreten
            m_CriticalSection.WaitOne();

            // falls Elemente in der Liste, erstes zurueckgeben
            if (m_ErrorsAndWarnings.Count > 0)
            {
                rInterpreter_Error = m_ErrorsAndWarnings.Dequeue();
            }

            // Kritischen Bereich verlassen
            m_CriticalSection.ReleaseMutex();

            return rInterpreter_Error;
        }

        /// <summary>
        /// Anzahl der Fehler und Warnungen
        /// </summary>
        public int Count
        {
            get
            {
                // Kritischen Bereich betreten
                m_CriticalSection.WaitOne();

                int iCount = m_ErrorsAndWarnings.Count;

                // Kritischen Bereich verlassen
                m_CriticalSection.ReleaseMutex();

                return iCount;
            }
        }

        /// <summary>
        /// loeschen aller Eintraege
        /// </summary>
        public void Clear()
        {
            // Kritischen Bereich betreten
            m_CriticalSection.WaitOne();

            m_ErrorsAndWarnings.Clear();

            // Kritischen Bereich verlassen
            m_CriticalSection.ReleaseMutex();
        }
    }
}
