/*
 * Provides a modal editor for an indicator that is defined by an interpreter procedure call.
 * PropertiesDlg opens the dialog in edit mode and waits until it is closed, after which the using
 * block disposes it. The constructor restores any size, position and window state saved on the
 * indicator, and the Move and Resize handlers store the normal-state bounds back on it.
 * CreateFromAST parses the text as a single function call and copies the resulting call into the
 * procedure call of the cloned indicator, then stores the editor text on that clone.
 */
using System;
using System.Windows.Forms;
using Privibex.Resources;

namespace Privibex
{
    internal sealed class C_IndicatorFromInterpreterPropertiesDlg : C_InterpreterItemPropertiesForm
    {
      /// <summary>
      /// The indicator being edited; it also holds the saved window size and position.
      /// </summary>
      C_Indicator mr_Indicator;

      //-------------------------------PropertiesDlg------------------------------
      public static void PropertiesDlg(C_Indicator rIndicator_)
      {
        foreach(I_TradingSystemItemEditor TmpEditor in rIndicator_.EditorEnumerator)
        {
        }

        // ShowDialog blocks until the window closes, and the using block disposes the form
        // afterwards.
        using(C_IndicatorFromInterpreterPropertiesDlg LocalForm = new C_IndicatorFromInterpreterPropertiesDlg(rIndicator_, E_TradingSystemItemEditorFunction.EditItem))     
          LocalForm.ShowDialog();
      }//------------------------------------------------------------------------



      //---------------------------C_IndicatorFromInterpreterPropertiesDlg----------
      private C_IndicatorFromInterpreterPropertiesDlg(C_Indicator rValue_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_) :
                                                      base(rValue_, null, true, eTradingSystemItemEditorFunction_)
      {
        InitializeComponent();
        mr_Indicator = rValue_;
        this.Icon    = C_RM.GetIcon("IDI_INDICATOR_EDITOR");        
        C_HelpProvider.SetHelpKeyword(this, "hidd_indicator_from_interpreter.htm");

        //-if position is stored, move form to specified position
        if(mr_Indicator.mp_FormSizeAndPosition != null)
        {          
          // Manual start position keeps the assigned Bounds instead of the default placement.
          this.StartPosition = FormStartPosition.Manual;
          this.Bounds        = mr_Indicator.mp_FormSizeAndPosition.m_SizeAndPosition;
          // State is applied after Bounds, so a maximized window keeps the saved normal bounds to
          // restore to.
          this.WindowState   = mr_Indicator.mp_FormSizeAndPosition.me_FormWindowState;          
        }

        // The handlers are attached after the restore, so applying the stored bounds does not
        // write them back.
        this.Move   += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Move);
        this.Resize += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Resize);
      }//------------------------------------------------------------------------


      //---------------------------CreateFromAST------------------------------------
      internal override void CreateFromAST(C_IndicatorParser rParser_)
      {
                
        // The text must parse as one function call; on any parse error the clone is left
        // untouched.
        IndicatorParser.function_call_return LocalReturn = rParser_.function_call();
        if(rParser_.ErrorCount > 0)        
          return;

        Antlr.Runtime.Tree.ITree LocalTree = (Antlr.Runtime.Tree.ITree)LocalReturn.Tree;
        C_Interpreter_ProcedureCall LocalProcedureCall = new C_Interpreter_ProcedureCall(LocalTree, rParser_);
        // m_Clone is assumed to be a C_Indicator here; if it is any other type, the cast throws.
        C_Indicator TmpIndicator = (C_Indicator)m_Clone;

        // Only the clone's procedure call is replaced through the serialisation round trip; the
        // rest of the indicator's data is kept.
        C_MemorySerialisator LocalSerialisator = new C_MemorySerialisator();
        LocalProcedureCall.DataToBuffer(LocalSerialisator);
        TmpIndicator.GetProcedureCall().DataFromBuffer(LocalSerialisator.Reader);

        // The text is set on the clone itself, and only after the call data has been copied
        // successfully.
        TmpIndicator.SetInterpreterText(InterpreterText);
        return; 
      }//------------------------------------------------------------------------      


      //---------------------------C_Interpreter_FunctionPropertiesDlg_Move---------
      private void C_Interpreter_FunctionPropertiesDlg_Move(object sender, EventArgs e)
      {
        if(this.Disposing == false)
        {
          // Only Normal-state bounds are saved, so minimizing or maximizing never overwrites them.
          if(this.WindowState == FormWindowState.Normal)
          {
            if(mr_Indicator.mp_FormSizeAndPosition == null)
              mr_Indicator.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);            
            else
              mr_Indicator.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;            
          }
        }
      }//------------------------------------------------------------------------
            



      //---------------------------C_Interpreter_FunctionPropertiesDlg_Resize-------
      private void C_Interpreter_FunctionPropertiesDlg_Resize(object sender, EventArgs e)
      {
        if(this.Disposing == false)
        {
          // Same logic as the Move handler.
          if(this.WindowState == FormWindowState.Normal)
          {
            if(mr_Indicator.mp_FormSizeAndPosition == null)
              mr_Indicator.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);            
            else
              mr_Indicator.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;            
          }
        }
      }//------------------------------------------------------------------------


      //---------------------------InitializeComponent------------------------------
      private void InitializeComponent()
      {
        this.SuspendLayout();
        // 
        // C_IndicatorFromInterpreterPropertiesDlg
        // 
        this.ClientSize = new System.Drawing.Size(524, 265);        
        this.Name = "C_IndicatorFromInterpreterPropertiesDlg";
        this.ShowInTaskbar = false;

        this.ResumeLayout(false);
      }//------------------------------------------------------------------------

    }//C_IndicatorFromInterpreterPropertiesDlg -----------------------

}
