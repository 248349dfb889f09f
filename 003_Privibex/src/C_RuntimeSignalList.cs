/*
 * Holds the signal functions of an interpreter program, built empty or read from a serialized
 * buffer, and finds them by name.
 */
using Privibex.Controls;

namespace Privibex
{
	/// <summary>
	/// Liste von C_RuntimeSignal
	/// </summary>
	internal sealed class C_RuntimeSignalList : C_RuntimeFunctionList
	{
		public C_RuntimeSignalList() 
			: base( "IDS_INTERPRETER_SIGNAL_LIST", E_TradingSystemType.Interpreter_SignalList )
		{
		}
		/// <summary>
		/// Spezieller Konstruktor
		/// </summary>
		public C_RuntimeSignalList( I_SerializeRead rBuffer_)
			:base( rBuffer_, "IDS_INTERPRETER_SIGNAL_LIST", E_TradingSystemType.Interpreter_SignalList )
		{
		}
		public C_RuntimeSignal GetSignal( string rName_ )
		{
			C_RuntimeFunction pFunction = GetFunction( rName_);
			// Null when the name is unknown, and also when the function found is not a
			// C_RuntimeSignal.
			if( pFunction != null)
				return pFunction as C_RuntimeSignal;
			return null ;
		}
	}
}
