/*
 * An exception that carries a C_Version together with its message.
 */
using System;

namespace Privibex
{
	class C_VersionException : Exception
	{
		public C_VersionException(C_Version rVersion_, string rMessage_) : base(rMessage_)
		{
			mr_Version = rVersion_;
		}
		public C_Version Version
		{
			get
			{
				return mr_Version;
			}
		}
		C_Version mr_Version;
	}
}
