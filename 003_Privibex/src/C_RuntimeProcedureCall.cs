/*
 * Represents a call of a named user function with argument expressions held as children. Link must
 * run before any value getter, because it resolves the function by ID, checks argument count and
 * types, and creates the result variable. Each getter executes the call for the requested day,
 * which hands this call to the function and reads the result variable afterwards. The function
 * object's parameter, local and result variables are shared by every call of that function, so
 * nested calls save and restore them around execution.
 */
namespace Privibex
{
  using System;
  using System.Collections;
  using System.Text;

  using Microsoft.Win32;

  using Privibex.Resources;


  public sealed class C_RuntimeProcedureCall : C_RuntimeStatement
  {
    /// <summary>
    /// ID looked up in the function and variable list during Link.
    /// </summary>
    private string m_ID;

    /// <summary>
    /// A negative line makes an unresolved function throw instead of reporting an interpreter error
    /// at this position.
    /// </summary>
    private S_LineCol m_LineCol;

    /// <summary>
    /// Null until Link finds the function or SetFunction assigns one.
    /// </summary>
    private C_RuntimeFunction mp_Function;
    /// <summary>
    /// Created by a successful Link; the value getters read it after Execute, and GetResult exposes
    /// it.
    /// </summary>
    private C_RuntimeVariable mp_ReturnValue;

    /// <summary>
    /// A call built this way has no argument expressions, so Count is 0.
    /// </summary>
    internal C_RuntimeProcedureCall(string pID_, S_LineCol LineCol_)
      : base(E_TradingSystemType.Procedure_Call)
    {
      m_ID= pID_;
      m_LineCol= LineCol_;
    }

    /// <summary>
    /// Reads the ID, then an argument count followed by that many value expressions, then the
    /// source position; the writer must use the same order.
    /// </summary>
    public C_RuntimeProcedureCall( I_SerializeRead rBuffer_)
      : base(rBuffer_, E_TradingSystemType.Procedure_Call)
    {
      m_ID= rBuffer_.ReadString();
      
      int i_Count= rBuffer_.ReadInt();
      for (int i= 0; i<i_Count; i++)
      {
        m_Childs.Add(C_ValueFactory.GetNewValueRuntime(rBuffer_));
      }
      
      m_LineCol.DataFromBuffer(rBuffer_);
    }

    /// <summary>
    /// The arguments are exactly the children, so the indexer's cast requires every child to be a
    /// C_RuntimeExpression.
    /// </summary>
    public int Count 
    {
      get
      { 
        return m_Childs.Count;
      }
    }

    internal C_RuntimeExpression this[int iIndex_]
    {
      get
      {
        return (C_RuntimeExpression) m_Childs[iIndex_];
      }
    }

    public string GetID()
    {
      return m_ID;
    }

    public bool DoesFunctionExist()
    {
      return (mp_Function!=null);
    }

    /// <summary>
    /// Requires a resolved function; GetFunction returns null before Link has found one.
    /// </summary>
    public bool IsConstant()
    {
      return ((GetFunction().IsConstant()) && (AreParameterConst()));
    }

    public string GetVarName()
    {
      if (mp_Function != null)
      {
        return mp_Function.ReturnValue.GetVarName();
      }

      // An unresolved call has no result variable name.
      return "";
    }

    public E_VariableTyp GetVarTyp()
    {
      if (mp_Function==null)
      {
        // An unresolved call reports boolean as its type.
        return E_VariableTyp.BooleanTyp;
      }

      return mp_Function.ReturnType;
    }

    public bool GetBoolValue( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      // Each getter runs the whole call again for the given day before reading the result
      // variable.
      Execute(rIndicatorSource_, iDayIndex_);
      return mp_ReturnValue.GetBoolValue(rIndicatorSource_, iDayIndex_);
    }

    public int GetIntValue( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      Execute(rIndicatorSource_, iDayIndex_);
      return mp_ReturnValue.GetIntValue(rIndicatorSource_, iDayIndex_);
    }

    public double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      Execute(rIndicatorSource_, iDayIndex_);
      return mp_ReturnValue.GetDoubleValue(rIndicatorSource_, iDayIndex_);
    }

    public string GetStringValue(C_IndicatorSource rIndicatorSource_, int iDayIndex_)
    {
      Execute(rIndicatorSource_, iDayIndex_);
      // The day index only drives execution; the string itself is read without it.
      return mp_ReturnValue.GetStringValue();
    }

    public C_IndicatorValues GetIndicatorValues(C_IndicatorSource rIndicatorSource_)
    {
      // The series getters execute with day index 0 and return the whole series held by the result
      // variable.
      Execute(rIndicatorSource_, 0);
      return mp_ReturnValue.GetIndicatorValues();
    }

    public C_IndexArray GetSignalIndices(C_IndicatorSource rIndicatorSource_)
    {
      Execute(rIndicatorSource_, 0);
      return mp_ReturnValue.GetSignalIndices();
    }

    public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
    {
      // Unlike the filters, this Link has no already-linked short-circuit, so every call resolves
      // and checks again.
      mb_LinkOK= false;
      bool			b_Input= true;


      // Funktion holen
      mp_Function= rFunctionAndVariableList_.GetFunction(m_ID);
      if (mp_Function==null)
      {
        // A call whose line is, for example, -1 throws with an empty message instead of reporting
        // an error.
        if (m_LineCol.mi_Line>=0)
        {
          string s= string.Format(C_RM.GetString("IDS_FUNCTION_NOT_EXIST"), m_ID);
          new C_Interpreter_Error(m_LineCol, s, rFunctionAndVariableList_);
        }
        else
        {
          throw new Exception("");
        }
        return false;
      }

      // Anzahl der Parameter prÃ¼fen
      C_RuntimeVariableList vlParameter= mp_Function.Parameter;
      // A count mismatch ends linking before any argument is linked. Example: a function with 2
      // parameters called with 3 arguments reports one error and returns false.
      if (vlParameter.Count!=Count)
      {
        string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_COUNT"), mp_Function.Name);
        new C_Interpreter_Error(m_LineCol, s, rFunctionAndVariableList_);
        return false;
      }

      //Parameter auf Typ prÃ¼fen
      for (int i= 0; i<Count; i++)
      {
        // The argument's Link is evaluated before the &&, so every argument is linked and reports
        // its own errors even after an earlier one failed.
        b_Input= this[i].Link(rFunctionAndVariableList_) && b_Input;
        C_RuntimeVariable var= vlParameter[i];
        // Integer and real parameters accept any numeric argument; boolean parameters accept any
        // boolean type; indicator, signal and string parameters need an exact type match.
        switch (var.GetVarTyp())
        {
        case E_VariableTyp.BooleanTyp:
          if (!C_Interpreter_Expression.IsBooleanTyp(this[i].ReturnType))
          {
            string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_TYPE"), i+1, mp_Function.Name);
            new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
            b_Input= false;
          }
          break;

        case E_VariableTyp.IntegerTyp:
        case E_VariableTyp.RealTyp:
          if (!C_Interpreter_Expression.IsNumericTyp(this[i].ReturnType))
          {
            string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_TYPE"), i+1, mp_Function.Name);
            new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
            b_Input= false;
          }
          break;

        case E_VariableTyp.IndicatorTyp:
          if (this[i].ReturnType!=E_VariableTyp.IndicatorTyp)
          {
            string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_TYPE"), i+1, mp_Function.Name);
            new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
            b_Input= false;
          }
          break;

        case E_VariableTyp.SignalTyp:
          if (this[i].ReturnType!=E_VariableTyp.SignalTyp)
          {
            string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_TYPE"), i+1, mp_Function.Name);
            new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
            b_Input= false;
          }
          break;

        case E_VariableTyp.StringTyp:
          if (this[i].ReturnType!=E_VariableTyp.StringTyp)
          {
            string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_TYPE"), i+1, mp_Function.Name);
            new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
            b_Input= false;
          }
          break;

        default:
          // A parameter of any other type fails the link without a message.
          b_Input= false;
          break;
        }

        // A by-reference parameter needs an argument that reads a variable directly. That
        // variable's own type must also equal the argument's return type; any other kind of
        // expression is rejected.
        if (var.GetIsVar())
        {
          if (this[i] is C_RuntimeValueFromVariable)
          {
            C_RuntimeValueFromVariable rVar= (C_RuntimeValueFromVariable) this[i];

            if (rVar.GetVariable().GetVarTyp()!=this[i].ReturnType)
            {
              string s= string.Format(C_RM.GetString("IDS_WRONG_PARAMETER_TYPE"), i+1, mp_Function.Name);
              new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
              b_Input= false;
            }
          }
          else
          {
            string s= string.Format(C_RM.GetString("IDS_PARAMETER_NO_VARIABLE"), i+1, mp_Function.Name);
            new C_Interpreter_Error(this[i].GetLineCol(), s, (rFunctionAndVariableList_));
            b_Input= false;
          }
        }
      }

      if (b_Input)
      {
        // The result variable is named after the function and typed by its return type. It is
        // created only on success, so a failed link does not replace it.
        mp_ReturnValue= C_Interpreter_VariableFactory.GetNewInterpreter_VariableFromVariableTypeRuntime(mp_Function.Name, mp_Function.ReturnType);
      }
      mb_LinkOK=b_Input;
      // The early returns above for a missing function or a wrong count leave this flag unchanged.
      mb_IsLinked= true;
      return mb_LinkOK;
    }

    internal override bool IsLinkWithExternalRefsOK( C_RuntimeItemMap rItemsProccessed_)
    {
      // An item already recorded in the map is accepted at once.
      if (rItemsProccessed_.IsRuntimeItemInMap(this)) return true;

      C_RuntimeFunction Function= GetFunction();
      if (!base.IsLinkWithExternalRefsOK(rItemsProccessed_))
      {
        mb_LinkOK= false;
        return false;
      }

      for (int i= 0; i<Count; i++)
      {
        if (!this[i].IsLinkWithExternalRefsOK(rItemsProccessed_))
        {
          mb_LinkOK= false;
          return false;
        }
      }

      // After the call itself and all arguments pass, the called function's own body is checked
      // with the same map.
      return Function.IsLinkWithExternalRefsOK(rItemsProccessed_);
    }

    internal override void Execute( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      base.Execute(rIndicatorSource_, iDayIndex_);
      Stack VariableStack= null;

      try
      {
        // mi_Rekucursion counts active executions of the function. Example: the outer call raises
        // it to 1 and saves nothing; a nested call raises it to 2 and pushes the shared parameter,
        // local and result variables so it cannot overwrite the outer call's state.
        if ((++mp_Function.mi_Rekucursion)>1)
        {
          VariableStack= new Stack();
          mp_Function.Parameter.SaveContent(VariableStack);
          mp_Function.Variables.SaveContent(VariableStack);
          mp_Function.ReturnValue.SaveContent(VariableStack);
        }

        mp_Function.ExecuteFunction(rIndicatorSource_, iDayIndex_,this);
      }
      catch(Exception e)
      {
        if (VariableStack != null)
        {
          mp_Function.mi_Rekucursion--;
          VariableStack= null;
        }

        // Each level wraps the inner message with its own line, column and function name. A
        // failure deep in nested calls therefore reaches the top as a chain of call sites,
        // outermost first.
        string s_Error = String.Format(C_RM.GetString("IDS_LINE_COL_BY_CALL_FROM"), m_LineCol.mi_Line, m_LineCol.mi_Col, mp_Function.FunctionName);
        
        StringBuilder sb = new StringBuilder(s_Error);
        sb.Append(Environment.NewLine).Append(e.Message);

        throw new Exception(sb.ToString());
      }
      // The pops run in reverse order of the pushes, because a stack returns the last pushed
      // content first.
      mp_Function.mi_Rekucursion--;
      if (VariableStack!= null)
      {
        mp_Function.ReturnValue.RestoreContent(VariableStack);
        mp_Function.Variables.RestoreContent(VariableStack);
        mp_Function.Parameter.RestoreContent(VariableStack);
        VariableStack= null;
      }
    }

    private bool AreParameterConst()
    {
      for (int i= 0; i<Count; i++)
      {
        if (!this[i].IsConstant()) return false;
      }

      return true;
    }

    /// <summary>
    /// Copies each argument into the resolved function's matching parameter. A by-reference
    /// parameter is bound to the argument's variable. Other parameters receive a value for the
    /// given day, or the whole series for indicator and signal types. The casts rely on the
    /// by-reference checks made in Link.
    /// </summary>
    public void FillParameter( C_IndicatorSource rIndicatorSource_,int iDayIndex_)
    {
      C_RuntimeVariableList vlParameter= GetFunction().Parameter;

      for (int i= 0; i<Count; i++)
      {
        C_RuntimeVariable var= vlParameter[i];
        if (var.GetIsVar())                   // Variablenparameter
        {
          C_RuntimeValueFromVariable rVar= (C_RuntimeValueFromVariable) this[i];
          C_RuntimeVariableVar rParam= (C_RuntimeVariableVar) var;
          rParam.SetRefVar(rVar.GetVariable());
          continue;
        }

        switch (var.GetVarTyp())
        {
        case E_VariableTyp.BooleanTyp:
          var.SetBoolValue(rIndicatorSource_, this[i].GetBoolValue(rIndicatorSource_, iDayIndex_));
          break;
        case E_VariableTyp.IntegerTyp:
          var.SetIntValue(rIndicatorSource_, this[i].GetIntValue(rIndicatorSource_, iDayIndex_));
          break;
        case E_VariableTyp.RealTyp:
          var.SetDoubleValue(rIndicatorSource_, this[i].GetDoubleValue(rIndicatorSource_, iDayIndex_));
          break;
        case E_VariableTyp.IndicatorTyp:
          var.SetIndicatorValues(rIndicatorSource_, this[i].GetIndicatorValues(rIndicatorSource_));
          break;
        case E_VariableTyp.SignalTyp:
          var.SetSignalIndices(rIndicatorSource_, this[i].GetSignalIndices(rIndicatorSource_));
          break;
        case E_VariableTyp.StringTyp:
          var.SetStringValue(rIndicatorSource_, this[i].GetStringValue(rIndicatorSource_, iDayIndex_));
          break;
        default:
          // A parameter of any other type is left untouched.
          continue;
        }
      }
    }

    /// <summary>
    /// Binds a function without looking it up; the result variable is neither created nor replaced
    /// here.
    /// </summary>
    internal void SetFunction( C_RuntimeFunction pFunction_)
    {
      mp_Function= pFunction_;
    }
    internal C_RuntimeFunction GetFunction()
    {
      return mp_Function;
    }
    internal S_LineCol GetLineCol()
    {
      return m_LineCol;
    }
    public C_RuntimeVariable GetResult()
    {
      return mp_ReturnValue;
    }
    internal void SetID( string pID_, S_LineCol LineCol_)
    {
      m_ID= pID_;
      m_LineCol= LineCol_;
    }
  }
}
