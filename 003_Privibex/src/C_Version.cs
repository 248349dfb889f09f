using System;
using System.Reflection;
using Privibex.Resources;

namespace Privibex
{
    /// <summary>
    /// Store version information for Eusdoni
    /// </summary>
	[Serializable]
	internal sealed class C_Version
    {
		/// <summary>
		/// Main version
		/// </summary>
		private int mi_MainVersion;

		/// <summary>
		/// Sub version, i.e build number
		/// </summary>
		private int mi_SubVersion;

		/// <summary>
		/// Constructor with data
		/// </summary>
		/// <param name="iMainVersion_">Main version</param>
		/// <param name="iSubVersion_">Sub version</param>
		public C_Version(int iMainVersion_, int iSubVersion_)
        {
            mi_MainVersion = iMainVersion_;
            mi_SubVersion = iSubVersion_;
        }
		
        /// <summary>
		/// Return version info in readable format for the whole program
		/// </summary>
		public static string EusdoniVersion
		{
            get
            {
                Version E_V = Assembly.GetExecutingAssembly().GetName().Version;

                return string.Format(C_RM.GetString("IDS_VERSION_FORMAT"),
                    E_V.Major.ToString(), E_V.Minor.ToString(), (E_V.Build - 2000).ToString(), null);
            }
        }

		/// <summary>
		/// Getter and Setter
		/// </summary>
		public int MainVersion
        {
            get { return mi_MainVersion; }
            set { mi_MainVersion = value; }
        }

		/// <summary>
		/// Getter and Setter
		/// </summary>
		public int SubVersion
        {
            get { return mi_SubVersion; }
            set { mi_SubVersion = value; }
        }

		/// <summary>
		/// Convert this object to one serialized buffer
		/// </summary>
		/// <param name="rBuffer_">Output serialized buffer</param>
		internal void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(mi_MainVersion);
			rBuffer_.Write(mi_SubVersion);
		}

		/// <summary>
		/// Fill this object from a serialized buffer
		/// </summary>
		/// <param name="rBuffer_">Input serialized buffer</param>
		internal void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			mi_MainVersion = rBuffer_.ReadInt();
			mi_SubVersion = rBuffer_.ReadInt();
		}
    }
}
