using Privibex.Resources;

namespace Privibex
{
	sealed class C_ExpressionAbsorber : C_TradingSystemItemAbsorber
	{
		#region Construction/Destruction
		public C_ExpressionAbsorber(C_TradingSystemItem rParentTradingSystemItem_):
		base(rParentTradingSystemItem_)
		{
			mp_Expression = null;
		}
		public C_ExpressionAbsorber(C_TradingSystemItem rParentTradingSystemItem_, C_Interpreter_Expression pNewExpression_):
			base(rParentTradingSystemItem_)
		{
			mp_Expression = pNewExpression_;
			if (mp_Expression != null)
				mp_Expression.SetTradingSystemItemAbsorber(this);
		}
		#endregion
		#region Inquiries
		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return mp_Expression;
		}
		public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
		{
			mp_Expression = rTradingSystemItem_ as C_Interpreter_Expression;
			mp_Expression.SetTradingSystemItemAbsorber(this);
		}
		public C_Interpreter_Expression GetExpression()
		{
			return mp_Expression;
		}
		#endregion
		#region Modification
		public void SetExpression(C_Interpreter_Expression rNewExpression_)
		{
			if (mp_Expression != null)
				mp_Expression.Dispose(1);
			mp_Expression = rNewExpression_;
			if (mp_Expression != null)
				mp_Expression.SetTradingSystemItemAbsorber(this);
		}
		public void SetExpression(I_SerializeRead rBuffer_)
		{
			C_Interpreter_Expression pNewExpression = C_ValueFactory.GetNewValue(rBuffer_);
			if (mp_Expression != null)
				mp_Expression.Dispose(2);
			mp_Expression = pNewExpression;
			if (mp_Expression != null)
			{
				mp_Expression.SetTradingSystemItemAbsorber(this);
				if (mp_ParentTradingSystemItem != null)
					mp_ParentTradingSystemItem.SendTradingSystemItemChanged(null);
			}
		}
		#endregion
		#region Data
		private C_Interpreter_Expression mp_Expression;
		#endregion
	}
}
