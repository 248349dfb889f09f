namespace Privibex
{
	/// <summary>
	/// the dynamic value of a numerical/boolean/string constant
	/// </summary>
	internal sealed class C_RuntimeValueConst : C_RuntimeValue
	{
		//////////////////////////////////////////////////////////////////////////////
		// members
		//////////////////////////////////////////////////////////////////////////////
		private double md_Value;

		/// <summary>
		/// constructor for serialization
		/// </summary>
		/// <param name="rBuffer_">the buffer to de-serialize from</param>
		public C_RuntimeValueConst(I_SerializeRead rBuffer_) : base(rBuffer_, E_TradingSystemType.Const_Value)
		{
			md_Value = rBuffer_.ReadDouble();
		}

		// see C_RuntimeValue for decleration of functions
		public override bool IsConstant() { return true; }
		public override double GetDoubleValue(C_IndicatorSource rIndicatorSource_, int iIndex_) { return md_Value; }
	}
}
