/*
 * Holds two boolean sub-expressions as a filter, each wrapped in a value absorber that is
 * registered as a child of this filter. An instance can be built empty from a type key, built from
 * a parsed syntax tree, or restored from .NET serialization data, and it can be refilled from a
 * custom buffer. Every path adds the first absorber to m_Childs before the second. Writers and
 * readers must stay in step: GetObjectData and DataToBuffer emit the first expression before the
 * second, and the matching readers consume them in that same order.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
    [Serializable]
    class C_FilterTwoFilter : C_Filter, ISerializable
    {
        private C_ValueAbsorber m_FirstFilter;
        private C_ValueAbsorber m_SecondFilter;

        public C_FilterTwoFilter( E_TradingSystemType eKey_ )
            : base( eKey_ )
        {
            m_FirstFilter = new C_ValueAbsorber( this );
            m_SecondFilter = new C_ValueAbsorber( this );
            m_Childs.Add( m_FirstFilter );
            m_Childs.Add( m_SecondFilter );
        }

        /// <summary>
        /// Child 0 of the tree node becomes the first operand and child 1 the second; each is
        /// turned into a boolean expression.
        /// </summary>
        internal C_FilterTwoFilter( E_TradingSystemType eKey_, Antlr.Runtime.Tree.ITree ast_, C_IndicatorParser rParser_ )
            : base( eKey_ )
        {
            m_FirstFilter = new C_ValueAbsorber( this );
            m_SecondFilter = new C_ValueAbsorber( this );
            m_Childs.Add( m_FirstFilter );
            m_Childs.Add( m_SecondFilter );
            Antlr.Runtime.Tree.ITree pFirst = ast_.GetChild( 0 );
            m_FirstFilter.SetValue( C_ValueFactory.CreateBoolFromAST( pFirst, rParser_, true ), null );

            Antlr.Runtime.Tree.ITree pSecond = ast_.GetChild( 1 );
            m_SecondFilter.SetValue( C_ValueFactory.CreateBoolFromAST( pSecond, rParser_, true ), null );
        }

        public C_FilterTwoFilter( SerializationInfo info_, StreamingContext context_ )
            : base( info_, context_ )
        {
            m_FirstFilter = new C_ValueAbsorber( this );
            m_SecondFilter = new C_ValueAbsorber( this );
            // These key names must match the ones written by GetObjectData.
            m_FirstFilter.SetValue( (C_Interpreter_Expression)C_Type.GetValue( "m_FirstFilter", info_ ), null );
            m_SecondFilter.SetValue( (C_Interpreter_Expression)C_Type.GetValue( "m_SecondFilter", info_ ), null );
            m_Childs.Add( m_FirstFilter );
            m_Childs.Add( m_SecondFilter );
        }

        public override void GetObjectData( SerializationInfo info_, StreamingContext context_ )
        {
            base.GetObjectData( info_, context_ );
            C_Type.AddValue( "m_FirstFilter", GetFirstFilter(), info_ );
            C_Type.AddValue( "m_SecondFilter", GetSecondFilter(), info_ );
        }
        
        internal override void DataToBuffer( I_SerializeWrite rBuffer_ )
        {
            base.DataToBuffer( rBuffer_ );
            // Each expression writes its type along with its data, and DataFromBuffer reads them
            // back in this same order through C_ValueFactory.GetNewValue.
            GetFirstFilter().TypeAndDataToBuffer( rBuffer_ );
            GetSecondFilter().TypeAndDataToBuffer( rBuffer_ );
        }

        internal override void DataFromBuffer( I_SerializeRead rBuffer_ )
        {
            base.DataFromBuffer( rBuffer_ );
            // The base data is read before the two expressions, mirroring the write order in
            // DataToBuffer.
            m_FirstFilter.SetValue( C_ValueFactory.GetNewValue( rBuffer_ ), null );
            m_SecondFilter.SetValue( C_ValueFactory.GetNewValue( rBuffer_ ), null );
        }

        public C_Interpreter_Expression GetFirstFilter()
        {
            return m_FirstFilter.GetValue();
        }

        public C_Interpreter_Expression GetSecondFilter()
        {
            return m_SecondFilter.GetValue();
        }
    }
}
