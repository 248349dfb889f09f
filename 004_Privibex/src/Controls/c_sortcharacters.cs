/*
 * Returns the arrow text for a sort direction. On the first call it picks, once, slashes when the
 * OS reports version 4.10 and Unicode triangles otherwise.
 */
using System;

namespace Privibex.Controls
{
	public class C_SortCharacters
	{
		static string m_Ascending = null;
		static string m_Descending = null;

		public static string GetSortSign( bool bAscending_ )
		{
			if( m_Ascending == null )
			{
				if( Environment.OSVersion.Version.Major == 4 && Environment.OSVersion.Version.Minor == 10 )
				{
					m_Ascending = "/\\";
					m_Descending = "\\/";
				}
				else
				{
					m_Ascending = "▲";
					m_Descending = "▼";
				}
			}

			return bAscending_ ? m_Ascending : m_Descending;
		}
	}
}
