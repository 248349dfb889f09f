/*
 * Finds drag elements by hash code, which by default is unique per instance, so the map works by
 * identity. Insert throws if that code is already present.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Privibex
{
	class C_DragElementMap : Dictionary<int, C_DragElement>
	{
		public C_DragElementMap()
		{
		}

		public bool IsDragElementInMap(C_DragElement rDragElement_)
		{
			return ContainsKey(rDragElement_.GetHashCode());
		}
		public void Insert(C_DragElement rDragElement_)
		{
			Add(rDragElement_.GetHashCode(), rDragElement_);
		}
		public void RemoveDragElement(C_DragElement pDragElement_)
		{
			Remove(pDragElement_.GetHashCode());
		}
	}
}
