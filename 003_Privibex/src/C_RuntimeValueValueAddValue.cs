/*
 * Runtime addition of two operand values. GetDoubleValue returns the numeric sum of both operands,
 * and GetStringValue concatenates their string values. Link promotes the return type to string
 * when the first operand is a string.
 */
using System;

namespace Privibex
{
    internal sealed class C_RuntimeValueValueAddValue : C_RuntimeValueTwoValues
    {
        public C_RuntimeValueValueAddValue(I_SerializeRead rBuffer_)
            : base(rBuffer_,E_TradingSystemType.ValueAddValue_Value)
        {
        }

        public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
        {
            return (GetFirstValue().GetDoubleValue(rIndicatorSource_, iIndex_) +
                    GetSecondValue().GetDoubleValue(rIndicatorSource_, iIndex_));
        }

        public override String GetStringValue(C_IndicatorSource rIndicatorSource_, int iIndex_)
        {
            return (GetFirstValue().GetStringValue(rIndicatorSource_, iIndex_) + 
                    GetSecondValue().GetStringValue(rIndicatorSource_, iIndex_));
        }


        #region Linking

        /// <summary>
        /// Only a successful base link can set the string type, and only the first operand's type
        /// is checked. Example: string + integer gives a string result, while integer + string
        /// keeps the type set by the base. The return value is the link flag field, not the base
        /// call's result.
        /// </summary>
        public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
        {
            
            if (base.Link(rFunctionAndVariableList_))
            {
                if (GetFirstValue().ReturnType == E_VariableTyp.StringTyp)
                {
                    me_ReturnType = E_VariableTyp.StringTyp;
                }
            }

            return mb_LinkOK;
        }

        #endregion
    }
}
