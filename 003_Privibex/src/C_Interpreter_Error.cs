/*
 * Builds the user-visible text of parser and link diagnostics for the script interpreter and
 * carries their position, severity and environment. Parser errors start as ANTLR recognition
 * exceptions, which SetErrorText turns into localized messages using TokenName and
 * GetTokenErrorDisplay. Link errors and warnings are formatted with prefixes from the current
 * link-error collection, and their constructors add them to that collection, so creating one is
 * enough to report it. ToString and ToError pass the finished text on to callers.
 */
using System;

using Antlr.Runtime;

using Privibex.Controls;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Summary description for C_InterpreterError.
	/// </summary>
	public sealed class C_Interpreter_Error {
		/// <summary>
		/// Line and column of the problem. Each constructor checks mi_Line to decide whether the
		/// position goes into the text.
		/// </summary>
		internal S_LineCol m_LineCol;
		internal string m_ErrorText;
		internal E_InterpreterErrorEnvironment m_Environment;
		/// <summary>
		/// Stays empty for constructors that never assign it.
		/// </summary>
		internal string m_EnvironmentString = "";
		internal E_InterpreterErrorLevel me_ErrorLevel;
		/// <summary>
		/// Only the list-based constructor assigns this; the other constructors leave it at the
		/// enum's default value.
		/// </summary>
		internal E_FunctionEnvironment me_FunctionEnvironment;

		/// <summary>
		/// SetErrorText fills m_ErrorText first. If the exception yields a line of 0 or more, that
		/// text is then wrapped with line and column through IDS_PARSER_ERROR_FORMAT.
		/// </summary>
		internal C_Interpreter_Error(RecognitionException rEx_, string[] TokenNames_) {
			m_ErrorText = "";
			m_LineCol = new S_LineCol(rEx_);
			SetErrorText(rEx_, TokenNames_);
			me_ErrorLevel = E_InterpreterErrorLevel.SyntaxError;
			if (m_LineCol.mi_Line >= 0) m_ErrorText = string.Format(C_RM.GetString("IDS_PARSER_ERROR_FORMAT"), m_LineCol.mi_Line, m_LineCol.mi_Col, m_ErrorText);
		}

		/// <summary>
		/// A plain error at position 0, 0 with no environment. The text is stored unchanged, and
		/// the error is not added to any collection.
		/// </summary>
		internal C_Interpreter_Error(string rErrorText_) {
			m_LineCol = new S_LineCol(0, 0);
			m_Environment = E_InterpreterErrorEnvironment.NotSpecified;
			me_ErrorLevel = E_InterpreterErrorLevel.SyntaxError;
			m_ErrorText = rErrorText_;
		}

		/// <summary>
		/// Builds the IDS_LINK_ERROR header, an optional link prefix and then ': ' plus the text.
		/// The error then adds itself to rLinkErrors_, so the caller needs no separate Add.
		/// </summary>
		internal C_Interpreter_Error(string rErrorText_, C_Interpreter_LinkErrors rLinkErrors_) {
			m_LineCol = new S_LineCol(0, 0);
			m_ErrorText = rErrorText_;

			// The environment is read once here, so later changes to the collection's environment
			// do not alter this error.
			m_Environment = rLinkErrors_.InterpreterErrorEnvironment;
			m_EnvironmentString = rLinkErrors_.EnvironmentString;

			me_ErrorLevel = E_InterpreterErrorLevel.SyntaxError;

			System.Text.StringBuilder rErrorText = new System.Text.StringBuilder(C_RM.GetString("IDS_LINK_ERROR"));

			string rLinkErrorPrefix = rLinkErrors_.GetLinkErrorPrefix();
			if (rLinkErrorPrefix.Length > 0)
				rErrorText.Append(" ").Append(rLinkErrorPrefix);

			rErrorText.Append(": ").Append(rErrorText_);

			m_ErrorText = rErrorText.ToString();

			rLinkErrors_.Add(this);
		}

		/// <summary>
		/// The main link constructor. It takes position, environment and function environment from
		/// the arguments and the list's LinkErrors, composes the message and registers itself in
		/// that collection.
		/// </summary>
		internal C_Interpreter_Error(S_LineCol LineCol_, string rErrorText_, C_RuntimeFunctionAndVariableList rFunctionAndVariableList_, E_InterpreterErrorLevel eInterpreterErrorLevel_) {
			C_Interpreter_LinkErrors rLinkErrors = rFunctionAndVariableList_.LinkErrors;

			m_LineCol = LineCol_;
			m_Environment = rLinkErrors.InterpreterErrorEnvironment;
			m_EnvironmentString = rLinkErrors.EnvironmentString;
			me_ErrorLevel = eInterpreterErrorLevel_;

			me_FunctionEnvironment = rFunctionAndVariableList_.FunctionEnvironment;

			string rLinkErrorPrefix = rLinkErrors.GetLinkErrorPrefix();

			System.Text.StringBuilder rErrorText = new System.Text.StringBuilder();

			// Only SyntaxWarning gets the warning header; every other level, known or not, reads
			// as an error.
			switch (me_ErrorLevel) {
				case E_InterpreterErrorLevel.SyntaxError:     rErrorText.Append(C_RM.GetString("IDS_LINK_ERROR")); break;
				case E_InterpreterErrorLevel.SyntaxWarning:   rErrorText.Append(C_RM.GetString("IDS_LINK_WARNING")); break;
				default:                                      rErrorText.Append(C_RM.GetString("IDS_LINK_ERROR")); break;
			}

			string FunctionEnvironmentPrefix = this.FunctionEnvironmentPrefix;
			// FunctionEnvironmentPrefix reads m_Environment and me_FunctionEnvironment, so it has
			// to run after both are assigned above.
			if (FunctionEnvironmentPrefix != null) rErrorText.Append(" ").Append(FunctionEnvironmentPrefix);

			if (rLinkErrorPrefix.Length > 0) {
				if (FunctionEnvironmentPrefix != null)
					rErrorText.Append(". ").Append(rLinkErrorPrefix);
				else
					rErrorText.Append(" ").Append(rLinkErrorPrefix);
			}

			if (m_LineCol.mi_Line > 0)
				rErrorText.Append(". ").Append(string.Format(C_RM.GetString("IDS_PARSER_ERROR_FORMAT"), m_LineCol.mi_Line, m_LineCol.mi_Col, rErrorText_));
			else
				rErrorText.Append(": ").Append(rErrorText_);

			m_ErrorText = rErrorText.ToString();

			// Registering happens last, so the collection only ever sees a fully built message.
			rLinkErrors.Add(this);
		}

		internal C_Interpreter_Error(S_LineCol LineCol_, string rErrorText_, C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) : this(LineCol_, rErrorText_, rFunctionAndVariableList_, E_InterpreterErrorLevel.SyntaxError) { }

		/// <summary>
		/// Shorthand for a SyntaxError at a default S_LineCol. Whether the position appears depends
		/// on that value's mi_Line.
		/// </summary>
		public C_Interpreter_Error(string rErrorText_, C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) : this(new S_LineCol(), rErrorText_, rFunctionAndVariableList_) { }

		/// <summary>
		/// This error is not added to any link-error collection, and m_EnvironmentString stays
		/// empty.
		/// </summary>
		internal C_Interpreter_Error(S_LineCol LineCol_, string rErrorText_, E_InterpreterErrorLevel eErrorLevel_) {
			m_LineCol = LineCol_;
			m_Environment = E_InterpreterErrorEnvironment.NotSpecified;

			me_ErrorLevel = eErrorLevel_;

			if (m_LineCol.mi_Line >= 0)
				m_ErrorText = string.Format(C_RM.GetString("IDS_PARSER_ERROR_FORMAT"), m_LineCol.mi_Line, m_LineCol.mi_Col, rErrorText_);
			else
				m_ErrorText = rErrorText_;
		}

		/// <summary>
		/// The new object is thrown away because its constructor has already added it to the
		/// function list's LinkErrors.
		/// </summary>
		internal static void CreateWarning(string rErrorText_, C_RuntimeFunctionAndVariableList rFunctionAndVariableList_) {
			new C_Interpreter_Error(new S_LineCol(), rErrorText_, rFunctionAndVariableList_, E_InterpreterErrorLevel.SyntaxWarning);
		}

		internal S_LineCol LineCol {
			get {
				return m_LineCol;
			}
		}

		internal E_InterpreterErrorLevel ErrorLevel {
			get {
				return me_ErrorLevel;
			}
		}

		/// <summary>
		/// An InValues environment takes precedence and names m_EnvironmentString. Otherwise the
		/// function environment chooses a localized phrase, and null means no prefix is added.
		/// </summary>
		public string FunctionEnvironmentPrefix {
			get {
				switch (m_Environment) {
					case E_InterpreterErrorEnvironment.InValues:
						return C_RM.Format("IDS_IN_VALUES", new object[] {
							m_EnvironmentString
						});

					default:
						break;
				}

				switch (me_FunctionEnvironment) {
					case E_FunctionEnvironment.InternalItem:              return null;
					case E_FunctionEnvironment.TradingSystemUserItems:    return C_RM.GetString("IDS_IN_USER_DEFINED_ITEMS");
					case E_FunctionEnvironment.TradingSystemNETAddIn:     return C_RM.GetString("IDS_IN_NET_ADD_IN");
					case E_FunctionEnvironment.GlobalCustomItems:         return C_RM.GetString("IDS_IN_GLOBAL_CUSTOM_ITEMS");
					case E_FunctionEnvironment.GlobalNETAddIn:            return C_RM.GetString("IDS_IN_GLOBAL_NET_ADD_IN");
					case E_FunctionEnvironment.NoEnvironment:             return null;
					default:                                              return null;
				}
			}
		}

		public override string ToString() {
			return m_ErrorText;
		}

		/// <summary>
		/// The stored line and column are passed on even when the message text does not contain
		/// them.
		/// </summary>
		public C_Error ToError() {
			return new C_Error(m_LineCol.mi_Line, m_LineCol.mi_Col, this.ToString());
		}

		internal E_InterpreterErrorEnvironment GetEnvironment() {
			return m_Environment;
		}
		
		internal string GetEnvironmentString() {
			return m_EnvironmentString;
		}

		/// <summary>
		/// Maps parser token types to the names shown in messages. Unlisted types appear as their
		/// number in angle brackets, for example &lt;99&gt;.
		/// </summary>
		internal static string TokenName(int tokenType_) {
			string rTokenNameString;

			switch (tokenType_) {
				case Antlr.Runtime.TokenTypes.EndOfFile :            rTokenNameString = "eof";                             break; //	#  0
				case AmiBrokerSyntaxParser.VAR :          rTokenNameString = "var";                             break; //	#  4
				case AmiBrokerSyntaxParser.INTEGER :      rTokenNameString = "integer";                         break; //	#  5
				case AmiBrokerSyntaxParser.BOOLEAN :      rTokenNameString = "boolean";                         break; //	#  6
				case AmiBrokerSyntaxParser.REAL :         rTokenNameString = "real";                            break; //	#  7
				case AmiBrokerSyntaxParser.INDICATOR :    rTokenNameString = "indicator";                       break; //	#  8
				case AmiBrokerSyntaxParser.SIGNAL :       rTokenNameString = "signal";                          break; //	#  9
				case AmiBrokerSyntaxParser.FUNCTION :     rTokenNameString = "function";                        break; //	# 11
				case AmiBrokerSyntaxParser.BEGIN :        rTokenNameString = "begin";                           break; //	# 12
				case AmiBrokerSyntaxParser.END :          rTokenNameString = "end";                             break; //	# 13
				case AmiBrokerSyntaxParser.IF :           rTokenNameString = "if";                              break; //	# 14
				case AmiBrokerSyntaxParser.THEN :         rTokenNameString = "then";                            break; //	# 15
				case AmiBrokerSyntaxParser.ELSE :         rTokenNameString = "else";                            break; //	# 16
				case AmiBrokerSyntaxParser.WHILE :        rTokenNameString = "while";                           break; //	# 17
				case AmiBrokerSyntaxParser.DO :           rTokenNameString = "do";                              break; //	# 18
				case AmiBrokerSyntaxParser.FOR :          rTokenNameString = "for";                             break; //	# 25
				case AmiBrokerSyntaxParser.TO :           rTokenNameString = "to";                              break; //	# 24
				case AmiBrokerSyntaxParser.DOWNTO :       rTokenNameString = "downto";                          break; //	# 26
				case AmiBrokerSyntaxParser.NOT :          rTokenNameString = "not";                             break; //	# 19
				case AmiBrokerSyntaxParser.TRUE :         rTokenNameString = "true";                            break; //	# 20
				case AmiBrokerSyntaxParser.FALSE :        rTokenNameString = "false";                           break; //	# 21
				case AmiBrokerSyntaxParser.AND :          rTokenNameString = "and";                             break; //	# 22
				case AmiBrokerSyntaxParser.OR :           rTokenNameString = "or";                              break; //	# 23
				// Single-character literal tokens are shown in double quotes through CharToString,
				// which escapes control characters.
				case AmiBrokerSyntaxParser.T__27 :        rTokenNameString = "\""+CharToString('\"')+"\"";      break; //	# 27
				case AmiBrokerSyntaxParser.T__28 :        rTokenNameString = "\""+CharToString('_')+"\"";       break; //	# 28
				case AmiBrokerSyntaxParser.T__29 :        rTokenNameString = "\""+CharToString('$')+"\"";       break; //	# 29
				case AmiBrokerSyntaxParser.T__30 :        rTokenNameString = "\""+CharToString('=')+"\"";       break; //	# 30
				case AmiBrokerSyntaxParser.T__31 :        rTokenNameString = "\""+CharToString('<')+"\"";       break; //	# 31
				case AmiBrokerSyntaxParser.T__32 :        rTokenNameString = "\""+CharToString('>')+"\"";       break; //	# 32
				case AmiBrokerSyntaxParser.T__33 :        rTokenNameString = "\""+CharToString('#')+"\"";       break; //	# 33
				case AmiBrokerSyntaxParser.T__35 :        rTokenNameString = "\"//\"";                          break; //	# 35
				case AmiBrokerSyntaxParser.T__37 :        rTokenNameString = "\"/*\"";                          break; //	# 37
				case AmiBrokerSyntaxParser.T__38 :        rTokenNameString = ";";                               break; //	# 38
				case AmiBrokerSyntaxParser.T__39 :        rTokenNameString = ",";                               break; //	# 39
				case AmiBrokerSyntaxParser.T__40 :        rTokenNameString = ":";                               break; //	# 40
				case AmiBrokerSyntaxParser.T__41 :        rTokenNameString = "(";                               break; //	# 41
				case AmiBrokerSyntaxParser.T__42 :        rTokenNameString = ")";                               break; //	# 42
				case AmiBrokerSyntaxParser.T__43 :        rTokenNameString = ".";                               break; //	# 43
				case AmiBrokerSyntaxParser.T__44 :        rTokenNameString = "\"$\"";                           break; //	# 44
				case AmiBrokerSyntaxParser.T__45 :        rTokenNameString = "\"|\"";                           break; //	# 45
				case AmiBrokerSyntaxParser.T__46 :        rTokenNameString = "*";                               break; //	# 46
				case AmiBrokerSyntaxParser.T__47 :        rTokenNameString = "/";                               break; //	# 47
				case AmiBrokerSyntaxParser.T__48 :        rTokenNameString = "+";                               break; //	# 48
				case AmiBrokerSyntaxParser.T__49 :        rTokenNameString = "-";                               break; //	# 49
				case AmiBrokerSyntaxParser.ASSIGNMENT :   rTokenNameString = ":=";                              break; //	# 50
				case AmiBrokerSyntaxParser.DIGIT :        rTokenNameString = "[0..9]";                          break; //	# 51
				case AmiBrokerSyntaxParser.ALPHA :        rTokenNameString = "[a..z,A..Z]";                     break; //	# 52
				// Identifier and number tokens are shown with localized descriptions, not with
				// their literal text.
				case AmiBrokerSyntaxParser.ID :           rTokenNameString = C_RM.GetString("IDS_ID");          break; //	# 53
				case AmiBrokerSyntaxParser.NUMBER :       rTokenNameString = C_RM.GetString("IDS_NUMBER");      break; //	# 54

				default :                                 rTokenNameString = string.Format("<{0}>", tokenType_); break;
			}

			return rTokenNameString;
		}

		/// <summary>
		/// Picks a localized or fixed message for each ANTLR exception type and writes it into
		/// m_ErrorText, replacing any earlier text.
		/// </summary>
		internal void SetErrorText(RecognitionException rEx_, string[] TokenNames_) {
			string rMessageString = rEx_.Message;

			// In ANTLR, unwanted-token and missing-token exceptions derive from the
			// mismatched-token exception, so they are tested before it to get their own messages.
			if (rEx_ is Antlr.Runtime.UnwantedTokenException) {
				UnwantedTokenException rUnwantedTokenException = (UnwantedTokenException) rEx_;

				string rExpectedTokenName = C_RM.GetString("IDS_UNKNOWN");
				// One of these two branches always overwrites the IDS_UNKNOWN default; an expected
				// end of file is shown as EOF.
				if (rUnwantedTokenException.Expecting == TokenTypes.EndOfFile)
					rExpectedTokenName = "EOF";
				else
					rExpectedTokenName = C_Interpreter_Error.TokenName(rUnwantedTokenException.Expecting);

				rMessageString = C_RM.Format("IDS_EXTRANEOUS_INPUT_EXPECTING", 
				                             new object[] {
				                             	              GetTokenErrorDisplay(rUnwantedTokenException.UnexpectedToken),
				                             	              rExpectedTokenName
				                             });
			} else if (rEx_ is Antlr.Runtime.MissingTokenException) {
				MissingTokenException rMissingTokenException = (MissingTokenException) rEx_;

				string rExpectedTokenName = C_RM.GetString("IDS_UNKNOWN");
				if (rMissingTokenException.Expecting == TokenTypes.EndOfFile)
					rExpectedTokenName = "EOF";
				else
					rExpectedTokenName = C_Interpreter_Error.TokenName(rMissingTokenException.Expecting);

				rMessageString = C_RM.Format("IDS_MISSING_TOKEN_AT",
				                             new object[] {
				                             	              rExpectedTokenName,
				                             	              GetTokenErrorDisplay(rMissingTokenException.Token)
				                             });
			} else if (rEx_ is Antlr.Runtime.MismatchedTokenException) {
				MismatchedTokenException rMismatchedTokenException = (MismatchedTokenException) rEx_;

				string rExpectedTokenName = C_RM.GetString("IDS_UNKNOWN");
				if (rMismatchedTokenException.Expecting == TokenTypes.EndOfFile)
					rExpectedTokenName = "EOF";
				else
					rExpectedTokenName = TokenName(rMismatchedTokenException.Expecting);

				rMessageString = C_RM.Format("IDS_MISMATCHED_INPUT_EXPECTING",
				                             new object[] {
				                             	              GetTokenErrorDisplay(rMismatchedTokenException.Token),
				                             	              rExpectedTokenName
				                             });
			} else if (rEx_ is Antlr.Runtime.MismatchedTreeNodeException) {
				MismatchedTreeNodeException rMismatchedTreeNodeException = (MismatchedTreeNodeException) rEx_;
				string rExpectedTokenName = C_RM.GetString("IDS_UNKNOWN");
				if (rMismatchedTreeNodeException.Expecting == TokenTypes.EndOfFile)
					rExpectedTokenName = "EOF";
				else
					rExpectedTokenName = TokenName(rMismatchedTreeNodeException.Expecting);

				// This branch, like the early-exit and failed-predicate branches, builds fixed
				// English text instead of using resource strings.
				rMessageString = "mismatched tree node: " + ( rMismatchedTreeNodeException.Node != null ? rMismatchedTreeNodeException.Node : "" ) + " expecting " + rExpectedTokenName;
			} else if (rEx_ is Antlr.Runtime.NoViableAltException) {
				NoViableAltException rNoViableAltException = (NoViableAltException) rEx_;

				rMessageString = C_RM.GetString("IDS_NO_VIABLE_ALTERNATIVE_AT_INPUT") + " " + GetTokenErrorDisplay(rEx_.Token);
			} else if (rEx_ is Antlr.Runtime.EarlyExitException) {
				EarlyExitException rEarlyExitException = (EarlyExitException) rEx_;

				rMessageString = "required (...)+ loop did not match anything at input " + GetTokenErrorDisplay(rEx_.Token);
			} else if (rEx_ is Antlr.Runtime.MismatchedSetException) {
				MismatchedSetException rMismatchedSetException = (MismatchedSetException) rEx_;

				rMessageString = C_RM.GetString("IDS_MISMATCHED_INPUT") + " " + GetTokenErrorDisplay(rEx_.Token);
				// The expected set is appended only when the exception provides one.
				if (rMismatchedSetException.Expecting != null)
					rMessageString = rMessageString + " " + C_RM.GetString("IDS_EXPECTING_SET") + " " + rMismatchedSetException.Expecting;
			} else if (rEx_ is Antlr.Runtime.MismatchedNotSetException) {
				MismatchedNotSetException rMismatchedNotSetException = (MismatchedNotSetException) rEx_;

				rMessageString = C_RM.GetString("IDS_MISMATCHED_INPUT") + " " + GetTokenErrorDisplay(rEx_.Token) + " " + C_RM.GetString("IDS_EXPECTING_SET") + " " + rMismatchedNotSetException.Expecting;
			} else if (rEx_ is Antlr.Runtime.FailedPredicateException) {
				FailedPredicateException rFailedPredicateException = (FailedPredicateException) rEx_;

				rMessageString = "rule " + rFailedPredicateException.RuleName + " failed predicate: {" + rFailedPredicateException.PredicateText + "}?";
			}

			// An exception type that matches no branch keeps its own Message.
			m_ErrorText = rMessageString;
		}

		/// <summary>
		/// Null token text is replaced by &lt;EOF&gt; or by the token type in angle brackets.
		/// Newline, carriage return and tab are escaped, so the text a, newline, b comes back as
		/// 'a\nb' with a literal backslash.
		/// </summary>
		public string GetTokenErrorDisplay(IToken t) {
			string s = t.Text;
			if ( s == null ) {
				if ( t.Type == TokenTypes.EndOfFile ) {
					s = "<EOF>";
				}
				else {
					s = "<" + t.Type + ">";
				}
			}
			s = s.Replace("\n","\\n");
			s = s.Replace("\r","\\r");
			s = s.Replace("\t","\\t");
			return "'" + s + "'";
		}

		static string CharToString(int iChar_) {
			switch (iChar_) {
				case '\uFFFF':   return "'EOF'";
				case '\n':       return "\\n";
				case '\r':       return "\\r";
				case '\t':       return "\\t";
				default:
					string s = "";

					s += (char) iChar_;

					return s;
			}
		}
	} // public sealed class C_Interpreter_Error
} // namespace Eusdoni
