/*
 * Holds an integer date, a count and an amount, with methods that overwrite the count or subtract
 * from the count or the amount in place.
 */
using Microsoft.VisualBasic;
using System.Data.Common;
using System.Windows.Forms;
using Antlr.Runtime;

namespace Privibex {
	internal struct S_DepotChange {
		public int mi_Date;
		public double md_Count;
		public double md_Amount;

		public S_DepotChange(int iDate_, double dCount_, double dAmount_) {
			mi_Date = iDate_;
			md_Count = dCount_;
			md_Amount = dAmount_;
		}

		public S_DepotChange(S_DepotChange rSrc_) {
			// Assigning to this copies all three fields at once.
			this = rSrc_;
		}

		public void SetCount(double dCount_) {
			md_Count = dCount_;
		}

		/// <summary>
		/// Because this is a struct, calling it on a copy, such as a list indexer result, leaves
		/// the stored element unchanged.
		/// </summary>
		public void SubCount(double dValue_) {
			md_Count -= dValue_;
		}

		public void SubAmount(double dValue_) {
			md_Amount -= dValue_;
		}
	}
}
