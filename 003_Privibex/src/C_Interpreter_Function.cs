/*
 * Models a user-defined interpreter function as a parameter list, a local-variable list, a
 * compound-statement body and a return-value variable whose name serves as the function name.
 * Every constructor wraps the body in a const-type absorber and adds that absorber to the child
 * list. The ANTLR-tree, prebuilt-parts and buffer paths derive the item type (function, indicator
 * or signal) from the return type. CalcName composes the display signature from the parameters and
 * the return type. DataToBuffer and DataFromBuffer must keep the same field order, and the source
 * text travels separately through Get/SetInterpreterText.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;

using Privibex.Resources;

#endregion

namespace Privibex
{
    #region C_Interpreter_Function
    [Serializable]
    public class C_Interpreter_Function : C_TradingSystemItem, ISerializable
    {
        #region Fields
        /// <summary>
        /// Wraps m_Statements and is the only child this class adds. Every constructor creates it
        /// right after m_Statements is assigned, so a body swapped in later would not be seen
        /// through the child list.
        /// </summary>
        internal C_TradingSystemItemConstTypeAbsorber m_StatementAbsorber = null;
        internal C_Interpreter_CompoundStatement m_Statements;
        /// <summary>
        /// In the tree constructor this is filled from the leading token-type-30 children of the
        /// identifier node.
        /// </summary>
        internal C_Interpreter_VariableList m_Parameter;
        internal C_Interpreter_VariableList m_Variables;

        /// <summary>
        /// Source text as entered. It is serialized, and it falls back to an empty string when a
        /// .NET stream lacks it.
        /// </summary>
        protected String m_FunctionText = "";
        /// <summary>
        /// Its VariableName is what FunctionName returns. It is disposed in Dispose and replaced in
        /// DataFromBuffer.
        /// </summary>
        protected C_Interpreter_Variable mp_ReturnValue;

        /// <summary>
        /// Not serialized; most constructors set it to 0, and the deserialization constructor
        /// leaves it at the int default of 0.
        /// </summary>
        [NonSerialized]
        public int mi_Rekucursion;

        // Here we hold the window position and size for a function form (interpreter editor)
        [NonSerialized]
        internal C_WindowSizeAndPosition mp_FormSizeAndPosition = null;

        /// <summary>
        /// Not serialized, but the initializer also runs in the ISerializable constructor, so it
        /// starts true. When it is false, RegisterForResultChangesRecursiv does nothing.
        /// </summary>
        [NonSerialized]
        protected Boolean mb_RegisterForResultChangesRecursiv = true;

        #endregion

        #region Constructors
        /// <summary>
        /// Builds an empty function. The item type is taken from the caller as is, and the return
        /// variable comes from the factory with no name assigned here.
        /// </summary>
        public C_Interpreter_Function(E_TradingSystemType eFunctionType_, E_VariableTyp eReturnType_)
            : base(null, eFunctionType_)
        {
            m_Parameter = new C_Interpreter_VariableList();
            m_Variables = new C_Interpreter_VariableList();
            m_Statements = new C_Interpreter_CompoundStatement();
            m_StatementAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_Statements);

            mi_Rekucursion = 0;

            mp_ReturnValue = C_Interpreter_VariableFactory.GetNewInterpreter_VariableFromVariableType(eReturnType_);

            m_Childs.Add(m_StatementAbsorber);
        }

        /// <summary>
        /// Builds the function from a parse tree. Child 0 of ast_ carries the name, the parameters
        /// and the return type. The siblings that follow carry the variable blocks and then the
        /// body. m_Name is first set to the raw identifier so that the return variable gets it as
        /// its name, and CalcName later replaces m_Name with the full signature.
        /// </summary>
        internal C_Interpreter_Function(E_TradingSystemType eFunctionType_, ITree ast_, C_IndicatorParser rParser_)
            : base(null, eFunctionType_)
        {
            m_Parameter = new C_Interpreter_VariableList();
            m_Variables = new C_Interpreter_VariableList();

            // handle function declaration
            ITree identifierType = ast_.GetChild(0);
            m_Name = identifierType.Text;

            // handle return typ (following the function name)
            // and get the constant types first
            ITree returnTypeInterior = null;
            // Leading children with token type 30 each yield one parameter built from their child
            // 0. The first child of another type stays in returnTypeInterior. Example: children
            // [30, 30, R] give two parameters, and R is used as the return type node.
            for (int i = 0; i < identifierType.ChildCount; i++)
            {
                returnTypeInterior = identifierType.GetChild(i);

                if (returnTypeInterior.Type != 30)
                {
                    break;
                }

                C_Interpreter_Variable p = C_Interpreter_Variable.CreateStaticFromAST(returnTypeInterior.GetChild(0));

                m_Parameter.Append(p, 1);
            }

            // the last node in the list of const types is the return type node.
            mp_ReturnValue = C_Interpreter_Variable.Create(returnTypeInterior.Type, false, m_Name);

            // Overrides the eFunctionType_ handed to the base constructor, using the same mapping
            // as DragElemetTypeFromReturnValue: indicator and signal returns get their own item
            // types, and every other type becomes a plain function.
            switch (mp_ReturnValue.GetVarTyp())
            {
                case E_VariableTyp.BooleanTyp:
                case E_VariableTyp.IntegerTyp:
                case E_VariableTyp.RealTyp:
                case E_VariableTyp.StringTyp:
                    me_Type = E_TradingSystemType.Interpreter_Function;
                    break;

                case E_VariableTyp.IndicatorTyp:
                    me_Type = E_TradingSystemType.Interpreter_Indicator;
                    break;

                case E_VariableTyp.SignalTyp:
                    me_Type = E_TradingSystemType.Interpreter_Signal;
                    break;

                default:
                    me_Type = E_TradingSystemType.Interpreter_Function;
                    break;
            }

            // The variable node and type node are one level up in the AST.
            // The variable node can be 1 level up, because the variable level is followed
            // by the next level, which is the statement level (always included).
            returnTypeInterior = ast_.Parent.GetChild(identifierType.ChildIndex + 1);

            // Walks consecutive siblings with token type 29. From each one, the children at even
            // indices 0, 2, 4 and so on become local variables, and the odd-index children are
            // skipped. The first sibling of another type ends the loop and becomes the body.
            // Example: siblings [29, 29, B] read two variable blocks and build the body from B.
            for (;
                    returnTypeInterior.Type == 29;
                    returnTypeInterior = returnTypeInterior.Parent.GetChild(
                        returnTypeInterior.ChildIndex + 1))
            {
                for (int i = 0; i < returnTypeInterior.ChildCount; i = i + 2)
                {
                    ITree node = returnTypeInterior.GetChild(i);
                    C_Interpreter_Variable p = C_Interpreter_Variable.CreateStaticFromAST(node);

                    m_Variables.Append(p, 1);
                }
            }

            m_Statements = new C_Interpreter_CompoundStatement(returnTypeInterior, rParser_);
            m_StatementAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_Statements);

            mi_Rekucursion = 0;

            // Must run after the parameters and the return value exist, because both feed into the
            // signature.
            CalcName();

            m_Childs.Add(m_StatementAbsorber);
        }

        /// <summary>
        /// Stores the passed lists, body and return variable directly. The item type is computed
        /// statically before the base constructor runs, because no instance fields exist at that
        /// point.
        /// </summary>
        internal C_Interpreter_Function(C_Interpreter_VariableList rParameter_,
                                    C_Interpreter_VariableList rVariables_,
                                    C_Interpreter_Variable rReturnValue_,
                                    C_Interpreter_CompoundStatement rStatements_)
            : base(null, DragElemetTypeFromReturnValue(rReturnValue_))
        {
            m_Parameter = rParameter_;
            m_Variables = rVariables_;
            m_Statements = rStatements_;
            m_StatementAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_Statements);

            mi_Rekucursion = 0;

            mp_ReturnValue = rReturnValue_;

            m_Childs.Add(m_StatementAbsorber);

            CalcName();
        }

        /// <summary>
        /// Gives the return variable pName_ so that FunctionName returns it. Unlike the tree path,
        /// this constructor does not call CalcName.
        /// </summary>
        public C_Interpreter_Function(String pName_, E_TradingSystemType eFunctionType_, E_VariableTyp eReturnType_)
            : base(null, eFunctionType_)
        {
            m_Parameter = new C_Interpreter_VariableList();
            m_Variables = new C_Interpreter_VariableList();
            m_Statements = new C_Interpreter_CompoundStatement();
            m_StatementAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_Statements);
            
            mi_Rekucursion = 0;
            
            mp_ReturnValue = C_Interpreter_VariableFactory.GetNewInterpreter_VariableFromVariableType(eReturnType_);
            
            mp_ReturnValue.VariableName = pName_;

            m_Childs.Add(m_StatementAbsorber);
        }

        public C_Interpreter_Function(String pName_, E_VariableTyp eReturnType_)
            : this(pName_, E_TradingSystemType.Interpreter_Function, eReturnType_)
        {
        }

        /// <summary>
        /// Mirrors a runtime function by mapping each runtime parameter's item type to the matching
        /// interpreter variable class. String parameters become C_Interpreter_VariableChar, and Var
        /// parameters keep the runtime variable type. A parameter whose item type matches no case
        /// is skipped. m_Name is then copied from the runtime function.
        /// </summary>
        public C_Interpreter_Function(C_RuntimeFunction rFunction_)
            : this(rFunction_.FunctionName, rFunction_.RuntimeItemType, rFunction_.ReturnValue.GetVarTyp())
        {
            for (Int32 iIndex = 0; iIndex < rFunction_.Parameter.Count; iIndex++)
            {
                C_RuntimeVariable runtimeVariable = rFunction_.Parameter[iIndex];

                switch (runtimeVariable.RuntimeItemType)
                {
                    case E_TradingSystemType.Variable_Boolean:
                        m_Parameter.Add(new C_Interpreter_VariableBool(runtimeVariable.GetVarName()));
                        break;

                    case E_TradingSystemType.Variable_Integer:
                        m_Parameter.Add(new C_Interpreter_VariableInt(runtimeVariable.GetVarName()));
                        break;

                    case E_TradingSystemType.Variable_Real:
                        m_Parameter.Add(new C_Interpreter_VariableReal(runtimeVariable.GetVarName()));
                        break;

                    case E_TradingSystemType.Variable_Indicator:
                        m_Parameter.Add(new C_Interpreter_VariableIndicator(runtimeVariable.GetVarName()));
                        break;

                    case E_TradingSystemType.Variable_Signal:
                        m_Parameter.Add(new C_Interpreter_VariableSignal(runtimeVariable.GetVarName()));
                        break;

                    case E_TradingSystemType.Variable_String:
                        m_Parameter.Add(new C_Interpreter_VariableChar(runtimeVariable.GetVarName()));
                        break;

                    case E_TradingSystemType.Variable_Var:
                        m_Parameter.Add(new C_Interpreter_VariableVar(runtimeVariable.GetVarTyp(), runtimeVariable.GetVarName()));
                        break;
                }
            }

            m_Name = rFunction_.Name;
        }

        #region Serialization

        /// <summary>
        /// Restores the fields under the keys written by GetObjectData. Any exception while reading
        /// the source text yields an empty text, so streams without that entry still load. The
        /// absorber is not serialized and is rebuilt from the restored body.
        /// </summary>
        public C_Interpreter_Function(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
            m_Parameter = (C_Interpreter_VariableList)info_.GetValue("m_Parameter", typeof(C_Interpreter_VariableList));
            m_Variables = (C_Interpreter_VariableList)info_.GetValue("m_Variables", typeof(C_Interpreter_VariableList));
            m_Statements = (C_Interpreter_CompoundStatement)info_.GetValue("m_Statements", typeof(C_Interpreter_CompoundStatement));
            mp_ReturnValue = (C_Interpreter_Variable)C_Type.GetValue("mp_ReturnValue", info_);

            try
            {
                m_FunctionText = info_.GetString("m_FunctionText");
            }
            catch (Exception)
            {
                m_FunctionText = "";
            }

            m_StatementAbsorber = new C_TradingSystemItemConstTypeAbsorber(m_Statements);
            m_Childs.Add(m_StatementAbsorber);
        }

        #region ISerializable

        public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
        {
            base.GetObjectData(info_, context_);

            info_.AddValue("m_Parameter", m_Parameter);
            info_.AddValue("m_Variables", m_Variables);
            info_.AddValue("m_Statements", m_Statements);
            // Written through the C_Type helper, which pairs with C_Type.GetValue in the
            // deserialization constructor.
            C_Type.AddValue("mp_ReturnValue", mp_ReturnValue, info_);
            info_.AddValue("m_FunctionText", m_FunctionText);
        }

        #endregion

        #region Serialization

        #region Reading

        /// <summary>
        /// Writes name, text, parameters, variables, body and then the return value. DataFromBuffer
        /// reads in exactly this order. The return value is written together with its type so that
        /// the reader can create the matching variable class.
        /// </summary>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            rBuffer_.Write(m_Name);
            rBuffer_.Write(m_FunctionText);
            
            m_Parameter.DataToBuffer(rBuffer_);
            m_Variables.DataToBuffer(rBuffer_);
            
            m_Statements.DataToBuffer(rBuffer_);
            mp_ReturnValue.TypeAndDataToBuffer(rBuffer_);
        }

        /// <summary>
        /// Fills the existing lists and body in place and keeps the absorber. The old return
        /// variable is disposed and replaced by one created from the buffer, and the item type is
        /// then re-derived from the new return type.
        /// </summary>
        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            m_Name = rBuffer_.ReadString();
            m_FunctionText = rBuffer_.ReadString();

            m_Parameter.DataFromBuffer(rBuffer_);
            m_Variables.DataFromBuffer(rBuffer_);

            m_Statements.DataFromBuffer(rBuffer_);

            if (mp_ReturnValue != null)
            {
                mp_ReturnValue.Dispose(2);
            }

            mp_ReturnValue = C_Interpreter_VariableFactory.GetNewInterpreter_Variable(rBuffer_);

            switch (mp_ReturnValue.GetVarTyp())
            {
                case E_VariableTyp.SignalTyp:
                    me_Type = E_TradingSystemType.Interpreter_Signal;
                    break;
                case E_VariableTyp.IndicatorTyp:
                    me_Type = E_TradingSystemType.Interpreter_Indicator;
                    break;
                default:
                    me_Type = E_TradingSystemType.Interpreter_Function;
                    break;
            }
        }
        #endregion
        #endregion

        #endregion

        #endregion

        #region  Methods

        /// <summary>
        /// The return value is disposed one level deeper than the level this item receives.
        /// </summary>
        internal override void Dispose(int iLevel_)
        {
            base.Dispose(iLevel_);
            mp_ReturnValue.Dispose(iLevel_ + 1);
        }

        /// <summary>
        /// Static so that it can run inside a constructor's base call. Only indicator and signal
        /// return types yield a non-function item type, and every other value, including the listed
        /// special types, yields Interpreter_Function.
        /// </summary>
        internal static E_TradingSystemType DragElemetTypeFromReturnValue(C_Interpreter_Variable rReturnValue_)
        {
            switch (rReturnValue_.GetVarTyp())
            {
                case E_VariableTyp.BooleanTyp:
                case E_VariableTyp.IntegerTyp:
                case E_VariableTyp.RealTyp:
                case E_VariableTyp.StringTyp:
                    {
                        return E_TradingSystemType.Interpreter_Function;
                    }
                case E_VariableTyp.IndicatorTyp:
                    {
                        return E_TradingSystemType.Interpreter_Indicator;
                    }
                case E_VariableTyp.SignalTyp:
                    {
                        return E_TradingSystemType.Interpreter_Signal;
                    }
                case E_VariableTyp.NoTyp:
                case E_VariableTyp.VariableTyp:
                case E_VariableTyp.VarTyp:
                case E_VariableTyp.InterpreterTyp:
                case E_VariableTyp.ConstTyp:
                default:
                    {
                        return E_TradingSystemType.Interpreter_Function;
                    }
            }
        }

        /// <summary>
        /// A plain function accepts any return type except indicator and signal. Indicator and
        /// signal items accept only their own return type, and any other item type fails.
        /// </summary>
        private static Boolean CheckReturnAndFunctionType(E_TradingSystemType eFunctionType_, E_VariableTyp eReturnType_)
        {
            switch (eFunctionType_)
            {
                case E_TradingSystemType.Interpreter_Function:
                    {
                        return (!(eReturnType_ == E_VariableTyp.IndicatorTyp ||
                                 eReturnType_ == E_VariableTyp.SignalTyp));
                    }
                case E_TradingSystemType.Interpreter_Indicator:
                    {
                        return eReturnType_ == E_VariableTyp.IndicatorTyp;
                    }
                case E_TradingSystemType.Interpreter_Signal:
                    {
                        return eReturnType_ == E_VariableTyp.SignalTyp;
                    }
                default:
                    {
                        return false;
                    }
             }
        }

        #region internal

        /// <summary>
        /// Forwards to the first properties form in m_Editors whose item is this very instance,
        /// compared by reference. If no form matches, nothing happens.
        /// </summary>
        internal void GotoLineCol(S_LineCol LineCol_)
        {
            for (Int32 iIndex = 0; iIndex < m_Editors.Count; iIndex++)
            {
                if (m_Editors[iIndex] is C_InterpreterItemPropertiesForm &&
                    ReferenceEquals(((C_InterpreterItemPropertiesForm)m_Editors[iIndex]).GetTradingSystemItemPtr(), this))
                {
                    ((C_InterpreterItemPropertiesForm)m_Editors[iIndex]).GotoLineCol(LineCol_);
                    return;
                }
            }
        }

        internal C_Interpreter_VariableList GetVariables()
        {
            return m_Variables;
        }

        #endregion

        #endregion

        #region Properties

        #region ITradingSystemItem Members
        /// <summary>
        /// Read from the return variable, not from m_Name, which holds the display signature.
        /// </summary>
        public String FunctionName {
            get {
                return mp_ReturnValue.VariableName;
            }
        }

        #region internal

        /// <summary>
        /// Builds a sample call with one placeholder argument per parameter type; unknown types get
        /// "0". Example: an integer and a real parameter give "Name (0, 0.0)", and no parameters
        /// give "Name ()".
        /// </summary>
        public String GetSelectionText()
        {
            StringBuilder sText = new StringBuilder(FunctionName);

            sText.Append(" (");

            for (Int32 iIndex = 0; iIndex < m_Parameter.Count; iIndex++)
            {
                C_Interpreter_Variable rVar = m_Parameter[iIndex];

                switch (rVar.GetVarTyp())
                {
                    case E_VariableTyp.BooleanTyp:
                        sText.Append("true");
                        break;

                    case E_VariableTyp.IntegerTyp:
                        sText.Append("0");
                        break;

                    case E_VariableTyp.RealTyp:
                        sText.Append("0.0");
                        break;

                    case E_VariableTyp.IndicatorTyp:
                        sText.Append("Close ()");
                        break;

                    case E_VariableTyp.SignalTyp:
                        sText.Append("RelHigh (Close (), 5)");
                        break;

                    case E_VariableTyp.StringTyp:
                        sText.Append("'abc'");
                        break;

                    default:
                        sText.Append("0");
                        break;
                }

                if (iIndex < m_Parameter.Count - 1)
                {
                    sText.Append(", ");
                }
            }

            sText.Append(")");
            return (sText.ToString());
        }

        #region Access to C_InterpreterExpression

        internal C_Interpreter_CompoundStatement GetStatement()
        {
            return m_Statements;
        }

        #endregion

        #region Interpreter members
        internal override String GetInterpreterText()
        {
            return m_FunctionText;
        }

        /// <summary>
        /// Stores the text only; unlike C_Signal, m_Name is left unchanged.
        /// </summary>
        internal override void SetInterpreterText(String rText_)
        {
            m_FunctionText = rText_;
        }

        #endregion
        #endregion
        #endregion
        #endregion
        #region function calls

        internal override void Properties(C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
        {
            C_Interpreter_FunctionPropertiesDlg.PropertiesDlg(this, pParent_, eTradingSystemItemEditorFunction_);            
        }

        #region internal

        /// <summary>
        /// Returns the first attached editor of this dialog type, or null if none is attached.
        /// </summary>
        internal C_Interpreter_FunctionPropertiesDlg GetInterpreter_FunctionPropertiesDlg()
        {
            foreach (I_TradingSystemItemEditor tsie in EditorEnumerator)
            {
                C_Interpreter_FunctionPropertiesDlg p;
                if ((p = tsie as C_Interpreter_FunctionPropertiesDlg) != null)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first attached editor of the form type, or null if none is attached.
        /// </summary>
        internal C_InterpreterItemPropertiesForm GetEditor()
        {
            foreach (I_TradingSystemItemEditor tsie in EditorEnumerator)
            {
                C_InterpreterItemPropertiesForm p;
                if ((p = tsie as C_InterpreterItemPropertiesForm) != null)
                {
                    return p;
                }
            }

            return null;
        }        
        #endregion

        #endregion

        internal override C_TradingSystemItemFactory GetFactory()
        {
            return C_Interpreter_FunctionFactory.GetFactory();
        }

        #region other members
        
        /// <summary>
        /// Builds "Name (p1 : T1; var p2 : T2) : R", where each type text comes from GetTypeString.
        /// "var " is added only for parameters of item type Variable_Var, parameters are separated
        /// by "; ", and an empty list gives "Name () : R".
        /// </summary>
        protected void CalcName()
        {
            StringBuilder sName = new StringBuilder(FunctionName);
            sName.Append(" (");
            for (int iIndex = 0; iIndex < m_Parameter.Count; iIndex++)
            {
                C_Interpreter_Variable rVar = m_Parameter[iIndex];
                if (rVar.GetTradingSystemItemType() == E_TradingSystemType.Variable_Var)
                {
                    sName.Append("var ");
                }

                sName.Append(rVar.VariableName).Append(" : ");
                sName.Append(rVar.GetTypeString());

                if (iIndex < m_Parameter.Count - 1)
                {
                    sName.Append("; ");
                }
            }
            sName.Append(") : ");
            sName.Append(mp_ReturnValue.GetTypeString());
            
            m_Name = sName.ToString();
        }

        /// <summary>
        /// The result is whatever AddFunction reports for this function.
        /// </summary>
        internal bool LinkNamesAndParameter(C_FunctionAndVariableList rFunctionAndVariableList_)
        {
            return rFunctionAndVariableList_.AddFunction(this);
        }

        #endregion
        /// <summary>
        /// When enabled, it always asks the base to register children, whatever bRegisterChilds_
        /// says.
        /// </summary>
        internal override void RegisterForResultChangesRecursiv(I_TradingSystemItemEditor pEditor_, C_FunctionAndVariableList rFunctionAndVariableList_, bool bRegisterChilds_)
        {
            if (mb_RegisterForResultChangesRecursiv)
            {
                base.RegisterForResultChangesRecursiv(pEditor_, rFunctionAndVariableList_, true); 
            }
        }

        #region Overrides of C_TradingSystemItem
        /// <summary>
        /// Returns null rather than a list.
        /// </summary>
        internal override List<C_TradingSystemItemAbsorber> GetChildList()
        {
            return null;
        }

        #endregion
    }
    #endregion
}
