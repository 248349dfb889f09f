/*
 * Integer value expression that returns the source's date array entry at the given index, in the
 * format the existing comment names.
 */
namespace Privibex
{
  using Privibex.Resources;

  internal sealed class C_RuntimeValueDate : C_RuntimeValue
  {
    public C_RuntimeValueDate( I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.Date_Value)
    {
      me_ReturnType= E_VariableTyp.IntegerTyp;
    }

    public override int GetIntValue( C_IndicatorSource rIndicatorSource_,int iIndex_)
    {
      // Datum wird im Format YYYYMMDD angegeben
      return rIndicatorSource_.GetDateArray()[iIndex_];
    }
  }
}
