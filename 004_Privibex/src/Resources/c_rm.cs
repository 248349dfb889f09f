/*
 * Looks up text, icon and cursor resources embedded in this assembly through one shared
 * ResourceManager, which is created on the first lookup; the Format overloads fill a looked-up
 * text's placeholders with the given arguments.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Privibex.Resources
{
	public class C_RM
	{
		private static ResourceManager	m_ResourceManager = null;


		// retrieve an icon
		public static Icon GetIcon( string name_ )
		{
			if( m_ResourceManager == null ) CreateResourceManager();

			object obj = m_ResourceManager.GetObject( name_ );
			// A name that is not found gives null through the cast, and an object of another type
			// makes the cast throw.
			Debug.Assert( obj is Icon );

			return (Icon)obj;
		}


		// retrieve a cursor
		public static Cursor GetCursor( string name_ )
		{
			if( m_ResourceManager == null ) CreateResourceManager();

			object obj = m_ResourceManager.GetObject( name_ );
			Debug.Assert( obj is Cursor );

			return (Cursor)obj;
		}


		// retrieve string
		public static string	GetString( string name_ )
		{
			string sRes;
			if( m_ResourceManager == null ) CreateResourceManager();

			sRes = m_ResourceManager.GetString( name_ );
			Debug.Assert( sRes != null, name_ );
			// A missing text becomes empty, so Format never gets null; the assert only reports it
			// in debug builds.
			if( sRes == null ) sRes = "";

			return sRes;
		}


		// format string
		public static string Format( string s_, object o_ )
		{
			return String.Format( GetString( s_ ), o_ );
		}

		// format string with the arguments in an array
		public static string Format( string s_, object[] o_ )
		{
			return String.Format( GetString( s_ ), o_ );
		}

		// format string
		public static string Format( string s_, object o1_, object o2_ )
		{
			// For example, the resource text "{0} of {1}" with 3 and 7 gives "3 of 7".
			return String.Format( GetString( s_ ), o1_, o2_ );
		}

		// format string
		public static string Format( string s_, object o1_, object o2_, object o3_ )
		{
			return String.Format( GetString( s_ ), o1_, o2_, o3_ );
		}


		// create resource manager
		private static void CreateResourceManager()
		{
			if( m_ResourceManager == null )
			m_ResourceManager = new ResourceManager( "Privibex.Controls.Privibex", Assembly.GetAssembly( typeof( C_RM ) ) );
		}
	}
}
