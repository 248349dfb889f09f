using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using System.Runtime.CompilerServices;

namespace Privibex
{
    /// <summary>
    /// インタープリター変数ブール型
    /// </summary>
    [Serializable()]
    public sealed class C_Interpreter_VariableBool : C_Interpreter_Variable, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
         public C_Interpreter_VariableBool()
            : base( E_TradingSystemType.Variable_Boolean, E_VariableTyp.BooleanTyp )
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pVarName_">変数の名前</param>
        public C_Interpreter_VariableBool( string pVarName_ )
            : base( pVarName_, E_TradingSystemType.Variable_Boolean, E_VariableTyp.BooleanTyp )
        {
        }
        /// <summary>
        /// デシリアライズ用コンストラクタ
        /// </summary>
        /// <param name="info_">SerializationInfo</param>
        /// <param name="context_">StreamingContext</param>
        public C_Interpreter_VariableBool
        (
            System.Runtime.Serialization.SerializationInfo info_,
            System.Runtime.Serialization.StreamingContext context_
        )
            : base( info_, context_ )
        {
        }
    }
}
