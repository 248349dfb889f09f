/*
 * Builds the interpreter's expression objects in two ways. From a serialized buffer, an integer
 * type code selects either an editable expression (GetNewValue) or its runtime counterpart
 * (GetNewValueRuntime, GetNewRawValueRuntime), and that object then reads its remaining data. From
 * an ANTLR parse tree, the Create...FromAST methods switch on the node type and call one another:
 * string, numeric and boolean forms are tried in turn. A method called with bThrowError_ false
 * returns null when the node does not fit. A real error is added to the parser's error list, and
 * then an exception with an empty message is thrown to abort the parse.
 */
namespace Privibex
{
	using System;
	using System.Text;

	internal class C_ValueFactory : C_TradingSystemItemFactory
	{
		// factory is a singleton
		protected static C_ValueFactory mp_Factory = null;
		/// <summary>
		/// An explicit static constructor, even an empty one, makes the runtime run the static
		/// field initializer exactly when the type is first used, not at some earlier time.
		/// </summary>
		static C_ValueFactory() { }

		protected C_ValueFactory() { }

		/// <summary>
		/// The instance is created on the first call, and every later call returns that same
		/// object.
		/// </summary>
		public static C_ValueFactory GetFactory()
		{
			if (mp_Factory == null)
			{
				mp_Factory = new C_ValueFactory();
			}

			return mp_Factory;
		}

		/// <summary>
		/// Delegates to GetNewValue, so the buffer must start with the integer type code.
		/// </summary>
		public override C_TradingSystemItem GetNewFromBuffer(I_SerializeRead rBuffer_) 
		{
			return C_ValueFactory.GetNewValue(rBuffer_);
		}

		//--------------------------------------------------
		// Name : GetNewRawValueRuntime
		//--------------------------------------------------
		public static C_RuntimeExpression GetNewRawValueRuntime(E_TradingSystemType	eType_,I_SerializeRead rBuffer_) 
		{
			// The type code has already been read from the buffer, so each constructor here reads
			// only what follows it. Several filter codes share a runtime class with a value code:
			// Filter_True and Filter_False map to the TRUE and FALSE classes, Filter_FunctionCall
			// to the function-call class, and Filter_FromVariable to the variable class. A code
			// with no case leaves the result null.
			C_RuntimeExpression	rResult_ = null;
			switch(eType_)
			{
				case(E_TradingSystemType.Const_Value):			rResult_ = new C_RuntimeValueConst(rBuffer_);		break;
				case(E_TradingSystemType.EnterQuote_Value):		rResult_ = new C_RuntimeValueEnterQuote(rBuffer_);	break;
				case(E_TradingSystemType.ValueFactor_Value):	rResult_ = new C_RuntimeValueValueFactor(rBuffer_);	break;
				case(E_TradingSystemType.ValueAddValue_Value):	rResult_ = new C_RuntimeValueValueAddValue(rBuffer_);break;
				case(E_TradingSystemType.ValueDivValue_Value):	rResult_ = new C_RuntimeValueValueDivValue(rBuffer_);break;
				case(E_TradingSystemType.ValueSubValue_Value):	rResult_ = new C_RuntimeValueValueSubValue(rBuffer_);break;
				case(E_TradingSystemType.Variable_Value):		rResult_ = new C_RuntimeValueFromVariable(rBuffer_);break;
				case(E_TradingSystemType.Day_Value):			rResult_ = new C_RuntimeValueDay(rBuffer_);			break;
				case(E_TradingSystemType.Month_Value):			rResult_ = new C_RuntimeValueMonth(rBuffer_);		break;
				case(E_TradingSystemType.Year_Value):			rResult_ = new C_RuntimeValueYear(rBuffer_);		break;
				case(E_TradingSystemType.Date_Value):			rResult_ = new C_RuntimeValueDate(rBuffer_);		break;
				case(E_TradingSystemType.EnterCount_Value):		rResult_ = new C_RuntimeValueEnterCount(rBuffer_);	break;
				case(E_TradingSystemType.LeaveQuote_Value):		rResult_ = new C_RuntimeValueLeaveQuote(rBuffer_);	break;
				case(E_TradingSystemType.LeaveCount_Value):		rResult_ = new C_RuntimeValueLeaveCount(rBuffer_);	break;
				case(E_TradingSystemType.FunctionCall_Value):	rResult_ = new C_RuntimeValueFunctionCall(rBuffer_);break;
				case(E_TradingSystemType.InterpreterExpression_Value):	rResult_ = new C_RuntimeValueExpression(rBuffer_);	break;
				case(E_TradingSystemType.NAN_Value):			rResult_ = new C_RuntimeValueNaN(rBuffer_);			break;
				case(E_TradingSystemType.Integer_Value):		rResult_ = new C_RuntimeValueInteger(rBuffer_);		break;

				case(E_TradingSystemType.TRUE_Value):			rResult_ = new C_RuntimeValueTRUE(rBuffer_);		break;
				case(E_TradingSystemType.FALSE_Value):			rResult_ = new C_RuntimeValueFALSE(rBuffer_);		break;
				case(E_TradingSystemType.String_Value):			rResult_ = new C_RuntimeValueString(rBuffer_);		break;

				case(E_TradingSystemType.Filter_OR):			rResult_ = new C_FilterORRuntime(rBuffer_);			break;
				case(E_TradingSystemType.Filter_AND):			rResult_ = new C_RuntimeFilterAND(rBuffer_);		break;
				case(E_TradingSystemType.Filter_NOT):			rResult_ = new C_RuntimeFilterNOT(rBuffer_);		break;
				case(E_TradingSystemType.Filter_True):			rResult_ = new C_RuntimeValueTRUE(rBuffer_);		break;
				case(E_TradingSystemType.Filter_False):			rResult_ = new C_RuntimeValueFALSE(rBuffer_);		break;
				case(E_TradingSystemType.Filter_FunctionCall):	rResult_ = new C_RuntimeValueFunctionCall(rBuffer_);break;
				case(E_TradingSystemType.Filter_Expression):	rResult_ = new C_RuntimeFilterExpression(rBuffer_);	break;
				case(E_TradingSystemType.Filter_FromVariable):	rResult_ = new C_RuntimeValueFromVariable(rBuffer_);break;
				case(E_TradingSystemType.Filter_IsNan):			rResult_ = new C_RuntimeFilterIsNaN(rBuffer_);		break;
				case(E_TradingSystemType.Filter_Littler):		rResult_ = new C_RuntimeFilterLittlerCompare(rBuffer_);		break;
				case(E_TradingSystemType.Filter_LittlerEqual):	rResult_ = new C_RuntimeFilterLittlerEqualCompare(rBuffer_);break;
				case(E_TradingSystemType.Filter_Equal):			rResult_ = new C_RuntimeFilterEqualCompare(rBuffer_);break;
				case(E_TradingSystemType.Filter_GreaterEqual):	rResult_ = new C_RuntimeFilterGreaterEqualCompare(rBuffer_);break;
				case(E_TradingSystemType.Filter_Greater):		rResult_ = new C_RuntimeFilterGreaterCompare(rBuffer_);break;
				case(E_TradingSystemType.Filter_NotEqual):		rResult_ = new C_RuntimeFilterNotEqualCompare(rBuffer_);break;
				case(E_TradingSystemType.Filter_ValueValueCompare):	break;
			}
			
			return rResult_;
		}

		//--------------------------------------------------
		// Name : GetNewValue
		//--------------------------------------------------
		public static C_Interpreter_Expression GetNewValue(I_SerializeRead rBuffer_)
		{
			// Casting an int to an enum does not check the value, so any code in the buffer is
			// accepted here and then matched against the cases below.
			E_TradingSystemType	eType_ = (E_TradingSystemType)rBuffer_.ReadInt();
			C_Interpreter_Expression	rResult_ = null;

			switch(eType_)
			{
				case(E_TradingSystemType.Const_Value):			rResult_ = new C_ValueConst();				break;
				case(E_TradingSystemType.EnterQuote_Value):		rResult_ = new C_ValueEnterQuote();			break;
				case(E_TradingSystemType.ValueFactor_Value):	rResult_ = new C_ValueValueFactor();		break;
				case(E_TradingSystemType.ValueAddValue_Value):	rResult_ = new C_ValueValueAddValue();		break;
				case(E_TradingSystemType.ValueDivValue_Value):	rResult_ = new C_ValueValueDivValue();		break;
				case(E_TradingSystemType.ValueSubValue_Value):	rResult_ = new C_ValueValueSubValue();		break;
				case(E_TradingSystemType.Variable_Value):		rResult_ = new C_ValueFromVariable();		break;
				case(E_TradingSystemType.Day_Value):			rResult_ = new C_ValueDay();				break;
				case(E_TradingSystemType.Month_Value):			rResult_ = new C_ValueMonth();				break;
				case(E_TradingSystemType.Year_Value):			rResult_ = new C_ValueYear();				break;
				case(E_TradingSystemType.Date_Value):			rResult_ = new C_ValueDate();				break;
				case(E_TradingSystemType.EnterCount_Value):		rResult_ = new C_ValueEnterCount();			break;
				case(E_TradingSystemType.LeaveQuote_Value):		rResult_ = new C_ValueLeaveQuote();			break;
				case(E_TradingSystemType.LeaveCount_Value):		rResult_ = new C_ValueLeaveCount();			break;
				case(E_TradingSystemType.FunctionCall_Value):	rResult_ = new C_ValueFunctionCall();		break;
				case(E_TradingSystemType.InterpreterExpression_Value):	rResult_ = new C_ValueInterpreterExpression();	break;
				case(E_TradingSystemType.NAN_Value):			rResult_ = new C_ValueNAN();				break;
				case(E_TradingSystemType.Integer_Value):		rResult_ = new C_ValueInteger();			break;
				
				case(E_TradingSystemType.TRUE_Value):			rResult_ = new C_ValueTRUE();				break;
				case(E_TradingSystemType.FALSE_Value):			rResult_ = new C_ValueFALSE();				break;
				case(E_TradingSystemType.String_Value):			rResult_ = new C_ValueString();				break;

				case(E_TradingSystemType.Filter_OR):			rResult_ = new C_FilterOR();				break;
				case(E_TradingSystemType.Filter_AND):			rResult_ = new C_FilterAND();				break;
				case(E_TradingSystemType.Filter_NOT):			rResult_ = new C_FilterNOT();				break;
				// This code has an editable class here, while the runtime switch gives it none.
				case(E_TradingSystemType.Filter_ValueValueCompare):	rResult_ = new C_FilterValueValueCompare();	break;
				case(E_TradingSystemType.Filter_True):			rResult_ = new C_ValueTRUE();				break;
				case(E_TradingSystemType.Filter_False):			rResult_ = new C_ValueFALSE();				break;
				case(E_TradingSystemType.Filter_FunctionCall):	rResult_ = new C_ValueFunctionCall();		break;
				case(E_TradingSystemType.Filter_Expression):	rResult_ = new C_FilterInterpreterExpression();	break;
				case(E_TradingSystemType.Filter_FromVariable):	rResult_ = new C_ValueFromVariable();		break;

				case(E_TradingSystemType.Filter_IsNan):			rResult_ = new C_FilterIsNan(); break;
				case(E_TradingSystemType.Filter_Littler):		rResult_ = new C_FilterLittlerCompare(); break;
				case(E_TradingSystemType.Filter_LittlerEqual):	rResult_ = new C_FilterLittlerEqualCompare(); break;
				case(E_TradingSystemType.Filter_Equal):			rResult_ = new C_FilterEqualCompare(); break;
				case(E_TradingSystemType.Filter_GreaterEqual):	rResult_ = new C_FilterGreaterEqualCompare(); break;
				case(E_TradingSystemType.Filter_Greater):		rResult_ = new C_FilterGreaterCompare(); break;
				case(E_TradingSystemType.Filter_NotEqual):		rResult_ = new C_FilterNotEqualCompare(); break;
			}

			// Each object is built empty and then fills itself from the rest of the buffer, so the
			// buffer must be positioned just after the type code.
			rResult_.DataFromBuffer(rBuffer_);
			return rResult_;
		}

		//--------------------------------------------------
		// Name : GetNewValueRuntime
		//--------------------------------------------------
		public static C_RuntimeExpression GetNewValueRuntime(I_SerializeRead rBuffer_)
		{
			// GetNewRawValueRuntime expects the type code already consumed; this overload reads it
			// first and then delegates.
			E_TradingSystemType	eType_ = (E_TradingSystemType)rBuffer_.ReadInt();

			C_RuntimeExpression rResult_ = C_ValueFactory.GetNewRawValueRuntime(eType_, rBuffer_);

			return rResult_;
		}

		/// <summary>
		/// Tries the string and numeric forms first, then the boolean form, each with bThrowError_
		/// false so that a miss returns null rather than recording an error. FUNCTIONCALL and
		/// VARIABLE nodes are always taken by the numeric step. For example, isnan(x) becomes a
		/// C_FilterIsNan through CreateNumericFromAST and never reaches CreateBoolFromAST. A NOT
		/// term or a comparison fails the numeric step and is built by the boolean step.
		/// </summary>
		internal static C_Interpreter_Expression CreateExpressionFromAST(Antlr.Runtime.Tree.ITree	ast_,C_IndicatorParser rParser_)
		{
			C_Interpreter_Expression rResult_ = null;

			rResult_ = CreateNumericOrStringFromAST(ast_,rParser_,false);
			if (rResult_ != null)
			{
				return rResult_;
			}

			rResult_ = CreateBoolFromAST(ast_,rParser_,false);
			if (rResult_ != null)
			{
				return rResult_;
			}
			
			//--------------------------------------------------
			// Fehler, weil weder Bool, String, noch Numeric!
			string errorMessage = Resources.C_RM.GetString("IDS_NUMERIC_EXPRESSION_EXPECTED");
			// The error text goes into the parser's list; the exception thrown next carries an
			// empty message and serves only to stop the current parse.
			rParser_.AddError(new S_LineCol(ast_), errorMessage);
			throw new Exception(""); // aktuelle Parser-Methode abbrechen
		}

		/// <summary>
		/// Handles only function-call and variable nodes; any other node type gives null.
		/// </summary>
		internal static C_Interpreter_Expression CreateFunctionCallOrVariableFromAST(Antlr.Runtime.Tree.ITree	ast_,C_IndicatorParser rParser_)
		{
			Antlr.Runtime.Tree.ITree	targetAST_;

			switch(ast_.Type)
			{
				case TradingSystemParser.FUNCTIONCALL:
				{
					// Child 0 of a call node is the name, which is upper-cased before the
					// comparisons, so "day", "Day" and "DAY" all select C_ValueDay.
					targetAST_ = ast_.GetChild(0); // sollte ID sein.

					if (targetAST_.Text.ToUpper() == "ENTERQUOTE") // Function call einer vordefinierten Funktion
					{
						return new C_ValueEnterQuote(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "ENTERCOUNT") // Function call einer vordefinierten Funktion
					{
						return new C_ValueEnterCount(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "LEAVEQUOTE") // Function call einer vordefinierten Funktion
					{
						return new C_ValueLeaveQuote(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "LEAVECOUNT") // Function call einer vordefinierten Funktion
					{
						return new C_ValueLeaveCount(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "DATE") // Function call einer vordefinierten Funktion
					{
						return new C_ValueDate(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "DAY") // Function call einer vordefinierten Funktion
					{
						return new C_ValueDay(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "MONTH") // Function call einer vordefinierten Funktion
					{
						return new C_ValueMonth(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "YEAR") // Function call einer vordefinierten Funktion
					{
						return new C_ValueYear(targetAST_,rParser_);
					}
					if (targetAST_.Text.ToUpper() == "ISNAN") // Function call einer vordefinierten Funktion
					{
						return new C_FilterIsNan(targetAST_,rParser_);
					}					
					// A name that matches no built-in becomes a general function call and receives
					// the same name node.
					return new C_ValueFunctionCall(ast_.GetChild(0),rParser_);
				}
				case TradingSystemParser.VARIABLE:
				{			
					// A variable named NaN in any case becomes the NaN constant instead of a
					// variable reference.
					if (ast_.Text.ToUpper() == "NAN")
					{
						return new C_ValueNAN(ast_,rParser_);
					}
					// Unlike the other nodes built here, a variable reference is constructed
					// without the parser.
					return new C_ValueFromVariable(ast_);
				}
			}
			return(null);
		}

		/// <summary>
		/// Maps numeric node types to expression classes. With bThrowError_ false, a node that is
		/// not numeric gives null. With it true, the error is recorded and an exception is thrown.
		/// </summary>
		internal static C_Interpreter_Expression CreateNumericFromAST(Antlr.Runtime.Tree.ITree	ast_,C_IndicatorParser rParser_,bool bThrowError_)
		{
			switch(ast_.Type)
			{
				case TradingSystemParser.FUNCTIONCALL:
				case TradingSystemParser.VARIABLE:
				{
					return CreateFunctionCallOrVariableFromAST(ast_,rParser_);
				}
				case TradingSystemParser.FLOATINGPOINT:
				{
					return new C_ValueConst(ast_);
				}
				case TradingSystemParser.INTEGER:
				{
					return new C_ValueInteger(ast_);
				}
				case TradingSystemParser.TERM_ADD:
				{
					return new C_ValueValueAddValue(ast_,rParser_);
				}
				case TradingSystemParser.TERM_SUBSTRACT:
				{					
					return new C_ValueValueSubValue(ast_,rParser_);
				}
				case TradingSystemParser.FACTOR_MUL:
				{					
					return new C_ValueValueFactor(ast_,rParser_);
				}
				case TradingSystemParser.FACTOR_DIV:
				{					
					return new C_ValueValueDivValue(ast_,rParser_);
				}
				case TradingSystemParser.UNARY_TERM:
				{					
					Antlr.Runtime.Tree.ITree					subAST_;
					// A unary term has the operator as child 0 and the operand as child 1.
					subAST_=ast_.GetChild(0);

					if (subAST_.Type == TradingSystemParser.TERM_ADD) // Plus wird ignoriert
					{
						// The operand is parsed with errors switched on, whatever the caller
						// passed. For example, a plus sign before a string literal records a
						// numeric-expected error even when CreateExpressionFromAST is probing with
						// false.
						return CreateNumericFromAST(ast_.GetChild(1),rParser_,true);
					}
					else if (subAST_.Type == TradingSystemParser.TERM_SUBSTRACT)
					{
						// - Sub1 -> 0 - Sub1
						Antlr.Runtime.Tree.ITree			valueToNegateAST_;
						valueToNegateAST_ = ast_.GetChild(1);
						
						switch(valueToNegateAST_.Type)
						{
							case TradingSystemParser.FLOATINGPOINT:
							{
								// For a negated literal, the whole unary node is passed to the
								// constructor, not the literal child.
								return new C_ValueConst(ast_);
							}
							case TradingSystemParser.INTEGER:
							{
								return new C_ValueInteger(ast_);
							}
							default:
							{
								C_Interpreter_Expression	rValueSub_;
								// Any other negated operand must itself be numeric, or the error
								// is recorded and the parse is aborted.
								rValueSub_ = CreateNumericFromAST(valueToNegateAST_,rParser_,true);
								
								// For example, -x becomes a subtraction whose first operand is a
								// newly built C_ValueConst and whose second operand is x; null is
								// passed as the sender, so no editor is notified while building.
								C_ValueConst					valueConst1_ = new C_ValueConst();
								C_ValueValueSubValue			valueMinus_ = new C_ValueValueSubValue();
								valueMinus_.SetFirstValue(valueConst1_, null);
								valueMinus_.SetSecondValue(rValueSub_, null);

								return valueMinus_;
							}
						}
					}

					// Fehler, String oder Bool!!!
					if (bThrowError_)
					{
						string errorMessage = Resources.C_RM.GetString("IDS_NUMERIC_EXPRESSION_EXPECTED");
						rParser_.AddError(new S_LineCol(ast_), errorMessage);
						throw new Exception(""); // aktuelle Parser-Methode abbrechen			
					}
					return null;
				}
				default:
				{
					// Fehler, String oder Bool!!!
					if (bThrowError_)
					{
						string errorMessage = Resources.C_RM.GetString("IDS_NUMERIC_EXPRESSION_EXPECTED");
						rParser_.AddError(new S_LineCol(ast_), errorMessage);
						throw new Exception(""); // aktuelle Parser-Methode abbrechen		
					}
					return null;
				}
			} // end switch
		} // end CreateNumericFromAST

		/// <summary>
		/// String is tried before numeric. A numeric miss returns null here unless bThrowError_ is
		/// set, but an error raised inside a nested unary operand can still throw.
		/// </summary>
		internal static C_Interpreter_Expression CreateNumericOrStringFromAST(Antlr.Runtime.Tree.ITree	ast_,C_IndicatorParser rParser_,bool bThrowError_)
		{
			C_Interpreter_Expression								rResult_ = null;

			rResult_ = CreateStringFromAST(ast_,rParser_);
			if (rResult_ != null)
			{
				return rResult_;
			}

			// Errors are switched off for the numeric attempt so that this method can report its
			// own combined message instead.
			rResult_ = CreateNumericFromAST(ast_,rParser_,false);
			if (rResult_ != null)
			{
				return rResult_;
			}
			
			if (bThrowError_)
			{
				//--------------------------------------------------
				// Fehler, weil weder String
				string errorMessage = Resources.C_RM.GetString("IDS_STRING_OR_NUMERIC_EXPRESSION_EXPECTED");
				rParser_.AddError(new S_LineCol(ast_), errorMessage);
				throw new Exception(""); // aktuelle Parser-Methode abbrechen
			}
			return null; // Keine Fehlerbehanlung, wenn nichts gefunden wurde
		}

		/// <summary>
		/// Calls and variables are accepted in a boolean position without any check of their result
		/// type. TRUE, FALSE, AND, OR, NOT and comparison nodes each map to their own class, and
		/// every other node falls through to the error or null at the end.
		/// </summary>
		internal static C_Interpreter_Expression CreateBoolFromAST(Antlr.Runtime.Tree.ITree	ast_,C_IndicatorParser rParser_,bool bThrowError_)
		{
			String			errorMessage;
			S_LineCol				position;
			Antlr.Runtime.Tree.ITree	subAST_;

			switch(ast_.Type)
			{
				case TradingSystemParser.FUNCTIONCALL:
				{
					return CreateFunctionCallOrVariableFromAST(ast_,rParser_);
				}
				case TradingSystemParser.PARAM_TRUE:	{ return new C_ValueTRUE(ast_,rParser_); }
				case TradingSystemParser.PARAM_FALSE: { return new C_ValueFALSE(ast_,rParser_); }
				case TradingSystemParser.FILTER_AND:	{ return new C_FilterAND(ast_,rParser_); }
				case TradingSystemParser.FILTER_OR:		{ return new C_FilterOR(ast_,rParser_); }
				case TradingSystemParser.VARIABLE:
				{
					return CreateFunctionCallOrVariableFromAST(ast_,rParser_);
				}

				case TradingSystemParser.UNARY_TERM:
				{
					subAST_ = ast_.GetChild(0);
					// NOT is the only unary operator accepted, and it is handed the operator node
					// rather than the whole unary term. Any other operator breaks out of the
					// switch to the error handling below.
					switch(subAST_.Type)
					{
						case TradingSystemParser.NOT: { return new C_FilterNOT(subAST_,rParser_); }
					}
					break;
				}

				case TradingSystemParser.LOGICTERM:
				{
					// A LOGICTERM node is a comparison between two values.
					return new C_FilterValueValueCompare(ast_,rParser_);
				}				
			}

			if (bThrowError_)
			{
				//--------------------------------------------------
				// Fehler, weil weder bool, String oder Numeric Berechnung
				errorMessage = Resources.C_RM.GetString("IDS_NO_BOOL_EXPRESSION");
				// ANTLR counts CharPositionInLine from 0, so adding 1 gives a column that counts
				// from 1.
				position = new S_LineCol(ast_.Line, ast_.CharPositionInLine+1);
				rParser_.AddError(position, errorMessage);
				throw new Exception(""); // aktuelle Parser-Methode abbrechen
			}
			return null; // Keine Fehlerbehanlung, wenn nichts gefunden wurde
		}

		/// <summary>
		/// Only a STRING node gives a result; there is no error flag, so every other node simply
		/// gives null.
		/// </summary>
		internal static C_Interpreter_Expression CreateStringFromAST(Antlr.Runtime.Tree.ITree	ast_,C_IndicatorParser rParser_)
		{
			switch(ast_.Type)
			{
				case TradingSystemParser.STRING:
				{
					return new C_ValueString(ast_,rParser_);
				}
			}
			return null; // Keine Fehlerbehanlung, wenn nichts gefunden wurde
		}

		public override Type GetDropType()
		{
			// Overrides the base factory's drop type with C_ValueInterpreterExpression.
			return typeof(C_ValueInterpreterExpression);
		}	

	} // end of class C_ValueFactory

} // end of namespace Privibex
