/*
 * Implements an interpreter signal: a function whose body runs once for every bar of the close
 * series and whose result is the list of bar indices where it set its return value to true.
 * Results are cached in a dictionary keyed by the serialized parameter contents plus the close
 * array's hash. A repeated call with equal inputs therefore returns the stored index array without
 * running the body again. Linking mirrors the base function but uses signal messages and requires
 * a SignalTyp return.
 */
using System;
using System.Collections.Generic;
using Privibex.Resources;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_RuntimeSignal.
	/// </summary>
	public class C_RuntimeSignal : C_RuntimeFunction
	{		
		/// <summary>
		/// Cache from input key to computed indices. It is created lazily by GetIndexArray, which
		/// must run before any Add.
		/// </summary>
		protected Dictionary<C_MemorySerialisator,C_IndexArray> mp_IndexArrayAndParameter;

		public C_RuntimeSignal(string rName_) : base(rName_,E_TradingSystemType.Interpreter_Signal, E_VariableTyp.SignalTyp)
		{
		}

		public C_RuntimeSignal(I_SerializeRead rBuffer_) : base(rBuffer_,E_TradingSystemType.Interpreter_Signal, E_VariableTyp.SignalTyp)
		{
		}

		/// <summary>
		/// Überschrieben aus <see cref="C_RuntimeFunction"/> wegen Üprüfung auf Signal
		/// </summary>
		/// <param name="rFunctionAndVariableList_"></param>
		/// <returns></returns>
		public override bool Link(C_RuntimeFunctionAndVariableList rFunctionAndVariableList_)
		{
			this.mb_LinkOK=false;
			string ErrorPrefix = string.Format(C_RM.GetString("IDS_IN_SIGNAL"),this.FunctionName);
			string StringBackup = rFunctionAndVariableList_.GetLinkErrorPrefix();
			if(StringBackup.Length > 0)
				ErrorPrefix = StringBackup+" "+ErrorPrefix;
			rFunctionAndVariableList_.SetLinkErrorPrefix(ErrorPrefix);
			rFunctionAndVariableList_.SetEnvironment(E_InterpreterErrorEnvironment.InSignal,this.FunctionName);
			bool LinkOK = LinkInternal(rFunctionAndVariableList_);
			// Replaces the base return-type check. Only a SignalTyp return is accepted here.
			if(this.ReturnType != E_VariableTyp.SignalTyp)
			{
				string error_text = String.Format(C_RM.GetString("IDS_SIGNAL_NO_SIGNAL_TYP"),this.FunctionName);
				new C_Interpreter_Error(error_text,rFunctionAndVariableList_);
				LinkOK=false;
			}
			rFunctionAndVariableList_.SetLinkErrorPrefix(StringBackup);
			rFunctionAndVariableList_.SetEnvironment(E_InterpreterErrorEnvironment.NotSpecified,"");
			mb_LinkOK=LinkOK;
			mb_IsLinked=true;
			return mb_LinkOK;
		}

		public override void ExecuteFunction(C_IndicatorSource rIndicatorSource_, int iDayIndex_, C_RuntimeProcedureCall rProcedureCall_)
		{
			// Every exit must balance this increment. The catch block decrements before
			// rethrowing, and the normal path decrements at the end.
			rIndicatorSource_.IncIndicatorCalcLevel();
			rProcedureCall_.FillParameter(rIndicatorSource_,iDayIndex_);
			
			C_IndicatorValues CloseArray = rIndicatorSource_.GetCloseArray();
			C_MemorySerialisator MemorySerialisator = new C_MemorySerialisator();
			// The cache key is every parameter's content followed by the close array hash. The
			// same parameters on a different close series produce a different key and miss the
			// cache.
			Parameter.ContentToBuffer(MemorySerialisator);
			MemorySerialisator.Write(CloseArray.HashCode);
			C_IndexArray IndexArray = GetIndexArray(MemorySerialisator);

			// On a cache miss the body runs for bar 0 through CloseArray.Length-1, ignoring
			// iDayIndex_. The flag is reset to false before each bar. If a 5-bar series sets true
			// at bars 1 and 3, the result is [1,3].
			if(IndexArray==null)
			{
				this.Initialize();
				// The return value is writable only while the bars are evaluated and is marked
				// read-only again once the indices are stored.
				this.ReturnValue.SetReadOnly(false);
				List<int> TempList = new List<int>();
				C_RuntimeVariableSignal SignalResult = this.ReturnValue as C_RuntimeVariableSignal;
				try
				{
					for(int i=0;i<CloseArray.Length;i++)
					{
						SignalResult.ReturnValue = false;
						m_Statements.Execute(rIndicatorSource_,i);
						if(SignalResult.ReturnValue)
							TempList.Add(i);
					}
				}
				catch (Exception exception)
				{
					rIndicatorSource_.DecIndicatorCalcLevel();
					System.Text.StringBuilder ErrorString = new System.Text.StringBuilder(string.Format(C_RM.GetString("IDS_IN_SIGNAL"),this.FunctionName));
					ErrorString.Append(Environment.NewLine).Append(exception.Message);				
					throw new Exception(ErrorString.ToString());
				}
				this.ReturnValue.SetReadOnly(true);
				IndexArray = new C_IndexArray (TempList);
				this.ReturnValue.SetSignalIndices(IndexArray);
				// Stored only after a successful run. The key cannot already be present because
				// the lookup just missed.
				mp_IndexArrayAndParameter.Add(MemorySerialisator, IndexArray);
			}
			rProcedureCall_.GetResult().SetSignalIndices(IndexArray);
			rIndicatorSource_.DecIndicatorCalcLevel();
		}
		
		/// <summary>
		/// sucht Array nach parameter
		/// gibt gefundene oder neue anlage zurueck
		/// </summary>
		/// <param name="rMemorySerialisator"></param>
		/// <returns></returns>
		protected C_IndexArray GetIndexArray(C_MemorySerialisator rMemorySerialisator_)
		{
			// Lazy creation here also serves subclasses that call Add after this lookup.
			if (this.mp_IndexArrayAndParameter == null)
				this.mp_IndexArrayAndParameter = new Dictionary<C_MemorySerialisator, C_IndexArray>();
			C_IndexArray IndicesArray = null;
			if (mp_IndexArrayAndParameter.TryGetValue(rMemorySerialisator_, out IndicesArray))
				return IndicesArray;
			return null;
		}
	}

}
