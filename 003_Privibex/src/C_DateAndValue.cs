/*
 * Serializable type whose deserialization constructor and GetObjectData are both empty, so no
 * state is written or restored.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable()]
	internal sealed class C_DateAndValue : ISerializable
	{
		internal C_DateAndValue(SerializationInfo info_, StreamingContext context_)
		{
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info_, System.Runtime.Serialization.StreamingContext context_)
		{
		}
	}
}
