/*
 * Keeps names of interpreter variables and functions in two independent stacks of scopes, one
 * dictionary per level, compared without regard to case. NewVariableLevel and NewFunctionLevel
 * push an empty level, and only variable levels can be popped. AddVariable and AddFunction write
 * into the top level only and report false on a name already present there. GetVariable and
 * GetFunction search from the newest level down, so an inner name shadows an outer one, and they
 * return null when no level holds the name. A level must be pushed before anything is added,
 * because Peek on an empty stack throws.
 */
using System;
using System.Collections.Generic;

namespace Privibex
{
  public sealed class C_FunctionAndVariableList
  {
    /// <summary>
    /// Each dictionary is one scope, and the top of the stack is the innermost scope; keys are
    /// upper-cased names.
    /// </summary>
    Stack<Dictionary<string, C_Interpreter_Variable>> m_VariableStackList;
    Stack<Dictionary<string, C_Interpreter_Function>> m_FunctionStackList;

    //---------------------------C_FunctionAndVariableList------------------------
    internal C_FunctionAndVariableList()
    {
      m_VariableStackList = new Stack<Dictionary<string, C_Interpreter_Variable>>();
      m_FunctionStackList = new Stack<Dictionary<string, C_Interpreter_Function>>();
    }//-----------------------------------------------------------------------------



    //---------------------------NewFunctionLevel---------------------------------
    internal void NewFunctionLevel()
    {
      m_FunctionStackList.Push(new Dictionary<string, C_Interpreter_Function>());
    }//-----------------------------------------------------------------------------



    //---------------------------NewVariableLevel---------------------------------
    internal void NewVariableLevel()
    {
      m_VariableStackList.Push(new Dictionary<string, C_Interpreter_Variable>());
    }//-----------------------------------------------------------------------------


    //---------------------------RemoveVariableLevel------------------------------
    internal void RemoveVariableLevel()
    {
      // Discards the innermost variable scope together with all of its variables; this throws if
      // no level has been pushed.
      m_VariableStackList.Pop();
    }//------------------------------------------------------------------------------


    //---------------------------AddVariable-----------------------------
    internal bool AddVariable(C_Interpreter_Variable pVariable_)
    {
      // Upper-casing makes names case-insensitive, for example "price" and "Price" both become the
      // key "PRICE".
      string LocalVariable = pVariable_.VariableName.ToUpper();
      
      // Duplicates are checked only in the top level, so a name that already exists in an outer
      // level may be added again and will shadow the outer one.
      if(m_VariableStackList.Peek().ContainsKey(LocalVariable) == true)
        return false;

      m_VariableStackList.Peek().Add(LocalVariable, pVariable_);
      return true;      
    }//-----------------------------------------------------------------------------



    //---------------------------AddFunction----------------------------------------
    internal bool AddFunction(C_Interpreter_Function pFunction_)
    {
      string LocalFunction = pFunction_.FunctionName.ToUpper();
      
      if(m_FunctionStackList.Peek().ContainsKey(LocalFunction) == true)
        return false;

      m_FunctionStackList.Peek().Add(LocalFunction, pFunction_);
      return true;      
    }//-----------------------------------------------------------------------------



    //---------------------------GetVariable--------------------------------------
    public C_Interpreter_Variable GetVariable(string rName_)
    {
      string LocalName = rName_.ToUpper();

      // Stack enumeration runs from top to bottom, so the innermost match wins; for example, with
      // "X" defined at the outer and the inner level, the inner variable is returned.
      foreach(Dictionary<string, C_Interpreter_Variable> TmpList in m_VariableStackList)
      {
        C_Interpreter_Variable TmpVariable;
        if(TmpList.TryGetValue(LocalName, out TmpVariable))
          return TmpVariable; 
      }
                 
      // Reached when no level holds the name, which is also the case when the stack is empty.
      return null;
    }//-----------------------------------------------------------------------------



    //---------------------------GetFunction-------------------------------------------------------
    public C_Interpreter_Function GetFunction(string rName_)
    {
      string LocalName = rName_.ToUpper();

      // Searched innermost level first, exactly like GetVariable.
      foreach(Dictionary<string, C_Interpreter_Function> TmpList in m_FunctionStackList)
      {
        C_Interpreter_Function TmpFunction;
        if(TmpList.TryGetValue(LocalName, out TmpFunction))
          return TmpFunction;      
      }
           
      return null;
    }//-----------------------------------------------------------------------------------------



  }//--------------
}
