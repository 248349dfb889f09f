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
        string ReadString();
    }
}
