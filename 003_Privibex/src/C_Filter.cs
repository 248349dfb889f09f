using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace Privibex
{
    /// <summary>
    /// Filter object C_Filter.
    /// </summary>
    [Serializable]
    internal class C_Filter : C_Interpreter_Expression, ISerializable
    {
        #region CTOR DTOR        // dummy
        /// <summary>
        /// This constructor is used to create dummy objects.
        /// </summary>
        /// <param name="eKey_">Type of item eac_Interpreter_Indicator or eac_Indicator.</param>
        public C_Filter(E_TradingSystemType eKey_)
            : base(null, eKey_)
        {
            me_ReturnType = E_VariableTyp.BooleanTyp;
        }

       /// <summary>
        /// This is the deserialization constructor.
       ///  It can be used if a specific deserialisation implementation is required.
       /// </summary>
        /// <param name="info_"></param>
        /// <param name="context_"></param>
        public C_Filter(SerializationInfo info_, StreamingContext context_)
            : base(info_, context_)
        {
            me_ReturnType = E_VariableTyp.BooleanTyp;
        }
        #endregion

        #region	//// Get Factory

        /// <summary>
        ///	Returns the filter factory.
        /// </summary>
        /// <returns></returns>
        internal override C_TradingSystemItemFactory GetFactory()
        {
            return C_FilterFactory.GetFactory();
        }

        #endregion
    }
}
