/*
 * Provides a non-modal editor for an interpreter-defined indicator function, with at most one such
 * window per indicator. PropertiesDlg brings an already open instance forward; otherwise, when a
 * new item is being created, it first fills in a template function and then shows a new window.
 * The constructor restores the saved window geometry, and the Move and Resize handlers keep it up
 * to date. CreateFromAST delegates parsing to the function dialog's static parser, accepts only a
 * result of the indicator type, and replaces m_Clone with that new object instead of copying data
 * into it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Privibex.Resources;


namespace Privibex
{
    internal sealed class C_Interpreter_IndicatorPropertiesDlg : C_InterpreterItemPropertiesForm
    {
      /// <summary>
      /// The indicator being edited, despite the field's name; it holds the saved window size and
      /// position.
      /// </summary>
      C_Interpreter_Indicator mr_Function;


      //-------------------------------PropertiesDlg------------------------------
      public static void PropertiesDlg(C_Interpreter_Indicator rIndicator_,
                                       C_TradingSystemItem     pParent_, 
                                       E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
      {
        // Only an open instance of this dialog type ends the search; when it is found, no new
        // window is created.
        foreach(I_TradingSystemItemEditor TmpEditor in rIndicator_.EditorEnumerator)
        {
          C_Interpreter_IndicatorPropertiesDlg LocalForm = TmpEditor as C_Interpreter_IndicatorPropertiesDlg;
          if(LocalForm != null)
          {
            //-window already open, bring to foreground and return
            //if in minimized state change state first
            if(LocalForm.WindowState == FormWindowState.Minimized)
              LocalForm.WindowState = FormWindowState.Normal;
             
            LocalForm.BringToFront();
            return;
          }
        }

        //-set default text to new indicator
        if(eTradingSystemItemEditorFunction_ == E_TradingSystemItemEditorFunction.CreateNewItem)
          rIndicator_.SetInterpreterText("function i1 (b:boolean; i:integer) : indicator;" + Environment.NewLine +
                                         "var" + Environment.NewLine + 
                                         "  v : real;" + Environment.NewLine +       
                                         "begin" + Environment.NewLine + 
                                         "  i1 := 1.0;" + Environment.NewLine + 
                                         "end;");

        // Non-modal: the method returns at once without disposing the form.
        new C_Interpreter_IndicatorPropertiesDlg(rIndicator_, pParent_, eTradingSystemItemEditorFunction_).Show();
      }//------------------------------------------------------------------------



      //---------------------------C_Interpreter_IndicatorPropertiesDlg-------------
      private C_Interpreter_IndicatorPropertiesDlg(C_Interpreter_Indicator rIndicator_, 
                                                   C_TradingSystemItem     pParent_, 
                                                   E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_) :
                                                   base(rIndicator_, pParent_, false, eTradingSystemItemEditorFunction_)
      {
        InitializeComponent();
        mr_Function = rIndicator_;        
        this.Icon = C_RM.GetIcon("IDI_INDICATOR_EDITOR");        
        C_HelpProvider.SetHelpKeyword(this, "hidd_interpreter_indicator.htm");

        //-if position is stored, move form to specified position
        if(mr_Function.mp_FormSizeAndPosition != null)
        {          
          // Manual start position makes the assigned Bounds take effect.
          this.StartPosition = FormStartPosition.Manual;
          this.Bounds        = mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition;
          // State is applied after Bounds, so a maximized window keeps the saved normal bounds.
          this.WindowState   = mr_Function.mp_FormSizeAndPosition.me_FormWindowState;          
        }

        // The handlers are attached after the restore, so restoring does not trigger a write-back.
        this.Move   += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Move);
        this.Resize += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Resize);
      }//------------------------------------------------------------------------      


      //---------------------------CreateFromAST------------------------------------
      internal override void CreateFromAST(C_IndicatorParser rParser_)
      {
        // A null result means parsing failed, and m_Clone is left unchanged.
        C_Interpreter_Function LocalFunction = C_Interpreter_FunctionPropertiesDlg.CreateStaticFromAST(rParser_);
        if(LocalFunction == null)
          return;

        // Any parsed function that is not a C_Interpreter_Indicator is rejected with an error at
        // position (-1, -1), and the clone is kept.
        if((LocalFunction as C_Interpreter_Indicator) == null)
        {
          string LocalMessage = String.Format(C_RM.GetString("IDS_INDICATOR_NO_INDICATOR_TYP"), LocalFunction.FunctionName);                              
          rParser_.AddError(new S_LineCol(-1, -1), LocalMessage);
          return;
        }       
        // The old clone is disposed with argument 1 and then replaced by the parsed object, so any
        // earlier reference to the previous clone no longer points at m_Clone.
        m_Clone.Dispose(1);
        m_Clone = LocalFunction;
      }//------------------------------------------------------------------------      


      //---------------------------C_Interpreter_FunctionPropertiesDlg_Move---------
      private void C_Interpreter_FunctionPropertiesDlg_Move(object sender, EventArgs e)
      {
        if(this.Disposing == false)
        {
          // Only Normal-state bounds are saved; on an existing record the window-state field is
          // left as it is.
          if(this.WindowState == FormWindowState.Normal)
          {
            if(mr_Function.mp_FormSizeAndPosition == null)
              mr_Function.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);            
            else
              mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;            
          }
        }
      }//------------------------------------------------------------------------
            



      //---------------------------C_Interpreter_FunctionPropertiesDlg_Resize-------
      private void C_Interpreter_FunctionPropertiesDlg_Resize(object sender, EventArgs e)
      {
        if(this.Disposing == false)
        {
          // Same logic as the Move handler, so a resize in Normal state also updates the stored
          // bounds.
          if(this.WindowState == FormWindowState.Normal)
          {
            if(mr_Function.mp_FormSizeAndPosition == null)
              mr_Function.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);            
            else
              mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;            
          }
        }
      }//------------------------------------------------------------------------


      //---------------------------InitializeComponent------------------------------
      private void InitializeComponent()
      {
        this.SuspendLayout();
        // 
        // C_Interpreter_IndicatorPropertiesDlg
        // 
        this.ClientSize = new System.Drawing.Size(524, 265);        
        this.Name = "C_Interpreter_IndicatorPropertiesDlg";
        this.ShowInTaskbar = false;

        this.ResumeLayout(false);
      }//------------------------------------------------------------------------

    }//C_Interpreter_IndicatorPropertiesDlg -----------------------
}
