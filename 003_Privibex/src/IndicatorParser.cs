/*
 * Parses source text of the indicator language into CommonTree nodes, with one precedence level
 * per method from Expr down to Primary, while Compound and Statement handle statements. Each
 * public entry method runs one rule through EntryRule, which also demands that the whole input is
 * used, and returns the resulting tree. Imaginary nodes carry positions copied from a real token,
 * so errors point at the source. The constructor connects the lexer's errors to this parser's
 * ReportError when the token stream is a CommonTokenStream fed by IndicatorLexer.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Privibex
{
	/// <summary>
	/// Recursive-descent parser of the program's language. It builds CommonTree nodes with the token
	/// numbers of IndicatorTokenTypes in the shapes the tree walkers read:
	/// <code>
	/// function_declaration : ^(NFunction_Declaration ^(ID ^(NParameter_Specification VAR? ID type)* type) ^(NVar_Declaration (ID type)+)* ^(BEGIN stmt*))
	/// stmt  : ^(IF expr stmt stmt?) | ^(WHILE expr stmt) | ^(FOR ID expr (TO|DOWNTO) expr stmt) | ^(BEGIN stmt*)
	///       | ^(':=' ID expr) | ^(ID expr*) | NUnary (an empty statement after THEN, ELSE or DO)
	/// expr  : ^(OR expr expr) | ^(AND expr expr) | ^(RELOP expr expr) | ^(('+'|'-'|'*'|'/') expr expr)
	///       | ^(NUnary ('+'|'-'|NOT) expr) | ^(NFloat NUMBER NUMBER) | NUMBER | STRING_LITERAL | TRUE | FALSE
	///       | ID | ^(NFunctionCall ^(ID expr*))
	/// </code>
	/// OR binds weakest, then AND, the comparisons, + and -, * and /, and the unary operators.
	/// A syntax error ends the rule; it goes to ReportError and the rule's Tree stays null.
	/// </summary>
	public class IndicatorParser : Parser
	{
		/// <summary>
		/// Indexed by token number when the base class prints token names, so the order has to
		/// follow the numbering of IndicatorTokenTypes.
		/// </summary>
		private static readonly string[] m_TokenNames = new string[]
		{
			"<invalid>", "<EOR>", "<DOWN>", "<UP>", "VAR", "INTEGER", "BOOLEAN", "REAL", "INDICATOR", "SIGNAL",
			"CHAR", "FUNCTION", "BEGIN", "END", "IF", "THEN", "ELSE", "WHILE", "DO", "NOT", "PTRUE", "PFALSE",
			"AND", "OR", "TO", "FOR", "DOWNTO", "NV_Const", "NFloat", "NVar_Declaration", "NParameter_Specification",
			"NCompound_Statement", "NIF_Statement", "NFunction_Declaration", "NFunctionCall", "NAssignment_Statement",
			"NUnary", "WS_", "SEMI", "COMMA", "COLON", "LPAREN", "RPAREN", "DOT", "ML_COMMENT", "RELOP", "STAR",
			"DIV", "PLUS", "MINUS", "ASSIGNOP", "DIGIT", "LETTER", "ID", "NUMBER", "STRING_LITERAL"
		};

		#region Rule results
		/// <summary>
		/// These empty subclasses give each entry rule its own return type; EntryRule creates them
		/// through the new() constraint.
		/// </summary>
		public class function_declaration_return : AstParserRuleReturnScope<CommonTree, IToken> { }
		public class function_call_return : AstParserRuleReturnScope<CommonTree, IToken> { }
		public class expression_return : AstParserRuleReturnScope<CommonTree, IToken> { }
		public class identifier_return : AstParserRuleReturnScope<CommonTree, IToken> { }
		#endregion

		public IndicatorParser(ITokenStream input_)
			: base(input_)
		{
			// With any other stream type the lexer's sink stays unset, and the lexer does not pass
			// its errors on.
			CommonTokenStream pTokens = input_ as CommonTokenStream;
			IndicatorLexer pLexer = pTokens != null ? pTokens.TokenSource as IndicatorLexer : null;
			if (pLexer != null)
				pLexer.m_ErrorSink = ReportError;
		}

		public override string[] TokenNames
		{
			get { return m_TokenNames; }
		}

		#region Entry rules
		/// <summary> function ID [( param {; param} )] : type ; {var_section} compound [;] </summary>
		public function_declaration_return function_declaration()
		{
			return EntryRule<function_declaration_return>(FunctionDeclaration);
		}

		/// <summary> ID [( [expr {, expr}] )] </summary>
		public function_call_return function_call()
		{
			return EntryRule<function_call_return>(FunctionCall);
		}

		public expression_return expression()
		{
			return EntryRule<expression_return>(Expr);
		}

		/// <summary> One name that is no keyword </summary>
		public identifier_return identifier()
		{
			return EntryRule<identifier_return>(() => Node(Expect(IndicatorTokenTypes.ID)));
		}

		/// <summary> Runs a rule over the whole input; a syntax error goes to ReportError and leaves Tree null </summary>
		private T EntryRule<T>(System.Func<CommonTree> rRule_) where T : AstParserRuleReturnScope<CommonTree, IToken>, new()
		{
			T retval = new T();
			retval.Start = input.LT(1);
			try
			{
				CommonTree tree = rRule_();
				// Leftover input is an error: for x + 1 y, Expr stops after 1, then this throws,
				// and retval.Tree stays null.
				ExpectEnd();
				retval.Tree = tree;
			}
			catch (RecognitionException re)
			{
				ReportError(re);
			}
			// Stop is the last consumed token, including after an error.
			retval.Stop = input.LT(-1);
			return retval;
		}
		#endregion

		#region Declarations
		private CommonTree FunctionDeclaration()
		{
			// The root is an imaginary node placed at the FUNCTION keyword; the function name node
			// below it collects the parameters and, last, the return type.
			CommonTree root = Imaginary(IndicatorTokenTypes.NFunction_Declaration, "FUNCTION", Expect(IndicatorTokenTypes.FUNCTION));
			CommonTree header = Node(Expect(IndicatorTokenTypes.ID));
			root.AddChild(header);
			if (LA1 == IndicatorTokenTypes.LPAREN)
			{
				Consume();
				// Empty parentheses are allowed and add no parameter children; parameters are
				// separated by semicolons, not commas.
				if (LA1 != IndicatorTokenTypes.RPAREN)
				{
					header.AddChild(Parameter());
					while (LA1 == IndicatorTokenTypes.SEMI)
					{
						Consume();
						header.AddChild(Parameter());
					}
				}
				Expect(IndicatorTokenTypes.RPAREN);
			}
			Expect(IndicatorTokenTypes.COLON);
			header.AddChild(Type());
			Expect(IndicatorTokenTypes.SEMI);
			while (LA1 == IndicatorTokenTypes.VAR)
				root.AddChild(VarSection());
			root.AddChild(Compound());
			// A semicolon after the final END is optional.
			if (LA1 == IndicatorTokenTypes.SEMI)
				Consume();
			return root;
		}

		private CommonTree FunctionCall()
		{
			CommonTree call = Node(Expect(IndicatorTokenTypes.ID));
			if (LA1 == IndicatorTokenTypes.LPAREN)
				Arguments(call);
			return call;
		}

		/// <summary> ^(NParameter_Specification VAR? ID type) </summary>
		private CommonTree Parameter()
		{
			// Positioned at the parameter's first token, which is VAR when present and otherwise
			// the name.
			CommonTree param = Imaginary(IndicatorTokenTypes.NParameter_Specification, "PARAM", input.LT(1));
			if (LA1 == IndicatorTokenTypes.VAR)
				param.AddChild(Node(Consume()));
			param.AddChild(Node(Expect(IndicatorTokenTypes.ID)));
			Expect(IndicatorTokenTypes.COLON);
			param.AddChild(Type());
			return param;
		}

		/// <summary> var (ID {, ID} : type ;)+ as ^(NVar_Declaration (ID type)+) </summary>
		private CommonTree VarSection()
		{
			CommonTree vars = Imaginary(IndicatorTokenTypes.NVar_Declaration, "VAR", Expect(IndicatorTokenTypes.VAR));
			do
			{
				System.Collections.Generic.List<IToken> names = new System.Collections.Generic.List<IToken>();
				names.Add(Expect(IndicatorTokenTypes.ID));
				while (LA1 == IndicatorTokenTypes.COMMA)
				{
					Consume();
					names.Add(Expect(IndicatorTokenTypes.ID));
				}
				Expect(IndicatorTokenTypes.COLON);
				// One type token serves all names before it: var a, b : real; gives the children a
				// REAL b REAL, each as its own node.
				IToken type = TypeToken();
				Expect(IndicatorTokenTypes.SEMI);
				foreach (IToken name in names)
				{
					vars.AddChild(Node(name));
					vars.AddChild(Node(type));
				}
			}
			while (LA1 == IndicatorTokenTypes.ID);
			// The section goes on while the next token is a name, so it ends at the next VAR or at
			// BEGIN.
			return vars;
		}

		private CommonTree Type()
		{
			return Node(TypeToken());
		}

		private IToken TypeToken()
		{
			// INTEGER, BOOLEAN, REAL, INDICATOR, SIGNAL and CHAR are numbered consecutively, as in
			// the name table, so this range test accepts exactly those six.
			if (LA1 < IndicatorTokenTypes.INTEGER || LA1 > IndicatorTokenTypes.CHAR)
				throw new MismatchedSetException(null, input);
			return Consume();
		}
		#endregion

		#region Statements
		/// <summary> begin stmt {; stmt} end; empty statements are left out </summary>
		private CommonTree Compound()
		{
			CommonTree block = Node(Expect(IndicatorLexer.BEGIN));
			// Statements are separated by semicolons, so begin a; end reads a and then an empty
			// statement before END, which AddStatement drops.
			AddStatement(block);
			while (LA1 == IndicatorTokenTypes.SEMI)
			{
				Consume();
				AddStatement(block);
			}
			Expect(IndicatorTokenTypes.END);
			return block;
		}

		private void AddStatement(CommonTree block_)
		{
			CommonTree stmt = Statement();
			// Empty statements are dropped only from blocks; after THEN, ELSE or DO they stay in
			// the tree as childless NUnary nodes.
			if (stmt.Type != IndicatorLexer.EMPTY_STATEMENT)
				block_.AddChild(stmt);
		}

		private CommonTree Statement()
		{
			switch (LA1)
			{
				case IndicatorLexer.BEGIN:
					return Compound();
				case IndicatorLexer.IF:
				{
					CommonTree node = Node(Consume());
					node.AddChild(Expr());
					Expect(IndicatorTokenTypes.THEN);
					// The inner statement sees ELSE first, so in if a then if b then x else y the
					// ELSE belongs to the inner IF.
					node.AddChild(Statement());
					if (LA1 == IndicatorTokenTypes.ELSE)
					{
						Consume();
						node.AddChild(Statement());
					}
					return node;
				}
				case IndicatorLexer.WHILE:
				{
					CommonTree node = Node(Consume());
					node.AddChild(Expr());
					Expect(IndicatorTokenTypes.DO);
					node.AddChild(Statement());
					return node;
				}
				case IndicatorLexer.FOR:
				{
					CommonTree node = Node(Consume());
					// The FOR children, in order, are the loop variable, the start value, the TO
					// or DOWNTO node, the end value and the body.
					node.AddChild(Node(Expect(IndicatorTokenTypes.ID)));
					Expect(IndicatorTokenTypes.ASSIGNOP);
					node.AddChild(Expr());
					if (LA1 != IndicatorTokenTypes.TO && LA1 != IndicatorTokenTypes.DOWNTO)
						throw new MismatchedSetException(null, input);
					node.AddChild(Node(Consume()));
					node.AddChild(Expr());
					Expect(IndicatorTokenTypes.DO);
					node.AddChild(Statement());
					return node;
				}
				case IndicatorTokenTypes.ID:
				{
					// A name starts either an assignment, when := follows, giving ^(:= ID expr),
					// or a procedure call, which is a bare ID node with its arguments as children
					// and no NFunctionCall wrapper.
					IToken id = Consume();
					if (LA1 == IndicatorTokenTypes.ASSIGNOP)
					{
						CommonTree assignment = Node(Consume());
						assignment.AddChild(Node(id));
						assignment.AddChild(Expr());
						return assignment;
					}
					CommonTree call = Node(id);
					if (LA1 == IndicatorTokenTypes.LPAREN)
						Arguments(call);
					return call;
				}
				case IndicatorTokenTypes.SEMI:
				case IndicatorTokenTypes.END:
				case IndicatorTokenTypes.ELSE:
				case TokenTypes.EndOfFile:
					// Tokens that can follow a statement mean the statement is empty; none of them
					// is consumed here.
					return Imaginary(IndicatorLexer.EMPTY_STATEMENT, "EMPTY", input.LT(1));
				default:
					throw new NoViableAltException("", 0, 0, input);
			}
		}
		#endregion

		#region Expressions
		private CommonTree Expr()
		{
			CommonTree left = AndExpr();
			while (LA1 == IndicatorTokenTypes.OR)
				left = Binary(Consume(), left, AndExpr());
			return left;
		}

		private CommonTree AndExpr()
		{
			CommonTree left = RelExpr();
			while (LA1 == IndicatorTokenTypes.AND)
				left = Binary(Consume(), left, RelExpr());
			return left;
		}

		private CommonTree RelExpr()
		{
			CommonTree left = AddExpr();
			// Only one comparison is taken per level: in a < b < c the second < is left unconsumed
			// for the caller, so chained comparisons need parentheses.
			if (LA1 == IndicatorTokenTypes.RELOP)
				left = Binary(Consume(), left, AddExpr());
			return left;
		}

		private CommonTree AddExpr()
		{
			CommonTree left = MulExpr();
			while (LA1 == IndicatorTokenTypes.PLUS || LA1 == IndicatorTokenTypes.MINUS)
				left = Binary(Consume(), left, MulExpr());
			return left;
		}

		private CommonTree MulExpr()
		{
			// Unary binds tighter than * and /: -a * b gives ^(* ^(NUnary - a) b).
			CommonTree left = Unary();
			while (LA1 == IndicatorTokenTypes.STAR || LA1 == IndicatorTokenTypes.DIV)
				left = Binary(Consume(), left, Unary());
			return left;
		}

		/// <summary> ^(NUnary op operand) </summary>
		private CommonTree Unary()
		{
			if (LA1 == IndicatorTokenTypes.PLUS || LA1 == IndicatorTokenTypes.MINUS || LA1 == IndicatorTokenTypes.NOT)
			{
				IToken op = Consume();
				// The NUnary node keeps the operator as its first child; unary operators nest by
				// recursion, so NOT NOT x gives two NUnary levels.
				CommonTree node = Imaginary(IndicatorTokenTypes.NUnary, "UNARY", op);
				node.AddChild(Node(op));
				node.AddChild(Unary());
				return node;
			}
			return Primary();
		}

		private CommonTree Primary()
		{
			switch (LA1)
			{
				case IndicatorTokenTypes.NUMBER:
				{
					IToken number = Consume();
					// A NUMBER followed by DOT has to continue with another NUMBER: 3.25 gives
					// ^(NFloat 3 25), while 3 alone stays a NUMBER node.
					if (LA1 != IndicatorTokenTypes.DOT)
						return Node(number);
					Consume();
					CommonTree node = Imaginary(IndicatorTokenTypes.NFloat, "FLOAT", number);
					node.AddChild(Node(number));
					node.AddChild(Node(Expect(IndicatorTokenTypes.NUMBER)));
					return node;
				}
				case IndicatorTokenTypes.STRING_LITERAL:
				case IndicatorTokenTypes.PTRUE:
				case IndicatorTokenTypes.PFALSE:
					return Node(Consume());
				case IndicatorTokenTypes.ID:
				{
					IToken id = Consume();
					if (LA1 != IndicatorTokenTypes.LPAREN)
						return Node(id);
					// Inside an expression a call with parentheses is wrapped, so f(x) gives
					// ^(NFunctionCall ^(f x)); without parentheses f is a plain ID node.
					CommonTree call = Node(id);
					Arguments(call);
					CommonTree node = Imaginary(IndicatorTokenTypes.NFunctionCall, "CALL", id);
					node.AddChild(call);
					return node;
				}
				case IndicatorTokenTypes.LPAREN:
				{
					Consume();
					// Parentheses leave no node of their own; the inner tree is returned
					// unchanged.
					CommonTree node = Expr();
					Expect(IndicatorTokenTypes.RPAREN);
					return node;
				}
				default:
					throw new NoViableAltException("", 0, 0, input);
			}
		}

		/// <summary> ( [expr {, expr}] ), each argument a child of call_ </summary>
		private void Arguments(CommonTree call_)
		{
			Expect(IndicatorTokenTypes.LPAREN);
			if (LA1 != IndicatorTokenTypes.RPAREN)
			{
				// Arguments are full expressions separated by commas; f() adds no children.
				call_.AddChild(Expr());
				while (LA1 == IndicatorTokenTypes.COMMA)
				{
					Consume();
					call_.AddChild(Expr());
				}
			}
			Expect(IndicatorTokenTypes.RPAREN);
		}
		#endregion

		#region Helpers
		private int LA1
		{
			get { return input.LA(1); }
		}

		private IToken Consume()
		{
			// Returns the token it passes over, so callers can still build a node from it after
			// advancing.
			IToken token = input.LT(1);
			input.Consume();
			return token;
		}

		private IToken Expect(int iType_)
		{
			// Throws without consuming, so the exception refers to the unexpected token.
			if (LA1 != iType_)
				throw new MismatchedTokenException(iType_, input);
			return Consume();
		}

		private void ExpectEnd()
		{
			if (LA1 != TokenTypes.EndOfFile)
				throw new MismatchedTokenException(TokenTypes.EndOfFile, input);
		}

		private static CommonTree Node(IToken token_)
		{
			// The tree node wraps the token itself and so keeps its type, text and position.
			return new CommonTree(token_);
		}

		private static CommonTree Binary(IToken op_, CommonTree left_, CommonTree right_)
		{
			CommonTree node = Node(op_);
			node.AddChild(left_);
			node.AddChild(right_);
			return node;
		}

		/// <summary> A node for a token the text does not hold, at the position of rAt_ </summary>
		private static CommonTree Imaginary(int iType_, string rText_, IToken rAt_)
		{
			// The new token has no place in the input stream; only line and column come from rAt_,
			// so the node reports the position of that real token.
			CommonToken token = new CommonToken(iType_, rText_);
			token.Line = rAt_.Line;
			token.CharPositionInLine = rAt_.CharPositionInLine;
			return new CommonTree(token);
		}
		#endregion
	}
}
