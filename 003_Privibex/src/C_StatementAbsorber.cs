/*
 * Holds the single statement under a parent item and keeps ownership consistent: replacing the
 * statement disposes the old one and registers this absorber on the new one.
 */
namespace Privibex
{
  sealed class C_StatementAbsorber : C_TradingSystemItemAbsorber
  {
    C_Interpreter_Statement mp_Statement;

    public C_StatementAbsorber(C_TradingSystemItem rTradingSystemItem_)
      : base(rTradingSystemItem_)
    {
      mp_Statement = null;
    } // constructor

    public override C_TradingSystemItem GetTradingSystemItem()
    {
      return mp_Statement;
    } // GetTradingSystemItem

    public override void SetTradingSystemItem(C_TradingSystemItem rTradingSystemItem_)
    {
      // darf nicht statt finden, denn es kann auch z.B. ein Compoundstatement sein
    }

    public C_Interpreter_Statement GetStatement()
    {
      return mp_Statement;
    } // GetStatement

    public void SetStatement(C_Interpreter_Statement pNewStatement_)
    {
      // The old statement is disposed at level 1 before the new one takes its place; null is
      // accepted and simply clears the slot.
      if (mp_Statement != null)
      {
        mp_Statement.Dispose(1);
      } // if
      mp_Statement = pNewStatement_;
      if (mp_Statement != null)
      {
        mp_Statement.SetTradingSystemItemAbsorber(this);
      } // if
    }

    public void SetStatement(I_SerializeRead rBuffer_)
    {
      // The new statement is read before the old one is disposed, so a failed read leaves the
      // current statement in place.
      C_Interpreter_Statement rStatement = (C_Interpreter_Statement)C_Interpreter_StatementFactory.GetNewStatement(rBuffer_);
      if (mp_Statement != null)
      {
        mp_Statement.Dispose(2);
      } // if
      mp_Statement = rStatement;
      if (mp_Statement != null)
      {
        mp_Statement.SetTradingSystemItemAbsorber(this);
        // Only this buffer path notifies the parent of the change, and only when a statement was
        // read and a parent exists.
        if (mp_ParentTradingSystemItem != null)
        {
          mp_ParentTradingSystemItem.SendTradingSystemItemChanged(null);
        } // if
      } // if
    } // SetStatement
  } // class
} // namespace
