/*
 * Static helpers that write primitives and strings into a caller-owned byte array at a ref cursor
 * and read them back, moving the cursor by the bytes used. Numbers use BitConverter's machine byte
 * order, one-byte values take two bytes, and strings are UTF-8 ending in a 0 byte with no length
 * prefix. BinaryPacker and BinaryUnpacker use a different layout, with one-byte values as one byte
 * and strings behind a 16-bit length, so data written by one side here cannot be read by the
 * other.
 */
using System;
using System.Text;

namespace TELRELIN.Network
{
    /// <summary>
    /// バイナリ変換ツールクラス
    /// </summary>
    public class BinaryHelper
    {
        public BinaryHelper()
        {
        }

        /// <summary>
        /// Each Pack overload copies into dst without growing it, so dst must have room from index
        /// on or BlockCopy throws. Each returns the number of bytes written, the same amount it
        /// adds to index.
        /// </summary>
        public static int Pack(sbyte int8data, Byte[] dst, ref int index)
        {
            // The value is widened to Int16, so for example -1 is written as two 0xFF bytes.
            Byte[] data32 = BitConverter.GetBytes((Int16)int8data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(byte uint8data, Byte[] dst, ref int index)
        {
            // The value is widened to UInt16: 200 becomes C8 00 on a little-endian machine, 2
            // bytes in all.
            Byte[] data32 = BitConverter.GetBytes((UInt16)uint8data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(Int16 int16data, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(int16data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(UInt16 uint16data, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(uint16data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(Int32 int32data, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(int32data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(UInt32 uint32data, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(uint32data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(UInt64 uint64data, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(uint64data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }

        public static int Pack(Int64 sint64data, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(sint64data);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(float floatdata, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(floatdata);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(double doubledata, Byte[] dst, ref int index)
        {
            Byte[] data32 = BitConverter.GetBytes(doubledata);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            index += data32.Length;
            return data32.Length;
        }
        public static int Pack(string stringdata, Byte[] dst, ref int index)
        {
            // Writes the UTF-8 bytes and then a 0 terminator, so "ab" takes 3 bytes and the method
            // returns 3; dst needs data length + 1 free bytes. A '\0' inside the string would end
            // it early when UnpackString reads it back.
            Byte[] data32 = Encoding.UTF8.GetBytes(stringdata);
            Buffer.BlockCopy(data32, 0, dst, index, data32.Length);
            dst[index + data32.Length] = 0;
            index += data32.Length + 1;
            return data32.Length + 1;
        }

        static public sbyte UnpackSint8(Byte[] dst, ref int index)
        {
            // Reads the first of the two bytes that Pack(sbyte) wrote and skips both; the cast
            // reinterprets the byte, so 0xFF becomes -1.
            sbyte data8 = (sbyte)dst[index];
            index += 2;
            return data8;
        }
        static public byte UnpackUint8(Byte[] dst, ref int index)
        {
            byte data8 = dst[index];
            index += 2;
            return data8;
        }
        static public Int16 UnpackSint16(Byte[] dst, ref int index)
        {
            // The wider reads advance index by the value's size (2, 4 or 8) and throw when fewer
            // bytes remain.
            Int16 data16 = BitConverter.ToInt16(dst, index);
            index += 2;
            return data16;
        }
        static public UInt16 UnpackUint16(Byte[] dst, ref int index)
        {
            UInt16 data16 = BitConverter.ToUInt16(dst, index);
            index += 2;
            return data16;
        }
        static public Int32 UnpackSint32(Byte[] dst, ref int index)
        {
            Int32 data32 = BitConverter.ToInt32(dst, index);
            index += 4;
            return data32;
        }
        static public UInt32 UnpackUint32(Byte[] dst, ref int index)
        {
            UInt32 data32 = BitConverter.ToUInt32(dst, index);
            index += 4;
            return data32;
        }
        static public Int64 UnpackSint64(Byte[] dst, ref int index)
        {
            Int64 data64 = BitConverter.ToInt64(dst, index);
            index += 8;
            return data64;
        }
        static public UInt64 UnpackUint64(Byte[] dst, ref int index)
        {
            UInt64 data64 = BitConverter.ToUInt64(dst, index);
            index += 8;
            return data64;
        }
        static public float UnpackFloat(Byte[] dst, ref int index)
        {
            float datafloat = BitConverter.ToSingle(dst, index);
            index += 4;
            return datafloat;
        }
        static public double UnpackDouble(Byte[] dst, ref int index)
        {
            double datadouble = BitConverter.ToDouble(dst, index);
            index += 8;
            return datadouble;
        }
        static public string UnpackString(Byte[] dst, ref int index)
        {
            // Takes every byte from index to the end, decodes them and keeps the text before the
            // first '\0'; index then moves by that text's UTF-8 byte count plus one for the
            // terminator. With bytes 61 62 00 63 at index 0 it returns "ab" and leaves index at 3.
            // When index equals dst.Length the copy is empty, so "" comes back and index still
            // moves by 1; only an index beyond the end returns "" without moving.
            int datalen = dst.Length - index;
            if (datalen < 0) return string.Empty;
            Byte[] tmpdata = new Byte[datalen];
            Buffer.BlockCopy(dst, index, tmpdata, 0, datalen);
            string datastr = Encoding.UTF8.GetString(tmpdata);
            string[] strarray = datastr.Split('\0');
            index += Encoding.UTF8.GetByteCount(strarray[0]) + 1;
            return strarray[0];
        }
    }

    public class StringHelper
    {
        public StringHelper()
        {
        }

        public static bool GetStringParam(string srcstr, string keyword, ref int dst)
        {
            return false;
        }
    }


}
