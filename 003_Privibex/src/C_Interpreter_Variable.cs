/*
 * Abstract base for typed interpreter variables. Each one holds a variable name and an
 * E_VariableTyp, and its display name m_Name has the form "name : type". SetVarTyp maps the value
 * type onto the item's E_TradingSystemType, except for items of kind Variable_Var. State is copied
 * through a buffer format (display name, variable name, type int), which the copy constructor and
 * Drop both use, and also through .NET serialization. Static helpers build concrete variables from
 * parse-tree token types and order variables by name without regard to case, then by type.
 */
using System;
using System.Runtime.Serialization;

using Privibex.Controls;
using System.Windows.Forms;

namespace Privibex
{
	[Serializable()]
public abstract class C_Interpreter_Variable : C_TradingSystemItem, ISerializable
	{
		/// <summary>
		/// Token type numbers from the parse tree. CreateStaticFromAST and Create match node types
		/// against these values.
		/// </summary>
		private const int c_iTokenVar = 4;
		private const int c_iTokenInteger = 5;
		private const int c_iTokenBoolean = 6;
		private const int c_iTokenReal = 7;
		private const int c_iTokenIndicator = 8;
		private const int c_iTokenSignal = 9;
		private const int c_iTokenChar = 10;

		protected string m_VarName;
		protected E_VariableTyp me_VarTyp;

		protected C_Interpreter_Variable(E_TradingSystemType eInterpreterVariableType_,E_VariableTyp eVariableTyp_)
			: base(null,eInterpreterVariableType_ )
		{
			me_VarTyp  = eVariableTyp_;
			m_VarName = "";
		}
		/// <summary>
		/// Builds the display name at once. For example, name "x" with IntegerTyp gives m_Name "x :
		/// integer".
		/// </summary>
		protected C_Interpreter_Variable(string pVarName_,E_TradingSystemType eInterpreterVariableType_, E_VariableTyp eVariableTyp_)
			:base(null,eInterpreterVariableType_)
		{
			me_VarTyp = eVariableTyp_;
			m_VarName = pVarName_;
			m_Name =  pVarName_ + " : " + GetTypeString();
		}

		#region ISerializable implementation
		/// <summary>
		/// Restores the type through SetVarTyp, so the item kind is updated as well as me_VarTyp.
		/// </summary>
		public C_Interpreter_Variable(SerializationInfo info_, StreamingContext context_) 
			: base (info_, context_) 
		{
			SetVarTyp((E_VariableTyp )info_.GetInt32("me_VarTyp"));
			m_VarName  = info_.GetString("m_VarName");
		}
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData (info_, context_);
			info_.AddValue("me_VarTyp", (int )me_VarTyp);
			info_.AddValue("m_VarName", m_VarName );
		}
		#endregion
		/// <summary>
		/// Writes the source to a memory buffer and reads it back, so the copy gets the source's
		/// display name, variable name and type.
		/// </summary>
		public C_Interpreter_Variable(C_Interpreter_Variable rSrc_)
			: base(null,rSrc_.GetTradingSystemItemType())
		{
			C_MemorySerialisator rMemBuffer = new C_MemorySerialisator();

			rSrc_.DataToBuffer(rMemBuffer);
			DataFromBuffer(rMemBuffer.Reader);
		}

		public string VariableName
		{
			get
			{
				return m_VarName;
			}
			set
			{
				// Keeps m_Name in step with the new name. For example, "count" with RealTyp
				// becomes "count : real".
				m_VarName = value;
				m_Name = value + " : " + GetTypeString();
			}
		}
		public void SetVarTyp(E_VariableTyp eTyp_)
		{
			me_VarTyp = eTyp_;


			// Variable_Var items keep their kind whatever their value type. A value type not
			// listed below leaves me_Type unchanged.
			if(GetTradingSystemItemType() == E_TradingSystemType.Variable_Var)
			{
				return;
			}
			switch (eTyp_)
			{
				case E_VariableTyp.BooleanTyp:
					me_Type = E_TradingSystemType.Variable_Boolean ;
					break;
				case E_VariableTyp.IntegerTyp:
					me_Type = E_TradingSystemType.Variable_Integer ;
					break;
				case E_VariableTyp.RealTyp:
					me_Type = E_TradingSystemType.Variable_Real ;
					break;
				case E_VariableTyp.IndicatorTyp:
					me_Type = E_TradingSystemType.Variable_Indicator ;
					break;
				case E_VariableTyp.SignalTyp:
					me_Type = E_TradingSystemType.Variable_Signal ;
					break;
				case E_VariableTyp.StringTyp:
					me_Type = E_TradingSystemType.Variable_String ;
					break;
			}
		}
		public E_VariableTyp GetVarTyp()
		{
			return me_VarTyp;
		}
		public string GetTypeString()
		{
			switch (GetVarTyp () )
			{
				case E_VariableTyp.BooleanTyp:
					return "boolean";
				case E_VariableTyp.IntegerTyp:
					return "integer";
				case E_VariableTyp.RealTyp:
					return "real";
				case E_VariableTyp.IndicatorTyp:
					return "indicator";
				case E_VariableTyp.SignalTyp:
					return "signal";
				case E_VariableTyp.StringTyp:
					// StringTyp is shown as "char", matching the char token handled in Create.
					// Unlisted types give an empty string.
					return "char";
				default:
					return "";
			}
		}

		internal override void Properties(C_TradingSystemItem pParent_,E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_)
		{

			C_Interpreter_VariablePropertiesDlg.PropertiesDlg(this,pParent_,eTradingSystemItemEditorFunction_);
		}
		internal override DragDropEffects DropPossible(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_)
		{
			foreach (string sFormat in rDataObject_.GetFormats())
			{
				// Each format is treated as a type name. Type.GetType returns null for formats it
				// cannot resolve, and those formats are skipped.
				Type myType = Type.GetType(sFormat);
				if(myType != null && myType.IsSubclassOf(typeof(C_Interpreter_Variable) ))
				{
					return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
				}
			}
			return DragDropEffects.None;
		}
		internal override DragDropEffects Drop(IDataObject rDataObject_, int iKeyState_, DragDropEffects eAllowedEffecs_, E_DragPosition eDragPosition_, C_TradingSystemItem pChild_)
		{
			foreach (string sFormat in rDataObject_.GetFormats())
			{
				Type myType = Type.GetType(sFormat);
				if(myType != null && myType.IsSubclassOf(typeof(C_Interpreter_Variable) ))
				{
					// The dropped variable is cloned and its data copied into this item through
					// the buffer. This item takes on the dropped names and type without holding
					// the dropped object.
					C_Interpreter_Variable pTemp = (C_Interpreter_Variable)rDataObject_.GetData(myType);

					C_Interpreter_Variable pClone = (C_Interpreter_Variable)pTemp.CloneMe();
					C_MemorySerialisator rMemBuffer = new C_MemorySerialisator();

					pClone.DataToBuffer(rMemBuffer);
					DataFromBuffer(rMemBuffer.Reader);
					return C_DragAndDrop.DefaultDragDropEffects(iKeyState_, eAllowedEffecs_);
				}
			}
			return DragDropEffects.None;
		}

		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_Interpreter_VariableFactory.GetFactory();
		}

		internal override void DataToBuffer(I_SerializeWrite rBuffer_)
		{
			// The write order here must match the read order in DataFromBuffer.
			rBuffer_.Write(m_Name);
			rBuffer_.Write(m_VarName);
			rBuffer_.Write((int)GetVarTyp());
		}

		internal override void DataFromBuffer(I_SerializeRead rBuffer_)
		{
			m_Name = rBuffer_.ReadString();
			m_VarName = rBuffer_.ReadString();
			this.SetVarTyp((E_VariableTyp)rBuffer_.ReadInt());
			// A type value above 5 is replaced by RealTyp after SetVarTyp has run, so me_Type
			// keeps the kind derived from the value that was read.
			if( (int)this.me_VarTyp > 5) this.me_VarTyp = E_VariableTyp.RealTyp;
		}

		public static int Compare(string rName_, C_Interpreter_Variable rObj2_)
		{
			// Both names are upper-cased, so "abc" and "ABC" compare equal. Only the name is
			// compared, not the type.
			return (rName_.ToUpper().CompareTo(rObj2_.m_VarName.ToUpper()));
		}

		public static int Compare(C_Interpreter_Variable rObj1_, C_Interpreter_Variable rObj2_)
		{
			return rObj1_.Compare(rObj2_);
		}

		public int Compare(C_Interpreter_Variable rSrc_)
		{
			int i = this.m_VarName.ToUpper().CompareTo(rSrc_.m_VarName.ToUpper());
			if (i == 0)
			{
				// Variables with equal names are ordered by the numeric difference of their type
				// enum values.
				i = this.me_VarTyp - rSrc_.me_VarTyp;
			}
			return i;
		}

		public static C_Interpreter_Variable CreateStaticFromAST(Antlr.Runtime.Tree.ITree ast_)
		{
			bool bIsVar = false;
			// If the node is the var token, the name is taken from the next sibling and the
			// variable is marked as var. In either case the type node is the sibling right after
			// the name.
			if(ast_.Type == c_iTokenVar)
			{
				bIsVar = true;
				ast_ = ast_.Parent.GetChild(ast_.ChildIndex+1);
			}
			string sVarName_;
			sVarName_ = ast_.Text;

			Antlr.Runtime.Tree.ITree pType =
				ast_.Parent.GetChild(ast_.ChildIndex+1);
					
			return Create(pType.Type,bIsVar,sVarName_);

		}

		public static C_Interpreter_Variable Create(int iType_, bool bIsVar_, string rVarName_)
		{
			C_Interpreter_Variable pRus = null;
			switch (iType_)
			{
				// Each type token selects either a C_Interpreter_VariableVar carrying that value
				// type or the concrete class for the type.
				case c_iTokenBoolean:
					if (bIsVar_)
					{
						pRus = new C_Interpreter_VariableVar(E_VariableTyp.BooleanTyp, rVarName_);
					}
					else
					{
						pRus = new C_Interpreter_VariableBool(rVarName_);
					}
					break;
				case c_iTokenInteger:
					if (bIsVar_)
					{
						pRus = new C_Interpreter_VariableVar(E_VariableTyp.IntegerTyp, rVarName_);
					}
					else
					{
						pRus = new C_Interpreter_VariableInt(rVarName_);
					}
					break;
				case c_iTokenReal:
					if (bIsVar_)
					{
						pRus = new C_Interpreter_VariableVar(E_VariableTyp.RealTyp, rVarName_);
					}
					else
					{
						pRus = new C_Interpreter_VariableReal(rVarName_);
					}
					break;
				case c_iTokenIndicator:
					if (bIsVar_)
					{
						pRus = new C_Interpreter_VariableVar(E_VariableTyp.IndicatorTyp, rVarName_);
					}
					else
					{
						pRus = new C_Interpreter_VariableIndicator(rVarName_);
					}
					break;
				case c_iTokenSignal:
					if (bIsVar_)
					{
						pRus = new C_Interpreter_VariableVar(E_VariableTyp.SignalTyp, rVarName_);
					}
					else
					{
						pRus = new C_Interpreter_VariableSignal(rVarName_);
					}
					break;
				case c_iTokenChar:
					if (bIsVar_)
					{
						pRus = new C_Interpreter_VariableVar(E_VariableTyp.StringTyp, rVarName_);
					}
					else
					{
						pRus = new C_Interpreter_VariableChar(rVarName_);
					}
					break;
				default:
					// An unknown token type gives an unnamed C_Interpreter_VariableBool instead of
					// null.
					C_Interpreter_Variable erstellNeu = new C_Interpreter_VariableBool();
					pRus = erstellNeu;
					break;
			}
			return pRus;
		}

		#region OptimierungsParameterLinkName
		internal bool LinkNamesAndParameter(C_FunctionAndVariableList rFunctionAndVariableList_)
		{
			// Registers this variable in the given list and passes on that call's result.
			return rFunctionAndVariableList_.AddVariable(this);
		}

		#endregion
	}
}
