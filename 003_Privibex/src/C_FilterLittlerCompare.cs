/*
 * Sealed C_FilterValueValueCompare subclass that adds only the Filter_Littler type tag.
 */
using System;
using System.Runtime.Serialization;

namespace Privibex
{
	[Serializable()]
	internal sealed class C_FilterLittlerCompare: C_FilterValueValueCompare, ISerializable
	{
		/// <summary>
		/// No fields of its own, so both constructors only forward to the base.
		/// </summary>
		public C_FilterLittlerCompare(): base(E_TradingSystemType.Filter_Littler)
		{
		}

		// serialization
		public C_FilterLittlerCompare(SerializationInfo info_, StreamingContext context_): base(info_, context_)
		{
		}
	}
}
