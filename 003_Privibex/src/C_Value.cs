/*
 * Value expression node whose parsing constructor records a too-many-parameters error on the
 * parser when the AST node has children, while GetFactory
 * ties the node to the value factory.
 */
using System;

using Antlr.Runtime.Tree;

using Privibex.Resources;

namespace Privibex
{
	[Serializable]
	class C_Value : C_Interpreter_Expression
	{
		public C_Value(E_TradingSystemType eKey_)
			: base(null, eKey_)
		{
		}

		internal C_Value(E_TradingSystemType eKey_, ITree ast_, C_IndicatorParser rParser_)
			: this(eKey_)
		{
			string strText = ast_.Text;

			if (ast_.ChildCount > 0)
			{
				ITree rFirstParameter = ast_.GetChild(0);

				// A call's parameters are the children of its name node. The message is formatted
				// with this node's Name, and the error is placed at the first parameter.
				string normErrText = string.Format(C_RM.GetString("IDS_TOO_MUCH_PARAMETER"), Name);
				rParser_.AddError(new S_LineCol(rFirstParameter), normErrText);
			}
		}

		public C_Value(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
			: base(info_, context_)
		{
		}

		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_ValueFactory.GetFactory();
		}
	}
}
