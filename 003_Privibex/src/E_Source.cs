namespace Privibex
{
	/// <summary>
	/// Where an item added to or removed from a list comes from; passed as the list's level
	/// </summary>
	internal static class E_Source
	{
		/// <summary> The user edits the list </summary>
		public const int Editor = 1;

		/// <summary> The list is read from a file or buffer </summary>
		public const int FileIO = 2;
	}
}
