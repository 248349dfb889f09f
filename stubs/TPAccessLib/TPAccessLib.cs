/*
 * Stand-in for TPAccessLib, the COM type library of the TaiPan quotes database (a host program
 * that cannot be had), written from the program's callers. It serves catalogues, securities and
 * quote series from a folder of plain files named by the environment variable TAIPAN_DIR:
 *   <TAIPAN_DIR>/<catalogue>/<WPK>.csv   first line the security's name, then one line a day:
 *   yyyy-MM-dd;open;high;low;close;volume   (invariant culture)
 * Without that folder, creating TaiPanClass throws COMException, as a missing TaiPan does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace TPAccessLib
{
	public enum Kurstyp
	{
		kuOpen,
		kuHigh,
		kuLow,
		kuClose,
		kuVolume
	}

	public interface TaiPan
	{
		Katalogliste Katalogliste { get; }
		Kursreihe get_Kursreihe(string WPK, Kurstyp eKurstyp);
	}

	public class TaiPanClass : TaiPan
	{
		private readonly string m_Directory;

		public TaiPanClass()
		{
			m_Directory = Environment.GetEnvironmentVariable("TAIPAN_DIR");
			if (string.IsNullOrEmpty(m_Directory) || !Directory.Exists(m_Directory))
				throw new COMException("TaiPan is not installed");
		}

		public Katalogliste Katalogliste
		{
			get { return new Katalogliste(m_Directory); }
		}

		/// <summary> The series of one quote type of a security, null if no catalogue holds it </summary>
		public Kursreihe get_Kursreihe(string WPK, Kurstyp eKurstyp)
		{
			foreach (Katalog katalog in Katalogliste)
			{
				string file = Path.Combine(katalog.Directory, WPK.Trim() + ".csv");
				if (File.Exists(file))
					return new KursreiheQuickAccess(file, eKurstyp);
			}
			return null;
		}
	}

	public class Katalogliste : IEnumerable
	{
		private readonly string m_Directory;

		internal Katalogliste(string rDirectory_) { m_Directory = rDirectory_; }

		public IEnumerator GetEnumerator()
		{
			string[] directories = Directory.GetDirectories(m_Directory);
			Array.Sort(directories, StringComparer.Ordinal);
			foreach (string directory in directories)
				yield return new Katalog(directory);
		}
	}

	public class Katalog
	{
		internal Katalog(string rDirectory_) { Directory = rDirectory_; }

		internal string Directory { get; private set; }

		public string Name { get { return Path.GetFileName(Directory); } }

		public Wertpapierliste Wertpapierliste { get { return new Wertpapierliste(Directory); } }
	}

	public class Wertpapierliste : IEnumerable
	{
		private readonly string m_Directory;

		internal Wertpapierliste(string rDirectory_) { m_Directory = rDirectory_; }

		public IEnumerator GetEnumerator()
		{
			string[] files = Directory.GetFiles(m_Directory, "*.csv");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
				yield return new Wertpapier(Path.GetFileNameWithoutExtension(file), File.ReadLines(file).FirstOrDefault() ?? "");
		}
	}

	public class Wertpapier
	{
		internal Wertpapier(string rWPK_, string rName_)
		{
			WPK = rWPK_;
			Name = rName_;
		}

		public string WPK { get; private set; }
		public string Name { get; private set; }
	}

	public interface Kursreihe
	{
		int Size { get; }
	}

	/// <summary> Direct access to the values of a series as pairs of OLE date and value </summary>
	public class KursreiheQuickAccess : Kursreihe
	{
		private readonly List<double> m_Values = new List<double>();

		internal KursreiheQuickAccess(string rFile_, Kurstyp eKurstyp_)
		{
			bool bFirst = true;
			foreach (string line in File.ReadLines(rFile_))
			{
				if (bFirst) { bFirst = false; continue; }
				string[] fields = line.Split(';');
				if (fields.Length < 6) continue;
				m_Values.Add(DateTime.ParseExact(fields[0].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture).ToOADate());
				m_Values.Add(double.Parse(fields[1 + (int)eKurstyp_], CultureInfo.InvariantCulture));
			}
		}

		public int Size { get { return m_Values.Count / 2; } }

		/// <summary> Writes iCount_ pairs (OLE date, value) into the array whose first element rFirst_ is </summary>
		public unsafe void Daten(int iCount_, out double rFirst_)
		{
			rFirst_ = 0;
			fixed (double* pValues = &rFirst_)
			{
				for (int i = 0; i < 2 * Math.Min(iCount_, Size); i++)
					pValues[i] = m_Values[i];
			}
		}
	}
}
