/*
 * Specializes the keyed table to UInt32 ids read from each row's id column, and adds a parser for
 * compact time strings. Load hands GetIdKey to the keyed loader, so rows without an id or with id
 * 0 are skipped. Each constructed row's id field is filled from that same column while its row is
 * current.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace TELRELIN.GameData {
    public class _GAMEDATA_<V> : _GAMEDATA_<UInt32, V> where V : class, new() {
        public UInt32 id = GetUInt("id");

        public static void Load(List<Hashtable> Data_list) {
            var tempList = Data_list;

            KeyFunc f = GetIdKey;
            _GAMEDATA_<UInt32, V>.Load(tempList, f);
        }

        private static bool GetIdKey(out uint key) {
            return (key = GetUInt("id", 0)) != 0;
        }

        /// <summary>
        /// Expects at least 14 digits laid out as yyyyMMddHHmmss and stores the DateTime ticks in
        /// lConvertTo. Shorter text throws ArgumentOutOfRangeException, non-digits throw
        /// FormatException, and impossible parts throw from the DateTime constructor.
        /// </summary>
        protected static void ConvertTimeString(ref Int64 lConvertTo, String ConvertTarget) {
            String[] DateSplitChar = new String[] { "/", "  ", " ", ":" };
            String[] splitedString = new String[6] {	ConvertTarget.Substring(0,4),
                                                        ConvertTarget.Substring(4,2),
                                                        ConvertTarget.Substring(6,2),
                                                        ConvertTarget.Substring(8,2),
                                                        ConvertTarget.Substring(10,2),
                                                        ConvertTarget.Substring(12,2)
                                                    };
            if (splitedString.Length != 6)
            {
                System.Console.WriteLine(" DateFormat " + ConvertTarget + " Error ");
                return;
            }
            lConvertTo = new DateTime(int.Parse(splitedString[0]), int.Parse(splitedString[1]), int.Parse(splitedString[2]), int.Parse(splitedString[3]), int.Parse(splitedString[4]), int.Parse(splitedString[5])).Ticks;
        }
    }
}
