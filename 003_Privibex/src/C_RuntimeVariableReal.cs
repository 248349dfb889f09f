/*
 * A real-valued interpreter variable holding one double, which is NaN until it is assigned and
 * again after Initialize. The indicator source and day index arguments are ignored, so every
 * getter returns the single stored value. Integer setters store the value widened to double, and
 * GetIntValue rejects NaN or values outside int range. SaveContent and RestoreContent push and pop
 * the value on a stack the caller supplies, so restores must pair with saves in reverse order.
 */
using System;
using System.Collections;
using Privibex.Resources;

namespace Privibex {
    public sealed class C_RuntimeVariableReal : C_RuntimeVariable {
        /// <summary>
        /// Starts as NaN, which GetIntValue rejects.
        /// </summary>
        private double md_RealValue = double.NaN;

        #region constructor
        public C_RuntimeVariableReal(I_SerializeRead rBuffer_)
            : base(rBuffer_, E_TradingSystemType.Variable_Real) {
        }

        public C_RuntimeVariableReal(string pVarName_)
            : base(pVarName_, E_TradingSystemType.Variable_Real, E_VariableTyp.RealTyp) {
        }
        #endregion constructor

        #region methodes
        public override void Initialize() {
            md_RealValue = double.NaN;
        }

        public override void SetIntValue(C_IndicatorSource rIndicatorSource_, int iValue_) {
            SetDoubleValue(rIndicatorSource_, iValue_);
        }

        public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_) {
            double dValue = GetDoubleValue(rIndicatorSource_, iDayIndex_);
            // Example: 3.9 passes and returns 3 because the cast truncates toward zero; -3.9 gives
            // -3; 3e10 exceeds int.MaxValue and throws.
            if (double.IsNaN(dValue) || dValue > int.MaxValue || dValue < int.MinValue) {
                string strErrorMess = C_RM.GetString("IDS_NO_REAL_INT_KONVERSION_POSSIBLE");
                throw new Exception(strErrorMess);
            }

            return (int)dValue;
        }

        public override void SetDoubleValue(C_IndicatorSource rIndicatorSource_, double dValue_) {
            md_RealValue = dValue_;
        }

        public override void SetDoubleValue(double dValue_) {
            md_RealValue = dValue_;
        }

        public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_) {
            return md_RealValue;
        }

        public override double GetDoubleValue() {
            return md_RealValue;
        }

        /// <summary>
        /// Das Ergebnis einer anderen Variablen kopieren
        /// </summary>
        /// <param name="rIndicatorSource_"></param>
        /// <param name="rVariable_"></param>
        internal override void CopyResult(C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_) {
            // The cast throws InvalidCastException if the other variable is not a
            // C_RuntimeVariableReal.
            md_RealValue = ((C_RuntimeVariableReal)rVariable_).md_RealValue;
        }

        internal override void SaveContent(Stack rBuffer_) {
            rBuffer_.Push(md_RealValue);
        }

        internal override void RestoreContent(Stack rBuffer_) {
            // Unboxing requires the popped object to be a boxed double, as SaveContent pushes.
            md_RealValue = (double)rBuffer_.Pop();
        }

        internal override void ContentToBuffer(I_SerializeWrite rBuffer_) {
            rBuffer_.Write(md_RealValue);
        }
        #endregion methodes
    }
}
