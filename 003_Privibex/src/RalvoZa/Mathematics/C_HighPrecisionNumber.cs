using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RalvoZa.Mathematics
{
    /// <summary>
    /// Die Klasse ermoeglicht die Darstellung von Dezimalzahlen mit beliebiger Ziffernzahl im Exponenten und der Mantisse.
    /// </summary>
    public class C_HighPrecisionNumber
    {
        /// <summary>
        /// Speicher fuer Mantisse.
        /// In der ersten Ziffer (falls vorhanden) steht die groesste Zahl.
        /// </summary>
        List<byte> m_Digits;

        /// <summary>
        /// Exponent zur Basis 10
        /// </summary>
        int mi_TenExponent;

        /// <summary>
        /// Flagge, ob es eine positive oder eine negative Zahl ist
        /// </summary>
        bool mb_Positiv = true;

        /// <summary>
        /// Kontruktor mit einer Initialisierung einer double Darstellung
        /// </summary>
        /// <param name="dNumber_">Zu initialisierende Zahl</param>
        public C_HighPrecisionNumber(double dNumber_)
        {
            Set(dNumber_);
        }

   
        /// <summary>
        /// Constructor to set the Parameters, without calculating the internal Values
        /// </summary>
        public C_HighPrecisionNumber(bool bPositiv_, 
                                     List<byte> rNewDigits_, 
                                     int iTenExponent_)
        {
            m_Digits = rNewDigits_;
            mb_Positiv = bPositiv_;
            mi_TenExponent = iTenExponent_;            
        }

        /// <summary>
        /// Sets the internal Parameters to a double value
        /// </summary>
        /// <param name="dNumber_">value of the new number</param>
        /// <returns>itselfe for chaining</returns>
        public C_HighPrecisionNumber Set(double dNumber_)
        {
            mb_Positiv = (dNumber_ >= 0.0);
            double dAbsoluteValue = mb_Positiv ? dNumber_ : -dNumber_;
            StringBuilder rDoubleString = new StringBuilder(dAbsoluteValue.ToString("E16"));

            bool bFoundExponent = false;       
            for (int iSeekIndex = rDoubleString.Length - 1; iSeekIndex >= 0; iSeekIndex--)
            {                
                if (rDoubleString[iSeekIndex] == 'E')
                {
                    int.TryParse(rDoubleString.ToString(iSeekIndex + 1, rDoubleString.Length - iSeekIndex - 1), out mi_TenExponent);
                    rDoubleString.Remove(iSeekIndex, rDoubleString.Length - iSeekIndex);
                    bFoundExponent = true;
                }
                else if (bFoundExponent && !Char.IsDigit(rDoubleString[iSeekIndex]))
                {
                    rDoubleString.Remove(iSeekIndex, 1);
                }
            }

            //cut additional digits
            for (int iSeekIndex = rDoubleString.Length - 1; iSeekIndex >= 0; iSeekIndex--)
            {
                if (iSeekIndex != 0 && rDoubleString[iSeekIndex] == '0')
                {
                    continue;                    
                }

                int iCutLength = (rDoubleString.Length - 1) - (iSeekIndex);
                if (iCutLength > 0)
                {
                    rDoubleString.Remove(iSeekIndex + 1, iCutLength);
                }
                break;
            }

            m_Digits = new List<byte>(rDoubleString.Length);
            for (int iSeekIndex = 0; iSeekIndex < rDoubleString.Length; iSeekIndex++)
            {
                m_Digits.Add((byte)Char.GetNumericValue(rDoubleString[iSeekIndex]));
            }

            return this;
        }
        
        /// <summary>
        /// Wandelt ein C_HighPrecisionNumber in den 
        /// entsprechenden double Wert um.
        /// </summary>
        public double ToDouble()
        {
            double dTmpDouble = 0;
            for (int iSeekIndex = 0; iSeekIndex < m_Digits.Count; iSeekIndex++)
            {
                dTmpDouble = dTmpDouble * 10.0 + m_Digits[iSeekIndex];
            }

            
            dTmpDouble *= Math.Pow(10, mi_TenExponent - (m_Digits.Count - 1));

            return mb_Positiv ? dTmpDouble : -dTmpDouble;
        }

        public C_HighPrecisionNumber ChangeSign()
        {
            return new C_HighPrecisionNumber(!mb_Positiv, new List<byte>(m_Digits), mi_TenExponent); 
        }

        /// <summary>
        /// Operator to add two C_HighPrecisionNumbers
        /// </summary>
        public static C_HighPrecisionNumber operator+(C_HighPrecisionNumber rNumber1_, C_HighPrecisionNumber rNumber2_)
        {
            return rNumber1_.Add(rNumber2_);
        }

        /// <summary>
        /// Operator to substract one C_HighPrecisionNumber from the other C_HighPrecisionNumber
        /// </summary>
        public static C_HighPrecisionNumber operator-(C_HighPrecisionNumber rNumber1_, C_HighPrecisionNumber rNumber2_)
        {
            return rNumber1_.Sub(rNumber2_);
        }

        /// <summary>
        /// Operator to multiply one C_HighPrecisionNumber with the other C_HighPrecisionNumber
        /// </summary>
        public static C_HighPrecisionNumber operator*(C_HighPrecisionNumber rNumber1_, C_HighPrecisionNumber rNumber2_)
        {
            return rNumber1_.Mul(rNumber2_);
        }

        /// <summary>
        /// adds other C_HighPrecisionNumber to this
        /// </summary>
        public C_HighPrecisionNumber Add(C_HighPrecisionNumber rNumber_)
        {
            // Both Numbers have different Signs, so it is a substraction
            if (mb_Positiv ^ rNumber_.mb_Positiv)
            {
                if (!this.mb_Positiv)
                { //this is negative, rNumber is positive - >with other order for substraction
                    return rNumber_.SubInternal(this.ChangeSign()); //-a+b → b-a
                }
                else
                { //this is positive, rNumber is negative - > normal order
                    return this.SubInternal(rNumber_.ChangeSign());  //a-b
                }
            }

            return AddInternal(rNumber_);
        }

        /// <summary>
        /// Subs the other C_HighPrecisionNumber from this
        /// </summary>
        public C_HighPrecisionNumber Sub(C_HighPrecisionNumber rNumber_)
        {
            // Both Numbers have different Signs, so it is a addition
            if (mb_Positiv ^ rNumber_.mb_Positiv)
            {
                if (this.mb_Positiv)
                { //this is positive, rNumber is negative -> standard case
                    return AddInternal(rNumber_.ChangeSign()); //a--b → a+b
                }
                else
                { //this is negative, rNumber is positive 
                    return AddInternal(rNumber_.ChangeSign()); //-a-b → -(a+b)
                }
            }

            return SubInternal(rNumber_);
        }

        /// <summary>
        /// multiplies this with other C_HighPrecisionNumber
        /// </summary>
        public C_HighPrecisionNumber Mul(C_HighPrecisionNumber rNumber_)
        {
            bool bSignsDifferent = mb_Positiv ^ rNumber_.mb_Positiv;   
            int iTenExponent = mi_TenExponent + rNumber_.mi_TenExponent;
            List<byte> rTmpDigits = new List<byte>();
            for (int iNumber2DigitIndex = 0; iNumber2DigitIndex < rNumber_.m_Digits.Count; iNumber2DigitIndex++)
            {
                rTmpDigits.Add(0);
                int iCurrentDigitSeek = rTmpDigits.Count - 1;
                // Add current_number_2_digit * first_number to current_result
                // Spezialbehandlung des letzten Digits, wenn letzter Uebertrag uebernommen wird.
                byte btDigitForCarry = 0;
                for (int iNumber1DigitIndex = m_Digits.Count - 1; iNumber1DigitIndex >= 0; iNumber1DigitIndex--)
                {
                    byte btCurrentDigitToCalculate = iCurrentDigitSeek >= 0 ? rTmpDigits[iCurrentDigitSeek] : (byte)0;
                    btCurrentDigitToCalculate += (byte)(rNumber_.m_Digits[iNumber2DigitIndex] * m_Digits[iNumber1DigitIndex] + btDigitForCarry);
                    btDigitForCarry = (byte)(btCurrentDigitToCalculate / 10);
                    btCurrentDigitToCalculate = (byte)(btCurrentDigitToCalculate % 10);
                    // Set new digit either by insertion (insert with speed O(n)) or by replacement (with speed O(1))
                    if (iCurrentDigitSeek < 0)
                    {
                        rTmpDigits.Insert(0, btCurrentDigitToCalculate);
                    }
                    else
                    {
                        rTmpDigits[iCurrentDigitSeek] = btCurrentDigitToCalculate;
                    }
                    iCurrentDigitSeek--;
                }
                // Behandlung des Letzten Uebertrags
                while (btDigitForCarry != 0)
                {
                    byte btCurrentDigitToCalculate = iCurrentDigitSeek < 0 ? (byte)0 : rTmpDigits[iCurrentDigitSeek];
                    btCurrentDigitToCalculate += btDigitForCarry;
                    btDigitForCarry = (byte)(btCurrentDigitToCalculate / 10);
                    btCurrentDigitToCalculate = (byte)(btCurrentDigitToCalculate % 10);
                    if (iCurrentDigitSeek < 0)
                    {
                        rTmpDigits.Insert(0, btCurrentDigitToCalculate);
                    }
                    else
                    {
                        rTmpDigits[iCurrentDigitSeek] = btCurrentDigitToCalculate;
                    }
                    iCurrentDigitSeek--;
                }
            }

            // Rueckrechnen des Exponenten
            iTenExponent += rTmpDigits.Count - (m_Digits.Count + rNumber_.m_Digits.Count - 1);
            TrimTail(rTmpDigits);

            return new C_HighPrecisionNumber(!bSignsDifferent, rTmpDigits, iTenExponent);
        }

        /// <summary>
        /// loescht alle nachfolgenden Nullen, bis auf die letzte
        /// </summary>
        public static void TrimTail(List<byte> rDigits_)
        {
            while (rDigits_.Count > 1)
            {
                if (rDigits_[rDigits_.Count - 1] != 0)
                {
                    return;
                }
                rDigits_.RemoveAt(rDigits_.Count - 1);
            }
        }

        /// <summary>
        /// erweitert Mantissen, so dass die Exponenten gleich werden
        /// </summary>
        /// <returns>neuer Exponent</returns>
        private static int MakeEqualExponent(List<byte> rFirstDigits_, int iFirstExponent_, 
                                             List<byte> rSecondDigits_, int iSecondExponent_)
        {
            int iNewExponent = iFirstExponent_;

            // Erweiterung der zweiten Mantisse um Nullen
            int iDelta = iFirstExponent_ - iSecondExponent_;
            for (int iDigitIndex = 0; iDigitIndex < iDelta; iDigitIndex++)
            {
                rSecondDigits_.Insert(0, 0);
            }

            // Erweiterung der ersten Mantisse um Nullen
            for (int iDigitIndex = 0; iDigitIndex < -iDelta; iDigitIndex++)
            {
                iNewExponent++;
                rFirstDigits_.Insert(0, 0);
            }

            // Auffuellen am ende mit Nullen
            while (rFirstDigits_.Count < rSecondDigits_.Count)
            {
                rFirstDigits_.Add(0);
            }
            while (rSecondDigits_.Count < rFirstDigits_.Count)
            {
                rSecondDigits_.Add(0);
            }
            return iNewExponent;
        }

        /// <summary>
        /// Addiert 2 C_HighPrecisionNumber Zahlen mit gleichem Vorzeichen (rNumber+this)
        /// </summary>
        /// <param name="rNumber_">Die zu addierende Zahl</param>
        /// <returns>Neue Zahl</returns>
        private C_HighPrecisionNumber AddInternal(C_HighPrecisionNumber rNumber_)
        {
            List<byte> rDigits = new List<byte>(m_Digits);
            List<byte> rSecondDigits = new List<byte>(rNumber_.m_Digits);
            int iNewExponent = MakeEqualExponent(rDigits, mi_TenExponent, rSecondDigits, rNumber_.mi_TenExponent);

            int iCarry = 0;
            for (int iIndex = rSecondDigits.Count - 1; iIndex >= 0; iIndex--)
            {
                byte btResult = (byte)(rDigits[iIndex] + rSecondDigits[iIndex] + iCarry);
                if (btResult >= 10)
                {
                    btResult -= 10;
                    iCarry = 1;
                }
                else
                {
                    iCarry = 0;
                }
                rDigits[iIndex] = btResult;
            }

            if (iCarry != 0)
            {
                rDigits.Insert(0, 1);
                iNewExponent++;    
            }

            TrimTail(rDigits);

            return new C_HighPrecisionNumber(mb_Positiv, rDigits, iNewExponent);
        }

        /// <summary>
        /// prueft, ob rFirstDigits groesser oder gleich rSecondDigits ist
        /// </summary>      
        public bool GreaterOrEqual(List<byte> rFirstDigits_, List<byte> rSecondDigits_)
        {
            for (int iIndex = 0; iIndex < Math.Min(rFirstDigits_.Count, rSecondDigits_.Count); iIndex++)
            {
                int iResult = rFirstDigits_[iIndex] - rSecondDigits_[iIndex];
                if (iResult > 0)
                {
                    return true;
                }
                if (iResult < 0)
                {
                    return false;
                }
            }
            return rSecondDigits_.Skip(rFirstDigits_.Count).All(btDigit => btDigit == 0);
        }

        /// <summary>
        /// Subtrahiert 2 C_HighPrecisionNumber Zahlen mit gleichem Vorzeichen (this-rNumber)
        /// </summary>
        /// <param name="rNumber_">Die zu subtrahierende Zahl</param>
        /// <returns>Neue Zahl</returns>
        public C_HighPrecisionNumber SubInternal(C_HighPrecisionNumber rNumber_)
        {
            bool bNewSign = !rNumber_.mb_Positiv;
            List<byte> rDigits = new List<byte>(m_Digits);
            List<byte> rSecondDigits = new List<byte>(rNumber_.m_Digits);
            int iNewExponent = MakeEqualExponent(rDigits, mi_TenExponent, rSecondDigits, rNumber_.mi_TenExponent);

            // Beide Zahlen negativ: Minuend und Subtrahent werden vertauscht
            if (bNewSign)
            {
                var r = rDigits;
                rDigits = rSecondDigits;
                rSecondDigits = r;
            }

            // Falls First < Second werden die Mantissen vertauscht und das Vorzeichen gewechselt
            if (!GreaterOrEqual(rDigits, rSecondDigits))
            {
                var r = rDigits;
                rDigits = rSecondDigits;
                rSecondDigits = r;
                bNewSign = !bNewSign;
            }

            byte btLastBorrow = 0;
            for (int iIndex = rDigits.Count - 1; iIndex >= 0; iIndex--)
            {
                int btTmpResult = rDigits[iIndex] - rSecondDigits[iIndex] - btLastBorrow;
                if (btTmpResult < 0)
                {
                    btTmpResult += 10;
                    btLastBorrow = 1;
                }
                else
                {
                    btLastBorrow = 0;
                }
                rDigits[iIndex] = (byte)(btTmpResult);
            }

            TrimTail(rDigits);

            // Eliminiere alle fuehrenden Nullen, herunterzaehlen Exponent
            while (rDigits.Count > 1)
            {
                if (rDigits[0] != 0)
                {
                    break;
                }
                rDigits.RemoveAt(0);
                iNewExponent--;
            }
                 
            // Exchange Signs if necessary
            return new C_HighPrecisionNumber(bNewSign ? !mb_Positiv : mb_Positiv, rDigits, iNewExponent);        
        }
    }
}
