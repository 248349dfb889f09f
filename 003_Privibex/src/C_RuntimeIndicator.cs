/*
 * Runs a user-defined indicator and caches its results. Link links the body with a nested error
 * prefix and an indicator environment, restores both afterwards, and rejects any return type that
 * is not an indicator. ExecuteFunction keys each result on the parameter contents plus the
 * close-array hash. On a miss, it runs the statements once per day into a fresh value array.
 * Derived built-ins such as the RoC indicator reuse the same dictionary through
 * GetIndicatorValues.
 */
using System.Collections.Generic;
using System.Text;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Summary description for RuntimeIndicator.
	/// </summary>
	public class C_RuntimeIndicator : C_RuntimeFunction
	{
		/// <summary>
		/// Created lazily by ExecuteFunction or GetIndicatorValues. Lookups depend on how
		/// C_MemorySerialisator keys compare.
		/// </summary>
		protected Dictionary<C_MemorySerialisator, C_IndicatorValues> mp_ValuesAndParameter;
		public C_RuntimeIndicator( I_SerializeRead rBuffer_ )
		: base( rBuffer_, E_TradingSystemType.Interpreter_Indicator, E_VariableTyp.IndicatorTyp )
		{
		}
		public C_RuntimeIndicator( string pName_ )
		: base( pName_, E_TradingSystemType.Interpreter_Indicator, E_VariableTyp.IndicatorTyp )
		{
		}

		public override bool Link( C_RuntimeFunctionAndVariableList rFunctionAndVariableList_ )
		{
			mb_LinkOK = false;
			string strErrorTmp = string.Format(C_RM.GetString(
				"IDS_IN_INDICATOR"), FunctionName );

			// The caller's prefix is saved so it can be restored once this indicator is linked; an
			// outer prefix is prepended so nested errors show the full path.
			string strPrefix = rFunctionAndVariableList_.GetLinkErrorPrefix();
            if (strPrefix.Length > 0)
                strErrorTmp = strPrefix + " " + strErrorTmp;

            rFunctionAndVariableList_.SetLinkErrorPrefix( strErrorTmp );
			rFunctionAndVariableList_.SetEnvironment( 
                E_InterpreterErrorEnvironment.InIndicator, FunctionName );

			bool bReturn = LinkInternal( rFunctionAndVariableList_ );

			// The error is reported through C_Interpreter_Error without a source position, and
			// linking still finishes so the prefix and environment get reset.
			if( ReturnType != E_VariableTyp.IndicatorTyp )
            {
                strErrorTmp = string.Format( C_RM.GetString(
					"IDS_INDICATOR_NO_INDICATOR_TYP"),FunctionName);
                new C_Interpreter_Error( default( S_LineCol ),
                    strErrorTmp, rFunctionAndVariableList_ );
                bReturn = false;
            }

			rFunctionAndVariableList_.SetLinkErrorPrefix( strPrefix );
			rFunctionAndVariableList_.SetEnvironment(
                E_InterpreterErrorEnvironment.NotSpecified, "" );

			mb_LinkOK = bReturn;
			mb_IsLinked = true;
			return mb_LinkOK;
		}
		public override void ExecuteFunction(
			C_IndicatorSource rIndicatorSource_, int iDayIndex_,
			C_RuntimeProcedureCall rProcedureCall_ )
		{
			// The calc level is raised for the duration of the call and lowered again on both the
			// normal path and the error path below.
			rIndicatorSource_.IncIndicatorCalcLevel();

			rProcedureCall_.FillParameter( rIndicatorSource_, iDayIndex_ );

			C_IndicatorValues ciClose = rIndicatorSource_.GetCloseArray();
			C_MemorySerialisator memParameter = new C_MemorySerialisator();
			Parameter.ContentToBuffer( memParameter );
			memParameter.Write( ciClose.HashCode );
			if( mp_ValuesAndParameter == null )
				mp_ValuesAndParameter = new Dictionary<C_MemorySerialisator, C_IndicatorValues>();
			C_IndicatorValues rValues;
			if( !mp_ValuesAndParameter.TryGetValue( memParameter, out rValues ) )
			{
				int iDayCount = ciClose.Length;
				rValues = new C_IndicatorValues( iDayCount );
				// The entry is added before the statements run. ReturnValue writes straight into
				// rValues, and the exception handler removes the entry so no partial result stays
				// cached.
				mp_ValuesAndParameter.Add( memParameter, rValues );

				Initialize();
				ReturnValue.SetIndicatorValues( rValues );
				ReturnValue.SetReadOnly( false );
				try
				{
					// The statements run once for every day index, each call filling that day's
					// slot of the shared result array.
					for( int i = 0; i < iDayCount; i++ )
						m_Statements.Execute( rIndicatorSource_, i );
				}
				catch( System.Exception e)
				{
					mp_ValuesAndParameter.Remove( memParameter );
					rIndicatorSource_.DecIndicatorCalcLevel();
					StringBuilder strError = new StringBuilder(
						string.Format(C_RM.GetString("IDS_IN_INDICATOR"),FunctionName));
					strError.Append(System.Environment.NewLine).Append(e.Message);
					// The original exception is replaced by one whose message names this indicator
					// before the inner message.
					throw new System.Exception(strError.ToString());
				}
			}
			rProcedureCall_.GetResult().SetIndicatorValues( rValues );
			rIndicatorSource_.DecIndicatorCalcLevel();
		}

		/// <summary>
		/// Returns null on a cache miss.
		/// </summary>
		protected C_IndicatorValues GetIndicatorValues( C_MemorySerialisator rMemorySerialisator_ )
		{
			if( mp_ValuesAndParameter == null )
				mp_ValuesAndParameter = new Dictionary<C_MemorySerialisator, C_IndicatorValues>();
			C_IndicatorValues rIndicatorValues = null;
			mp_ValuesAndParameter.TryGetValue( rMemorySerialisator_, out rIndicatorValues );
			return rIndicatorValues;
		}
	}
}
