/*
 * Keeps C_QuoteLine objects in an untyped ArrayList and exposes them through a typed indexer, Add,
 * RemoveAt and enumeration. Top returns the most recently added line, or null when the list is
 * empty, so the list can serve as a stack.
 */
using System.Collections.Generic;
using System.Collections;

namespace Privibex
{
    sealed internal class C_QuoteLines : IEnumerable
    {
        private ArrayList       m_QuoteLines;

        public C_QuoteLines()
        {
            m_QuoteLines = new ArrayList();
        }

        public IEnumerator GetEnumerator()
        {
            return m_QuoteLines.GetEnumerator();
        }

        public int Count
        {
            get { return m_QuoteLines.Count; }
        }

        public C_QuoteLine this[int iIndex_]
        {
            get { return (C_QuoteLine)m_QuoteLines[iIndex_]; }
        }

        public void Add(C_QuoteLine rQuoteLine_)
        {
            m_QuoteLines.Add(rQuoteLine_);
        }

        public void RemoveAt(int iIndex_)
        {
            m_QuoteLines.RemoveAt(iIndex_);
        }

        public C_QuoteLine Top()
        {
            if(m_QuoteLines.Count == 0) {
                return null;
            }

            // Add appends, so the last element is the newest one.
            return this[m_QuoteLines.Count - 1];
        }
    }
}
