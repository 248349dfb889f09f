/*
 * Per-symbol signal record made of three parallel lists (day index, quote, count) that AddSignal
 * appends together. GetSignalIndizes caches a C_IndexArray built from the day indices and rebuilds
 * it when its length differs from the list count. CompareTo orders records by symbol and also
 * accepts a plain string, so a string key can be compared directly against a record. DataToBuffer
 * writes the symbol and then each list as a count followed by its elements, and DataFromBuffer
 * reads the same layout back.
 */
using System;
using System.Collections;

namespace Privibex
{
    internal sealed class C_SignalRuntimeData : IComparable {
        private string m_Symbol;
        private System.Collections.ArrayList m_SignalIndizes;
        private C_IndexArray mp_SignalIndexArray = null;
        private System.Collections.ArrayList m_Quotes;
        private System.Collections.ArrayList m_Counts;

        #region constructor
        public C_SignalRuntimeData(string rSymbol_) {
            m_Symbol = rSymbol_;
            m_SignalIndizes = new System.Collections.ArrayList();
            m_Quotes = new System.Collections.ArrayList();
            m_Counts = new System.Collections.ArrayList();
        }

        /// <summary>
        /// The lists must exist before DataFromBuffer runs, because it clears and refills them.
        /// </summary>
        internal C_SignalRuntimeData(I_SerializeRead rBuffer_) {
            m_SignalIndizes = new ArrayList();
            m_Quotes = new ArrayList();
            m_Counts = new ArrayList();
            DataFromBuffer(rBuffer_);
        }
        #endregion constructor

        #region methodes
        public int CompareTo(object obj_) {

            if (obj_ is System.String) {
                return m_Symbol.CompareTo(obj_);
            }

            // Any other non-string argument causes an InvalidCastException.
            return m_Symbol.CompareTo(((C_SignalRuntimeData)obj_).Symbol);
        }

        /// <summary>
        /// The cached index array is left in place; GetSignalIndizes rebuilds it later when its
        /// length no longer matches the list count.
        /// </summary>
        public void ResetSignals() {
            m_SignalIndizes.Clear();
            m_Quotes.Clear();
            m_Counts.Clear();
        }

        public String Symbol {
            get { return m_Symbol; }
        }
        public void AddSignal(int iDayIndex_, double dQuote_, double dCount_) {
            m_SignalIndizes.Add(iDayIndex_);
            m_Quotes.Add(dQuote_);
            m_Counts.Add(dCount_);
            // If an index array has already been built, the new index is appended to it as well.
            if (mp_SignalIndexArray != null) {
                mp_SignalIndexArray.Add(iDayIndex_);
            }
        }

        public C_IndexArray GetSignalIndizes() {
            // Rebuilds when nothing is cached or when the cached length differs from the number of
            // stored indices.
            if (mp_SignalIndexArray == null || mp_SignalIndexArray.Length != m_SignalIndizes.Count) {
                mp_SignalIndexArray = new C_IndexArray(m_SignalIndizes);
            }

            return mp_SignalIndexArray;
        }

        public ArrayList GetQuotes() {
            return m_Quotes;
        }

        public ArrayList GetCounts() {
            return m_Counts;
        }

        internal void DataToBuffer(I_SerializeWrite rBuffer_) {
            rBuffer_.Write(m_Symbol);
            // Indices are written as int, and quotes and counts as double, each list preceded by
            // its count.
            rBuffer_.Write(m_SignalIndizes.Count);
            for (int x = 0; x < m_SignalIndizes.Count; x++) {
                rBuffer_.Write((int)m_SignalIndizes[x]);
            }
            rBuffer_.Write(m_Quotes.Count);
            for (int x = 0; x < m_Quotes.Count; x++) {
                rBuffer_.Write((double)m_Quotes[x]);
            }
            rBuffer_.Write(m_Counts.Count);
            for (int x = 0; x < m_Counts.Count; x++) {
                rBuffer_.Write((double)m_Counts[x]);
            }
        }

        internal void DataFromBuffer(I_SerializeRead rBuffer_) {
            m_Symbol = rBuffer_.ReadString();
            int Count = rBuffer_.ReadInt();
            // Each list's previous contents are replaced; the cached index array is not reset
            // here.
            m_SignalIndizes.Clear();
            for (int x = 0; x < Count; x++) {
                m_SignalIndizes.Add(rBuffer_.ReadInt());
            }

            Count = rBuffer_.ReadInt();
            m_Quotes.Clear();
            for (int x = 0; x < Count; x++) {
                m_Quotes.Add(rBuffer_.ReadDouble());
            }

            Count = rBuffer_.ReadInt();
            m_Counts.Clear();
            for (int x = 0; x < Count; x++) {
                m_Counts.Add(rBuffer_.ReadDouble());
            }
        }
        #endregion methodes
    }
}
