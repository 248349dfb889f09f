using System;

namespace Privibex
{
	/// <summary>
	/// Header of every saved file: the version of the data, what the file holds and when it was written
	/// </summary>
	[Serializable]
	internal sealed class C_VersionExtended
	{
		private C_Version mp_Version;
		private string m_Identifier;
		private DateTime m_Date;

		public C_VersionExtended(C_Version rVersion_, string Identifier_, DateTime Date_)
		{
			mp_Version = rVersion_;
			m_Identifier = Identifier_;
			m_Date = Date_;
		}

		public string Identifier
		{
			get { return m_Identifier; }
		}

		public int MainVersion
		{
			get { return mp_Version.MainVersion; }
		}
	}
}
