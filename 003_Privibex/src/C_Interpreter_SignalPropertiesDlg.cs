/*
 * Opens the properties editor for an interpreter signal, or focuses the editor that is already
 * open. For a new signal it first seeds template interpreter text, then builds the dialog and
 * restores any saved bounds and window state from the function. The Move and Resize handlers write
 * the bounds back to the function, and CreateFromAST swaps the working clone only for a parsed
 * signal.
 */
using System;
using System.Windows.Forms;

namespace Privibex
{
  internal sealed class C_Interpreter_SignalPropertiesDlg : C_InterpreterItemPropertiesForm
  {
    private C_Interpreter_Function mr_Function;

    public static void PropertiesDlg(C_Interpreter_Signal rSignal_, C_TradingSystemItem pParent_,
      E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
    {
      // The first editor that is a properties form is restored from minimized and brought to
      // front, and no second dialog is created.
      foreach (I_TradingSystemItemEditor rEditor in rSignal_.EditorEnumerator)
      {
        C_InterpreterItemPropertiesForm pForm = rEditor as C_InterpreterItemPropertiesForm;
        if (pForm != null)
        {
          if (pForm.WindowState == FormWindowState.Minimized) pForm.WindowState = FormWindowState.Normal;
          pForm.BringToFront();
          return;
        }
      }

      // The template declares s1 as a signal function that becomes true when its boolean argument
      // b is true.
      if (eTradingSystemItemEditorFunction_ == E_TradingSystemItemEditorFunction.CreateNewItem)
      {
        // Neuanlage
        rSignal_.SetInterpreterText(
          "function s1 (b:boolean) : signal;" + Environment.NewLine +
          "begin" + Environment.NewLine +
          "  if b = true then" + Environment.NewLine +
          "    s1 := true;" + Environment.NewLine +
          "end;"
        );
      }

      C_Interpreter_SignalPropertiesDlg p = new C_Interpreter_SignalPropertiesDlg(rSignal_,
        pParent_,
        eTradingSystemItemEditorFunction_);
      p.Show();
    }

    private C_Interpreter_SignalPropertiesDlg(C_Interpreter_Function rValue_, C_TradingSystemItem pParent_,
      E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
      : base(rValue_, pParent_, false, eTradingSystemItemEditorFunction_)
    {
      InitializeComponent();
      mr_Function = rValue_;
      Icon = Resources.C_RM.GetIcon("IDI_SIGNAL");
      C_HelpProvider.SetHelpKeyword(this, "hidd_interpreter_signal.htm");

      // A manual start position is needed so that the stored Bounds are used instead of the
      // default placement.
      if (mr_Function.mp_FormSizeAndPosition != null)
      {
        StartPosition = FormStartPosition.Manual;
        this.Bounds = mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition;
        this.WindowState = mr_Function.mp_FormSizeAndPosition.me_FormWindowState;
      }
      this.Move += new EventHandler(this.C_Interpreter_FunctionPropertiesDlg_Move);
      this.Resize += new EventHandler(this.C_Interpreter_FunctionPropertiesDlg_Resize);
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_Interpreter_SignalPropertiesDlg));
      this.SuspendLayout();
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(592, 269);
      this.m_CommitButton.Location = new System.Drawing.Point(332, 244); // after the size; ResumeLayout(true) then moves the anchored OK and Abbrechen beside it
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "C_Interpreter_SignalPropertiesDlg";
      this.ShowInTaskbar = false;
      this.ResumeLayout(true);
    }

    #endregion

    internal override void CreateFromAST(C_IndicatorParser rParser_)
    {
      C_Interpreter_Function pNewFunction = C_Interpreter_FunctionPropertiesDlg.CreateStaticFromAST(rParser_);
      // On null the current clone is left unchanged.
      if (pNewFunction == null) return;

      if (!(pNewFunction is C_Interpreter_Signal))
      {
        string rMessage = string.Format(Resources.C_RM.GetString("IDS_SIGNAL_NO_SIGNAL_TYP"), pNewFunction.FunctionName);
        // The error is reported at -1, -1 rather than at a source position.
        rParser_.AddError(new S_LineCol(-1, -1), rMessage);
        return;
      }

      // The old clone is disposed before the new signal replaces it.
      m_Clone.Dispose(1);
      m_Clone = pNewFunction;
    }

    private void C_Interpreter_FunctionPropertiesDlg_Move(object sender, System.EventArgs e)
    {
      // Only bounds from the normal state are kept, so a maximized or minimized window cannot
      // overwrite the restorable size. The window state stored at construction is not updated
      // here.
      if (!Disposing && WindowState == FormWindowState.Normal)
      {
        if (mr_Function.mp_FormSizeAndPosition == null)
        {
          mr_Function.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);
        }
        else
        {
          mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;
        }
      }
    }
    private void C_Interpreter_FunctionPropertiesDlg_Resize(object sender, System.EventArgs e)
    {
      if (!Disposing && WindowState == FormWindowState.Normal)
      {
        if (mr_Function.mp_FormSizeAndPosition == null)
        {
          mr_Function.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);
        }
        else
        {
          mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;
        }
      }
    }
  }
}
