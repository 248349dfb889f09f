using System;
using Antlr.Runtime.Tree;

namespace Privibex
{
	#region Doku
	/// <summary>
	/// Wird benutzt um im Trading-Editor ein C_Interpreter_Expression-Objekt zu erstellen und zu verwalten
	/// </summary>
	#endregion
	internal sealed class C_InterpreterExpressionValueAbsorber : C_ValueAbsorber
	{
		private string			m_SyntaxString;
		private bool			mb_Value;

		//ConstructorenDestructorenPublic
		#region Doku
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="TreePrefixID_">Die ID mit der jeder im TreeEditor angezeigt wird</param>
		/// <param name="SytaxString_">Der InterpreterCode der übersetzt werden soll</param>
		/// <param name="rParentTradingSystemItem_">Ein Element in der Objekt-Hierarchie nach dem Element, in dem dieses Element enthalten ist </param>
		/// <param name="bValue_">gibt an, ob ich ein ValueArray oder ein FilterArray sein will</param>
		#endregion
		public C_InterpreterExpressionValueAbsorber(string TreePrefixID_, string SytaxString_, C_TradingSystemItem rParentTradingSystemItem_, bool bValue_) : base(TreePrefixID_, rParentTradingSystemItem_)
		{
			m_SyntaxString = SytaxString_;
			mb_Value = bValue_;
		}

		public void GetObjectData(string name_, System.Runtime.Serialization.SerializationInfo info_)
		{
			C_Type.AddValue(name_, GetValue(), info_);
		}

		//MethodenPublic
		public override C_TradingSystemItem GetTradingSystemItem()
		{
			return GetValue();
		}

		#region Doku
		/// <summary>
		/// gibt das dazugehörige C_Interpreter_Expression-Objekt zurück
		/// </summary>
		/// <returns>Ein Interpreter_Expression-Objekt</returns>
		#endregion
		public override C_Interpreter_Expression GetValue()
		{
			if(mp_Value == null) // das hier ist nur weil man sonst, wenn man den TreeView durchwandert um festzustellen, welche verfuegbar sind
			{                    // da jedesmal nen neues Object erzeugt wird und das halt lange dauert
				C_IndicatorParser InterpreterParser = C_IndicatorParser.CreateParser(m_SyntaxString);
				try
				{
					IndicatorParser.expression_return Result = InterpreterParser.expression();
					ITree Ast = (ITree) Result.Tree;
					
					if(mb_Value)
					{
						mp_Value = new C_ValueInterpreterExpression(Ast, InterpreterParser);
					}
					else
					{
						mp_Value = new C_FilterInterpreterExpression(Ast, InterpreterParser);
					}
					mp_Value.SetInterpreterText(m_SyntaxString);

					mp_Value.SetTradingSystemItemAbsorber(this);
				}
				catch(Exception)
				{ 
					if(mp_Value != null)
					{
						mp_Value.Dispose(1);
					}
					mp_Value = null;
				}
			}
			return mp_Value;
		}

	}
}
