/*
 * Keeps two newest-first lists of file paths, one for trading systems and one for groups, loaded
 * from and written back to the profile store under the keys RecentFileN and RecentTSGN. Every
 * open, whether picked in a dialog or from a list, goes through OpenTradingSystem. It reuses an
 * already open MDI child with the same path, or else deserializes the file through the static
 * OpenFile, builds a trading system or layout form and calls AddFile. AddFile and SaveFile move
 * the path to the end of the matching list and persist both lists through Save. The lists are
 * stored oldest first, so public index 0 maps to the last entry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
internal class C_RecentFileList
{
	/// \brief Maximum number of Files referenced in recent files list
	private const int m_MaximumRecentFilesCount = 10;

	/// \brief Filenames of included TradingSystems
	private System.Collections.Generic.List<string> m_RecentTradingSystems;

	/// \brief Filenames of included Groups
	private System.Collections.Generic.List<string> m_RecentGroups;

	public C_RecentFileList()
	{
		m_RecentTradingSystems = new System.Collections.Generic.List<string>();
		m_RecentGroups = new System.Collections.Generic.List<string>();

		// Reads keys 0 to 9 for each list and skips empty values, so gaps in the stored keys are
		// closed up while the stored order, oldest first, is kept.
		for (int i = 0; i < m_MaximumRecentFilesCount; i++)
		{
			string rFilename = C_Registry.GetProfileString("RecentFile" + i.ToString(),"");
			if (rFilename.Length > 0)
			{
				m_RecentTradingSystems.Add(rFilename);
			}
			rFilename = C_Registry.GetProfileString("RecentTSG" + i.ToString(),"");
			if (rFilename.Length > 0)
			{
				m_RecentGroups.Add(rFilename);
			}
		}
	}

	public int MaximumRecentFilesCount
	{
		get {return m_MaximumRecentFilesCount;}
	}

	public int TradingSystemCount
	{
		get {return m_RecentTradingSystems.Count;}
	}

	public int GroupCount
	{
		get {return m_RecentGroups.Count;}
	}

	public string GetTradingSystem (int iIndex_)
	{
		// Index 0 is the most recent entry: with 3 entries, index 0 reads element 2 and index 2
		// reads element 0. The valid range is 0 to TradingSystemCount-1.
		return m_RecentTradingSystems[m_RecentTradingSystems.Count - iIndex_-1];
	}

	public string GetGroup (int iIndex_)
	{
		// Uses the same newest-first mapping as GetTradingSystem, over the group list.
		return m_RecentGroups[m_RecentGroups.Count - iIndex_-1];
	}

	/// \brief Writes the recent file lists to the registry
	public void Save()
	{
		for (int i = 0; i < m_RecentTradingSystems.Count; i++)
		{
			C_Registry.SetProfileString("RecentFile" + i.ToString(), m_RecentTradingSystems[i]);
		}
		// Blanks the remaining slots up to the maximum so that entries left over from a longer
		// list are not read back by the constructor.
		for (int i = m_RecentTradingSystems.Count; i < m_MaximumRecentFilesCount; i++)
		{
			C_Registry.SetProfileString("RecentFile" + i.ToString(), "");
		}

		for (int i = 0; i < m_RecentGroups.Count; i++)
		{
			C_Registry.SetProfileString("RecentTSG" + i.ToString(), m_RecentGroups[i]);
		}
		for (int i = m_RecentGroups.Count; i < m_MaximumRecentFilesCount; i++)
		{
			C_Registry.SetProfileString("RecentTSG" + i.ToString(), "");
		}
	}

	/// \brief Add a filename to the recent file list
	/// \param rName_ : Name of the included file
	/// \param bGroup_ : TradingSystem if false, otherwise group
	private void AddFile (string rName_, bool bGroup_)
	{
		if (!bGroup_)
		{
			// The comparison ignores case, so a path already present in any casing is removed and
			// re-added at the end as the newest entry; only the first match is removed.
			for (int i = 0; i < m_RecentTradingSystems.Count; i++)
			{
				if (rName_.ToUpper() == ((string)m_RecentTradingSystems[i]).ToUpper())
				{
					//We have the element already in this list
					m_RecentTradingSystems.RemoveAt(i);
					break;
				}
			}
			m_RecentTradingSystems.Add(rName_);
			// Adding an eleventh distinct name drops element 0, the oldest one, so at most ten
			// entries remain.
			if (m_RecentTradingSystems.Count > m_MaximumRecentFilesCount)
			{
				m_RecentTradingSystems.RemoveAt(0);
			}
		}
		else
		{
			for (int i = 0; i < m_RecentGroups.Count; i++)
			{
				if (rName_.ToUpper() == ((string)m_RecentGroups[i]).ToUpper())
				{
					//We have the element already in this list
					m_RecentGroups.RemoveAt(i);
					break;
				}
			}
			m_RecentGroups.Add(rName_);
			if (m_RecentGroups.Count > m_MaximumRecentFilesCount)
			{
				m_RecentGroups.RemoveAt(0);
			}
		}
		// Both lists are written on every add, not only the one that changed.
		Save();
	}

	/// <summary>
	/// Returns the deserialized object, or null when reading fails or the version is too new;
	/// errors go to a message box when bShowErrors_ is true, otherwise to the log form.
	/// </summary>
	public static object OpenFile (string rFilename_, bool bShowErrors_)
	{
		FileStream fsIn = null;
		object o = null;
		try
		{
			fsIn = new FileStream (rFilename_, FileMode.Open, FileAccess.Read);
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new C_EusdoniNET_Eusdoni_SerializationBinder(rFilename_);

			o = bf.Deserialize (fsIn);
			// A file may start with a version header object; only then is the version checked and
			// the real content read as a second object from the same stream. A file without a
			// header returns its first object directly.
			if (o is C_VersionExtended)
			{
				C_VersionExtended rVersion = o as C_VersionExtended;
				// TradingSystemData above main version 3 and Group above main version 2 are
				// rejected; e.g. a Group header with MainVersion 3 yields null.
				if (
					(rVersion.Identifier == "TradingSystemData" && rVersion.MainVersion > 3)
					||
					(rVersion.Identifier == "Group" && rVersion.MainVersion > 2)
					)
				{
					string rDescription = C_RM.Format("IDS_NEW_VERSION",rFilename_);
					if (bShowErrors_) MessageBox.Show(rDescription, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					else C_LogForm.AddMessage(rDescription);
					o = null;
				}
				//Leider nochmal lesen, schliesse den Strom anschliessend
				if (o != null) o = bf.Deserialize (fsIn);
			}
			fsIn.Close();
			fsIn = null;
		}
		catch (System.Exception e)
		{
			// The stream is closed here as well, because an exception can leave it open; fsIn is
			// nulled after the normal close, so this runs only on failure.
			if (fsIn != null) fsIn.Close();

			if (e is FileNotFoundException)
			{
				if (bShowErrors_) MessageBox.Show(e.Message, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				else C_LogForm.AddMessage(e.Message);

			}
			else if (e is SerializationException)
			{
				if (bShowErrors_) MessageBox.Show(e.Message, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				else C_LogForm.AddMessage(e.Message);
			}
			else if (e.InnerException is C_VersionException)
			{
				// A version error wrapped as the inner exception gets the loading-failed text
				// followed by the inner message.
				string rDescription = C_RM.Format("IDS_ERROR_LOADING_FILE",rFilename_) + "\n\n" + e.InnerException.Message;
				if (bShowErrors_) MessageBox.Show(rDescription, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				else C_LogForm.AddMessage(rDescription);
			}
			else
			{
				if (bShowErrors_) MessageBox.Show(e.Message, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				else C_LogForm.AddMessage(e.Message);
			}
		}
		return o;
	}

	public Form OpenTradingSystem (C_MainForm rMainForm_, string rFilename_,bool bAddToFileList_)
	{
		// An open trading system or layout window with the same path, ignoring case, is restored
		// if minimized and brought to front instead of loading again; the recent list is not
		// changed in that case.
		foreach (Form f in rMainForm_.MdiChildren)
		{
			C_TradingSystemForm f2 = f as C_TradingSystemForm;
			if (f2 != null)
			{
				if (rFilename_.ToUpper() == f2.GetTradingSystemData().Path.ToUpper())
				{
					if (f2.WindowState == FormWindowState.Minimized)
					{
						f2.WindowState = FormWindowState.Normal;
					}
					f2.BringToFront();
					return f2;
				}
			}
			else
			{
				C_LayoutForm f3 = f as C_LayoutForm;
				if (f3 != null)
				{
					if (rFilename_.ToUpper() == f3.LayoutData.Path.ToUpper())
					{
						if (f3.WindowState == FormWindowState.Minimized)
						{
							f3.WindowState = FormWindowState.Normal;
						}
						f3.BringToFront();
						return f3;
					}
				}
			}
		}
		
		if (!File.Exists(rFilename_))
		{
			// The not-found message appears only for opens that add to the recent list; other
			// callers get null silently.
			if (bAddToFileList_)
			{
				string rDescription = C_RM.Format("IDS_FILE_NOT_FOUND",rFilename_);
				MessageBox.Show(rDescription, C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return null;
		}
		object o = OpenFile(rFilename_, true);
		C_TradingSystemData rTSD = o as C_TradingSystemData;
		if (rTSD != null)
		{
			// The path is set from the filename used to open the file.
			rTSD.Path = rFilename_;
			// Trading systems whose global custom items report a main version above 2 are refused.
			if (rTSD.GetGlobalCustomItems().GetVersion().MainVersion > 2)
			{
				MessageBox.Show (C_RM.GetString("IDS_NEW_TST_VERSION"), C_RM.GetString("IDS_EUSDONI"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}
			// Only unregistered copies check a nonzero creation date; a date more than 14 days ago
			// or in the future asks whether to register. E.g. a file created 20 days ago prompts,
			// and answering No or failing to register returns null.
			bool bExpirationCheck = (rTSD.CreationDate !=0 && !C_Shareware.GetShareware().Registered);
			if (bExpirationCheck)
			{
				if (C_Date.Int2DateTime(rTSD.CreationDate) < DateTime.Now.AddDays(-14) || C_Date.Int2DateTime(rTSD.CreationDate) > DateTime.Now)
				{
					DialogResult ret = MessageBox.Show (
						C_MainForm.m_MainForm, C_RM.GetString("IDS_TRADING_SYSTEM_EXPIRED"), C_RM.GetString("IDS_EUSDONI"), 
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

					if (ret == DialogResult.Yes) 
					{
						C_AboutForm.Register();
						if (!C_Shareware.GetShareware().Registered)
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
			}
			C_TradingSystemForm rTradingSystemForm = new C_TradingSystemForm(rTSD,false);
			rTradingSystemForm.MdiParent = rMainForm_; 
			rTradingSystemForm.Show();
			// The path enters the recent list only after the form is shown, so failed opens never
			// reach it.
			if (bAddToFileList_) AddFile (rFilename_,false);
			return rTradingSystemForm;
		}
		C_LayoutData rLayoutData = o as C_LayoutData;
		if (rLayoutData != null)
		{
			rLayoutData.Path = rFilename_;
			C_LayoutForm rLayoutForm = new C_LayoutForm(rLayoutData);
			rLayoutForm.Show();
			if (bAddToFileList_)AddFile (rFilename_,true);
			return rLayoutForm;
		}
		return null;
		}
		
		public Form OpenFile (C_MainForm rMainForm_)
		{
			OpenFileDialog rFileDialog = new OpenFileDialog();
			rFileDialog.Filter = C_RM.GetString ("IDS_FILE_OPEN_FILTER");
			rFileDialog.FilterIndex = 1;
			rFileDialog.RestoreDirectory = true;
			if(rFileDialog.ShowDialog() == DialogResult.OK)
			{	
				return OpenTradingSystem(rMainForm_,rFileDialog.FileName,true);
			}
			return null;
		}

		/// <summary>
		/// iIndex_ uses the same newest-first mapping as GetTradingSystem and GetGroup.
		/// </summary>
		public Form OpenFile (C_MainForm rMainForm_, int iIndex_, bool bGroup_)
		{
			if (bGroup_)
			{
				return OpenTradingSystem(rMainForm_,m_RecentGroups[m_RecentGroups.Count - iIndex_-1] as string,true);
			}
			return OpenTradingSystem (rMainForm_,m_RecentTradingSystems[m_RecentTradingSystems.Count - iIndex_-1] as string,true);
		}

		public bool SaveFile (string rFilename_, object o_, C_VersionExtended rVersionExtended_)
		{		
			if (C_File.Save(rFilename_,o_, rVersionExtended_))
			{
				// A layout saved here goes to the group list and any other object to the trading
				// system list; nothing is added if the save fails.
				AddFile (rFilename_,(o_ is C_LayoutData));
				return true;
			}	
			return false;
		}
}
}
