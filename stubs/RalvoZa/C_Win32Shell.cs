/*
 * Stand-in for the shell32 ShellExecute wrapper (a Windows system call): hands the address or
 * file to the desktop's opener through Process.Start. Like ShellExecute it answers a value above
 * 32 on success and an error code (2, not found) when nothing could open it.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace Privibex
{
	public static class C_Win32Shell
	{
		public static int ShellExecute(int hwnd_, string rVerb_, string rFile_, string rParameters_, string rDirectory_, int iShowCmd_)
		{
			try
			{
				Process.Start(new ProcessStartInfo(rFile_, rParameters_ ?? "") { UseShellExecute = true, Verb = rVerb_ ?? "" });
				return 33;
			}
			catch (Win32Exception)
			{
				return 2;
			}
		}
	}
}
