/*
 * Represents an IF statement in the interpreter tree: a condition, a then-statement and an
 * optional else-statement, each held in an absorber that is also registered as a child. It can be
 * built from the parsed AST, from .NET serialization or from the program's own buffer format. The
 * serialization and buffer paths write and read the same order: condition, then, an else flag, and
 * the else statement only when the flag is true.
 */
using System;
using System.Text;
using Antlr.Runtime.Tree;
using Privibex.Resources;
using System.Runtime.Serialization;

namespace Privibex
{
  [Serializable()]
  sealed class C_Interpreter_IF_Statement : C_Interpreter_Statement, ISerializable
  {
    private C_Interpreter_ExpressionAbsorber m_Condition;
    private C_StatementAbsorber m_Then;
    private C_StatementAbsorber mp_ElseStatementAbsorber;

    public C_Interpreter_IF_Statement(ITree ast_, C_IndicatorParser rParser_)
      : this()
    {
      ITree pThen;
      ITree pElse;
      // Child 0 of the AST is the condition, child 1 the then branch and child 2 the optional else
      // branch.
      m_Condition.SetInterpreter_Expression(C_ValueFactory.CreateBoolFromAST(ast_.GetChild(0), rParser_, true));
      pThen = ast_.GetChild(1);
      m_Then.SetStatement(C_Interpreter_Statement.CreateStaticFromAST(pThen, rParser_));
      // A missing then branch, or one of token type 36, only adds a warning, and parsing
      // continues.
      if ((pThen == null) || (pThen.Type == 36))
      {
        // One is added to ANTLR's zero-based column before the warning is reported.
        rParser_.AddWarning(new S_LineCol(ast_.Line, ast_.CharPositionInLine + 1), C_RM.GetString("IDS_STATEMENT_AFTER_THEN_MISSING"));
      } // if
      pElse = ast_.GetChild(2);
      if (pElse != null)
      {
        // An else branch of token type 36 adds a warning and returns before an else absorber is
        // created, so the statement ends up without an else.
        if (pElse.Type == 36)
        {
          rParser_.AddWarning(new S_LineCol(ast_.Line, ast_.CharPositionInLine + 1), C_RM.GetString("IDS_STATEMENT_AFTER_ELSE_MISSING"));
          return;
        } // if
        mp_ElseStatementAbsorber = new C_StatementAbsorber(this);
        mp_ElseStatementAbsorber.SetStatement(C_Interpreter_Statement.CreateStaticFromAST(pElse, rParser_));
        m_Childs.Add(mp_ElseStatementAbsorber);
      } // if
    } // constructor

    /// <summary>
    /// The condition and then absorbers are always created and added as the first two children; an
    /// else absorber, when present, is added third.
    /// </summary>
    public C_Interpreter_IF_Statement()
      : base(E_TradingSystemType.IF_Statement)
    {
      m_Condition = new C_Interpreter_ExpressionAbsorber(this);
      m_Then = new C_StatementAbsorber(this);
      m_Childs.Add(m_Condition);
      m_Childs.Add(m_Then);
    } // constructor

    public C_Interpreter_IF_Statement(I_SerializeRead rBuffer_)
      : this()
    {
      DataFromBuffer(rBuffer_);
    }

    /// <summary>
    /// This constructor calls base instead of this(), so it has to rebuild the same two children as
    /// the default constructor itself.
    /// </summary>
    public C_Interpreter_IF_Statement(SerializationInfo info_, StreamingContext context_) : base(info_, context_)
    {
      m_Condition = new C_Interpreter_ExpressionAbsorber(this);
      m_Then = new C_StatementAbsorber(this);
      m_Childs.Add(m_Condition);
      m_Childs.Add(m_Then);

      m_Condition.SetInterpreter_Expression((C_Interpreter_Expression)C_Type.GetValue("m_Condition", info_));
      m_Then.SetStatement((C_Interpreter_Statement)C_Type.GetValue("m_Then", info_));
      // The bElse flag, written by GetObjectData, tells whether an else statement follows.
      bool bElse = info_.GetBoolean("bElse");
      if (bElse)
      {
        mp_ElseStatementAbsorber = new C_StatementAbsorber(this);
        mp_ElseStatementAbsorber.SetStatement((C_Interpreter_Statement)C_Type.GetValue("mp_ElseStatementAbsorber", info_));
        m_Childs.Add(mp_ElseStatementAbsorber);
      } // if
    } // constructor

    public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
    {
      base.GetObjectData(info_, context_);

      C_Type.AddValue("m_Condition", m_Condition.GetInterpreter_Expression(), info_);
      C_Type.AddValue("m_Then", m_Then.GetStatement(), info_);
      info_.AddValue("bElse", mp_ElseStatementAbsorber != null);
      if (mp_ElseStatementAbsorber != null)
      {
        C_Type.AddValue("mp_ElseStatementAbsorber", mp_ElseStatementAbsorber.GetStatement(), info_);
      } // if
    } // GetObjectData

    internal override void Dispose(int iLevel_)
    {
      // The else absorber receives a level one higher than the one passed in.
      if (mp_ElseStatementAbsorber != null)
      {
        mp_ElseStatementAbsorber.Dispose(iLevel_ + 1);
      } // if
    } // Dispose(int)

    public C_Interpreter_Expression GetCondition()
    {
      return m_Condition.GetInterpreter_Expression();
    } // GetCondition

    public C_Interpreter_Statement GetThenStatement()
    {
      return m_Then.GetStatement();
    } // GetThenStatement

    public C_Interpreter_Statement GetElseStatement()
    {
      return mp_ElseStatementAbsorber.GetStatement();
    } // GetElseStatement

    internal override void DataToBuffer(I_SerializeWrite rBuffer_)
    {
      GetCondition().TypeAndDataToBuffer(rBuffer_);
      GetThenStatement().TypeAndDataToBuffer(rBuffer_);
      // The boolean flag lets DataFromBuffer know whether an else statement follows.
      rBuffer_.Write((mp_ElseStatementAbsorber != null));
      if (mp_ElseStatementAbsorber != null)
      {
        GetElseStatement().TypeAndDataToBuffer(rBuffer_);
      } // if
    } // DataToBuffer

    internal override void DataFromBuffer(I_SerializeRead rBuffer_)
    {
      m_Condition.SetInterpreter_Expression(C_ValueFactory.GetNewValue(rBuffer_));
      m_Then.SetStatement(rBuffer_);
      // Any existing else absorber is disposed and dropped before reading, so a reload does not
      // keep an old else branch.
      if (mp_ElseStatementAbsorber != null)
      {
        mp_ElseStatementAbsorber.Dispose(2);
        mp_ElseStatementAbsorber = null;
      } // if
      bool bElse = rBuffer_.ReadBoolean();
      if (bElse)
      {
        mp_ElseStatementAbsorber = new C_StatementAbsorber(this);
        mp_ElseStatementAbsorber.SetStatement(rBuffer_);
        m_Childs.Add(mp_ElseStatementAbsorber);
      } // if
    } // DataFromBuffer

  } // class
} // namespace
