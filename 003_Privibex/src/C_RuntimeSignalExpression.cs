/*
 * A custom signal item read from the buffer as name, procedure call and interpreter text, in that
 * order. GetValues runs the procedure call to get the signal's day indices. Link adds one check to
 * the base link: the called function must be a C_RuntimeSignal. Otherwise an error is built with
 * the call's position and ID, and the link fails.
 */
using System;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
public sealed class C_RuntimeSignalExpression:C_RuntimeItem
{
    #region members
    String m_InterpreterText;
    C_RuntimeProcedureCall m_ProcedureCall;

    #endregion members
    #region constructors

    public C_RuntimeSignalExpression(I_SerializeRead rBuffer_)
        : base(null,E_TradingSystemType.Custom_Signal)
    {
        m_Name = rBuffer_.ReadString();
        m_ProcedureCall = new C_RuntimeProcedureCall(rBuffer_);
        m_InterpreterText = rBuffer_.ReadString();

        m_Childs.Add(m_ProcedureCall);
    } 
    #endregion constructors
    #region public functions

    public C_IndexArray GetValues(C_IndicatorSource rIndicatorSource_)
    {
        return GetProcedureCall().GetSignalIndices(rIndicatorSource_);
    }

    public C_RuntimeProcedureCall GetProcedureCall()
    {
        return m_ProcedureCall;
    }

    #endregion public functions
    #region virtual functions

    /// <summary>
    /// Diese Funktion linkt das Signal.
    /// Liefert <code>false</code> wenn der linken fehlschlägt, <code>true</code> sonst.
    /// </summary>
    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
        // Unlike some other items, there is no early return for an item already linked, so the
        // base link and the signal check run again on every call.
        bool bLinkOK = base.Link(rFunctionAndVariableList_);

        if (bLinkOK==true)
        {
            if ((GetProcedureCall().GetFunction() is C_RuntimeSignal)==false)
            {
                S_LineCol lineCol = GetProcedureCall().GetLineCol();
                String strMessage = String.Format(C_RM.GetString("IDS_NO_SIGNAL"),GetProcedureCall().GetID()); 
                new C_Interpreter_Error(lineCol, strMessage, rFunctionAndVariableList_);
                bLinkOK = false;
            }
        }

        mb_LinkOK = bLinkOK;

        return mb_LinkOK;
    }


    #endregion virtual functions
}
}//namespace eu
