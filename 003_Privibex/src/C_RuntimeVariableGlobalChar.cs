
/*
 * Holds one global string variable per security, indexed by the indicator source's SecurityNumber.
 */
#pragma warning disable 1591

namespace Privibex
{
    //
    // ----------------------------- class C_RuntimeVariableGlobalChar -----------------------------
    //
    public sealed class C_RuntimeVariableGlobalChar:
        C_RuntimeVariableGlobal
    {
        /// <summary>
        /// Created lazily on the first set with one slot per security, each starting as an empty
        /// string; its size is fixed by the SecurityCount seen in that first call.
        /// </summary>
        private string[] mp_Strings;

        /* public methods */

        public C_RuntimeVariableGlobalChar(I_SerializeRead rBuffer_)
            : base(rBuffer_, E_TradingSystemType.Variable_String)
        {
        }

        public override void SetStringValue(C_IndicatorSource rIndicatorSource_, string rValue_)
        {
            if(mp_Strings==null)
            {
                mp_Strings = new string[rIndicatorSource_.SecurityCount];
                for(int iIndex=0; iIndex<mp_Strings.Length; iIndex++)
                {
                    mp_Strings[iIndex] = "";
                }
            }
            mp_Strings[rIndicatorSource_.SecurityNumber] = rValue_;
        }

        public override string GetStringValue(C_IndicatorSource rIndicatorSource_)
        {
            if(mp_Strings==null)
            {
                // A read before any value was set gives an empty string, matching the initial slot
                // value.
                return "";
            }

            return mp_Strings[rIndicatorSource_.SecurityNumber];
        }
    }
}
