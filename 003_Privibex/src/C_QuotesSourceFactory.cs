/*
 * Creates the quotes source that matches the configured import setting. There are three cases:
 * MetaStock, TaiPan and BiuTicker. It returns null if that source's Initialize reports failure.
 */
namespace Privibex
{
  using global::Privibex.Resources;

  internal class C_QuotesSourceFactory
  {
    public C_QuotesSourceFactory()
    {
    }

    public static C_QuotesSource CreateQuoteSource()
    {
      C_QuotesSource rQuotesSource = null;
      switch(C_Properties.GetProperties().GetQuotesImportFrom())
      {
        case E_QuotesImportFrom.MetaStock:
          rQuotesSource = new C_QuotesSourceMetaStock();
          break;

        case E_QuotesImportFrom.TaiPan:
          rQuotesSource = new C_QuotesSourceTaiPan3();
          break;

        case E_QuotesImportFrom.BiuTicker:
          rQuotesSource = new C_QuotesSourceBiuTicker();
          break;
      }
      if (!rQuotesSource.Initialize())
        return null;
      return rQuotesSource;
    }
  }
}
