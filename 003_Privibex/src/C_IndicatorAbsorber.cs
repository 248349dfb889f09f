/*
 * Holds the interpreter text for one trading system item and turns it into a C_Indicator only when
 * first asked for it. The absorber owns the indicator it holds: it disposes any indicator it
 * replaces and registers itself as the absorber of each new one. Parsing happens inside
 * GetIndicator and nothing is cached until a parse succeeds, so a failed parse returns null and is
 * tried again on the next call.
 */
using Antlr.Runtime.Tree;

namespace Privibex
{
    internal sealed class C_IndicatorAbsorber : C_TradingSystemItemAbsorber
    {
        string m_SyntaxString;
        /// <summary>
        /// Null until a successful parse or a Set call, and again after Dispose.
        /// </summary>
        C_Indicator mp_Indicator;

        public C_IndicatorAbsorber(string rSytaxString_, C_TradingSystemItem rTradingSystemItem_) : base(rTradingSystemItem_)
        {
            m_SyntaxString = rSytaxString_;
        }

        #region Dispose

        public override void Dispose(int iLevel_)
        {
            if (mp_Indicator != null)
            {
                mp_Indicator.Dispose(iLevel_);
                mp_Indicator = null;
            }
        }
        #endregion

        #region GetTradingSystemItem

        public override C_TradingSystemItem GetTradingSystemItem()
        {
            return GetIndicator();
        }
        #endregion

        #region SetTradingSystemItem

        public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
        {
            // The `as` cast gives null for an item that is not a C_Indicator, and the next line
            // then calls a method on that result.
            mp_Indicator = rTradingSystemItem_ as C_Indicator;
            mp_Indicator.SetTradingSystemItemAbsorber(this);
        }
        #endregion

        #region GetIndicator

        public C_Indicator GetIndicator()
        {
            // Parses the whole expression and builds the indicator from the first child of the
            // tree root.
            if (mp_Indicator == null)
            {
                C_IndicatorParser hIndicatorParser = C_IndicatorParser.CreateParser(m_SyntaxString);
                try
                {
                    IndicatorParser.expression_return expression_return = hIndicatorParser.expression();
                    ITree root_0 = (ITree)expression_return.Tree;
                    ITree hChildTree = root_0.GetChild(0);
                    mp_Indicator = new C_Indicator(hChildTree, hIndicatorParser);
                    mp_Indicator.SetInterpreterText(m_SyntaxString);
                    mp_Indicator.SetTradingSystemItemAbsorber(this);
                }
                catch (System.Exception)
                {
                    if (mp_Indicator != null)
                    {
                        mp_Indicator.Dispose(1);
                        mp_Indicator = null;
                    }
                }
            }
            return mp_Indicator;
        }
        #endregion

        #region SetIndicator

        /// <summary>
        /// Disposes the current indicator at level 1, then adopts the new one. It notifies the
        /// parent with the editor that made the change, if a parent is set.
        /// </summary>
        public void SetIndicator(C_Indicator pNewIndicator_, I_TradingSystemItemEditor pEditor_)
        {
            if (mp_Indicator != null) mp_Indicator.Dispose(1);
            mp_Indicator = pNewIndicator_;
            mp_Indicator.SetTradingSystemItemAbsorber(this);
            if (mp_ParentTradingSystemItem != null) mp_ParentTradingSystemItem.SendTradingSystemItemChanged(pEditor_);
        }

        /// <summary>
        /// The factory result may be null, which leaves the absorber empty. Unlike the other
        /// overload, this one sends no change notification and disposes at level 2.
        /// </summary>
        public void SetIndicator(I_SerializeRead rBuffer_)
        {
            C_Indicator hIndicator = C_IndicatorFactory.GetNewIndicator(rBuffer_);
            if (mp_Indicator != null) mp_Indicator.Dispose(2);
            mp_Indicator = hIndicator;
            if (mp_Indicator != null) mp_Indicator.SetTradingSystemItemAbsorber(this);
        }
        #endregion
    }
}
