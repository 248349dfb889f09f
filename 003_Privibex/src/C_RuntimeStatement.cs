/*
 * Base runtime statement run per trading day; here Execute does nothing, and both constructors
 * hand null and the statement type to the base.
 */
namespace Privibex
{
	public class C_RuntimeStatement : C_RuntimeItem
	{
		internal C_RuntimeStatement(E_TradingSystemType eType_)
			: base(null, eType_)
		{
		}

		internal C_RuntimeStatement(I_SerializeRead rBuffer_, E_TradingSystemType eType_)
			: base(null, eType_)
		{
		}

		internal override void Execute(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
		{
		}
	}
}
