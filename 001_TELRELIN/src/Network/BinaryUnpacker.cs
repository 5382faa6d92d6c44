/*
 * Reads values back, in order, from a byte array it holds by reference, using one cursor that each
 * Get method advances by the bytes it consumed. Numbers come from BitConverter in machine byte
 * order, one-byte values take one byte, and strings and arrays start with a 16-bit count, matching
 * BinaryPacker. The Get_* methods and several GetArray_* methods are aliases over the core
 * readers. Index can be set directly to skip or reread, and Attach swaps in a new array with the
 * cursor back at 0.
 */
using System;

namespace TELRELIN.Network
{
    public class BinaryUnpacker
    {
        /// <summary>
        /// The offset of the next unread byte; reading past the end throws from the array indexer
        /// or BitConverter, except in GetData.
        /// </summary>
        int index;

        /// <summary>
        /// Only the reference is stored, so changes the caller makes to the array show up in later
        /// reads.
        /// </summary>
        byte[] BinaryData;

        public BinaryUnpacker(byte[] data)
        {
            Attach(data);
        }

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        /// <summary>
        /// The length of the whole array, not of what remains; the remaining byte count is Length -
        /// Index.
        /// </summary>
        public int Length
        {
            get
            {
                return BinaryData.Length;
            }
        }

        public void Attach(byte[] data)
        {
            BinaryData = data;
            index = 0;
        }

        public bool GetBool()
        {
            // Any nonzero byte reads as true, so 02 counts as true just as 01 does.
            return ((BinaryData[index++] != 0) ? true : false);
        }

        public byte GetU8()
        {
            return BinaryData[index++];
        }

        public ushort GetU16()
        {
            ushort r = BitConverter.ToUInt16(BinaryData, index);
            index += 2;
            return r;
        }

        public uint GetU32()
        {
            uint r = BitConverter.ToUInt32(BinaryData, index);
            index += 4;
            return r;
        }

        public ulong GetU64()
        {
            ulong r = BitConverter.ToUInt64(BinaryData, index);
            index += 8;
            return r;
        }

        public sbyte GetS8()
        {
            // The cast reinterprets the byte, so 0xFF reads as -1.
            return (sbyte)BinaryData[index++];
        }

        public short GetS16()
        {
            short r = BitConverter.ToInt16(BinaryData, index);
            index += 2;
            return r;
        }

        public int GetS32()
        {
            int r = BitConverter.ToInt32(BinaryData, index);
            index += 4;
            return r;
        }

        public long GetS64()
        {
            long r = BitConverter.ToInt64(BinaryData, index);
            index += 8;
            return r;
        }

        public float GetFloat()
        {
            float r = BitConverter.ToSingle(BinaryData, index);
            index += 4;
            return r;
        }

        public double GetDouble()
        {
            double r = BitConverter.ToDouble(BinaryData, index);
            index += 8;
            return r;
        }

        public string GetString()
        {
            // The prefix counts UTF-8 bytes, matching BinaryPacker.PackString; a prefix of 0 gives
            // an empty string.
            ushort length = GetU16();
            return System.Text.Encoding.UTF8.GetString(GetData(length));
        }

        public T GetProtocolBase<T>(bool unpackID) where T : ProtocolBase, new()
        {
            // The protocol gets every remaining byte because its size is not known in advance;
            // index then advances by UnpackedIndex, the count the protocol reports having used.
            int length = Length - index;
            byte[] value = new byte[length];
            Array.Copy(BinaryData, index, value, 0, length);
            T result = new T();
            result.Unpack(value, unpackID);
            index += result.UnpackedIndex;
            return result;
        }

        public T GetProtocolBase<T>() where T : ProtocolBase, new()
        {
            return GetProtocolBase<T>(true);
        }

        public byte[] GetData(int length)
        {
            // When fewer than length bytes remain, the returned array stays all zeros, yet index
            // still moves by length, so later fixed-size reads start past the end and throw.
            byte[] data = new byte[length];
            if (BinaryData.Length - index >= length)
            {
                System.Buffer.BlockCopy(BinaryData, index, data, 0, length);
            }
            index += length;
            return data;
        }

        public bool[] GetArray_bool()
        {
            // Each GetArray_* reads the 16-bit count first and then that many elements through the
            // matching single reader; a count of 0 returns an empty array and uses just 2 bytes.
            ushort len = GetU16();
            bool[] r = new bool[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_boolean();
            }
            return r;
        }

        public byte[] GetArray_byte()
        {
            ushort length = GetU16();
            return GetData(length);
        }

        public ushort[] GetArray_ushort()
        {
            ushort len = GetU16();
            ushort[] r = new ushort[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_ushort();
            }
            return r;
        }

        public uint[] GetArray_uint()
        {
            ushort len = GetU16();
            uint[] r = new uint[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_uint();
            }
            return r;
        }

        public ulong[] GetArray_ulong()
        {
            ushort len = GetU16();
            ulong[] r = new ulong[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_ulong();
            }
            return r;
        }

        public sbyte[] GetArray_sbyte()
        {
            ushort len = GetU16();
            sbyte[] r = new sbyte[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_sbyte();
            }
            return r;
        }

        public int[] GetArray_int()
        {
            ushort len = GetU16();
            int[] r = new int[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_int();
            }
            return r;
        }

        public long[] GetArray_long()
        {
            // The count is still read as 16 bits, like the other arrays; only the variable holding
            // it is a long.
            long len = GetU16();
            long[] r = new long[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_long();
            }
            return r;
        }

        public float[] GetArray_single()
        {
            ushort len = GetU16();
            float[] r = new float[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_float();
            }
            return r;
        }

        public double[] GetArray_double()
        {
            ushort len = GetU16();
            double[] r = new double[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_double();
            }
            return r;
        }

        public string[] GetArray_string()
        {
            ushort len = GetU16();
            string[] r = new string[len];
            for (int i = 0; i < len; i++)
            {
                r[i] = Get_string();
            }
            return r;
        }

        public T[] GetArray_ProtocolBase<T>() where T : ProtocolBase, new()
        {
            ushort len = GetU16();
            T[] r = new T[len];
            for (int i = 0; i < len; i++)
            {
                // unpackID false matches PackArray(ProtocolBase[]), which packs each element with
                // packID false.
                r[i] = GetProtocolBase<T>(false);
            }
            return r;
        }

        public bool Get_boolean()
        {
            return GetBool();
        }
        public byte Get_byte()
        {
            return GetU8();
        }
        public byte Get_uint8()
        {
            return GetU8();
        }
        public ushort Get_ushort()
        {
            return GetU16();
        }
        public ushort Get_uint16()
        {
            return GetU16();
        }
        public uint Get_uint()
        {
            return GetU32();
        }
        public uint Get_uint32()
        {
            return GetU32();
        }
        public ulong Get_ulong()
        {
            return GetU64();
        }
        public sbyte Get_sbyte()
        {
            return GetS8();
        }
        public short Get_short()
        {
            return GetS16();
        }
        public short Get_short16()
        {
            return GetS16();
        }
        public int Get_int()
        {
            return GetS32();
        }
        public int Get_int32()
        {
            return GetS32();
        }
        public long Get_long()
        {
            return GetS64();
        }
        public long Get_int64()
        {
            return GetS64();
        }
        public float Get_float()
        {
            return GetFloat();
        }
        public float Get_single()
        {
            return GetFloat();
        }
        public double Get_double()
        {
            return GetDouble();
        }
        public string Get_string()
        {
            return GetString();
        }
        public sbyte Get_int8()
        {
            return GetS8();
        }
        public short Get_int16()
        {
            return GetS16();
        }
        public ulong Get_uint64()
        {
            return GetU64();
        }
        public int[] GetArray_int32()
        {
            return GetArray_int();
        }
        /// <summary>
        /// The int64, uint32, uint64 and uint16 array aliases are internal, so only code in the
        /// same assembly can call them.
        /// </summary>
        internal long[] GetArray_int64()
        {
            return GetArray_long();
        }
        internal uint[] GetArray_uint32()
        {
            return GetArray_uint();
        }
        internal ulong[] GetArray_uint64()
        {
            return GetArray_ulong();
        }
        internal ushort[] GetArray_uint16()
        {
            return GetArray_ushort();
        }
    }
}
