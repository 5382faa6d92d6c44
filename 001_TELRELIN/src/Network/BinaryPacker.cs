/*
 * Appends values to a growable byte buffer in the layout BinaryUnpacker reads: fixed-size numbers
 * in BitConverter's machine byte order, one-byte values as one byte, and strings and arrays behind
 * a 16-bit count. Every writer goes through PackData, which grows the buffer in 16-byte steps and
 * advances Count; GetBuffer then copies out exactly Count bytes. The Pack_* methods are aliases
 * that forward to the typed writers. Nothing in the stream marks what follows, so values come back
 * only by calling the matching Get methods in the same order.
 */
using System;

namespace TELRELIN.Network
{
    public class BinaryPacker
    {
        /// <summary>
        /// The growth unit: the buffer length is always a multiple of this.
        /// </summary>
        const int BUFFER_SIZING = 16;

        byte[] BinaryData;

        public BinaryPacker()
        {
            BinaryData = new byte[BUFFER_SIZING];
            Count = 0;
        }

        /// <summary>
        /// The number of bytes written so far, which is also the next write offset; the backing
        /// array can be longer.
        /// </summary>
        public int Count { get; private set; }

        public byte[] GetBuffer()
        {
            // Returns a copy trimmed to Count, so later packing does not change an array already
            // returned.
            byte[] data = new byte[Count];
            System.Buffer.BlockCopy(BinaryData, 0, data, 0, Count);
            return data;
        }

        public void GetBuffer(ref byte[] result, int index)
        {
            // result must have Count free bytes from index on, or BlockCopy throws.
            System.Buffer.BlockCopy(BinaryData, 0, result, index, Count);
        }

        public void PackData(byte[] value)
        {
            PackData(value, value.Length);
        }

        public void PackData(byte[] value, int length)
        {
            // Grows only when the new bytes don't fit, rounding Count + length up to a multiple of
            // 16: with Count 14, adding 4 bytes gives (14 + 4 + 15) / 16 * 16 = 32. Only the first
            // Count bytes are carried over.
            if (BinaryData.Length < Count + length)
            {
                int balloc = (Count + length + BUFFER_SIZING - 1);
                balloc = (balloc / BUFFER_SIZING) * BUFFER_SIZING;
                byte[] c = new byte[balloc];
                System.Buffer.BlockCopy(BinaryData, 0, c, 0, Count);
                BinaryData = c;
            }
            System.Buffer.BlockCopy(value, 0, BinaryData, Count, length);
            Count += length;
        }

        public void PackBool(bool value)
        {
            // BitConverter gives a single byte for a bool, 1 for true and 0 for false.
            PackData(System.BitConverter.GetBytes(value), 1);
        }

        public void PackU8(byte value)
        {
            // GetBytes on the Int16 form returns two bytes and only the first is kept; on a
            // little-endian machine that is the low byte, which holds the value.
            PackData(System.BitConverter.GetBytes((System.Int16)value), 1);
        }

        public void PackU16(ushort value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        public void PackU32(uint value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        public void PackU64(ulong value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Takes 1 byte, the same as PackU8, and so does each element of the sbyte array form below.
        /// </summary>
        public void PackS8(sbyte value)
        {
            PackData(System.BitConverter.GetBytes((System.Int16)value), 1);
        }

        public void PackS16(short value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        public void PackS32(int value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        public void PackS64(long value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }
        
        public void PackFloat(float value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        public void PackDouble(double value)
        {
            PackData(System.BitConverter.GetBytes(value));
        }

        public void PackString(string value)
        {
            // The prefix is the UTF-8 byte count, not the character count, and no terminator
            // follows: "é" packs as 02 00 C3 A9 on a little-endian machine. The ushort cast keeps
            // only the low 16 bits of a longer length.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(value);
            PackU16((ushort)data.Length);
            PackData(data);
        }

        public void PackProtocolBase(ProtocolBase protocol, bool packID)
        {
            // The protocol fills its own Data first, with packID passed through, and those bytes
            // are appended with no length prefix; BinaryUnpacker.GetProtocolBase finds where they
            // end from the protocol's UnpackedIndex.
            protocol.Pack(packID);
            PackData(protocol.Data);
        }

        public void PackProtocolBase(ProtocolBase protocol)
        {
            PackProtocolBase(protocol, true);
        }

        public void PackArray(byte[] values)
        {
            // An array is a 16-bit element count followed by the elements, so an empty array is
            // just 00 00.
            PackU16((ushort)values.Length);
            PackData(values);
        }

        public void PackArray(ushort[] values)
        {
            PackU16((ushort)values.Length);
            foreach (ushort n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(uint[] values)
        {
            PackU16((ushort)values.Length);
            foreach (uint n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(ulong[] values)
        {
            PackU16((ushort)values.Length);
            foreach (ulong n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }
        
        public void PackArray(sbyte[] values)
        {
            PackU16((ushort)values.Length);
            foreach (sbyte n in values)
            {
                PackS8(n);
            }
        }

        public void PackArray(short[] values)
        {
            PackU16((ushort)values.Length);
            foreach (short n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(int[] values)
        {
            PackU16((ushort)values.Length);
            foreach (int n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(long[] values)
        {
            PackU16((ushort)values.Length);
            foreach (long n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(float[] values)
        {
            PackU16((ushort)values.Length);
            foreach (float n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(double[] values)
        {
            PackU16((ushort)values.Length);
            foreach (double n in values)
            {
                PackData(System.BitConverter.GetBytes(n));
            }
        }

        public void PackArray(string[] values)
        {
            PackU16((ushort)values.Length);
            foreach (string data in values)
            {
                PackString(data);
            }
        }

        public void PackArray(ProtocolBase[] values)
        {
            PackU16((ushort)values.Length);
            foreach (ProtocolBase data in values)
            {
                // Elements are packed with packID false; GetArray_ProtocolBase reads them back
                // with unpackID false to match.
                PackProtocolBase(data, false);
            }
        }

        public void Pack_boolean(bool value)
        {
            PackBool(value);
        }
        public void Pack_byte(byte value)
        {
            PackU8(value);
        }
        public void Pack_ushort(ushort value)
        {
            PackU16(value);
        }
        public void Pack_uint16(ushort value)
        {
            PackU16(value);
        }
        public void Pack_uint(uint value)
        {
            PackU32(value);
        }
        public void Pack_uint32(uint value)
        {
            PackU32(value);
        }
        public void Pack_ulong(ulong value)
        {
            PackU64(value);
        }
        public void Pack_uint64(ulong value)
        {
            PackU64(value);
        }
        public void Pack_sbyte(sbyte value)
        {
            PackS8(value);
        }
        public void Pack_short(short value)
        {
            PackS16(value);
        }
        public void Pack_int16(short value)
        {
            PackS16(value);
        }
        public void Pack_int(int value)
        {
            PackS32(value);
        }
        public void Pack_int32(int value)
        {
            PackS32(value);
        }
        public void Pack_long(long value)
        {
            PackS64(value);
        }
        public void Pack_int64(long value)
        {
            PackS64(value);
        }
        public void Pack_float(float value)
        {
            PackFloat(value);
        }
        public void Pack_single(float value)
        {
            PackFloat(value);
        }
        public void Pack_double(double value)
        {
            PackDouble(value);
        }
        public void Pack_string(string value)
        {
            PackString(value);
        }
    }
}
