/*
 * Declares the Boolean interpreter function __Test1, giving only its name, kind and return type.
 */
namespace Privibex
{
	internal sealed class C_Function__Test1 : C_RuntimeFunction
	{
		#region Konstruktion
		public C_Function__Test1() : base("__Test1", E_TradingSystemType.Interpreter_Function, E_VariableTyp.BooleanTyp)
		{
		}
		#endregion Konstruktion
	}
}
