/*
 * Serialization sink with one Write overload per listed type (signed and unsigned int, long and
 * short, plus char, byte, bool, double, float and string), so the overload is chosen by the static
 * type.
 */
namespace Privibex
{
	#region class I_SerializeWrite

    public interface I_SerializeWrite
    {
  	    #region interface PacketWrite
 
        void Write( int i_ );
        void Write( uint ui_ );
        void Write( long l_ );
        void Write( ulong ul_ );
        void Write( short s_ );
        void Write( ushort us_ );
        void Write( char c_ );
        void Write( byte uc_ );
        void Write( bool b_ );
        void Write( double d_ );
        void Write( float f_ );
        void Write( string string_ );

        #endregion interface PacketWrite
    }
	#endregion class I_SerializeWrite
}
