/*
 * Holds one fixed-layout binary record read field by field from a BinaryReader and exposes its
 * symbol, issue name, file number and dates. Text fields are zero-padded byte arrays read back as
 * strings up to the first zero byte, and the int date setters and getters keep dates as floats
 * offset by 19000000.
 */
using System;
using System.Text;
using System.IO;

namespace Privibex
{
	struct S_Emasdat
	{
		/// <summary>
		/// Consumes exactly 192 bytes in field order, so the reader must sit at a record's start;
		/// the fill arrays keep later fields at their offsets, and the order of reads must not
		/// change.
		/// </summary>
		public S_Emasdat(BinaryReader pFile_){
			asc30 = pFile_.ReadBytes(2);
			file_num = pFile_.ReadByte();
			fill1 = pFile_.ReadBytes(3);
			num_fields = pFile_.ReadByte();
			fill2 = pFile_.ReadBytes(2);
			flag = pFile_.ReadByte();
			fill3 = pFile_.ReadByte();
			symbol = pFile_.ReadBytes(14);
			fill4 = pFile_.ReadBytes(7);
			issue_name = pFile_.ReadBytes(16);
			fill5 = pFile_.ReadBytes(12);
			time_frame = pFile_.ReadByte();
			fill6 = pFile_.ReadBytes(3);
			first_date = pFile_.ReadSingle();
			fill7 = pFile_.ReadBytes(4);
			last_date = pFile_.ReadSingle();
			fill8 = pFile_.ReadBytes(50);
			iFirstDate = pFile_.ReadInt32();
			fill9 = pFile_.ReadBytes(9);
			full_issue_name = pFile_.ReadBytes(44);
			fill10 = pFile_.ReadBytes(9);
		}

		/// <summary>
		/// Copies at most 14 characters, each cast to one byte, and zero-fills the rest so Symbol
		/// stops at the end of the new text.
		/// </summary>
		void SetSymbol( string rSymbol_ ){
			for(int i = 0; i < rSymbol_.Length && i < symbol.Length; i++){
				symbol[i] = (byte)rSymbol_[i];
			}
			for(int i = rSymbol_.Length; i < symbol.Length; i++){
				symbol[i] = 0;
			}
		}

		/// <summary>
		/// Names up to 16 characters go only into issue_name and full_issue_name is cleared; longer
		/// names fill all 16 bytes of issue_name and up to 44 bytes of full_issue_name, which
		/// GetIssueName then prefers.
		/// </summary>
		void SetName( string rName_ ){
			if(rName_.Length <= 16){
				for(int i = 0; i < rName_.Length; i++){
					issue_name[i] = (byte)rName_[i];
				}
				for(int i = rName_.Length; i < issue_name.Length; i++){
					issue_name[i] = 0;
				}
				for(int i = 0; i < full_issue_name.Length; i++){
					full_issue_name[i] = 0;
				}
			}else{
				for(int i = 0; i < issue_name.Length; i++){
					issue_name[i] = (byte)rName_[i];
				}
				for(int i = 0; i < full_issue_name.Length && i < rName_.Length; i++){
					full_issue_name[i] = (byte)rName_[i];
				}
				for(int i = rName_.Length; i < full_issue_name.Length; i++){
					full_issue_name[i] = 0;
				}
			}
		}

		void SetFirstDate( System.DateTime Date_ ){
			first_date = Date_.Year * 10000 + Date_.Month*100 + Date_.Day;
			iFirstDate = Date_.Year * 10000 + Date_.Month*100 + Date_.Day;
		}
		void SetLastDate( System.DateTime Date_ ){
			last_date = Date_.Year * 10000 + Date_.Month*100 + Date_.Day;
		}
		/// <summary>
		/// Example: 20000101 stores 1000101 in first_date and 20000101 in iFirstDate.
		/// </summary>
		void SetFirstDate( int iDate_ ){
			first_date = iDate_ - 19000000;
			iFirstDate = iDate_;
		}
		void SetLastDate( int iDate_ ){
			last_date = iDate_ - 19000000;
		}
		public int GetFileNum(){
			return file_num;
		}
		public string Symbol {
			get {
				StringBuilder str = new StringBuilder();
				for(int i = 0; i < symbol.Length; i++){
					if(symbol[i] == 0) break;
					str.Append((char)symbol[i]);
				}
				return str.ToString();
			}
		}
		public string GetIssueName(){
			StringBuilder str = new StringBuilder();
			// A zero first byte marks full_issue_name as empty, so the short name is used.
			if(full_issue_name[0] != 0){
				for(int i = 0; i < full_issue_name.Length; i++){
					if(full_issue_name[i] == 0) break;
					str.Append((char)full_issue_name[i]);
				}
			}else{
				for(int i = 0; i < issue_name.Length; i++){
					if(issue_name[i] == 0) break;
					str.Append((char)issue_name[i]);
				}
			}
			return str.ToString();
		}
		public int GetFirstDate(){
			// Adds back the offset that the int setters remove: a stored 1000101 returns 20000101.
			return (int)first_date + 19000000;
		}
		public int GetLastDate(){
			return (int)last_date + 19000000;
		}

		byte[] asc30; // [2] 
		byte file_num;
		byte[] fill1; // [3] 
		byte num_fields;
		byte[] fill2; // [2]
		byte flag;
		byte fill3;
		byte[] symbol; // [14]
		byte[] fill4; // [7]
		byte[] issue_name; // [16]
		byte[] fill5; // [12]
		byte time_frame;
		byte[] fill6; // [3]
		float first_date;
		byte[] fill7; // [4]
		float last_date;
		byte[] fill8; // [50]
		int iFirstDate;
		byte[] fill9; // [9]
		byte[] full_issue_name; // [44]
		byte[] fill10; // [9]
	}
}
