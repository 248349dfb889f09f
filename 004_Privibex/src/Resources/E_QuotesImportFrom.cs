/*
 * Sources that quotes can be imported from, plus a parameterless notification delegate.
 */
using System.Resources;

namespace Privibex.Resources
{
    public enum E_QuotesImportFrom
    {
        UndefinedSource,
        MetaStock,
        TaiPan,
        BiuTicker
    }

    public delegate void ChangedDelegate();
}
