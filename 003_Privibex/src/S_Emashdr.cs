using System.IO;

namespace Privibex
{
	/// <summary>
	/// This is the struct to hold the stuff contained in the .MASH file in each exchange directory.
	/// </summary>
	internal struct S_Emashdr
	{
		/// <summary>
		/// The rest of the definition has to fit this layout
		/// as EXACTLY as this: 
		/// ushort num_files
		/// ushort file_num
		/// char Reserved[188]; 
		/// </summary>
		public ushort num_files;
		public ushort file_num;
	    byte[] stuff;
        public S_Emashdr(BinaryReader pFile_)
        {
            num_files = pFile_.ReadUInt16();
            file_num = pFile_.ReadUInt16();
            stuff = pFile_.ReadBytes(188);
        }
        public void WriteToFile(BinaryWriter pFile_)
        {
            pFile_.Write(num_files);
            pFile_.Write(file_num);
            pFile_.Write(stuff); 
        }
	}
}
