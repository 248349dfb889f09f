/*
 * Global boolean variable holding one value per security for all day indexes. The array is created
 * on the first write and sized by the source's SecurityCount; a read before any write returns
 * false.
 */
using System;

namespace Privibex
{
    public sealed class C_RuntimeVariableGlobalBool : C_RuntimeVariableGlobal
    {
        private Boolean[] mp_BoolValues;
        
        public C_RuntimeVariableGlobalBool(I_SerializeRead rBuffer_)
            : base(rBuffer_, E_TradingSystemType.Variable_Boolean)
        {}

        public override void SetBoolValue(C_IndicatorSource rIndicatorSource_, Boolean bValue_)
        {
            if (mp_BoolValues == null)
            {
                mp_BoolValues = new bool[rIndicatorSource_.SecurityCount];
                for (int i = 0; i < mp_BoolValues.Length; i++) mp_BoolValues[i] = false;
            }

            mp_BoolValues[rIndicatorSource_.SecurityNumber] = bValue_;
        }

        /// <summary>
        /// iDayIndex_ is not used; the value last set for this security number is returned whatever
        /// the day.
        /// </summary>
        public override Boolean GetBoolValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
        {
            if (mp_BoolValues == null) return false;
            
            return mp_BoolValues[rIndicatorSource_.SecurityNumber];       
        }
    }
}
