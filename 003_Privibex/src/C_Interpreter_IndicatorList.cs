/*
 * Keeps the interpreter's indicator definitions on top of the function list base. It can fill
 * itself from a running trading system's indicator list and look entries up by name. The default
 * constructor creates the backing item list, and GetFactory supplies the factory matching this
 * list type.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using System.Runtime.CompilerServices;

namespace Privibex
{
    /// <summary>
    /// インタープリターインジケータリスト
    /// </summary>
    [Serializable()]
	internal sealed class C_Interpreter_IndicatorList : C_Interpreter_FunctionList, System.Runtime.Serialization.ISerializable
	{
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public C_Interpreter_IndicatorList()
            : base( "IDS_INTERPRETER_INDICATOR_LIST", E_TradingSystemType.Interpreter_IndicatorList )
		{
            // Only the default constructor assigns m_TradingSystemItemList in this class, passing
            // this instance; the deserialization constructor leaves it to the base.
            m_TradingSystemItemList = new C_IndicatorList( this );
		}
        /// <summary>
        /// デシリアライズ用コンストラクタ
        /// </summary>
        /// <param name="info_">SerializationInfo</param>
        /// <param name="context_">StreamingContext</param>
        public C_Interpreter_IndicatorList
        (
            System.Runtime.Serialization.SerializationInfo info_,
            System.Runtime.Serialization.StreamingContext context_
        )
            : base( info_, context_ )
        {
        }
        /// <summary>
        /// ランタイムトレーディングシステムのインディケータリストからアイテムを追加する
        /// </summary>
        /// <param name="rRuntimeIndicatorList_">C_RuntimeIndicatorListのインスタンスへの参照</param>
        public void AddRuntimeIndicatorList( C_RuntimeIndicatorList rRuntimeIndicatorList_ )
        {
            // Each runtime entry is wrapped in a new C_Interpreter_Indicator in index order. An
            // empty runtime list adds nothing, and nothing here checks for names already present.
            for( int iCount = 0; iCount < rRuntimeIndicatorList_.Count; ++iCount )
            {
                Add( new C_Interpreter_Indicator( rRuntimeIndicatorList_[ iCount ] ) );
            }
        }
        /// <summary>
        /// 引数名でテクニカル指標定義を返す
        /// </summary>
        /// <param name="rName_">テクニカル指標定義名</param>
        /// <returns>テクニカル指標定義</returns>
        public C_Interpreter_Indicator GetIndicator( string rName_ )
        {
            // A null result stays null through the cast, but a found entry of another type throws
            // InvalidCastException.
            return (C_Interpreter_Indicator)GetFunction( rName_ );
        }
        /// <summary>
        /// C_Interpreter_IndicatorListFactoryを返す
        /// </summary>
        /// <returns>C_Interpreter_IndicatorListFactory</returns>
        internal override C_TradingSystemItemFactory GetFactory()
        {
            // The override returns the indicator list factory from its static GetFactory method.
            return C_Interpreter_IndicatorListFactory.GetFactory();
        }
	}
}
