using System;
using System.Runtime.Serialization;
using Antlr.Runtime.Tree;
using System.Globalization;

namespace Privibex
{
    /// <summary>
    /// Class which holds a constant double value.
    /// </summary>
	[Serializable]
	internal sealed class C_ValueConst : C_Value, ISerializable
    {
        /// <summary>
        /// Value itself
        /// </summary>
        private double md_Value;

		/// <summary>
		/// Default constructor without any data
		/// </summary>
		public C_ValueConst()
			: base(E_TradingSystemType.Const_Value)
		{
			md_Value = 0.0;
		}

        /// <summary>
        /// Constructor with AST
        /// </summary>
        /// <param name="ast_">
        /// Abstract syntax tree
        /// </param>
        public C_ValueConst(ITree ast_)
            : base(E_TradingSystemType.Const_Value)
        {
            md_Value = double.NaN;

            m_LineCol.Set(ast_);

            if (ast_.Type == 28)
            {
                md_Value = GetFloat(ast_);
            }
            else
            {
                ast_.GetChild(0);
                ITree valueAst = ast_.GetChild(1);
                md_Value = -GetFloat(valueAst);
            }
        }

		/// <summary>
		/// Constructor reading from input buffer.
		/// Called by the serializer, not by user code.
		/// </summary>
		/// <param name="info_">Serialization info.</param>
		/// <param name="context_">Serialization context.</param>
		public C_ValueConst(SerializationInfo info_, StreamingContext context_)
			: base(info_, context_)
		{
			md_Value = info_.GetDouble("md_Value");
		}

		/// <summary>
		/// Convert to serialized format.
		/// Called by the serializer, not by user code.
		/// </summary>
		/// <param name="info_">Serialization info.</param>
		/// <param name="context_">Serialization context.</param>
		public override void GetObjectData(SerializationInfo info_, StreamingContext context_)
		{
			base.GetObjectData(info_, context_);
			info_.AddValue("md_Value", md_Value);
		}

        /// <summary>
        /// Converts an AST into a double value
        /// </summary>
        /// <param name="ast_">
        /// Abstract syntax tree
        /// </param>
        /// <returns>
        /// Double value
        /// </returns>
        public static double GetFloat(ITree ast_)
        {
            NumberFormatInfo numFormat = new NumberFormatInfo();
            return double.Parse(ast_.GetChild(0).Text + '.' + ast_.GetChild(1).Text, numFormat);
        }

        /// <summary>
        /// Convert this object to one serialized buffer
        /// </summary>
        /// <param name="rBuffer_">Output serialized buffer</param>
        internal override void DataToBuffer(I_SerializeWrite rBuffer_)
        {
            base.DataToBuffer(rBuffer_);
            rBuffer_.Write(md_Value);
        }

        /// <summary>
        /// Fill this object from a serialized buffer
        /// </summary>
        /// <param name="rBuffer_">Input serialized buffer</param>
        internal override void DataFromBuffer(I_SerializeRead rBuffer_)
        {
            base.DataFromBuffer(rBuffer_);
            md_Value = rBuffer_.ReadDouble();
        }
    }
}
