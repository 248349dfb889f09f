/*
 * A dictionary of trading system items keyed by each item's GetHashCode. Insert throws
 * ArgumentException when that key is already present, including when the same item is inserted
 * twice.
 */
using System.Collections.Generic;

namespace Privibex
{
	class C_TradingSystemItemMap : Dictionary<int, C_TradingSystemItem>
	{ public C_TradingSystemItemMap()
		{}

		public bool IsTradingSystemItemsInMap(C_TradingSystemItem rTradingSystemItem_)
		{ return ContainsKey(rTradingSystemItem_.GetHashCode());
		}

		public void Insert(C_TradingSystemItem rTradingSystemItem_)
		{ Add(rTradingSystemItem_.GetHashCode(), rTradingSystemItem_);
		}

		public void RemoveTradingSystemItem(C_TradingSystemItem pTradingSystemItem_)
		{ Remove(pTradingSystemItem_.GetHashCode());
		}
	}
}
