/*
 * Holds the one expression that fills a slot of a parent trading-system item. Each replacement
 * disposes the previous expression and links the new one back to this holder through
 * SetTradingSystemItemAbsorber; some paths also tell the parent that it changed.
 */
using Privibex.Resources;

namespace Privibex
{
	class C_ValueAbsorber : C_TradingSystemItemAbsorber
	{
		#region Construction/Destruction
		public C_ValueAbsorber(C_TradingSystemItem rParentTradingSystemItem_):
		base(rParentTradingSystemItem_)
		{
			mp_Value = null;
		}
		public C_ValueAbsorber(string TreePrefixID_, C_TradingSystemItem rParentTradingSystemItem_):
			base(TreePrefixID_, rParentTradingSystemItem_)
		{
			mp_Value = null;
		}
		public C_ValueAbsorber(C_TradingSystemItem rParentTradingSystemItem_, C_Interpreter_Expression pNewExpression_):
			base(rParentTradingSystemItem_)
		{
			mp_Value = pNewExpression_;
			// A null expression leaves the slot empty and links nothing back.
			if (mp_Value != null)
				mp_Value.SetTradingSystemItemAbsorber(this);
		}
		#endregion
		#region Inquiries
		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return mp_Value;
		}
		public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
		{
			mp_Value = rTradingSystemItem_ as C_Interpreter_Expression;
			mp_Value.SetTradingSystemItemAbsorber(this);
		}
		public virtual C_Interpreter_Expression GetValue()
		{
			return mp_Value;
		}
		#endregion
		#region Modification
		public void SetValue(C_Interpreter_Expression rNewExpression_, I_TradingSystemItemEditor pSender_)
		{
			SetValue(rNewExpression_);
			// The parent is told of the change only when the new value is not null and a parent
			// exists; the sender is passed on unchanged.
			if (mp_Value != null && mp_ParentTradingSystemItem != null)
				mp_ParentTradingSystemItem.SendTradingSystemItemChanged(pSender_);
		}
		public void SetValue(C_Interpreter_Expression rNewExpression_)
		{
			if (mp_Value != null)
				mp_Value.Dispose(1);
			mp_Value = rNewExpression_;
			if (mp_Value != null)
				mp_Value.SetTradingSystemItemAbsorber(this);
		}
		public void SetValue(I_SerializeRead rBuffer_)
		{
			// The new expression is read before the old one is disposed, so if reading throws, the
			// old value stays in place.
			C_Interpreter_Expression pNewExpression = C_ValueFactory.GetNewValue(rBuffer_);
			if (mp_Value != null)
				mp_Value.Dispose(2);
			mp_Value = pNewExpression;
			if (mp_Value != null)
			{
				mp_Value.SetTradingSystemItemAbsorber(this);
				if (mp_ParentTradingSystemItem != null)
					mp_ParentTradingSystemItem.SendTradingSystemItemChanged(null);
			}
		}
		#endregion
		#region Data
		protected C_Interpreter_Expression mp_Value;
		#endregion
	}
}
