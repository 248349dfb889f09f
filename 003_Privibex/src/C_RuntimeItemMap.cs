using System.Collections.Generic;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeItemMap.
	/// </summary>
	internal class C_RuntimeItemMap : Dictionary<int, C_RuntimeItem>
	{
		public C_RuntimeItemMap()
		{
		}

		public bool IsRuntimeItemInMap( C_RuntimeItem rRuntimeItem_ )
		{
			return ContainsKey(rRuntimeItem_.GetHashCode());
		}

		public void Insert( C_RuntimeItem rRuntimeItem_ )
		{
			Add(rRuntimeItem_.GetHashCode(), rRuntimeItem_);
		}
	} // class C_RuntimeItemMap
} // namespace Privibex
