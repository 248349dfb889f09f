/*
 * A source position made of a line and a column, which can be serialized through ISerializable or
 * through the flat buffer format, where the line is written before the column. Columns taken from
 * ANTLR are shifted by one because CharPositionInLine counts from zero, so the first character is
 * column 1.
 */
using System;
using Privibex.Controls;
using Antlr.Runtime;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Antlr.Runtime.Tree;
using Privibex.Resources;

namespace Privibex
{
	[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
	[Serializable()]
	struct S_LineCol : I_LineCol, ISerializable
	{
		#region Construction//Destruction
		public S_LineCol(SerializationInfo info_, StreamingContext context_)
		{
			mi_Line = info_.GetInt32("mi_Line");
			mi_Col = info_.GetInt32("mi_Col");
		}
		public S_LineCol(int iLine_, int iCol_)
		{
			mi_Line = iLine_;
			mi_Col = iCol_;
		}
		public S_LineCol(RecognitionException rEx_)
		{
			mi_Line = rEx_.Line;
			mi_Col = rEx_.CharPositionInLine + 1;
		}
		public S_LineCol(ITree rAst_)
		{
			mi_Line = rAst_.Line;
			mi_Col = rAst_.CharPositionInLine + 1;
		}
		#endregion
		#region Serializing
		public void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			info_.AddValue("mi_Line", mi_Line);
			info_.AddValue("mi_Col", mi_Col);
		}
		#endregion
		#region Overrides
		public override string ToString()
		{
			return String.Format("({0:D}; {1:d})", mi_Line, mi_Col);
		}
		#endregion
		#region Public operational interface
		/// <summary>
		/// As a struct, this type is copied by value, so Set changes the stored position only when
		/// it is called on a field or local variable, not on a copy.
		/// </summary>
		public void Set(ITree ast_)
		{
			mi_Line = ast_.Line;
			mi_Col = ast_.CharPositionInLine + 1;
		}
		public void Set(int iLine_, int iCol_)
		{
			mi_Line = iLine_;
			mi_Col = iCol_;
		}
		public void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(mi_Line);
			rBuffer_.Write(mi_Col);
		}
		public void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			mi_Line = rBuffer_.ReadInt();
			mi_Col = rBuffer_.ReadInt();
		}
		#endregion
		#region I_LineCol Members

		public int GetLine()
		{
			return mi_Line;
		}

		public int GetCol()
		{
			return mi_Col;
		}

		#endregion
		#region Members
		public int mi_Line;
		public int mi_Col;
		#endregion
	}
}
