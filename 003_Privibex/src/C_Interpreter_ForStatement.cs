/*
 * Holds a parsed for-loop statement: a counter name, start and end numeric expressions, a
 * direction flag and a body statement. The two expressions and the body sit in absorber children
 * registered in m_Childs, and callers read them back through the getters. An instance is built
 * from an ANTLR subtree whose five children are read in order, or it is restored from a binary
 * buffer or from .NET SerializationInfo. Each of the two serialization formats has a writer and a
 * reader that must stay in step field by field.
 */
using System;
using System.Runtime.Serialization;

using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// a statement: for expression to expression do statement
	/// </summary>
	[Serializable()]
	internal sealed class C_Interpreter_ForStatement : C_Interpreter_Statement, ISerializable
	{
		//////////////////////////////////////////////////////////////////////////////
		// members
		//////////////////////////////////////////////////////////////////////////////
		private string                  m_ID;
		/// <summary>
		/// Absorber holding the start expression; constructors create it once, and later code swaps
		/// its content through SetValue.
		/// </summary>
		private C_ValueAbsorber         m_InitialExpression;
		private C_ValueAbsorber         m_FinalExpression;
		private C_StatementAbsorber     m_Statement;
		/// <summary>
		/// Direction flag set from the third AST child; it stays true when that child's type
		/// matches neither tested value.
		/// </summary>
		private bool                    mb_TO;
		
		/// <summary>first line and col used in the parser, for debugging purposes</summary>
		private S_LineCol               m_LineCol;

		#region construction / destruction

		/// <summary>
		/// constructor
		/// </summary>
		private C_Interpreter_ForStatement() : 
			base(E_TradingSystemType.For_Statement)
		{
			// The absorbers are created before any setter runs, because every construction path
			// fills them afterwards.
			m_InitialExpression = new C_ValueAbsorber(this);
			m_FinalExpression = new C_ValueAbsorber(this);
			m_Statement = new C_StatementAbsorber(this);
			mb_TO = true;
			// Children are registered in the order start, end, body, so code walking m_Childs
			// meets them in this order.
			m_Childs.Add(m_InitialExpression);
			m_Childs.Add(m_FinalExpression);
			m_Childs.Add(m_Statement);
		}

		/// <summary>
		/// deserialization constructor
		/// </summary>
		public C_Interpreter_ForStatement(I_SerializeRead rBuffer_) : this()
		{
			// this() has already created and registered the absorbers, so DataFromBuffer only has
			// to fill them.
			DataFromBuffer(rBuffer_);
		}

		/// <summary>
		/// constructor
		/// <para> <b>for</b> counter <b>=</b> this <b>to|downto</b> this <b>do</b> statements <b>done</b></para>
		/// </summary>
		public C_Interpreter_ForStatement(ITree ast_, C_IndicatorParser rParser_) : this()
		{
			// AST child layout: 0 counter name, 1 start expression, 2 direction token, 3 end
			// expression, 4 body.
			ITree rAST = ast_.GetChild(0);
			m_ID = rAST.Text;
			// Records the position of the counter token, kept for debugging messages.
			m_LineCol.Set(rAST);

			rAST = ast_.GetChild(1);
			m_InitialExpression.SetValue(C_ValueFactory.CreateNumericFromAST(rAST, rParser_, true), null);

			rAST = ast_.GetChild(2);
			// Type 24 sets the flag true and 26 sets it false; any other type keeps the true set
			// by the private constructor.
			switch (rAST.Type)
			{
				case(24) :
					mb_TO = true;
				break;
				case(26) :
					mb_TO = false;
				break;
			}

			rAST = ast_.GetChild(3);
			m_FinalExpression.SetValue(C_ValueFactory.CreateNumericFromAST(rAST, rParser_, true), null);

			rAST = ast_.GetChild(4);
			m_Statement.SetStatement(C_Interpreter_Statement.CreateStaticFromAST(rAST, rParser_));
			// A missing body, or one of type 36, only adds a warning. The position is the for
			// node's line, with the column shifted by one; for example, CharPositionInLine 4 is
			// reported as column 5.
			if (rAST == null || rAST.Type == 36)
				rParser_.AddWarning(new S_LineCol( ast_.Line, ast_.CharPositionInLine+1), C_RM.GetString("IDS_STATEMENT_AFTER_FOR_DO_MISSING"));
		}

		/// <summary>
		/// constructor for serialization
		/// </summary>
		/// <param name="info">SerializationInfo to de-serialize from</param>
		/// <param name="context">StreamingContext (ignored)</param>
		public C_Interpreter_ForStatement(SerializationInfo info_, StreamingContext context_) : 
                                      base(info_, context_)
		{
			// This constructor chains to the base serialization constructor rather than this(), so
			// it repeats the absorber setup and child registration itself.
			m_InitialExpression = new C_ValueAbsorber(this);
			m_FinalExpression = new C_ValueAbsorber(this);
			m_Statement = new C_StatementAbsorber(this);
			mb_TO = true;
			m_Childs.Add(m_InitialExpression);
			m_Childs.Add(m_FinalExpression);
			m_Childs.Add(m_Statement);

			// These keys must match the ones written by GetObjectData, or the lookup fails.
			m_LineCol						= (S_LineCol)					info_.GetValue("m_LineCol"					, typeof(S_LineCol));
			m_ID							= info_.GetString("m_ID");
			mb_TO							= info_.GetBoolean("mb_TO");

			// Restored objects are cast back to interpreter types; an entry of another type throws
			// InvalidCastException.
			m_InitialExpression.SetValue((C_Interpreter_Expression) (C_Type.GetValue("m_InitialExpression", info_)), null);
			m_FinalExpression.SetValue((C_Interpreter_Expression) (C_Type.GetValue("m_FinalExpression", info_)), null);
			m_Statement.SetStatement((C_Interpreter_Statement) (C_Type.GetValue("m_Statement", info_)));
		}

		#endregion construction / destruction

		#region ISerializable implementation

		/// <summary>
		/// function to retrieve the serializing object's data
		/// </summary>
		/// <param name="info">SerializationInfo to be filled</param>
		/// <param name="context">StreamingContext (ignored)</param>
		override public void GetObjectData(SerializationInfo info_, StreamingContext context_) 
		{
			// Base data is added first; the keys below must differ from the base's keys, since
			// SerializationInfo rejects a duplicate name.
			base.GetObjectData(info_, context_);

			info_.AddValue("m_LineCol"						                                , m_LineCol						);
			info_.AddValue("m_ID"							                                , m_ID							);
			info_.AddValue("mb_TO"							                                , mb_TO							);

			C_Type.AddValue("m_InitialExpression"                                           , m_InitialExpression.GetValue(), info_);
			C_Type.AddValue("m_FinalExpression"	                                            , m_FinalExpression.GetValue()	 , info_);
			C_Type.AddValue("m_Statement"			                                        , m_Statement.GetStatement(), info_);
		}

		#endregion ISerializable implementation

		/// <summary>get the contained for expression</summary>
		public C_Interpreter_Expression  GetInitialExpression() { return m_InitialExpression.GetValue(); }
		/// <summary>get the contained for expression</summary>
		public C_Interpreter_Expression GetFinalExpression() { return m_FinalExpression.GetValue(); }
		/// <summary>get the contained statements</summary>
		public C_Interpreter_Statement GetStatement() { return m_Statement.GetStatement(); }

		#region serialization

		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			// Write order is name, position, start, flag, end, body; DataFromBuffer reads in
			// exactly this order, so the two methods must change together.
			rBuffer_.Write(m_ID);
			m_LineCol.DataToBuffer(rBuffer_);
			// Expressions go through TypeAndDataToBuffer and are read back with
			// C_ValueFactory.GetNewValue, the matching factory call.
			GetInitialExpression().TypeAndDataToBuffer(rBuffer_);
			rBuffer_.Write(mb_TO);
			GetFinalExpression().TypeAndDataToBuffer(rBuffer_);
			GetStatement().TypeAndDataToBuffer(rBuffer_);
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			// Reads in the order DataToBuffer writes; swapping any step would misread every later
			// field.
			m_ID = rBuffer_.ReadString();
			m_LineCol.DataFromBuffer(rBuffer_);
			m_InitialExpression.SetValue(C_ValueFactory.GetNewValue(rBuffer_), null);
			mb_TO = rBuffer_.ReadBoolean();
			m_FinalExpression.SetValue(C_ValueFactory.GetNewValue(rBuffer_), null);
			// The absorber rebuilds the body directly from the buffer.
			m_Statement.SetStatement(rBuffer_);
		}

		#endregion serialization
	}
}
