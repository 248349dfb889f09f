using System;
using System.Collections.Generic;

namespace Privibex
{
	/// <summary>
	/// Values that a test stores by name and security (ValueStore) and reads back by symbol or by the
	/// order in which the securities stored them (ValueGet, ValueCount, ValueGetByIndex, ValueSymbolGetByIndex)
	/// </summary>
	internal sealed class C_ValueContainer
	{
		private Dictionary<string, List<KeyValuePair<string, double>>> m_Values = new Dictionary<string, List<KeyValuePair<string, double>>>();

		public void Clear()
		{
			m_Values.Clear();
		}

		public void StoreValue(string rValueName_, string rSymbol_, double dValue_)
		{
			List<KeyValuePair<string, double>> rValues;
			if (!m_Values.TryGetValue(rValueName_, out rValues))
			{
				rValues = new List<KeyValuePair<string, double>>();
				m_Values.Add(rValueName_, rValues);
			}
			int iIndex = IndexOf(rValues, rSymbol_);
			if (iIndex < 0)
				rValues.Add(new KeyValuePair<string, double>(rSymbol_, dValue_));
			else
				rValues[iIndex] = new KeyValuePair<string, double>(rValues[iIndex].Key, dValue_);
		}

		/// <summary> NaN where nothing is stored for the symbol </summary>
		public double GetValue(string rValueName_, string rSymbol_)
		{
			List<KeyValuePair<string, double>> rValues;
			if (!m_Values.TryGetValue(rValueName_, out rValues))
				return double.NaN;
			int iIndex = IndexOf(rValues, rSymbol_);
			return iIndex < 0 ? double.NaN : rValues[iIndex].Value;
		}

		public int ValueCount(string rValueName_)
		{
			List<KeyValuePair<string, double>> rValues;
			return m_Values.TryGetValue(rValueName_, out rValues) ? rValues.Count : 0;
		}

		/// <summary> iIndex_ counts from 0; NaN outside </summary>
		public double GetValueByIndex(string rValueName_, int iIndex_)
		{
			List<KeyValuePair<string, double>> rValues;
			if (!m_Values.TryGetValue(rValueName_, out rValues) || iIndex_ < 0 || iIndex_ >= rValues.Count)
				return double.NaN;
			return rValues[iIndex_].Value;
		}

		/// <summary> iIndex_ counts from 0; empty outside </summary>
		public string GetSymbolByIndex(string rValueName_, int iIndex_)
		{
			List<KeyValuePair<string, double>> rValues;
			if (!m_Values.TryGetValue(rValueName_, out rValues) || iIndex_ < 0 || iIndex_ >= rValues.Count)
				return "";
			return rValues[iIndex_].Key;
		}

		private static int IndexOf(List<KeyValuePair<string, double>> rValues_, string rSymbol_)
		{
			return rValues_.FindIndex(p => string.Equals(p.Key, rSymbol_, StringComparison.OrdinalIgnoreCase));
		}
	}
}
