/*
 * Wraps the generated ANTLR indicator parser so that syntax problems are collected instead of
 * printed. CreateParser chains a case-insensitive string stream, the lexer and a token stream into
 * the parser, and the parser keeps the source text. Recognition errors and the AddError/AddWarning
 * messages all go into one list. GetErrorArray converts that list, and ErrorCount and WarningCount
 * split it by error level.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Privibex.Controls;

namespace Privibex
{
  sealed class C_IndicatorParser : IndicatorParser
  {
    System.Collections.Generic.List<C_Interpreter_Error> m_Errors;
    string m_SyntaxString;

    public static C_IndicatorParser CreateParser(string rSyntaxString_)
    {
      C_CaseInsensitiveANTLRStringStream pInputStream= new C_CaseInsensitiveANTLRStringStream(rSyntaxString_);
      IndicatorLexer pLexer = new IndicatorLexer(pInputStream);
      return new C_IndicatorParser(rSyntaxString_, pLexer);
    } // CreateParser

    public C_IndicatorParser(String rSyntaxString_, IndicatorLexer rLexer_)
      : base(new CommonTokenStream(rLexer_))
    {
      m_SyntaxString = rSyntaxString_;
      m_Errors = new System.Collections.Generic.List<C_Interpreter_Error>();
    } // constructor

    public string SyntaxString
    {
      get
      {
        return m_SyntaxString;
      } // Get
    }

    public System.Collections.Generic.List<C_Interpreter_Error> Errors
    {
      get
      {
        return m_Errors;
      } // Get
    }

    public C_Error[] GetErrorArray()
    {
      C_Error[] pErrors = new C_Error[m_Errors.Count];
      // Entries are converted in the order they were added.
      for (int j = 0; j < m_Errors.Count; j++)
      {
        pErrors[j] = m_Errors[j].ToError();
      } // for
      return pErrors;
    } // GetErrorArray

    public int ErrorCount
    {
      get
      {
        // Only SyntaxError entries are counted here, and every other entry is counted by
        // WarningCount.
        int j = 0;
        foreach (C_Interpreter_Error pError in m_Errors)
        {
          if (pError.ErrorLevel == E_InterpreterErrorLevel.SyntaxError)
          {
            j++;
          } // if
        } // foreach
        return j;
      } // get
    } // ErrorCount

    public int WarningCount
    {
      get
      {
        // This is derived as total minus errors, so entries of any level other than SyntaxError
        // count as warnings.
        return m_Errors.Count - ErrorCount;
      } // get
    } // WarningCount

    /// <summary>
    /// Overrides the recognizer's default reporting so each recognition exception is stored
    /// together with the token names for later display.
    /// </summary>
    public override void ReportError(RecognitionException ex_)
    {
      this.m_Errors.Add(new C_Interpreter_Error(ex_, this.TokenNames));
    } // ReportError

    public void AddError(S_LineCol LineCol_, string s_)
    {
      // The message gets a localized prefix followed by ": ".
      string sError = Resources.C_RM.GetString("IDS_ERROR") + ": " + s_;
      m_Errors.Add(new C_Interpreter_Error(LineCol_, sError, E_InterpreterErrorLevel.SyntaxError));
    } // AddError

    public void AddWarning(S_LineCol LineCol_, string s_)
    {
      string sError = Resources.C_RM.GetString("IDS_WARNING") + ": " + s_;
      m_Errors.Add(new C_Interpreter_Error(LineCol_, sError, E_InterpreterErrorLevel.SyntaxWarning));
    } // AddWarning
  } // class

} // namespace
