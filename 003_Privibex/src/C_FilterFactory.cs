/*
 * Builds filter objects through one lazily created factory instance, either empty for a given type
 * or restored from a serialized buffer. The buffer holds a type code followed by the filter's own
 * data.
 */
using System;

namespace Privibex
{
    sealed class C_FilterFactory : C_TradingSystemItemFactory
    {
        static C_FilterFactory m_Factory;

        public static C_FilterFactory GetFactory()
        {
            // The private constructor stores itself in m_Factory, so creating an instance without
            // keeping the reference is enough to fill the field.
            if ( m_Factory == null )
            {
                new C_FilterFactory();
            }
            return m_Factory;
        }

        public override C_TradingSystemItem GetNewFromBuffer( I_SerializeRead rBuffer_ )
        {
            return GetNewFilter( rBuffer_ );
        }

        public static C_Filter GetNewRawFilter( E_TradingSystemType eType_ )
        {
            C_Filter pRet = null;

            // Only the expression filter type is mapped; any other type code gives null.
            switch ( eType_ )
            {
                case E_TradingSystemType.Filter_Expression:
                    pRet = new C_FilterInterpreterExpression();
                    break;
                default:
                    break;
            }
            return pRet;
        }

        public static C_Filter GetNewFilter( I_SerializeRead rBuffer_ )
        {
            // The stored type code comes first and picks the concrete class, which then reads the
            // rest of its own data from the same buffer.
            E_TradingSystemType eType = (E_TradingSystemType)rBuffer_.ReadInt();
            C_Filter pRet = GetNewRawFilter( eType );
            pRet.DataFromBuffer( rBuffer_ );
            return pRet;
        }

        public override Type GetDropType()
        {
            return typeof( C_FilterInterpreterExpression );
        }

        private C_FilterFactory() : base()
        {
            m_Factory = this;
        }
    }
}
