/*
 * Abstract base letting .NET code define named interpreter indicators.
 */
using System.Windows.Forms;

namespace Privibex
{
	public abstract class C_NETCodeBaseIndicator : C_Interpreter_Indicator
	{
		public C_NETCodeBaseIndicator( string Name_ ) : base(Name_) {}
	}
}
