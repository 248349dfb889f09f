/*
 * Shows the properties dialog for an interpreter function and turns parsed function source into a
 * function object. PropertiesDlg reuses an already open dialog of the same function; otherwise it
 * opens a new one that restores its bounds from the function's mp_FormSizeAndPosition and then
 * keeps them updated there. CreateStaticFromAST walks the function-declaration tree (header with
 * parameters and return type, variable declaration blocks, statement body) and picks the function
 * class from the return type. CreateFromAST swaps the result into the dialog's clone.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Privibex.Resources;
using System.Windows.Forms;
using System.Drawing;

namespace Privibex
{
  class C_Interpreter_FunctionPropertiesDlg : C_InterpreterItemPropertiesForm
  {
    protected C_Interpreter_Function mr_Function;

    public static void PropertiesDlg(C_Interpreter_Function rFunction_, C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
    {
      // Only one editor is kept per function: a matching open dialog is restored if minimized and
      // brought to front instead of opening a second one.
      foreach (I_TradingSystemItemEditor p in rFunction_.EditorEnumerator)
      {
        C_Interpreter_FunctionPropertiesDlg pFunction = p as C_Interpreter_FunctionPropertiesDlg;
        if (pFunction != null)
        {
          if (pFunction.WindowState == FormWindowState.Minimized)
          {
            pFunction.WindowState = FormWindowState.Normal;
          } // if
          pFunction.BringToFront();
          return;
        } // if
      } // foreach
      // The dialog is shown non-modally, so the call returns at once.
      new C_Interpreter_FunctionPropertiesDlg(rFunction_, pParent_, eTradingSystemItemEditorFunction_).Show();
    } // PropertiesDlg

    protected C_Interpreter_FunctionPropertiesDlg(C_Interpreter_Function rValue_, C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
      : base(rValue_, pParent_, false, eTradingSystemItemEditorFunction_)
    {
      InitializeComponent();
      mr_Function = rValue_;
      this.Icon = C_RM.GetIcon("IDI_FUNCTION");
      C_HelpProvider.SetHelpKeyword(this, "hidd_interpreter_function.htm");
      if (mr_Function.mp_FormSizeAndPosition != null)
      {
        // A manual start position lets the saved Bounds take effect instead of the default
        // placement.
        this.StartPosition = FormStartPosition.Manual;
        this.Bounds = mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition;
        this.WindowState = mr_Function.mp_FormSizeAndPosition.me_FormWindowState;
      } // if
      // The handlers are attached after the saved bounds are restored, so the restore itself
      // writes nothing back.
      this.Move += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Move);
      this.Resize += new EventHandler(C_Interpreter_FunctionPropertiesDlg_Resize);
    } // constructor

    internal override void CreateFromAST(C_IndicatorParser rParser_)
    {
      C_Interpreter_Function pFunction = CreateStaticFromAST(rParser_);
      // On parse errors the existing clone stays unchanged.
      if (pFunction == null)
      {
        return; // Fehler bei der Erzeugung ignorieren
      } // if
      // The dialog's own text replaces the full syntax string that CreateStaticFromAST stored.
      pFunction.SetInterpreterText(this.InterpreterText);

      // The old clone is disposed before the reference is replaced by the new function.
      m_Clone.Dispose(1);
      m_Clone = pFunction;
    } // CreateFromAST

    internal static C_Interpreter_Function CreateStaticFromAST(C_IndicatorParser rParser_)
    {
      IndicatorParser.function_declaration_return pProgramReturn = rParser_.function_declaration(); // Weil lokale Variablen in einer Prozedur durch eine eigene Klasse
      // Any syntax-error entry aborts and returns null; warnings alone do not.
      if (rParser_.ErrorCount > 0)
      {
        return null;
      } // if
      ITree pAST = (ITree)pProgramReturn.Tree;
      C_Interpreter_VariableList pParameter = new C_Interpreter_VariableList();
      C_Interpreter_VariableList pVariables = new C_Interpreter_VariableList();
      ITree pHeader = pAST.GetChild(0);
      string sName = pHeader.Text;
      ITree pParameterDeclarationTuple = null;
      // Header children of token type 30 each become one parameter, and the first child of another
      // type ends the loop.
      for (int i = 0; i < pHeader.ChildCount; i++)
      {
        pParameterDeclarationTuple = pHeader.GetChild(i);
        if (pParameterDeclarationTuple.Type != 30)
        {
          break;
        } // if
        C_Interpreter_Variable pVariable = C_Interpreter_Variable.CreateStaticFromAST(pParameterDeclarationTuple.GetChild(0));
        pParameter.Append(pVariable, 1);
      } // for
      // The return variable takes the function's name, and its type comes from the last header
      // child examined, which is the one that stopped the loop.
      C_Interpreter_Variable pReturn = C_Interpreter_Variable.Create(pParameterDeclarationTuple.Type, false, sName);
      // Siblings after the header are read in order. While their type is 29 they are declaration
      // blocks, and each even-indexed child of a block is taken as a variable declaration.
      pParameterDeclarationTuple = pHeader.Parent.GetChild(pHeader.ChildIndex + 1);
      while (pParameterDeclarationTuple.Type == 29)
      {
        for (int j = 0; j < pParameterDeclarationTuple.ChildCount; j += 2)
        {
          ITree pDeclaration = pParameterDeclarationTuple.GetChild(j);
          C_Interpreter_Variable pVariable = C_Interpreter_Variable.CreateStaticFromAST(pDeclaration);
          pVariables.Append(pVariable, 1);
        } // for
        pParameterDeclarationTuple = pParameterDeclarationTuple.Parent.GetChild(pParameterDeclarationTuple.ChildIndex + 1);
      } // while
      // The first following sibling that is not a declaration block is taken as the statement
      // body.
      C_Interpreter_CompoundStatement pStatementList = new C_Interpreter_CompoundStatement(pParameterDeclarationTuple, rParser_);
      C_Interpreter_Function pFunction = null;
      // Boolean, integer, real and string returns make a plain function, while indicator and
      // signal returns make their own subclasses. Any other type leaves pFunction null, and null
      // is returned.
      switch (pReturn.GetVarTyp())
      {
        case E_VariableTyp.BooleanTyp:
        case E_VariableTyp.IntegerTyp:
        case E_VariableTyp.RealTyp:
        case E_VariableTyp.StringTyp:
          pFunction = new C_Interpreter_Function(pParameter, pVariables, pReturn, pStatementList);
          break;
        case E_VariableTyp.IndicatorTyp:
          pFunction = new C_Interpreter_Indicator(pParameter, pVariables, pReturn, pStatementList);
          break;
        case E_VariableTyp.SignalTyp:
          pFunction = new C_Interpreter_Signal(pParameter, pVariables, pReturn, pStatementList);
          break;
      } // switch
      if (pFunction != null)
      {
        pFunction.SetInterpreterText(rParser_.SyntaxString); // hier ganzen Syntaxtext
      } // if
      return pFunction;
    } // CreateStaticFromAST

    void C_Interpreter_FunctionPropertiesDlg_Move(object sender, EventArgs e)
    {
      // Bounds are stored only in the normal window state, so sizes while minimized or maximized
      // are not saved, and nothing is stored during disposal.
      if ((this.Disposing == false) && (this.WindowState == FormWindowState.Normal))
      {
        if (mr_Function.mp_FormSizeAndPosition == null)
        {
          mr_Function.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);
        }
        else
        {
          mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;
        }
      } // if
    } // C_Interpreter_FunctionPropertiesDlg_Move

    void C_Interpreter_FunctionPropertiesDlg_Resize(object sender, EventArgs e)
    {
      if ((this.Disposing == false) && (this.WindowState == FormWindowState.Normal))
      {
        if (mr_Function.mp_FormSizeAndPosition == null)
        {
          // The first move or resize creates the stored record with the state Normal, and later
          // ones only update its bounds.
          mr_Function.mp_FormSizeAndPosition = new C_WindowSizeAndPosition(this.Bounds, FormWindowState.Normal);
        }
        else
        {
          mr_Function.mp_FormSizeAndPosition.m_SizeAndPosition = this.Bounds;
        }
      } // if
    } // C_Interpreter_FunctionPropertiesDlg_Resize

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // C_Interpreter_FunctionPropertiesDlg
      // 
      this.ClientSize = new Size(524, 265);
      this.Name = "C_Interpreter_FunctionPropertiesDlg";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
    }
  } // class
} // namespace
