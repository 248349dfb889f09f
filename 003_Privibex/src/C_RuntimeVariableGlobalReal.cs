/*
 * A global real variable that holds one double per security, indexed by SecurityNumber. The day
 * index is ignored, so one value serves every day. Before any assignment, reads return NaN.
 * Integer writes are stored as doubles, and integer reads check the value before truncating.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
public sealed class C_RuntimeVariableGlobalReal:C_RuntimeVariableGlobal
{
    #region members

    double[] mp_RealValues;

    #endregion members
    #region constructors

    public C_RuntimeVariableGlobalReal(I_SerializeRead rBuffer_):base(rBuffer_,E_TradingSystemType.Variable_Real)
    {
    }

    #endregion constructors
    #region virtual functions

    public override void SetIntValue(C_IndicatorSource rIndicatorSource_,int iValue_)
    {
        SetDoubleValue(rIndicatorSource_,iValue_);
    }
    /// <summary>
    /// The value is truncated toward zero, so 2.9 gives 2. NaN, including a variable never
    /// assigned, throws, as does any value outside the int range.
    /// </summary>
    public override int GetIntValue(C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
        double d = GetDoubleValue(rIndicatorSource_,iDayIndex_);
        if (Double.IsNaN(d) || d > Int32.MaxValue || d < Int32.MinValue)
        {
            String strMessage = C_RM.GetString("IDS_NO_REAL_INT_KONVERSION_POSSIBLE");
            throw new Exception(strMessage);        
        }
        return (int)d;
    }
    public override void SetDoubleValue(C_IndicatorSource rIndicatorSource_,double dValue_)
    {
        if (mp_RealValues == null)
        {
            mp_RealValues = new double[rIndicatorSource_.SecurityCount];
            // Every slot starts as NaN, so securities not yet assigned read as NaN, the same as
            // before the array exists.
            for (int i=0;i<mp_RealValues.Length;i++)
            {
                mp_RealValues[i] = Double.NaN;
            }
        }
        mp_RealValues[rIndicatorSource_.SecurityNumber] = dValue_;
    }
    public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
        if (mp_RealValues == null)
        {
            return Double.NaN;
        }
        return mp_RealValues[rIndicatorSource_.SecurityNumber];
    }

    #endregion virtual functions
}
}//namespace eu
