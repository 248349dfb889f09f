/*
 * Loads add-in functions, indicators and signals from the AddIns folder next to the executing
 * assembly as soon as the object is constructed. It exposes the lists gathered by the add-in
 * runtime.
 */
using System;
using System.IO;
using System.Reflection;

namespace Privibex
{
	/// <summary>
	/// Fasst die Klassen zusammen, die durch das Eusdoni AddIn Protokoll in .NET geladen werden
	/// </summary>
	internal class C_DirectoryAddIns
	{
		private C_NET_AddInsRuntime m_NET_AddIns = new C_NET_AddInsRuntime();

    public C_DirectoryAddIns()
		{
			ReadDirectory();
		}

		public C_RuntimeFunctionList FunctionList
		{
			get { return m_NET_AddIns.FunctionList; }
		}

		public C_RuntimeIndicatorList IndicatorList
		{
			get { return m_NET_AddIns.IndicatorList; }
		}

		public C_RuntimeSignalList SignalList
		{
			get { return m_NET_AddIns.SignalList; }
		}

		public void ReadDirectory()
		{
			C_Interpreter_LinkErrors ErrorContext = new C_Interpreter_LinkErrors();
			// Any exception, such as one from a missing AddIns folder, is absorbed. The lists then
			// keep whatever was added before it, and later files in the loop are skipped.
			try
			{
				string MyName = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
				string MyPath = Path.GetDirectoryName(MyName);

				string[] FileList = Directory.GetFiles(MyPath + "\\AddIns");

				foreach (string FileName in FileList)
				{
					m_NET_AddIns.Add(FileName, ErrorContext);
				}	
			}
			catch (Exception)
			{
			}
		}
	}
}
