namespace Privibex
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Privibex.Resources;

  internal abstract class C_RuntimeChartAdjustments : C_RuntimeItem
  {
    // Der Name des ProgressReporters ist in der von C_RuntimeItem abgeleiteten Klasse enthalten
    protected bool mb_Active= true;

    // Interpreter-Fehler-Text, falls Interpreter hier bereits Fehler entdecken sollte, kann der Anwender leichter zuordnen, wo die Fehlerquelle liegt.
    // Der Text wird unter anderem etwa im ToolTipText angezeigt.
    protected string m_InterpreterErrorText= "";

    // Konstruktor
    public C_RuntimeChartAdjustments( I_SerializeRead rBuffer_, string ResourceStringId_, E_TradingSystemType eKey_)
      : base(ResourceStringId_, eKey_)
    {
      m_Name= rBuffer_.ReadString();
      mb_Active= rBuffer_.ReadBoolean();
    }

    public string InterpreterErrorText
    {
      get
      {
        return m_InterpreterErrorText;
      }
      set
      {
        m_InterpreterErrorText= value;
      }
    }
    public bool IsActive 
    {
      get 
      { 
        return mb_Active;
      }
      set
      {
        mb_Active= value;
      }
    }

    public virtual bool AppendToolTipText(C_ChartPanel rQuoteChartView_, Point rPoint_, List<string> pToolTipTextList_, ref int riNameY_Pos_)
    {
      bool b_Appended= false;

      if (!IsActive)
      {
        // Eigene Position ermitteln
        C_RuntimeChartAdjustmentsSplitterProps oMyProps= rQuoteChartView_.WorkChartProps;
        for (int i= 0; i<oMyProps.Count; i++)
        {
          if (Object.ReferenceEquals(oMyProps[i], this))
          {
            break;
          }
        }

        // Sind wir gemeint
        if ((rPoint_.X>=0) && (rPoint_.X<16) && (rPoint_.Y>=riNameY_Pos_) && (rPoint_.Y< riNameY_Pos_+16))
        {
          if (pToolTipTextList_ != null)
          {
            //Am ErrorText feststellen, ob schon der TI den Fehler erkannt hat
            if (m_InterpreterErrorText.Length > 0)
            {
              pToolTipTextList_.Add(m_InterpreterErrorText);
            }
            else
            {
              List<string> ErrorTextList = rQuoteChartView_.ChartForm.InterpreterErrorList;
              pToolTipTextList_.AddRange(ErrorTextList);
            }
          }
          b_Appended= true;
        }

        // Zeilenposition des nÃ¤chsten ToolTiptextes festlegen
        riNameY_Pos_+= 16;
      }
      return b_Appended;
    }

    // Interface - Hier im Basis noch nicht implementiert
    public abstract bool GetValuesValid();
    public abstract void UpdateMinMax( ref double rdMin_, ref double rdMax_, int iStartIndex_, int iEndeIndex_, C_IndicatorSource rIndicatorSource_);
    public abstract void CalcValues(C_IndicatorSource rIndicatorSource_);
  }
}
