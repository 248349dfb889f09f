/*
 * Interpreter statement that assigns an expression to an identifier. It keeps the identifier, the
 * expression (held in a value absorber that is registered as a child) and the identifier's source
 * position. It can be built from a parse tree, from a buffer, or through .NET serialization. The
 * buffer layout is identifier, typed expression, then line and column, and DataFromBuffer reads
 * the fields back in exactly that order.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
/// <summary>
/// a statement: identifier := expression
/// </summary>
[Serializable()]
sealed class C_Interpreter_AssignmentStatement:C_Interpreter_Statement,System.Runtime.Serialization.ISerializable
{
    #region members

    string m_ID;

    C_ValueAbsorber m_Expression;

    S_LineCol m_LineCol;

    #endregion members
    #region constructors

    /// <summary>
    /// Makes sure the absorber exists and m_ID is not null before the buffer and parse-tree
    /// constructors fill the object in.
    /// </summary>
    private C_Interpreter_AssignmentStatement():base(E_TradingSystemType.Assignment_Statement)
    {
        m_ID = "";
        m_Expression = new C_ValueAbsorber(this);
        m_Childs.Add (m_Expression);
    }

    public C_Interpreter_AssignmentStatement(I_SerializeRead rBuffer_) : this()
    {
        DataFromBuffer(rBuffer_);
    }

    /// <summary>
    /// ast_ is ^(ASSIGNMENT ID expression)
    /// </summary>
    public C_Interpreter_AssignmentStatement(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_) : this()
    {
        // Child 0 is the identifier and child 1 is the expression. The stored position is the
        // identifier's, not that of the whole statement.
        Antlr.Runtime.Tree.ITree pID = ast_.GetChild(0);
        m_ID = pID.Text;
        m_LineCol.Set(pID);
        m_Expression.SetValue(C_ValueFactory.CreateExpressionFromAST(ast_.GetChild(1), rParser_),null);
    }

    #region ISerializable Members

    /// <summary>
    /// This constructor does not chain to the private one, so it creates and registers the absorber
    /// itself before setting the value.
    /// </summary>
    public C_Interpreter_AssignmentStatement(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_):base(info_,context_)
    {
        m_Expression = new C_ValueAbsorber(this);
        m_Childs.Add(m_Expression);

        m_ID = info_.GetString("m_ID");
        m_LineCol = (S_LineCol) info_.GetValue("m_LineCol", typeof(S_LineCol));
        // The key "m_Expression" must match the one written in GetObjectData.
        m_Expression.SetValue((C_Interpreter_Expression)C_Type.GetValue("m_Expression", info_),null);
    }

    public override void GetObjectData (System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
    {
        base.GetObjectData(info_, context_);

        info_.AddValue("m_ID", m_ID);
        info_.AddValue("m_LineCol", m_LineCol);
        C_Type.AddValue("m_Expression", m_Expression.GetValue(), info_);
    }
    #endregion

    #endregion constructors
    // methods of C_TradingSystemItem
    #region virtual functions

    /// <summary>
    /// Layout read by C_RuntimeAssignmentStatement: identifier, expression, line and column
    /// </summary>
    internal override void DataToBuffer(I_SerializeWrite rBuffer_)
    {
        rBuffer_.Write(m_ID);
        // The expression's type is written ahead of its data, so that C_ValueFactory.GetNewValue
        // can create the right expression class when reading it back.
        m_Expression.GetValue().TypeAndDataToBuffer(rBuffer_);
        m_LineCol.DataToBuffer(rBuffer_);
    }

    internal override void DataFromBuffer(I_SerializeRead rBuffer_)
    {
        m_ID = rBuffer_.ReadString();
        // Reads in the order DataToBuffer writes: identifier, expression, position.
        m_Expression.SetValue(C_ValueFactory.GetNewValue(rBuffer_),null);
        m_LineCol.DataFromBuffer(rBuffer_);
    }

    #endregion virtual functions
}
}//namespace eu
