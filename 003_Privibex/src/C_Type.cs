/*
 * Helpers for custom serialization that store each value next to its type's full name under
 * "TypeOf_" plus the value name. GetValue reads that name back and rewrites a leading
 * "PrivibexNET" to "Privibex" before resolving it with Type.GetType. For example,
 * "PrivibexNET.C_X" becomes "Privibex.C_X".
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	public class C_Type
	{
		private const string PrivibexNET = "PrivibexNET";
		
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  AddValue
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		public static void AddValue( string name_, object o_, SerializationInfo info_ )
		{
			info_.AddValue( "TypeOf_" + name_, o_.GetType().FullName );
			info_.AddValue( name_, o_ );
		}

		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		//
		// Function name:  GetValue
		//
		//tttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttttt
		public static object GetValue( string name_, SerializationInfo info_ )
		{
			string sTypeName = info_.GetString( "TypeOf_" + name_ );

			// The stored name must have at least 11 characters, the length of the prefix, or
			// Substring throws.
			if( sTypeName.Substring( 0, PrivibexNET.Length ) == PrivibexNET )
			{
				sTypeName = "Privibex" + sTypeName.Substring( PrivibexNET.Length );
			}
			
			return info_.GetValue( name_, Type.GetType( sTypeName ) );
        }
	}
}
