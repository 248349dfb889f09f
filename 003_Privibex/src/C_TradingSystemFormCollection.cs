/*
 * C_TradingSystemFormCollection is a list of trading-system forms in an ArrayList, with lookup and
 * removal by object identity.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Privibex
{
	internal sealed class C_TradingSystemFormCollection : IEnumerable
	{
		System.Collections.ArrayList	m_TradingSystems		= new System.Collections.ArrayList();

		public C_TradingSystemFormCollection()
		{
		}

		public int Count
		{
			get
			{
				return m_TradingSystems.Count;
			}
		}

		public C_TradingSystemForm this[int iIndex_]
		{
			get
			{
				return (C_TradingSystemForm) m_TradingSystems[iIndex_];
			}
		}

		public void Clear()
		{
			m_TradingSystems.Clear();
		}

		public void Add(C_TradingSystemForm rForm_)
		{
			m_TradingSystems.Add(rForm_);
		}

		public void Insert(int iIndex_, C_TradingSystemForm rForm_)
		{
			m_TradingSystems.Insert(iIndex_, rForm_);
		}

		public int	IndexOf(C_TradingSystemForm	rForm_)
		{
			for(int i=0; i<m_TradingSystems.Count; i++)
			{
				// Compares by reference, so only that exact form is found, at its first position;
				// otherwise the result is -1.
				if ( Object.ReferenceEquals(rForm_, m_TradingSystems[i]) )
					return i;
			}
			return -1;
		}

		public bool Remove(C_TradingSystemForm rForm_)
		{
			int iIndex = this.IndexOf(rForm_);

			// A form not in the list leaves the list unchanged and returns false.
			if (iIndex >= 0)
			{
				m_TradingSystems.RemoveAt(iIndex);
				return true;
			}
			return false;
		}
		public void RemoveAt(int iIndex_)
		{
			m_TradingSystems.RemoveAt(iIndex_);
		}
		public IEnumerator GetEnumerator()
		{
			return m_TradingSystems.GetEnumerator();
		}
	}
}
