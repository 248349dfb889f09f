namespace Privibex
{
  using Privibex.Resources;

  internal class C_RuntimeFilter : C_RuntimeExpression
  {
    public C_RuntimeFilter( I_SerializeRead rBuffer_, E_TradingSystemType eKey_)
      : base(rBuffer_, null, eKey_)
    {
      // Der RÃ¼ckgabewert ist bei FILTERN immer boolean
      me_ReturnType= E_VariableTyp.BooleanTyp;
    }
  }
}
