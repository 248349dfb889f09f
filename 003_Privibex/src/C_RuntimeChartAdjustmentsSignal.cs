/*
 * Chart item that draws a signal together with an indicator series. It is rebuilt from a
 * serialized buffer, with both expressions registered as children. Link validates the expressions
 * and sets IsActive from the result. CalcValues runs both expressions against an indicator source
 * and keeps the results for drawing. A failure during calculation stores its message and
 * deactivates the item, so the inherited tooltip then shows that message.
 */
namespace Privibex
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Privibex.Resources;

  internal sealed class C_RuntimeChartAdjustmentsSignal : C_RuntimeChartAdjustments
  {
    private C_RuntimeSignalExpression m_Signal;
    private C_RuntimeIndicatorExpression m_Indicator;

    private Color m_Color;
    private E_SignalDrawType me_SignalDrawType;
    private DashStyle me_PenStyle;
    private int mi_PeriodsShift;

    // Berechnungsdaten
    private C_IndexArray mp_SignalValues;
    private C_IndicatorValues mp_IndicatorValues;
    

    /// <summary>
    /// After the base constructor has read name and active flag, fields come in a fixed order:
    /// signal expression, colour as an ARGB int, draw type, pen style, indicator expression, period
    /// shift. The writer must produce exactly this sequence.
    /// </summary>
    public C_RuntimeChartAdjustmentsSignal( I_SerializeRead rBuffer_)
      : base(rBuffer_, "IDS_SIGNAL_ADJUSTMENTS", E_TradingSystemType.Signal_ChartAdjustments)
    {
      m_Signal= C_SignalFactory.GetNewSignalRuntime(rBuffer_);
      m_Color= Color.FromArgb(rBuffer_.ReadInt());
      me_SignalDrawType= (E_SignalDrawType) rBuffer_.ReadInt();
      me_PenStyle= (DashStyle) rBuffer_.ReadInt();
      m_Indicator= C_IndicatorFactory.GetNewIndicatorRuntime(rBuffer_);
      mi_PeriodsShift= rBuffer_.ReadInt();
      mp_SignalValues= null;
      mp_IndicatorValues= null;

      m_Childs.Add(m_Signal);
      m_Childs.Add(m_Indicator);

      // Den Namen von innen holen
      m_Name= GetSignal().Name;
    }

    public override void UpdateMinMax(ref double rdMin_, ref double rdMax_, int iStartIndex_, int iEndeIndex_, C_IndicatorSource rIndicatorSource_)
    {
    }
    
    // Meine Properties
    public C_RuntimeSignalExpression GetSignal()
    {
      return m_Signal;
    }
    public Color GetColor()
    {
      return m_Color;
    }
    public void SetColor( Color Color_)
    {
      m_Color= Color_;
    }
    public E_SignalDrawType GetSignalDrawType()
    {
      return me_SignalDrawType;
    }
    public void SetSignalDrawType( E_SignalDrawType eSignalDrawType_)
    {
      me_SignalDrawType= eSignalDrawType_;
    }
    public DashStyle PenStyle
    {
      get
      {
        return me_PenStyle;
      }
      set
      {
        me_PenStyle= value;
      }
    }
    public int PeriodsShift
    {
      get
      {
        return mi_PeriodsShift;
      }
      set
      {
        mi_PeriodsShift= value;
      }
    }

    public C_RuntimeIndicatorExpression GetIndicator()
    {
      return m_Indicator;
    }

    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      // A repeated call returns the stored link result without linking again.
      if (mb_IsLinked) return mb_LinkOK;

      base.Link(rFunctionAndVariableList_);

      // prÃ¼fen, ob Ã¼ber die Variablen im Update auf externe Daten zugegriffen wurde und in diesem Fall Link-Fehler melden
      if (mb_LinkOK && !IsLinkWithExternalRefsOK(new C_RuntimeItemMap()))
      {
        // An external-reference failure turns an otherwise successful link into a failure.
        mb_LinkOK= false;
      }

      // Tying IsActive to the link result means a failed link makes CalcValues skip the item and
      // makes the base tooltip list error texts for it.
      IsActive= mb_LinkOK;

      // Ergebnis zurÃ¼ckgeben
      return mb_LinkOK;
    }

    public override bool GetValuesValid()
    {
      // Valid here means a successful CalcValues has produced indicator values since the last
      // reset.
      return !(mp_IndicatorValues==null);
    }

    public override void CalcValues(C_IndicatorSource rIndicatorSource_)
    {
      // Results are cleared first, so an inactive item or a failed run never leaves values from an
      // earlier calculation.
      mp_SignalValues= null;
      mp_IndicatorValues= null;

      if (IsActive)
      {
        try
        {
          mp_SignalValues= GetSignal().GetValues(rIndicatorSource_);
          mp_IndicatorValues= GetIndicator().GetValues(rIndicatorSource_);
        }
        catch(Exception e)
        {
          // A non-empty error text makes the tooltip show this message instead of the chart form's
          // general interpreter error list. Deactivating the item makes later CalcValues calls
          // skip it.
          m_InterpreterErrorText= e.Message;
          IsActive= false;
        }
      }
    }

    // Die Rechenergebnisse kÃ¶nnen noch weiter verarbeitet werden
    public C_IndexArray GetSignalValues() 
    {
      // Null until CalcValues has run on an active item without an exception before this point.
      return mp_SignalValues;
    }
    public C_IndicatorValues GetIndicatorValues()
    {
      return mp_IndicatorValues;
    }
  }
}
