/*
 * Reads values back from the stream behind a BinaryWriter. Each call maps to the matching
 * BinaryReader method, so reads must follow the order and types of the writes.
 */
using System;

namespace Privibex
{
	public class C_MemoryReadSerializer : I_SerializeRead
	{
		private System.IO.BinaryReader		m_Reader;	

		public C_MemoryReadSerializer(System.IO.BinaryWriter rWriter_)
		{
			m_Reader= new System.IO.BinaryReader(rWriter_.BaseStream);
			// Rewinding makes reading start at the first written value, wherever the writer
			// stopped.
			m_Reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin); // Set Stream to start
		}
		
		public int ReadInt()
		{
			return m_Reader.ReadInt32();
		}
		public uint ReadUInt()
		{
			return m_Reader.ReadUInt32();
		}
		public long ReadLong()
		{
			return m_Reader.ReadInt64();
		}
		public ulong ReadULong()
		{
			return m_Reader.ReadUInt64();
		}
		public short ReadShort()
		{
			return m_Reader.ReadInt16();
		}
		public ushort ReadUShort()
		{
			return m_Reader.ReadUInt16();
		}
		public char ReadChar()
		{
			return m_Reader.ReadChar();
		}
		public byte ReadByte()
		{
			return m_Reader.ReadByte();
		}
		public bool ReadBoolean()
		{
			return m_Reader.ReadBoolean();
		}
		public double ReadDouble()
		{
			return m_Reader.ReadDouble();
		}
		public float ReadFloat()
		{
			return m_Reader.ReadSingle();
		}
		public String ReadString()
		{
			return m_Reader.ReadString();
		}
	}
}
