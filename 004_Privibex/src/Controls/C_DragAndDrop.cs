/*
 * Static drag-and-drop helpers: one picks the drop effect from the pressed keys and the allowed
 * effects, and the other maps a rising scroll count to a falling time difference.
 */
using System.Windows.Forms;

using Privibex;
using Privibex.Controls;

namespace Privibex.Controls
{
	public class C_DragAndDrop
	{
		public static Cursor mp_GiveFeedbackCursor = null;

		public static DragDropEffects DefaultDragDropEffects(int iKeyState_, DragDropEffects eAllowedEffects_)
		{
			// In the drag key state, 32 is Alt and 8 is Ctrl. Alt gives Link and Ctrl gives Copy
			// when allowed; otherwise Move if allowed, else None.
			if(((iKeyState_ & 0x20) == 0x20) && ((eAllowedEffects_ & DragDropEffects.Link) == DragDropEffects.Link))
				return DragDropEffects.Link;//DragDropEffects.Link
			else if(((iKeyState_ & 0x8) == 0x8) && ((eAllowedEffects_ & DragDropEffects.Copy) == DragDropEffects.Copy))
				return DragDropEffects.Copy;
			else if((eAllowedEffects_ & DragDropEffects.Move) == DragDropEffects.Move)
				return DragDropEffects.Move;
			else
				return DragDropEffects.None;		
		}
		public static int GetScrollTimeDiff(int iScrollCount_)
		{
			// A count of 0 or 1 gives 500, 2 gives 400, 3 gives 300, 4 or 5 give 200, 6 to 10 give
			// 100, and above 10 gives 50.
			int iTimeDiff = 500;
			if(10 < iScrollCount_)
				iTimeDiff = 50;
			else if(5 < iScrollCount_)
				iTimeDiff = 100;
			else if(3 < iScrollCount_)
				iTimeDiff = 200;
			else if(2 < iScrollCount_)
				iTimeDiff = 300;
			else if(1 < iScrollCount_)
				iTimeDiff = 400;
			return iTimeDiff;
		}
	}
}
