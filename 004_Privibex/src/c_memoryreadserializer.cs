/*
 * Reads values back from the stream a BinaryWriter filled. The constructor wraps that writer's
 * stream and rewinds it, and each Read takes the next value of its type. Calls must match the
 * types and order of the writes, with strings in BinaryWriter's length-prefixed form.
 */
using System.IO;

namespace Privibex
{
	public class C_MemoryReadSerializer : I_SerializeRead
	{
		BinaryReader	m_Reader;

		public C_MemoryReadSerializer( BinaryWriter rWriter_ )
		{
			m_Reader = new BinaryReader( rWriter_.BaseStream );
			// The rewind moves the shared stream, so later writes through the writer would start
			// at the beginning.
			m_Reader.BaseStream.Seek( 0, SeekOrigin.Begin );
		}



		// read int
		public int	ReadInt()
		{
			return m_Reader.ReadInt32();
		}


		// read uint
		public uint	ReadUInt()
		{
			return m_Reader.ReadUInt32();
		}


		// read long
		public long	ReadLong()
		{
			return m_Reader.ReadInt64();
		}


		// read ulong
		public ulong	ReadULong()
		{
			return m_Reader.ReadUInt64();
		}


		// read short
		public short	ReadShort()
		{
			return m_Reader.ReadInt16();
		}


		// read ushort
		public ushort	ReadUShort()
		{
			return m_Reader.ReadUInt16();
		}


		// read char
		public char		ReadChar()
		{
			return m_Reader.ReadChar();
		}


		// read byte
		public byte		ReadByte()
		{
			return m_Reader.ReadByte();
		}


		// read bool
		public bool		ReadBoolean()
		{
			return m_Reader.ReadBoolean();
		}


		// read double
		public double	ReadDouble()
		{
			return m_Reader.ReadDouble();
		}


		// read float
		public float	ReadFloat()
		{
			return m_Reader.ReadSingle();
		}


		// read string
		public string	ReadString()
		{
			return m_Reader.ReadString();
		}
	}
}
