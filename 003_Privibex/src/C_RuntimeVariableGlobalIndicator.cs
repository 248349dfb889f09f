/*
 * A global indicator variable that keeps one indicator value array per security, indexed by the
 * source's SecurityNumber. The slot array is created on the first assignment and sized by that
 * source's SecurityCount. Integer and real assignments throw, and only indicator expressions are
 * stored. Reading a security that has no array yet throws a localized exception, so an assignment
 * must come first. The constructor marks the variable read-only.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
public sealed class C_RuntimeVariableGlobalIndicator:C_RuntimeVariableGlobal
{
    #region members

    C_IndicatorValues[] mp_GlobalIndicatorValues;

    #endregion members

    #region constructors

    public C_RuntimeVariableGlobalIndicator(I_SerializeRead rBuffer_):base(rBuffer_,E_TradingSystemType.Variable_Indicator)
    {
        mb_ReadOnly = true;
    }

    #endregion constructors

    #region virtual functions

    /// <summary>
    /// The day's value is truncated toward zero, so 3.7 gives 3 and -3.7 gives -3. NaN and values
    /// outside the int range throw instead.
    /// </summary>
    public override int GetIntValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
        C_IndicatorValues indicatorValues = GetIndicatorValues(rIndicatorSource_);

        double d = indicatorValues[iDayIndex_];
        if (Double.IsNaN(d) || d > Int32.MaxValue || d < Int32.MinValue)
        {
            String strMessage = C_RM.GetString("IDS_NO_REAL_INT_KONVERSION_POSSIBLE");
            throw new Exception(strMessage);        
        }
        return (int)d;
    }
    public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
        C_IndicatorValues indicatorValues = GetIndicatorValues(rIndicatorSource_);
        return indicatorValues[iDayIndex_];
    }
    /// <summary>
    /// Return types other than the three listed match no case and leave the variable unchanged.
    /// </summary>
    public override void SetIndicatorValue(C_IndicatorSource rIndicatorSource_,int iDayIndex_,C_RuntimeExpression rExpression_)
    {
        switch(rExpression_.ReturnType)
        {
        case E_VariableTyp.IntegerTyp:
        case E_VariableTyp.RealTyp:
            String strMessage = String.Format(C_RM.GetString("IDS_NO_INDICATOR_VAR_ASSIGNMENT"), GetVarName());
            throw new Exception(strMessage);
        case E_VariableTyp.IndicatorTyp:
            SetIndicatorValues(rIndicatorSource_,rExpression_.GetIndicatorValues(rIndicatorSource_));
            break;
        }
    }
    public override void SetIndicatorValues(C_IndicatorSource rIndicatorSource_,C_IndicatorValues rValues_)
    {
        // The slot count is fixed by the SecurityCount of the source in the first call.
        if (mp_GlobalIndicatorValues == null)
        {
            mp_GlobalIndicatorValues = new C_IndicatorValues[rIndicatorSource_.SecurityCount];
        }    
        mp_GlobalIndicatorValues[rIndicatorSource_.SecurityNumber] = rValues_;
    }
    public override C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
    {
        C_IndicatorValues pIndicatorValues = null;
        if (mp_GlobalIndicatorValues != null)
        {
            pIndicatorValues = mp_GlobalIndicatorValues[rIndicatorSource_.SecurityNumber];
        }
        
        if (pIndicatorValues == null)
        {
            string strMessage = String.Format(C_RM.GetString("IDS_INDICATOR_VAR_NO_VALUE_ASSIGNMENT"),GetVarName());
            throw new Exception(strMessage);
        }

        return pIndicatorValues;
    }
    #endregion virtual functions

}
}//namespace eu
