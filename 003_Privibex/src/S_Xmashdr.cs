/*
 * Reads a fixed 150-byte header field by field from a BinaryReader, moving the stream past it.
 * Only the file count is exposed; the other fields are kept as they were read.
 */
using System.IO;
using System.Windows.Forms;
using Privibex.Resources;

namespace Privibex
{
	//fmtxmashdr: size = 22 + 128 = 150 bytes
	internal struct S_Xmashdr
	{
		byte[] stuff1;
		ushort num_files;
		byte[] fill1;
		ushort file_num;
		byte[] fill2;
		byte[] stuff2;
		byte[] stuff3;

		public int GetNumFiles()
		{
			return num_files;
		}
		
		public S_Xmashdr( BinaryReader pFile_ )
		{
			stuff1 = pFile_.ReadBytes( 10 );
			// ReadUInt16 reads two bytes in little-endian order.
			num_files = pFile_.ReadUInt16();
			fill1 = pFile_.ReadBytes( 2 );
			file_num = pFile_.ReadUInt16();
			fill2 = pFile_.ReadBytes( 2 );
			stuff2 = pFile_.ReadBytes( 4 );
			stuff3 = pFile_.ReadBytes( 128 );
		}
	};
}
