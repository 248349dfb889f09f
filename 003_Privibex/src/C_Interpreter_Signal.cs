/*
 * Signal: an interpreter function tagged Interpreter_Signal, with result type SignalTyp, whose
 * construction is all forwarded to C_Interpreter_Function. Properties chooses a dialog by where
 * the signal sits. A signal with no parent absorber, or one held by a signal list, gets the signal
 * dialog; any other placement falls back to the base function's dialog.
 */
using System.Runtime.Serialization;

namespace Privibex
{
	///////////////////////////////////////////
	// Aufgabe: Signale werden in den Trading Systemen verwendet; 
	// Gegenstück zu C_Interpreter_Indicator.

	[System.Serializable]
	public class C_Interpreter_Signal : C_Interpreter_Function, ISerializable
	{
		#region Konstruktion / Destruktor

		public C_Interpreter_Signal() : base( E_TradingSystemType.Interpreter_Signal, E_VariableTyp.SignalTyp ) { }
		internal C_Interpreter_Signal( C_Interpreter_VariableList rParameter_, C_Interpreter_VariableList rVariables_, C_Interpreter_Variable rReturnValue_, C_Interpreter_CompoundStatement rStatements_ ) : base( rParameter_, rVariables_, rReturnValue_, rStatements_ ) { }
		internal C_Interpreter_Signal( Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_ ) : base( E_TradingSystemType.Interpreter_Signal, ast_, rParser_ ) { }
		/// <summary>
		/// Both this constructor and the one built from a runtime function turn off
		/// mb_RegisterForResultChangesRecursiv; the other constructors keep the base setting.
		/// </summary>
		public C_Interpreter_Signal( string pName_ ) : base( pName_, E_TradingSystemType.Interpreter_Signal, E_VariableTyp.SignalTyp ) { mb_RegisterForResultChangesRecursiv = false; }
		public C_Interpreter_Signal( C_RuntimeFunction rSignal_ ) : base( rSignal_ ) { mb_RegisterForResultChangesRecursiv = false; }

		#region Serialisierung

		public C_Interpreter_Signal( SerializationInfo info_, StreamingContext context_ ) : base( info_, context_ ) { }

		#endregion	// Serialisierung

		#endregion	// Konstruktion / Destruktor

		internal override void Properties( C_TradingSystemItem pParent_, E_TradingSystemItemEditorFunction eTradingSystemItemEditorFunction_ )
		{
			C_TradingSystemItemAbsorber rParentAbsorber = GetTradingSystemItemAbsorber();
			// The null check runs first, so GetParentTradingSystemItem is only called on an
			// existing absorber.
			if ( rParentAbsorber == null || rParentAbsorber.GetParentTradingSystemItem() is C_Interpreter_SignalList )
			{	C_Interpreter_SignalPropertiesDlg.PropertiesDlg( this, pParent_, eTradingSystemItemEditorFunction_ );	}
			else
			{	base.Properties( pParent_, eTradingSystemItemEditorFunction_ );	}
		}

		#region TradingSystemItem member

		internal override C_TradingSystemItemFactory GetFactory()
		{
			return C_Interpreter_SignalFactory.GetFactory();
		}

		#endregion	// TradingSystemItem member
	}
}
