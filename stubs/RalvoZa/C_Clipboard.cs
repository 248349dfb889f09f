/*
 * Stand-in for RalvoZa.C_Clipboard (outside code that no registry serves), written from its
 * callers: it hands strings, data objects and the program's serializable items to the Windows
 * Forms clipboard, and never answers null.
 */
using System.Windows.Forms;

namespace RalvoZa
{
	public static class C_Clipboard
	{
		public static void SetDataObject(object rData_)
		{
			Clipboard.SetDataObject(rData_);
		}

		public static IDataObject GetDataObject()
		{
			return Clipboard.GetDataObject() ?? new DataObject();
		}
	}
}
