/*
 * A value node that reads a named variable. The constructor reads the name and its source
 * position, Link resolves the name against the scoped variable list, and every Get method forwards
 * to the resolved variable. Link must succeed before any value is read.
 */
namespace Privibex
{
	/// <summary>
	/// Summary description for C_RuntimeValueFromVariable.
	/// </summary>
	internal sealed class C_RuntimeValueFromVariable : C_RuntimeValue
	{
		private string m_VariableName;
		private C_RuntimeVariable mp_Variable;

		public C_RuntimeValueFromVariable( I_SerializeRead rBuffer_ )
			: base( rBuffer_, E_TradingSystemType.Variable_Value )
		{
			m_VariableName = rBuffer_.ReadString();
			m_LineCol.DataFromBuffer( rBuffer_ );
		}

		public override bool GetBoolValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return mp_Variable.GetBoolValue( rIndicatorSource_, iIndex_ );
		}
		public override int GetIntValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return mp_Variable.GetIntValue( rIndicatorSource_, iIndex_ );
		}
		public override double GetDoubleValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return mp_Variable.GetDoubleValue( rIndicatorSource_, iIndex_ );
		}
		/// <summary>
		/// The variable is asked for its string without the index.
		/// </summary>
		public override string GetStringValue( C_IndicatorSource rIndicatorSource_, int iIndex_ )
		{
			return mp_Variable.GetStringValue( rIndicatorSource_ );
		}
		public override C_IndicatorValues GetIndicatorValues( C_IndicatorSource rIndicatorSource_ )
		{
			return mp_Variable.GetIndicatorValues( rIndicatorSource_ );
		}
		public override C_IndexArray GetSignalIndices( C_IndicatorSource rIndicatorSource_ )
		{
			return mp_Variable.GetSignalIndices( rIndicatorSource_ );
		}

		public C_RuntimeVariable GetVariable()
		{
			return mp_Variable;
		}
		public string GetVariableName()
		{
			return m_VariableName;
		}

		/// <summary>
		/// Resolves the name anew on each call. On success the node takes the variable's type as
		/// its return type; an unknown name is reported at the stored line and column and leaves
		/// the link failed.
		/// </summary>
		public override bool Link( C_RuntimeFunctionAndVariableList rFunctionAndVariableList_ )
		{
			mb_LinkOK = false;
			mp_Variable = rFunctionAndVariableList_.GetVariable( GetVariableName() );

			if( mp_Variable == null )
			{
				string szMessage = string.Format( Resources.C_RM.GetString( "IDS_LINKER_ERROR_VARIABLE_NOT_EXIST" ),
					GetVariableName() );

				new C_Interpreter_Error( m_LineCol, szMessage, rFunctionAndVariableList_ );
			}
			else
			{
				me_ReturnType = mp_Variable.GetVarTyp();
				mb_LinkOK = true;
			}

			mb_IsLinked = true;
			return mb_LinkOK;
		}
	}
}
