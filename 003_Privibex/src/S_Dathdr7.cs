using System.IO;

namespace Privibex
{
	/// <summary>
	/// This is the new BEST edition with the .DAT headers.
	/// </summary>
	internal struct S_Dathdr7
    {
        /// <summary>
        /// The rest of the definition has to fit this layout
        /// as EXACTLY as this: 
        /// ushort RecordSize;  FILE
        /// ushort RecordCount; FILE
        /// long firstDayNumber; FILE
        /// ulong TokenNumber;  FILE
        /// ushort max_recs; FILE
        /// ushort last_rec; FILE
        /// byte zeroes[24]; FILE
        /// </summary>
        public ushort max_recs;
		public ushort last_rec;
		byte [] zeroes;

        /// <summary>
        /// Initialize the empty field
        /// </summary>
        private void InitData()
        {
            max_recs = 0;
            last_rec = 1;
            zeroes = new byte[24];
        }

        /// <summary>
        /// Read from file
        /// </summary>
        /// <param name="pFile_">File to read from</param>
        public void ReadFromFile(BinaryReader pFile_)
        {
            max_recs = pFile_.ReadUInt16();
            last_rec = pFile_.ReadUInt16();
            zeroes = pFile_.ReadBytes(24);
        }

        public void WriteToFile(BinaryWriter pFile_)
        {
            pFile_.Write(max_recs);
            pFile_.Write(last_rec);
            pFile_.Write(zeroes);
        }
	}
}
