/*
 * Stores an integer global variable with one value per security. Values are indexed by the
 * indicator source's SecurityNumber and do not depend on the day index. The array is sized from
 * SecurityCount on the first set, and reads before any set return 0. Doubles are accepted only
 * when they fit in an int, and they are truncated toward zero.
 */
using System;
using Privibex.Resources;

namespace Privibex
{
    sealed public class C_RuntimeVariableGlobalInt : C_RuntimeVariableGlobal
    {
        private int[] mp_IntValues = null;

        public C_RuntimeVariableGlobalInt(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Variable_Integer)
        {
        }

        override public void SetIntValue(C_IndicatorSource rIndicatorSource_, int iValue_)
        {
            if (mp_IntValues == null)
            {
                // The size is fixed at the first set, so SecurityNumber must stay below the
                // SecurityCount seen at that point.
                mp_IntValues = new int[rIndicatorSource_.SecurityCount];
                for (int i = 0; i < mp_IntValues.Length; i++)
                {
                    mp_IntValues[i] = 0;
                }
            }

            mp_IntValues[rIndicatorSource_.SecurityNumber] = iValue_;
        }

        override public int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
        {
            if(mp_IntValues == null)
                return 0;

            return mp_IntValues[rIndicatorSource_.SecurityNumber];
        }

        override public void SetDoubleValue(C_IndicatorSource rIndicatorSource_, double dValue_)
        {
            // The range tests also catch both infinities. After the check the cast truncates, e.g.
            // 2.9 becomes 2 and -2.9 becomes -2.
            if (double.IsNaN(dValue_) || dValue_ > int.MaxValue || dValue_ < int.MinValue)
            {
                string szMessage = C_RM.GetString("IDS_NO_REAL_INT_KONVERSION_POSSIBLE");
                throw new Exception(szMessage);
            }

            SetIntValue(rIndicatorSource_, (int)dValue_);
        }

        override public double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
        {
            return GetIntValue(rIndicatorSource_, iDayIndex_);
        }
    }
}
