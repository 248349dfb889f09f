/*
 * Turns a file of stored signal dates into positions in the indicator source's date array, acting
 * as the runtime signal "LoadSignal" with one character parameter, the filename. ExecuteFunction
 * fills the call's parameters and hands the mapped array to its result. GetIndexArray keys its
 * work by the filename written into a memory serialiser, returning an earlier result stored under
 * that key before any file access.
 */
using System;


namespace Privibex
{
	#region C_SignalLoad


	public class C_SignalLoad : C_RuntimeSignal
	{
		public C_SignalLoad(): base("LoadSignal")
		{
			Parameter.Add(new C_RuntimeVariableChar("Filename"));

			CalcName();
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			rProcedureCall_.FillParameter(rIndicatorSource_,iDayIndex_);

			rProcedureCall_.GetResult().SetSignalIndices(GetIndexArray (rIndicatorSource_, Parameter[0].GetStringValue()));
		}

		public C_IndexArray GetIndexArray (C_IndicatorSource rIndicatorSource_, string rFilename_)
		{
			C_MemorySerialisator rMemorySerialisator = new C_MemorySerialisator();
			rMemorySerialisator.Write(rFilename_);
			C_IndexArray rResult =  GetIndexArray(rMemorySerialisator);
			if (rResult != null)
				return rResult;

			// File lesen
			if (!System.IO.File.Exists(rFilename_))
			{
				throw new Exception (Privibex.Resources.C_RM.Format ("IDS_FILE_NOT_FOUND", rFilename_));
			}

			C_File rFile = new C_File();
			// A null result means the load failed, and the loader's LastException is rethrown;
			// content that is not an int array is rejected as not a signal file.
			object oLoaded = rFile.Load(rFilename_,"SignalIndices", 2);
			if (oLoaded == null)
			{
				throw rFile.LastException;
			}
			int[] aSignalIndices = oLoaded as int[];
			if (aSignalIndices == null)
			{
				throw new Exception(String.Format (Privibex.Resources.C_RM.GetString ("IDS_FILE_NOT_A_SIGNAL_FILE"), rFilename_));
			}

			System.Collections.Generic.List<int> m_SignalIndices = new System.Collections.Generic.List<int>();

			// Hier kommt die Arbeit
			C_DateArray rDateArray = rIndicatorSource_.GetDateArray();
			int iDateArrayIndex = 0;
			int iSigIndex = 0;

			// An empty signal file skips the walk and yields an empty index array.
			if (aSignalIndices.Length > 0)
			{
				bool bSignalsExhausted = false;
				// Both indices only move forward, so a date is matched only when both arrays
				// ascend. Example: dates [10,11,12,13] and signals [11,13] give indices 1 and 3.
				// Once the signal index passes the end, remaining dates get no entries.
				while (iDateArrayIndex < rDateArray.Length)
				{
					while (aSignalIndices[iSigIndex] < rDateArray[iDateArrayIndex]) 
					{
						iSigIndex ++;
						if (iSigIndex >= aSignalIndices.Length)
						{
							bSignalsExhausted = true;
							break;
						}
					}
					if (bSignalsExhausted)
						break;
					if (aSignalIndices[iSigIndex] == rDateArray[iDateArrayIndex])
					{
						m_SignalIndices.Add(iDateArrayIndex);
					}
					iDateArrayIndex ++;
				}
			}

			// Hier kommt der Zusammenbau
			rResult = new C_IndexArray(m_SignalIndices);

			// The new array is stored under the filename key so later calls with the same filename
			// skip the file.
			mp_IndexArrayAndParameter.Add(rMemorySerialisator, rResult);
			return rResult;
		}
	}

	#endregion
}
