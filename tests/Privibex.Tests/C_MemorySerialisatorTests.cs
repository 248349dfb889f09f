/*
 * Tests the byte buffer used for saving and copying. Values written one after another are read
 * back through Reader in the same order and types, including extreme integers, a non-ASCII char,
 * NaN and a string. A buffer built from another's GetBuffer compares equal to it and reads the
 * same values. A further write to the copy makes the two unequal, so equality follows the
 * contents.
 */
using Privibex;
using Xunit;

namespace Privibex.Tests
{
    /// <summary> Every save and copy writes through C_MemorySerialisator and reads back through its Reader </summary>
    public class C_MemorySerialisatorTests
    {
        [Fact]
        public void WrittenValuesReadBackInOrder()
        {
            C_MemorySerialisator oWriter = new C_MemorySerialisator();
            oWriter.Write(-42);
            oWriter.Write(uint.MaxValue);
            oWriter.Write(long.MinValue);
            oWriter.Write(ulong.MaxValue);
            oWriter.Write((short)-7);
            oWriter.Write((ushort)65000);
            // A character outside ASCII checks that chars survive the round trip beyond one byte.
            oWriter.Write('ä');
            oWriter.Write((byte)200);
            oWriter.Write(true);
            oWriter.Write(double.NaN);
            oWriter.Write(1.5f);
            oWriter.Write("Schlusskurs");

            I_SerializeRead rReader = oWriter.Reader;
            Assert.Equal(-42, rReader.ReadInt());
            Assert.Equal(uint.MaxValue, rReader.ReadUInt());
            Assert.Equal(long.MinValue, rReader.ReadLong());
            Assert.Equal(ulong.MaxValue, rReader.ReadULong());
            Assert.Equal((short)-7, rReader.ReadShort());
            Assert.Equal((ushort)65000, rReader.ReadUShort());
            Assert.Equal('ä', rReader.ReadChar());
            Assert.Equal((byte)200, rReader.ReadByte());
            Assert.True(rReader.ReadBoolean());
            Assert.True(double.IsNaN(rReader.ReadDouble()));
            Assert.Equal(1.5f, rReader.ReadFloat());
            Assert.Equal("Schlusskurs", rReader.ReadString());
        }

        [Fact]
        public void CopiedBufferReadsBackAndComparesEqual()
        {
            C_MemorySerialisator oWriter = new C_MemorySerialisator();
            oWriter.Write(3.25);
            oWriter.Write("Close ()");

            // The copy is built from the written bytes alone, so equality here compares the
            // contents.
            C_MemorySerialisator oCopy = new C_MemorySerialisator(oWriter.GetBuffer());
            Assert.Equal(oWriter, oCopy);

            I_SerializeRead rReader = oCopy.Reader;
            Assert.Equal(3.25, rReader.ReadDouble());
            Assert.Equal("Close ()", rReader.ReadString());

            // Writing to the copy changes only the copy, so the two buffers no longer compare
            // equal.
            oCopy.Write(1);
            Assert.NotEqual(oWriter, oCopy);
        }
    }
}
