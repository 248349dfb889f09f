/*
 * Paired read and write contracts for primitive values and strings. Each Read method matches a
 * Write overload for the same type, so values must be read back in the order and with the types
 * they were written.
 */
using System;

namespace Privibex
{
    public interface I_SerializeRead
    {
        int ReadInt();
        uint ReadUInt();
        long ReadLong();
        ulong ReadULong();
        short ReadShort();
        ushort ReadUShort();
        char ReadChar();
        byte ReadByte();
        bool ReadBoolean();
        double ReadDouble();
        float ReadFloat();
        String ReadString();
    }


    public interface I_SerializeWrite
    {
        void Write(int i_);
        void Write(uint ui_);
        void Write(long l_);
        void Write(ulong ul_);
        void Write(short s_);
        void Write(ushort us_);
        void Write(char c_);
        void Write(byte uc_);
        void Write(Boolean b_);
        void Write(double d_);
        void Write(float f_);
        void Write (String string_);

    }
}
