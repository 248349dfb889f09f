/*
 * Collects values into a growable in-memory stream through a BinaryWriter: callers build a byte
 * buffer with the Write overloads and take it out with GetBuffer. The buffer constructor and
 * SetBuffer write existing bytes at the current position, so later writes follow them. Equals and
 * GetHashCode work on the buffer contents, so two serialisers compare by the bytes they hold.
 * Reader passes the same writer to a C_MemoryReadSerializer for reading back.
 */
namespace Privibex
{
	using System.IO;

	public class C_MemorySerialisator : I_SerializeWrite
	{
		private BinaryWriter m_Writer;
		private MemoryStream m_MemoryStream;

		public C_MemorySerialisator()
		{
			m_MemoryStream = new MemoryStream();
			m_Writer = new BinaryWriter(m_MemoryStream);
		}
		public C_MemorySerialisator(byte [] rBuffer_) : this()
		{
			m_MemoryStream.Write(rBuffer_, 0, rBuffer_.Length);
		}
		public override bool Equals(object o_)
		{
			if (null == o_) 
				return false; // Must not be null
			if (!(o_ is C_MemorySerialisator)) 
				return false; // Must be the same type

			// GetBuffer returns the stream's internal array, which can be longer than the bytes
			// written, so the length test and the loop cover that whole array.
			byte [] rBytes1 = GetBuffer();
			byte [] rBytes2 = ((C_MemorySerialisator)o_).GetBuffer();

			if(rBytes1.Length != rBytes2.Length)
				return false;
			for(int i = 0; i < rBytes1.Length; ++i) 
			{
				if(rBytes1[i] != rBytes2[i])
					return false; // Some object is different
			}
			return true;
		}
		public override int GetHashCode()
		{
			byte [] rBytes = GetBuffer();
			int hashCode = (int)m_MemoryStream.Length;
			hashCode++; // Avoid null hashCode
			// Samples about twenty bytes spread over the data. With 40 bytes the hash starts at 41
			// and jump is 2, so bytes 0, 2, ..., 38 are added shifted left by 0 to 19. With fewer
			// than 19 bytes jump rounds to 0 and is forced to 1, so every byte is used.
			int jump=hashCode/20;
			if (0 == jump) jump = 1;
			for (int i=0; i<m_MemoryStream.Length; i+=jump)
				hashCode += rBytes[i] << i/jump;

			return hashCode;
		}
		public byte [] GetBuffer()
		{
			return m_MemoryStream.GetBuffer();
		}
		public void SetBuffer(byte [] rBuffer_)
		{
			m_MemoryStream.Write(rBuffer_, 0, rBuffer_.Length);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="b_"></Param>
		public void Write(bool b_)
		{
			m_Writer.Write(b_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="uc_"></Param>
		public void Write(byte uc_)
		{
			m_Writer.Write(uc_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="c_"></Param>
		public void Write(char c_)
		{
			m_Writer.Write(c_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="d_"></Param>
		public void Write(double d_)
		{
			m_Writer.Write(d_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="s_"></Param>
		public void Write(short s_)
		{
			m_Writer.Write(s_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="us_"></Param>
		public void Write(ushort us_)
		{
			m_Writer.Write(us_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="i_"></Param>
		public void Write(int i_)
		{
			m_Writer.Write(i_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="ui_"></Param>
		public void Write(uint ui_)
		{
			m_Writer.Write(ui_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="l_"></Param>
		public void Write(long l_)
		{
			m_Writer.Write(l_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="ul_"></Param>
		public void Write(ulong ul_)
		{
			m_Writer.Write(ul_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="f_"></Param>
		public void Write(float f_)
		{
			m_Writer.Write(f_);
		}
		/// <summary>
		/// I_SerializeWrite
		/// </summary>
		/// <Param name="string_"></Param>
		public void Write(string string_)
		{
			// BinaryWriter writes the string with a length prefix, so it must be read back with
			// the matching string read, in the same order.
			m_Writer.Write(string_);
		}
		public C_MemoryReadSerializer Reader
		{
			get
			{
				return new C_MemoryReadSerializer(m_Writer);
			}
		}
	}
}
