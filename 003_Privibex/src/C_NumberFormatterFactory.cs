/*
 * Picks the number formatter for y-axis labels. It scans the labels for their minimum and maximum.
 * If either magnitude has a decimal exponent below −5 or at 6 and above, it returns the
 * power-of-ten formatter. Otherwise it builds a "#,#0" pattern with fraction digits. On a linear
 * scale the digit count comes from the label step size; on a log scale it is the largest
 * FracDigitCount among the labels.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace Privibex {
    class C_NumberFormatterFactory {
        public static C_NumberFormatter NumberFormatter(List<C_YAxisNumberLabel> rNumberLabelList_, C_Y_AxisLabeler rY_AxisLabeler_) {
            // Double.MinValue is the most negative double, so any label can raise dMax. With an
            // empty list dMin stays at Double.MaxValue, whose exponent is about 308, so the
            // power-of-ten formatter is returned.
            double dMin = Double.MaxValue, dMax = Double.MinValue;
            foreach (C_YAxisNumberLabel pLabel in rNumberLabelList_) {
                if (pLabel.Label < dMin)
                    dMin = pLabel.Label;
                if (pLabel.Label > dMax)
                    dMax = pLabel.Label;
            }
            double dExponent;
            // Example: a minimum of 0.000001 has exponent −6 and a maximum of 1,000,000 has
            // exponent 6; either one selects the power-of-ten formatter.
            dExponent = (dMin == 0D) ? 0D : Math.Log10(Math.Abs(dMin));
            if (dExponent < -5D || dExponent >= 6D) {
                return new C_TenExpNumberFormatter();
            }
            dExponent = (dMax == 0D) ? 0D : Math.Log10(Math.Abs(dMax));
            if (dExponent < -5D || dExponent >= 6D) {
                return new C_TenExpNumberFormatter();
            }
            if (!rY_AxisLabeler_.LogScale) {
                double dStepSize;
                dStepSize = rY_AxisLabeler_.StepSize(rY_AxisLabeler_.MaxQuote - rY_AxisLabeler_.MinQuote);
                dStepSize /= rY_AxisLabeler_.Multiplicator;
                int iFracDigitCount;
                // The digit count is the negated floor of log10 of the step. Example: step 0.05
                // gives log10 −1.30, floor −2, so two fraction digits and "#,#0.00". Step 5 gives
                // 0, so no fraction.
                iFracDigitCount = (int)Math.Floor(Math.Log10(dStepSize));
                if (iFracDigitCount >= 0)
                    iFracDigitCount = 0;
                else
                    iFracDigitCount = -iFracDigitCount;
                string sLabelFormat;
                sLabelFormat = "#,#0";
                // The first digit comes with ".0" and the loop adds the rest, so 3 digits give
                // "#,#0.000".
                if (iFracDigitCount > 0) {
                    sLabelFormat += ".0";
                    for (int i = 1; i < iFracDigitCount; i++)
                        sLabelFormat += "0";
                }
                return new C_SimpleNumberFormatter(sLabelFormat);
            } else {
                int iFracDigitCount;
                iFracDigitCount = 0;
                // Log-scale labels can differ in precision, so the finest one decides the shared
                // format.
                foreach (C_YAxisNumberLabel pLabel in rNumberLabelList_) {
                    int iFracDigitCount1;
                    iFracDigitCount1 = pLabel.FracDigitCount;
                    if (iFracDigitCount1 > iFracDigitCount)
                        iFracDigitCount = iFracDigitCount1;
                }
                string sLabelFormat;
                sLabelFormat = "#,#0";
                if (iFracDigitCount > 0) {
                    sLabelFormat += ".0";
                    for (int i = 1; i < iFracDigitCount; i++)
                        sLabelFormat += "0";
                }
                return new C_SimpleNumberFormatter(sLabelFormat);
            }
        }
    }
} // end namespace
