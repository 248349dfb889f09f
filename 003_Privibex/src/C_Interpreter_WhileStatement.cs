/*
 * Represents a while loop in the interpreter as a condition value and a body statement, each held
 * in an absorber. Both absorbers are registered in m_Childs, condition first and statement second.
 * A node can be built from a parse tree, from the binary buffer, or through .NET serialization,
 * and each path sets up the two absorbers before filling them. DataToBuffer writes the condition
 * and then the statement, and DataFromBuffer reads them in that same order, so the two methods
 * must change together.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
[Serializable()]
sealed class C_Interpreter_WhileStatement:C_Interpreter_Statement,System.Runtime.Serialization.ISerializable
{
    #region members

    C_ValueAbsorber m_Condition;

    C_StatementAbsorber m_Statement; 

    #endregion members
    #region constructors

    /// <summary>
    /// Shared setup for the public constructors, which chain to it before filling the absorbers.
    /// The order of m_Childs is condition, then statement.
    /// </summary>
    private C_Interpreter_WhileStatement():base(E_TradingSystemType.While_Statement)
    {
        m_Statement = new C_StatementAbsorber(this);
        m_Condition = new C_ValueAbsorber(this);
        m_Childs.Add (m_Condition);
        m_Childs.Add (m_Statement);
    }

    public C_Interpreter_WhileStatement(I_SerializeRead rBuffer_) : this()
    {
        DataFromBuffer(rBuffer_);
    }

    /// <summary>
    /// Child 0 of the tree node is the condition, converted to a boolean value. Child 1 is the loop
    /// body.
    /// </summary>
    public C_Interpreter_WhileStatement(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_) : this()
    {
        m_Condition.SetValue(C_ValueFactory.CreateBoolFromAST(ast_.GetChild(0), rParser_, true),null);
        
        Antlr.Runtime.Tree.ITree pStatementNode = ast_.GetChild(1);
        
        m_Statement.SetStatement(C_Interpreter_Statement.CreateStaticFromAST(pStatementNode, rParser_));
        
        // A missing body, or a body node of token type 36, only records a warning and does not
        // stop parsing. The warning is placed at the while keyword, and the +1 turns ANTLR's
        // zero-based CharPositionInLine into a one-based column.
        if (pStatementNode == null || pStatementNode.Type == 36)
        {
            rParser_.AddWarning(new S_LineCol(ast_.Line, ast_.CharPositionInLine + 1), C_RM.GetString("IDS_STATEMENT_AFTER_WHILE_DO_MISSING"));
        }
    }

    #region ISerializable Members

    /// <summary>
    /// Konstruktor des Interface ISerializable.
    /// Wird beim Deserialisieren aufgerufen. 
    /// </summary>
    public C_Interpreter_WhileStatement(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_):base(info_,context_)
{
    // Repeats the absorber setup of the private constructor, because this constructor chains to
    // the base serialization constructor instead.
    m_Statement = new C_StatementAbsorber(this);
    m_Condition = new C_ValueAbsorber(this);
    m_Childs.Add(m_Condition);
    m_Childs.Add(m_Statement);

    // The keys "m_Statement" and "m_Condition" must match those written in GetObjectData below.
    m_Statement.SetStatement((C_Interpreter_Statement)C_Type.GetValue("m_Statement", info_));
    m_Condition.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_Condition", info_),null);

}
    /// <summary>
    /// GetObjectData-Funktion des Interface ISerializable. 
    /// Wird beim Serialisieren aufgerufen. 
    /// </summary>
    public override void GetObjectData (System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
    {
        base.GetObjectData(info_, context_);

        C_Type.AddValue("m_Statement", m_Statement.GetStatement(), info_);
        C_Type.AddValue("m_Condition", m_Condition.GetValue(), info_);
    }
    #endregion

    #endregion constructors
    #region public functions

    public C_Interpreter_Expression GetCondition()
    {
        return m_Condition.GetValue();
    }
    public C_Interpreter_Statement GetStatement()
    {
        return m_Statement.GetStatement();
    }

    #endregion public functions
    // methods of C_TradingSystemItem
    #region virtual functions

    internal override void DataToBuffer(I_SerializeWrite rBuffer_)
    {
   GetCondition().TypeAndDataToBuffer(rBuffer_);
   GetStatement().TypeAndDataToBuffer(rBuffer_);
    }
   
    /// <summary>
    /// The value factory reads the type tag and data that TypeAndDataToBuffer wrote for the
    /// condition. The statement absorber then reads the body from the rest of the buffer.
    /// </summary>
    internal override void DataFromBuffer(I_SerializeRead rBuffer_)
    {
        m_Condition.SetValue(C_ValueFactory.GetNewValue(rBuffer_),null);
        m_Statement.SetStatement(rBuffer_);
    }

    #endregion virtual functions
}   
}//namespace eu
