/*
 * Holds an indicator as an interpreter function of indicator type, and every constructor defers to
 * the base class. It shortens its displayed name, opens its own dialog when it stands alone or
 * sits in an indicator list, and supplies the indicator factory.
 */
using System.Runtime.Serialization;


///////////////// 
// Zweck:
// Aufbewahrung eines Indikators
#region C_Interpreter_Indicator
namespace Privibex
{
	///////////////////////////////////////////
	// Aufgabe: Indikatoren werden in den Trading Systemen verwendet. 
	// Ein Indikator kann dabei aber von einem anderen Programmteil verwendet werden als ein Trading System.
	// Deshalb gibt es eine spezielle Liste für generell verfügbare Indikatoren.

	[System.Serializable]
	public class C_Interpreter_Indicator : C_Interpreter_Function, ISerializable
	{
		#region Serialisierung

		/// <summary>
		/// Marked non-serialized, so these value sets are never written when the indicator is
		/// saved.
		/// </summary>
		[System.NonSerialized]
		protected System.Collections.Generic.Dictionary<C_MemorySerialisator, C_IndicatorValues> mp_ValuesAndParameter;

		#endregion

		#region Konstruktion / Destruktor

		public C_Interpreter_Indicator() : base( E_TradingSystemType.Interpreter_Indicator, E_VariableTyp.IndicatorTyp ) { }
		internal C_Interpreter_Indicator( C_Interpreter_VariableList rParameter_, C_Interpreter_VariableList rVariables_, C_Interpreter_Variable rReturnValue_, C_Interpreter_CompoundStatement rStatements_ ) : base( rParameter_, rVariables_, rReturnValue_, rStatements_ ) { }
		internal C_Interpreter_Indicator( Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_ ) : base( E_TradingSystemType.Interpreter_Indicator, ast_, rParser_ ) { }
		/// <summary>
		/// Indicators built from a name or a runtime function switch off recursive result-change
		/// registration after the base constructor has run.
		/// </summary>
		public C_Interpreter_Indicator( string pName_ ) : base( pName_, E_TradingSystemType.Interpreter_Indicator, E_VariableTyp.IndicatorTyp ) { mb_RegisterForResultChangesRecursiv = false; }
		public C_Interpreter_Indicator( C_RuntimeFunction rIndicator_ ) : base( rIndicator_ ) { mb_RegisterForResultChangesRecursiv = false; }

		#region Serialisierung

		public C_Interpreter_Indicator( SerializationInfo info_, StreamingContext context_ ) : base( info_, context_ ) { }

		#endregion	// Serialisierung

		#endregion	// Konstruktion / Destruktor

		#region ITradingSystemItem Member
			
		public override string ToString()
		{
			// The displayed name is cut after the first closing parenthesis, so "MA(14) close"
			// shows as "MA(14)". A name without ')' is returned whole.
			int nIndexOfOpenParanthese = m_Name.IndexOf(')');
			if ( nIndexOfOpenParanthese >= 0 )
			{	return m_Name.Substring( 0, nIndexOfOpenParanthese + 1 );	}
			return m_Name;
		}

		#endregion	// TradingSystemItem Member

		internal override void Properties( C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_ )
		{
			C_TradingSystemItemAbsorber rParentAbsorber = GetTradingSystemItemAbsorber();
			// With no absorber, or with an indicator list as the absorber's parent, the
			// indicator's own dialog is used. Any other parent gets the inherited editor.
			if ( rParentAbsorber == null || rParentAbsorber.GetParentTradingSystemItem() is C_Interpreter_IndicatorList )
			{	C_Interpreter_IndicatorPropertiesDlg.PropertiesDlg( this, pParent_, eTradingSystemItemEditorFunction_ );	}
			else
			{	base.Properties( pParent_, eTradingSystemItemEditorFunction_ );	}
		}

		#region TradingSystemItem member

		/// <summary>
		/// Returns the indicator factory in place of the inherited one.
		/// </summary>
		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_Interpreter_IndicatorFactory.GetFactory();
		}

		#endregion	// TradingSystemItem member
	}
}

#endregion     C_Interpreter_Indicator
