/*
 * Keeps one sorted static table per row type V and key type K, and builds it from parsed rows.
 * Load walks the rows, points the shared m_Table at each, asks the key delegate for a key, and
 * constructs V. V's own initializers and constructor then read columns through the protected Get
 * helpers while m_Table still points at that row. Those helpers return a default when no row is
 * current or the column is absent, so they give real values only during Load. Lookups by key,
 * index, range or predicate then read m_datas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TELRELIN.GameData {

    /// <summary>
    /// Statics belong to each closed generic type, so each (K, V) pair has its own m_datas and
    /// m_Key; _GAMEDATA_&lt;V&gt; shares them with _GAMEDATA_&lt;UInt32, V&gt;.
    /// </summary>
    public class _GAMEDATA_<K, V> : _GAMEDATA_ where V : class, new() {
        /// <summary>
        /// Key of the row being constructed, set just before new V() so a constructor can call
        /// GetKey; after Load it holds the last accepted key.
        /// </summary>
        protected static K m_Key;

        /// <summary>
        /// Null until the first Load; sorted by K, so every index-based method follows ascending
        /// key order.
        /// </summary>
        protected static System.Collections.Generic.SortedList<K, V> m_datas = null;

        public static V GetData(K k) {
            V get;
            // Returns null when nothing is loaded or the key is absent, rather than throwing for a
            // missing key.
            return m_datas != null && m_datas.TryGetValue(k, out get) ? get : null;
        }

        public static System.Collections.Generic.IList<V> GetDataList() {
            // Needs a prior Load because m_datas is dereferenced directly; values come back in key
            // order.
            return m_datas.Values;
        }

        /// <summary>
        /// Delegates to BinarySearchList over the sorted table; how the bounds are treated is
        /// decided there.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<K, V>> Range(K lower, K upper) {
            return BinarySearchList.Range(m_datas, lower, upper);
        }

        public static System.Collections.Generic.List<V> RangeData(K lower, K upper) {
            return BinarySearchList.RangeValue(m_datas, lower, upper);
        }

        /// <summary>
        /// Tests every value in key order and returns a new list, empty when nothing matches.
        /// </summary>
        public static System.Collections.Generic.List<V> FindAll(Predicate<V> match) {
            return m_datas.Values.Where(v => match(v)).ToList();
        }

        public static K GetKey() {
            return m_Key;
        }



        /// <summary>
        /// Reads the key from the current m_Table row; returning false drops that row from the
        /// table.
        /// </summary>
        protected delegate bool KeyFunc(out K key);



        ////////////////////////////////////////////////////////////////////////////////////////////////////
        // For Xml
        protected static void Load(List<Hashtable> Data_list, KeyFunc keyfunc) {
            // Previous contents are dropped, so reloading a type replaces its data instead of
            // merging with it.
            if (m_datas != null)
                m_datas.Clear();

            m_datas = new SortedList<K, V>(Data_list.Count);
            foreach (Hashtable ht in Data_list)
            {
                // Publishes the row before the key delegate and the V constructor run, since both
                // read columns only through m_Table.
                m_Table = ht;
                K key;
                if (keyfunc(out key))
                {
                    m_Key = key;
                    // A repeated key makes SortedList.Add throw ArgumentException, leaving the
                    // table partly filled and m_Table still set.
                    m_datas.Add(key, new V());
                }
            }
            // Clears the shared row so Get helpers called outside Load fall back to their
            // defaults.
            m_Table = null;
        }

        public static V GetByIndex(Int32 index) {
            // An index at or past Count gives null; a negative index reaches ElementAt, which
            // throws ArgumentOutOfRangeException.
            if (index < m_datas.Count)
            {
                return m_datas.ElementAt(index).Value;
            }
            else
            {
                return null;
            }
        }

        public static K GetKeyByIndex(Int32 nIndex) {
            // Clamps out-of-range indexes to the ends: with keys 5, 9 and 12, index 7 gives 12,
            // index -1 gives 5 and index 1 gives 9. On an empty table both clamping paths throw
            // ArgumentOutOfRangeException.
            if (nIndex > m_datas.Count - 1)
            {
                return GetMaxKey();
            }
            else if (nIndex < 0)
            {
                return GetMinKey();
            }
            else
            {
                return m_datas.Keys[nIndex];
            }
        }

        /// <summary>
        /// Smallest key, because Keys is sorted ascending; throws on an empty table, as GetMaxKey
        /// does.
        /// </summary>
        public static K GetMinKey() {
            return m_datas.Keys[0];
        }

        public static K GetMaxKey() {
            return m_datas.Keys[m_datas.Count - 1];
        }

        /// <summary>
        /// Copies the keys into a new array in ascending order.
        /// </summary>
        public static K[] GetKeyArray() {
            return m_datas.Keys.ToArray();
        }

        /// <summary>
        /// Number of loaded rows, not the largest key.
        /// </summary>
        public static Int32 GetMaxCount() {
            return m_datas.Count;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////

        protected static UInt32 GetUColor(Byte[] cColor) {
            // Packs bytes ordered red, green, blue and optional alpha into 0xAARRGGBB; any length
            // other than 3 or 4 yields 0xFFFFFFFF.
            if (cColor.Length != 3 && cColor.Length != 4)
            {
                return 0xFFFFFFFF;
            }

            UInt32 color = 0;

            // Three bytes get an opaque alpha of 0xFF: {255, 128, 0} becomes 0xFFFF8000, while
            // {255, 128, 0, 64} becomes 0x40FF8000.
            if (cColor.Length == 4)
            {
                color += (UInt32)((cColor[3]) << 24);
            }
            else
            {
                color += 0xff000000;
            }

            color += (UInt32)((cColor[0]) << 16);
            color += (UInt32)((cColor[1]) << 8);
            color += (UInt32)(cColor[2]);

            return color;
        }

        protected static Int32 GetInt(String name) {
            return GetInt(name, 0);
        }

        /// <summary>
        /// Missing row or column gives Default. Text starting with lowercase "0x" is parsed as
        /// hexadecimal, so "0x1F" gives 31 and "0xFFFFFFFF" gives -1. Anything else, "0X1F"
        /// included, goes through Convert.ToInt32, which throws FormatException or
        /// OverflowException on bad text.
        /// </summary>
        protected static Int32 GetInt(String name, Int32 Default) {
            if (m_Table == null || m_Table.Contains(name) == false)
            {
                return Default;
            }
            if (m_Table[name].ToString().StartsWith("0x"))
            {
                return Convert.ToInt32(m_Table[name].ToString().Substring(2), 16);
            }
            return Convert.ToInt32(m_Table[name]);
        }

        /// <summary>
        /// Reads columns name1 to nameN with no zero padding, e.g. "atk" with 3 reads atk1, atk2
        /// and atk3; absent columns give 0.
        /// </summary>
        protected static Int32[] GetintToArray(String name, Int32 nCount) {
            Int32[] ret = new Int32[nCount];
            for (Int32 i = 0; i < nCount; ++i)
            {
                ret[i] = GetInt(name + (i + 1).ToString());
            }
            return ret;
        }
        /// <summary>
        /// Column names join both indexes, so ("a", 2, "b", 3) reads a1b1 through a2b3 into
        /// ret[0,0] through ret[1,2].
        /// </summary>
        protected static Int32[,] GetintToArray2(String name, Int32 nCount, String name2, Int32 nCount2) {
            Int32[,] ret = new Int32[nCount, nCount2];
            for (Int32 i = 0; i < nCount; ++i)
            {
                for (Int32 j = 0; j < nCount2; j++)
                {
                    ret[i, j] = GetInt(name + (i + 1).ToString() + name2 + (j + 1).ToString());
                }
            }
            return ret;
        }
        /// <summary>
        /// Stops at the first column that is 0 or absent, so a zero cannot sit between non-zero
        /// entries; the list holds at most MaxNum values.
        /// </summary>
        protected static List<Int32> GetIntToList(String name, Int32 MaxNum) {
            List<Int32> Ret = new List<Int32>();
            for (Int32 i = 0; i < MaxNum; ++i)
            {
                Int32 Temp = GetInt(name + (i + 1).ToString(), 0);
                if (Temp == 0)
                {
                    return Ret;
                }
                Ret.Add(Temp);
            }
            return Ret;
        }

        protected static UInt32 GetUInt(String name) {
            return GetUInt(name, 0);
        }

        /// <summary>
        /// Same rules as GetInt; hex text above 0xFFFFFFFF or a negative decimal throws
        /// OverflowException.
        /// </summary>
        protected static UInt32 GetUInt(String name, UInt32 Default) {
            if (m_Table == null || m_Table.Contains(name) == false)
            {
                return Default;
            }
            if (m_Table[name].ToString().StartsWith("0x"))
            {
                return Convert.ToUInt32(m_Table[name].ToString().Substring(2), 16);
            }
            return Convert.ToUInt32(m_Table[name]);
        }


        protected static UInt32[] GetUIntToArray(String name, Int32 nCount) {
            UInt32[] ret = new UInt32[nCount];
            for (Int32 i = 0; i < nCount; ++i)
            {
                ret[i] = GetUInt(name + (i + 1).ToString());
            }
            return ret;
        }
        /// <summary>
        /// As in GetIntToList, reading ends at the first zero or missing slot.
        /// </summary>
        protected static List<UInt32> GetUIntToList(String name, Int32 MaxNum) {
            List<UInt32> Ret = new List<UInt32>();
            for (Int32 i = 0; i < MaxNum; ++i)
            {
                UInt32 Temp = GetUInt(name + (i + 1).ToString());
                if (Temp == 0)
                {
                    return Ret;
                }
                Ret.Add(Temp);
            }
            return Ret;
        }

        protected static Int64 GetLong(String name) {
            return GetLong(name, 0);
        }

        /// <summary>
        /// No hex handling here. A stored value equal to INT_POS_UNLIMITED or INT_NEG_UNLIMITED is
        /// widened to LONG_POS_UNLIMITED or LONG_NEG_UNLIMITED, so 16777215 in the data comes back
        /// as 72057594037927935.
        /// </summary>
        protected static Int64 GetLong(String name, Int64 Default) {
            if (m_Table == null || m_Table.Contains(name) == false)
            {
                return Default;
            }
            Int64 temp = Convert.ToInt64(m_Table[name]);
            if (temp == INT_POS_UNLIMITED)
            {
                return LONG_POS_UNLIMITED;
            }
            if (temp == INT_NEG_UNLIMITED)
            {
                return LONG_NEG_UNLIMITED;
            }
            return temp;
        }

        protected static UInt64 GetULong(String name) {
            return GetULong(name, 0);
        }

        protected static UInt64 GetULong(String name, UInt64 Default) {
            if (m_Table == null || m_Table.Contains(name) == false)
            {
                return Default;
            }
            // Only the positive sentinel is widened; negative text makes Convert.ToUInt64 throw
            // OverflowException.
            UInt64 temp = Convert.ToUInt64(m_Table[name]);
            if (temp == INT_POS_UNLIMITED)
            {
                return (UInt64)LONG_POS_UNLIMITED;
            }
            return temp;
        }

        protected static Int16 GetShort(String name) {
            return GetShort(name, 0);
        }

        /// <summary>
        /// No hex handling; values outside the Int16 range throw OverflowException.
        /// </summary>
        protected static Int16 GetShort(String name, Int16 Default) {
            if (m_Table != null && m_Table.Contains(name))
            {
                return Convert.ToInt16(m_Table[name]);
            }
            return Default;
        }

        protected static UInt16 GetUShort(String name) {
            return GetUShort(name, 0);
        }

        protected static UInt16 GetUShort(String name, UInt16 Default) {
            if (m_Table != null && m_Table.Contains(name))
            {
                return Convert.ToUInt16(m_Table[name]);
            }
            return Default;
        }

        protected static UInt16[] GetUShortToArray(String name, Int32 nCount) {
            UInt16[] ret = new UInt16[nCount];
            for (Int32 i = 0; i < nCount; ++i)
            {
                ret[i] = GetUShort(name + (i + 1).ToString());
            }
            return ret;
        }

        protected static String GetString(String name) {
            return GetString(name, String.Empty);
        }

        /// <summary>
        /// An absent column yields Default, which the one-argument overload sets to String.Empty.
        /// </summary>
        protected static String GetString(String name, String Default) {
            if (m_Table != null && m_Table.Contains(name))
            {
                return Convert.ToString(m_Table[name]);
            }
            return Default;
        }

        protected static String[] GetStringArray(String name) {
            // Splits on semicolons, spaces, parentheses, tabs and line breaks and drops empty
            // pieces, so "(1; 2)" gives ["1", "2"] and an absent column gives an empty array.
            String[] ret = GetString(name).Split(new Char[] { ';', ' ', '(', ')', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            return ret;
        }
        protected static String[] GetStringToArray(String name, Int32 nCount) {
            String[] ret = new String[nCount];
            for (Int32 i = 0; i < nCount; ++i)
            {
                ret[i] = GetString(name + (i + 1).ToString(), String.Empty);
            }
            return ret;
        }
        /// <summary>
        /// Ends at the first empty or absent slot, with at most MaxNum entries.
        /// </summary>
        protected static List<String> GetStringToList(String name, Int32 MaxNum) {
            List<String> Ret = new List<String>();
            for (Int32 i = 0; i < MaxNum; ++i)
            {
                String Temp = GetString(name + (i + 1).ToString(), String.Empty);
                if (Temp == string.Empty)
                {
                    return Ret;
                }
                Ret.Add(Temp);
            }
            return Ret;
        }

        protected static Single GetFloat(String name) {
            return GetFloat(name, 0);
        }

        /// <summary>
        /// Convert.ToSingle parses with the current culture, so the decimal separator in the data
        /// has to match it.
        /// </summary>
        protected static Single GetFloat(String name, Single Default) {
            if (m_Table != null && m_Table.Contains(name))
            {
                return Convert.ToSingle(m_Table[name]);
            }
            return Default;
        }


        protected static Single[] GetFloatArray(String name) {
            // Uses the same separators as GetStringArray; any token that is not a number throws
            // FormatException instead of being skipped.
            String[] strs = GetString(name).Split(new Char[] { ';', ' ', '(', ')', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            Single[] ret = new Single[strs.Length];
            for (Int32 i = 0; i < strs.Length; ++i)
            {
                ret[i] = Convert.ToSingle(strs[i]);
            }
            return ret;
        }

        protected static Single[] GetFloatToArray(String name, Int32 nCount) {
            Single[] ret = new Single[nCount];
            for (Int32 i = 0; i < nCount; ++i)
            {
                ret[i] = GetFloat(name + (i + 1).ToString());
            }
            return ret;
        }

        protected static Byte GetByte(String name) {
            return GetByte(name, 0);
        }

        protected static Byte GetByte(String name, Byte Default) {
            if (m_Table != null && m_Table.Contains(name))
            {
                return Convert.ToByte(m_Table[name]);
            }
            return Default;
        }

        /// <summary>
        /// Reads name1 to nameN as single bytes; values above 255 or below 0 throw
        /// OverflowException.
        /// </summary>
        protected static Byte[] GetByteToArray(String name, Int32 nCount) {
            Byte[] ret = new Byte[nCount];
            for (Int32 i = 0; i < nCount; ++i)
            {
                ret[i] = GetByte(name + (i + 1).ToString());
            }
            return ret;
        }

        /// <summary>
        /// Parses a separated list such as "1 2 3" into bytes, with GetStringArray's separators.
        /// </summary>
        protected static Byte[] GetByteToArray(String name) {
            String[] strs = GetString(name).Split(new Char[] { ';', ' ', '(', ')', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            Byte[] ret = new Byte[strs.Length];
            for (Int32 i = 0; i < strs.Length; ++i)
            {
                ret[i] = Convert.ToByte(strs[i]);
            }
            return ret;
        }

        protected static Int32[] GetIntArray(String name) {
            String[] strs = GetString(name).Split(new Char[] { ';', ' ', '(', ')', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            Int32[] ret = new Int32[strs.Length];
            for (Int32 i = 0; i < strs.Length; ++i)
            {
                ret[i] = Convert.ToInt32(strs[i]);
            }
            return ret;
        }

        protected static UInt32[] GetUIntArray(String name) {
            String[] strs = GetString(name).Split(new Char[] { ';', ' ', '(', ')', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            UInt32[] ret = new UInt32[strs.Length];
            for (Int32 i = 0; i < strs.Length; ++i)
            {
                ret[i] = Convert.ToUInt32(strs[i]);
            }
            return ret;
        }
        /// <summary>
        /// Reads key=value tokens into a sorted map: "atk=1.5;def=2" gives atk 1.5 and def 2.
        /// Tokens without '=' or starting with '=', and values that fail Single.TryParse, are
        /// skipped. Because spaces also split, "atk = 1" yields nothing, and a repeated key throws
        /// ArgumentException from Add.
        /// </summary>
        protected static System.Collections.Generic.SortedList<String, Single> GetFloatVariable(String name) {
            String[] strs = GetString(name).Split(new Char[] { ';', ' ', '(', ')', '\t', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            System.Collections.Generic.SortedList<String, Single> ret = new System.Collections.Generic.SortedList<string, Single>(strs.Length);
            foreach (String a in strs)
            {
                Int32 pos = a.IndexOf('=');
                if (pos <= 0)
                {
                    continue;
                }
                Single ans;
                if (!Single.TryParse(a.Substring(pos + 1), out ans))
                {
                    continue;
                }
                ret.Add(a.Substring(0, pos), ans);
            }
            return ret;
        }
    }
}
