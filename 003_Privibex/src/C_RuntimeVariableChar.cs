using System.Collections;

namespace Privibex
{
	/// <summary>
	/// Zusammenfassung für C_RuntimeVariableChar.
	/// </summary>
	public sealed class C_RuntimeVariableChar : C_RuntimeVariable
	{

		private string m_String="";

		public C_RuntimeVariableChar(I_SerializeRead rBuffer_) : base(rBuffer_,E_TradingSystemType.Variable_String)
		{}

		public C_RuntimeVariableChar(string pVarName_) : base(pVarName_,E_TradingSystemType.Variable_String,E_VariableTyp.StringTyp)
		{}

		public override void Initialize()
		{
			m_String="";
		}

		public override void SetStringValue(C_IndicatorSource rIndicatorSource_, string rValue_)
		{
			m_String=rValue_;
		}

		public override void SetStringValue(string rValue_)
		{
			m_String=rValue_;
		}

		public override string GetStringValue(C_IndicatorSource rIndicatorSource_)
		{
			return m_String;
		}

		public override string GetStringValue()
		{
			return m_String;
		}

		internal override void CopyResult(C_IndicatorSource rIndicatorSource_, C_RuntimeVariable rVariable_)
		{
			this.m_String = ((C_RuntimeVariableChar)rVariable_).m_String;
		}


		// für Serie von Berechnungen
		/// <summary>
		/// sichert nach Aufruf der Arrays wieder in komposformat
		/// </summary>
		/// <param name="rBuffer_"></param>
		internal override void SaveContent(Stack rBuffer_)
		{
			rBuffer_.Push(this.m_String);
		}

		internal override void RestoreContent(Stack rBuffer_)
		{
			this.m_String = (string)rBuffer_.Pop();
		}

		/// <summary>
		/// zum test auf gleiche eingabeinhalte eines Signals
		/// </summary>
		/// <param name="rBuffer_"></param>
		internal override void ContentToBuffer(I_SerializeWrite rBuffer_)
		{
			rBuffer_.Write(this.m_String);
		}

	}
}
