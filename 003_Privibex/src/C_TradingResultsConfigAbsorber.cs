/*
 * Absorber for a trading-results configuration. When none was given, a default one is created on
 * first access, so GetTradingSystemItem never returns null.
 */
namespace Privibex
{
  class C_TradingResultsConfigAbsorber : C_TradingSystemItemAbsorber
  {
    private C_TradingResultsConfig mp_TradingResultsConfig;

    public C_TradingResultsConfigAbsorber(C_TradingResultsConfig pTradingResultsConfig_)
    {
      mp_TradingResultsConfig = pTradingResultsConfig_;
    }

    public override C_TradingSystemItem GetTradingSystemItem()
    {
      return TradingResultsConfig;
    }

    public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
    {
      // Items that are not a C_TradingResultsConfig give null from the as-cast, and the next call
      // then throws.
      mp_TradingResultsConfig = rTradingSystemItem_ as C_TradingResultsConfig;
      mp_TradingResultsConfig.SetTradingSystemItemAbsorber(this);
    }

    public C_TradingResultsConfig TradingResultsConfig
    {
      get
      {
        if (mp_TradingResultsConfig == null)
        {
          mp_TradingResultsConfig = new C_TradingResultsConfig();
        } // if
        return mp_TradingResultsConfig;
      }
    }
  } // class
} // namespace
