/*
 * Reads a fixed 150-byte header from a binary stream field by field and exposes its symbol, issue
 * name, file number and date range.
 */
namespace Privibex
{
	using System.IO;
	using System.Text;

	/// <summary>
	/// Header record of a quote data file.
	/// </summary>
	internal struct S_Xmasdat
	{
		private byte		eins;
		private byte[]		symbol;
        private byte[]		issue_name;
		private byte		time_frame;
		private byte[]		fill1;
		private ushort		file_num;
		private byte[]		fill2;
		private byte		sieben_f;
		private byte[]		fill3;
		private int			first_date;
		private byte[]		fill4;
		private int			last_date;
		private byte[]		fill5;

		/// <summary>
		/// Reads in declaration order from the reader's current position, so the stream must sit on
		/// the header's first byte; BinaryReader takes the UInt16 and Int32 values little-endian.
		/// </summary>
		public S_Xmasdat(BinaryReader pFile_)
		{
			eins		= pFile_.ReadByte();
			symbol		= pFile_.ReadBytes(15);
			issue_name  = pFile_.ReadBytes(46);
			time_frame	= pFile_.ReadByte();
			fill1		= pFile_.ReadBytes(2);
			file_num	= pFile_.ReadUInt16();
			fill2		= pFile_.ReadBytes(3);
			sieben_f	= pFile_.ReadByte();
			fill3		= pFile_.ReadBytes(37);
			first_date	= pFile_.ReadInt32();
			fill4		= pFile_.ReadBytes(4);
			last_date	= pFile_.ReadInt32();
			fill5		= pFile_.ReadBytes(30);
		}

		public string Symbol
		{
			get
			{
				// Takes bytes up to the first zero, or all 15, mapping each byte to the char with
				// the same code.
				StringBuilder strBuilder = new StringBuilder();

				for (int i=0; i<symbol.Length; i++)
				{
					if (symbol[i] == 0)
					{
						break;
					}
					strBuilder.Append((char)symbol[i]);
				}

				return strBuilder.ToString();
			}
		}

		public string GetIssueName()
		{
			// Same zero-terminated scan over the 46 issue-name bytes.
			StringBuilder strBuilder = new StringBuilder();

			for (int i=0; i<issue_name.Length; i++)
			{
				if (issue_name[i] == 0)
				{
					break;
				}
				strBuilder.Append((char)issue_name[i]);
			}

			return strBuilder.ToString();
		}

		public int GetFileNum()
		{
			return (int)file_num;
		}

		public int GetFirstDate()
		{	return first_date;
		}

		public int GetLastDate()
		{	return last_date;
		}
	}
}
