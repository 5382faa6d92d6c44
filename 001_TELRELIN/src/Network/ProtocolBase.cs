/*
 * Converts messages between objects, a binary buffer and a comma-separated text form. Pack and
 * Unpack go through the virtual DefaultPack and DefaultUnpack, which write or read the optional
 * u32 ID and then call PackMembers or UnpackMembers, the hooks that derived classes fill. Data
 * keeps the packed bytes and UnpackedIndex the read position after unpacking. On the text side,
 * DefaultToString pairs with DefaultParse: each static Parse helper takes one "value," off the
 * front of a ref string, so parsers chain by passing the same string along. Arrays and nested
 * records are wrapped in braces and read back recursively through ParseItem and ParseProtocol.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TELRELIN.Network
{
    /// <summary>
    /// Base of every message and nested record. Binary form: [u32 ID][members]; text form: the ID in
    /// hex, then each derived class's fields as "value," (see the message classes' DefaultToString).
    /// </summary>
    public class ProtocolBase
    {
        /// <summary>
        /// Each derived constructor sets it. Packing with the ID writes it first, and unpacking or
        /// parsing overwrites it.
        /// </summary>
        public ProtocolID ID;

        /// <summary>
        /// Replaced on every pack by the packer's buffer.
        /// </summary>
        public byte[] Data;

        /// <summary>
        /// The unpacker's Index after the members are read; any bytes past it were not consumed by
        /// this message.
        /// </summary>
        public int UnpackedIndex;

        public void Pack()
        {
            Pack(true);
        }

        /// <summary>
        /// With packID false, only the members are written.
        /// </summary>
        public void Pack(bool packID)
        {
            DefaultPack(packID);
        }

        /// <summary>
        /// Expects the ID at the start of data; Unpack(data, false) reads a body without it.
        /// </summary>
        public void Unpack(byte[] data)
        {
            Unpack(data, true);
        }

        public void Unpack(byte[] data, bool unpackID)
        {
            DefaultUnpack(data, unpackID);
        }

        /// <summary>
        /// The ID must come before the members, because DefaultUnpack reads it first.
        /// </summary>
        public virtual void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }
            // Virtual dispatch writes the derived class's fields; the base writes none.
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public virtual void PackMembers(ref BinaryPacker packer)
        {
        }

        public virtual void DefaultUnpack(byte[] data, bool unpackID = true)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(data);
            if (unpackID)
            {
                // This is a cast, not a check, so an unknown number still becomes a ProtocolID
                // value.
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
            // Read after the members, so it covers every byte this message took.
            UnpackedIndex = unpacker.Index;
        }

        public virtual void UnpackMembers(ref BinaryUnpacker unpacker)
        {
        }

        /// <summary>
        /// Never empty: derived classes wrap it as "{id}," ahead of their fields, so a text whose
        /// first field is a nested record or an array still opens with the base block.
        /// </summary>
        public virtual string DefaultToString()
        {
            // Lower-case hex with no prefix: an ID of 255 gives "ff".
            return ((uint)ID).ToString("x");
        }

        /// <summary>
        /// Reads the ID written by DefaultToString and stops at the "}" that closes the base block.
        /// </summary>
        public virtual bool DefaultParse(ref string p)
        {
            // Empty text counts as success and leaves ID unchanged.
            if (p == string.Empty)
            {
                return true;
            }
            // The token ends at whichever of '}' or ',' comes first; with neither, the rest of the
            // text is the ID.
            int i = p.IndexOfAny(new char[] { '}', ',' });
            string token = i < 0 ? p : p.Substring(0, i);
            uint id;
            if (!uint.TryParse(token, NumberStyles.HexNumber, null, out id))
            {
                return false;
            }
            ID = (ProtocolID)id;
            // The delimiter stays in p so the caller can check for "},". For example, "1a},x,"
            // sets ID to 0x1a and leaves "},x,".
            p = i < 0 ? string.Empty : p.Substring(i);
            return true;
        }

        public override string ToString()
        {
            return DefaultToString();
        }

        public static ProtocolID UnpackProtocolID(byte[] data)
        {
            return (ProtocolID)new BinaryUnpacker(data).GetU32();
        }

        /// <summary>
        /// Takes the text up to the next comma and eats the comma. False when no comma is left.
        /// </summary>
        static bool NextToken(ref string p, out string token)
        {
            int i = p.IndexOf(',');
            if (i < 0)
            {
                token = null;
                return false;
            }
            // "ff,abc," gives the token "ff" and leaves "abc,".
            token = p.Substring(0, i);
            p = p.Substring(i + 1);
            return true;
        }

        /// <summary>
        /// Every integer is read as a hex ulong and narrowed by the caller. v is 0 when the token
        /// is missing or not hex.
        /// </summary>
        static bool ParseHex(ref string p, out ulong v)
        {
            string token;
            v = 0;
            return NextToken(ref p, out token) && ulong.TryParse(token, NumberStyles.HexNumber, null, out v);
        }

        public static bool ParseByte(ref string p, ref byte v)
        {
            ulong n;
            if (!ParseHex(ref p, out n)) return false;
            // unchecked keeps only the low bits, so "1ff" becomes 0xff instead of failing.
            v = unchecked((byte)n);
            return true;
        }

        public static bool ParseShort(ref string p, ref short v)
        {
            ulong n;
            if (!ParseHex(ref p, out n)) return false;
            // A negative short comes back from its two's-complement hex: "ffff", as ItemToString
            // writes -1, gives -1.
            v = unchecked((short)n);
            return true;
        }

        public static bool ParseUShort(ref string p, ref ushort v)
        {
            ulong n;
            if (!ParseHex(ref p, out n)) return false;
            v = unchecked((ushort)n);
            return true;
        }

        public static bool ParseInt(ref string p, ref int v)
        {
            ulong n;
            if (!ParseHex(ref p, out n)) return false;
            // An int of -1, written as "ffffffff", reads back as -1.
            v = unchecked((int)n);
            return true;
        }

        public static bool ParseUInt(ref string p, ref uint v)
        {
            ulong n;
            if (!ParseHex(ref p, out n)) return false;
            v = unchecked((uint)n);
            return true;
        }

        public static bool ParseLong(ref string p, ref long v)
        {
            ulong n;
            if (!ParseHex(ref p, out n)) return false;
            v = unchecked((long)n);
            return true;
        }

        public static bool ParseULong(ref string p, ref ulong v)
        {
            return ParseHex(ref p, out v);
        }

        public static bool ParseBool(ref string p, ref bool v)
        {
            string token;
            // Only "1" and "0" are accepted, so "true" fails. The token is consumed even when the
            // check fails.
            if (!NextToken(ref p, out token) || (token != "1" && token != "0")) return false;
            v = token == "1";
            return true;
        }

        public static bool ParseDouble(ref string p, ref double v)
        {
            string token;
            // Unlike the integers, this token is not hex; double.TryParse reads it with the
            // current culture's format.
            return NextToken(ref p, out token) && double.TryParse(token, out v);
        }

        public static bool ParseString(ref string p, ref string v)
        {
            // The token is taken as it stands; an empty token gives "" rather than failing.
            return NextToken(ref p, out v);
        }

        /// <summary>
        /// Reads a nested record written as "{text},".
        /// </summary>
        public static bool ParseProtocol<T>(ref string p, out T v) where T : ProtocolBase, new()
        {
            v = new T();
            return ParseProtocol(ref p, v);
        }

        static bool ParseProtocol(ref string p, ProtocolBase v)
        {
            // Expects "{", the record's own text, then "},"; the nested DefaultParse must leave p
            // at the record's closing "}".
            if (!p.StartsWith("{")) return false;
            p = p.Substring(1);
            if (!v.DefaultParse(ref p) || !p.StartsWith("},")) return false;
            p = p.Substring(2);
            return true;
        }

        /// <summary>
        /// Reads an array written by ArrayToString and the comma after it. v is always assigned.
        /// </summary>
        public static bool ParseArray<T>(ref string p, out T[] v)
        {
            // Assigned before any check, so a failed parse still hands back an empty array.
            v = new T[0];
            if (!p.StartsWith("{")) return false;
            p = p.Substring(1);
            List<T> list = new List<T>();
            // Items are read until the text starts with '}'; each item's parser consumes its own
            // trailing comma.
            while (!p.StartsWith("}"))
            {
                object item;
                // The empty check ends the loop when the text runs out before a closing brace.
                if (p == string.Empty || !ParseItem(typeof(T), ref p, out item)) return false;
                list.Add((T)item);
            }
            if (!p.StartsWith("},")) return false;
            p = p.Substring(2);
            v = list.ToArray();
            return true;
        }

        static bool ParseItem(Type t, ref string p, out object item)
        {
            item = null;
            bool ok;
            // The element type picks the reader: records, strings, bools and the floating types
            // each have their own, and every other type is read as a hex integer.
            if (typeof(ProtocolBase).IsAssignableFrom(t))
            {
                ProtocolBase protocol = (ProtocolBase)Activator.CreateInstance(t);
                ok = ParseProtocol(ref p, protocol);
                item = protocol;
            }
            else if (t == typeof(string))
            {
                string s = null;
                ok = ParseString(ref p, ref s);
                item = s;
            }
            else if (t == typeof(bool))
            {
                bool b = false;
                ok = ParseBool(ref p, ref b);
                item = b;
            }
            else if (t == typeof(double) || t == typeof(float))
            {
                double d = 0;
                ok = ParseDouble(ref p, ref d);
                // A float is read as a double and converted back by ChangeType.
                item = Convert.ChangeType(d, t);
            }
            else
            {
                ulong n;
                ok = ParseHex(ref p, out n);
                // ulong is the last branch and keeps n unchanged.
                item = t == typeof(byte) ? (object)unchecked((byte)n)
                    : t == typeof(sbyte) ? (object)unchecked((sbyte)n)
                    : t == typeof(short) ? (object)unchecked((short)n)
                    : t == typeof(ushort) ? (object)unchecked((ushort)n)
                    : t == typeof(int) ? (object)unchecked((int)n)
                    : t == typeof(uint) ? (object)unchecked((uint)n)
                    : t == typeof(long) ? (object)unchecked((long)n)
                    : (object)n;
            }
            return ok;
        }

        /// <summary>
        /// "{item,item,}": numbers in hex, bools 1/0, strings raw, records as "{text}". The caller
        /// adds the comma after it.
        /// </summary>
        public static string ArrayToString<T>(T[] values)
        {
            // A null array writes "{}", the same as an empty one, so parsing it gives an empty
            // array.
            string s = "{";
            if (values != null)
            {
                foreach (T value in values)
                {
                    // Every item, the last one included, ends with a comma: {10, 255} gives
                    // "{a,ff,}".
                    s += ItemToString(value) + ",";
                }
            }
            return s + "}";
        }

        static string ItemToString(object value)
        {
            if (value is ProtocolBase)
            {
                // Records are wrapped in braces so that ParseProtocol can find where they end.
                return "{" + value.ToString() + "}";
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            if (value is string || value is double || value is float)
            {
                return Convert.ToString(value);
            }
            // Integers are written in lower-case hex to match ParseHex.
            return ((IFormattable)value).ToString("x", null);
        }
    }
}
