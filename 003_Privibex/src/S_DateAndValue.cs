/*
 * Pairs a date with a double value. The pair sorts by date and is written to or read from a buffer
 * as the date followed by the value.
 */
using System;

namespace Privibex
{
    [Serializable]
    public struct S_DateAndValue : IComparable
    {
        public int mi_Date;
        public double md_Value;

        public S_DateAndValue( int iDate_, double dValue_ )
        {
            mi_Date = iDate_;
            md_Value = dValue_;
        }

        internal S_DateAndValue( I_SerializeRead rBuffer_ )
        {
            // A struct constructor must assign every field before it can call an instance method;
            // the buffer read then overwrites these placeholders.
            mi_Date = -1;
            md_Value = double.NaN;
            DataFromBuffer( rBuffer_ );
        }

        internal void DataToBuffer( I_SerializeWrite rBuffer_ )
        {
            rBuffer_.Write( mi_Date );
            rBuffer_.Write( md_Value );
        }

        internal void DataFromBuffer( I_SerializeRead rBuffer_ )
        {
            mi_Date = rBuffer_.ReadInt();
            md_Value = rBuffer_.ReadDouble();
        }

        public int CompareTo( Object obj )
        {
            // Throws if obj is null or not an S_DateAndValue; the value plays no part in the
            // ordering.
            S_DateAndValue rDateAndValue = (S_DateAndValue)obj;
            return mi_Date - rDateAndValue.mi_Date;
        }
    }
}
