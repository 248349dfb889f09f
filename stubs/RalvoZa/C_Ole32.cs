/*
 * Stand-in for RalvoZa.Ole32 (a wrapper of a Windows system library): there are no COM
 * libraries to free here, so CoFreeUnusedLibraries does nothing.
 */
namespace RalvoZa.Ole32
{
	public static class C_Ole32
	{
		public static void CoFreeUnusedLibraries()
		{
		}
	}
}
