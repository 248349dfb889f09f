/*
 * An expression node for the day value that can be serialized; each of its three constructors sets
 * the integer return type after the base constructor runs.
 */
namespace Privibex
{
	using System;

	[Serializable()]
	internal sealed class C_ValueDay : C_Value, System.Runtime.Serialization.ISerializable
	{
		public C_ValueDay() 
			: base(E_TradingSystemType.Day_Value)
		{ 
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}

		internal C_ValueDay(Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_)
			: base(E_TradingSystemType.Day_Value,ast_,rParser_)
		{ 
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}
		
		#region Serialization
        /// <summary>
        /// This is the constructor that ISerializable deserialization calls, so it must set the
        /// return type too.
        /// </summary>
        public C_ValueDay(System.Runtime.Serialization.SerializationInfo info_,System.Runtime.Serialization.StreamingContext context_)
				: base(info_,context_)
		{	
			me_ReturnType = E_VariableTyp.IntegerTyp;
		}
		#endregion
	}  // end of class C_ValueDay
}
