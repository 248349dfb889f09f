/*
 * A compound statement of the trading-system interpreter that owns a C_StatementList of child
 * statements. It can be built empty, from the program's own I_SerializeRead buffer, from an ANTLR
 * syntax tree, or through .NET ISerializable. Each path ends with the list's parent set to this
 * statement.
 */
using System;

namespace Privibex
{
  using Antlr.Runtime.Tree;
  using global::Privibex.Resources;
  
  [Serializable()]
  internal sealed class C_Interpreter_CompoundStatement : C_Interpreter_Statement, System.Runtime.Serialization.ISerializable
  {
    public C_Interpreter_CompoundStatement()
      :
      base(E_TradingSystemType.Compound_Statement)
    {
      // The list is created with this statement as its parent. The buffer and syntax-tree
      // constructors chain here first, so they always start from an empty list.
      m_TradingSystemItemList = new C_StatementList(this);
    }

    public C_Interpreter_CompoundStatement(I_SerializeRead rBuffer_)
      :
      this()
    {
      DataFromBuffer(rBuffer_);
    }

    public C_Interpreter_CompoundStatement(ITree ast_, C_IndicatorParser rParser_)
      :
      this()
    {
      if (ast_ == null)
        return;

      // Each syntax-tree child becomes a statement through CreateStaticFromAST and is appended in
      // source order. Children whose token type is 36 are skipped.
      for (int i = 0; i < ast_.ChildCount; ++i)
      {
        ITree child = ast_.GetChild(i);
        if (child.Type != 36)
          m_TradingSystemItemList.Append(C_Interpreter_Statement.CreateStaticFromAST(child, rParser_), 1);
      }
    }
    
    public C_Interpreter_CompoundStatement(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
      :
      base(info_, context_)
    {
      // The key "m_DragElementList" must match the one written in GetObjectData. After reading,
      // SetParent points the list back at this statement.
      m_TradingSystemItemList = (C_StatementList)info_.GetValue("m_DragElementList", typeof(C_StatementList));
      m_TradingSystemItemList.SetParent(this);
    }
    
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
    {
      base.GetObjectData(info_, context_);
      info_.AddValue("m_DragElementList", m_TradingSystemItemList);
    }

    internal override void DataToBuffer(I_SerializeWrite rBuffer_)
    {
      // The buffer format holds only the child list. The base part is not written here, and
      // DataFromBuffer reads the same list format back.
      m_TradingSystemItemList.ListToBuffer(rBuffer_);
    }
    
    internal override void DataFromBuffer(I_SerializeRead rBuffer_)
    {
      m_TradingSystemItemList.ListFromBuffer(rBuffer_);
    }

    internal override C_TradingSystemItemList GetTradingSystemItemList()
    {
      return m_TradingSystemItemList;
    }
    
    private C_StatementList m_TradingSystemItemList;
  }
}
