/*
 * Provides a non-modal editor window for a filter boolean expression, with at most one such window
 * per expression. PropertiesDlg searches the expression's editor enumerator for an instance of
 * this dialog and brings that window forward; only when none is found does it create and show a
 * new one. The constructor restores any size, position and window state saved on the expression,
 * and the Move and Resize handlers write the normal-state bounds back to that same object.
 * CreateFromAST parses the text as an expression, builds a fresh expression object from the tree
 * and copies its state into the base form's m_Clone through an in-memory serialisation round trip.
 */
using System;
using System.Windows.Forms;
using Antlr.Runtime.Tree;
using Privibex.Resources;

namespace Privibex
{
    //-------------------------C_FilterInterpreterExpressionPropertiesDlg-----------
    internal sealed class C_FilterInterpreterExpressionPropertiesDlg : C_InterpreterItemPropertiesForm
    {
      /// <summary>
      /// The expression being edited; its mp_FormSizeAndPosition is read once by the constructor
      /// and written by the Move and Resize handlers.
      /// </summary>
      C_FilterInterpreterExpression mr_FilterInterpreterExpression;

      //-------------------------------PropertiesDlg------------------------------
      public static void PropertiesDlg(C_FilterInterpreterExpression rFilterInterpreterExpression_, 
                                       E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
      {
        // Editors of other types are skipped, so only an open instance of this dialog stops the
        // search.
        foreach(I_TradingSystemItemEditor TmpEditor in rFilterInterpreterExpression_.EditorEnumerator)
        {
          C_FilterInterpreterExpressionPropertiesDlg LocalForm = TmpEditor as C_FilterInterpreterExpressionPropertiesDlg;
          if(LocalForm != null)
          {            
            //-window already open, bring to foreground and return
            //if in minimized state change state first
            if(LocalForm.WindowState == FormWindowState.Minimized)
              LocalForm.WindowState = FormWindowState.Normal;
             
            LocalForm.BringToFront();
            // Returning here prevents a second window being opened for the same expression.
            return;
          }
        }

        // Show is non-modal, so the method returns at once and the form is not disposed here.
        new C_FilterInterpreterExpressionPropertiesDlg(rFilterInterpreterExpression_, eTradingSystemItemEditorFunction_).Show();
      }//------------------------------------------------------------------------


      //---------------------------C_FilterInterpreterExpressionPropertiesDlg-----
      private C_FilterInterpreterExpressionPropertiesDlg(C_FilterInterpreterExpression rFilterInterpreterExpression_,
                                                         E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_) :
                                                         base(rFilterInterpreterExpression_, null, false, eTradingSystemItemEditorFunction_)
      {
        InitializeComponent();
        mr_FilterInterpreterExpression = rFilterInterpreterExpression_;        
        C_HelpProvider.SetHelpKeyword(this, "hidd_interpreter_bool_expression.htm");
        this.Icon    = C_RM.GetIcon("IDI_FILTER");        

        //-if position is stored, move form to specified position
        if(mr_FilterInterpreterExpression.mp_FormSizeAndPosition != null)
        {          
          // Manual start position is needed so the assigned Bounds are kept instead of being
          // replaced by the default placement.
          this.StartPosition = FormStartPosition.Manual;
          this.Bounds        = mr_FilterInterpreterExpression.mp_FormSizeAndPosition.m_SizeAndPosition;
          // Window state is applied after Bounds, so a stored maximized window still has the saved
          // normal bounds to return to.
          this.WindowState   = mr_FilterInterpreterExpression.mp_FormSizeAndPosition.me_FormWindowState;          
        }

        // The handlers are attached only after the stored bounds are applied, so restoring them
        // does not write back to the expression.
        this.Move   += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Move);
        this.Resize += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Resize);
      }//------------------------------------------------------------------------


      //---------------------------CreateFromAST------------------------------------
      internal override void CreateFromAST(C_IndicatorParser rParser_)
      {
        // On any parse error nothing is built and m_Clone is left unchanged.
        IndicatorParser.expression_return LocalReturn = rParser_.expression();
        if(rParser_.ErrorCount > 0)
          return;

        ITree LocalTree = (ITree)LocalReturn.Tree;        
        C_FilterInterpreterExpression LocalExpression = 
                                      new C_FilterInterpreterExpression(LocalTree, rParser_);
        // The text currently in the editor is stored on the new expression before it is
        // serialised, so the text is copied into the clone with the rest of its state.
        LocalExpression.SetInterpreterText(InterpreterText);

        // Serialising the new expression and reading the buffer into m_Clone replaces the clone's
        // content while the clone object itself stays the same.
        C_MemorySerialisator LocalSerialisator = new C_MemorySerialisator();
        LocalExpression.DataToBuffer(LocalSerialisator);
        m_Clone.DataFromBuffer(LocalSerialisator.Reader);
        return;
      }//------------------------------------------------------------------------
      

      //---------------------------C_Interpreter_FunctionPropertiesDlg_Move---------
      private void C_Interpreter_FunctionPropertiesDlg_Move(object sender, EventArgs e)
      {
        if(this.Disposing == false)
        {
          // Bounds are saved only in Normal state, so minimized or maximized bounds never
          // overwrite the stored ones; an existing record's window-state field is not changed
          // here.
          if(this.WindowState == FormWindowState.Normal)
          {
            if(mr_FilterInterpreterExpression.mp_FormSizeAndPosition == null)
              mr_FilterInterpreterExpression.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);            
            else
              mr_FilterInterpreterExpression.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;            
          }
        }
      }//------------------------------------------------------------------------
            


      //---------------------------C_Interpreter_FunctionPropertiesDlg_Resize-------
      private void C_Interpreter_FunctionPropertiesDlg_Resize(object sender, EventArgs e)
      {
        // Same logic as the Move handler, so a resize in Normal state also updates the stored
        // bounds.
        if(this.Disposing == false)
        {
          if(this.WindowState == FormWindowState.Normal)
          {
            if(mr_FilterInterpreterExpression.mp_FormSizeAndPosition == null)
              mr_FilterInterpreterExpression.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);            
            else
              mr_FilterInterpreterExpression.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;            
          }
        }
      }//------------------------------------------------------------------------


      //---------------------------InitializeComponent------------------------------
      private void InitializeComponent()
      {
        this.SuspendLayout();
        // 
        // C_FilterInterpreterExpressionPropertiesDlg
        // 
        this.ClientSize = new System.Drawing.Size(524, 265);        
        this.Name = "C_FilterInterpreterExpressionPropertiesDlg";
        this.ShowInTaskbar = false;

        this.ResumeLayout(false);
      }//------------------------------------------------------------------------

    }//C_FilterInterpreterExpressionPropertiesDlg -----------------------
}
