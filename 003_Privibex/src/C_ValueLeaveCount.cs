/*
 * C_Value node tagged LeaveCount_Value; all three constructors just forward to C_Value.
 */
using System;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

namespace Privibex
{
	[Serializable()]
	internal sealed class C_ValueLeaveCount: C_Value, ISerializable
	{
		public C_ValueLeaveCount(): base(E_TradingSystemType.LeaveCount_Value)
		{
		}

		/// <summary>
		/// This class parses nothing itself; ast_ and rParser_ go straight to the base.
		/// </summary>
		internal C_ValueLeaveCount(ITree ast_, C_IndicatorParser rParser_): base(E_TradingSystemType.LeaveCount_Value, ast_, rParser_)
		{
		}

		// serialization
		public C_ValueLeaveCount(SerializationInfo info_, StreamingContext context_): base(info_, context_)
		{
		}
	}
}
