/*
 * Holds one drop-table row: for slots 1 to 20 it reads drop_itemNN, drop_numNN and drop_probNN
 * (two digits, e.g. drop_item01) into three parallel arrays. Missing columns give 0, and values
 * exist only when built inside Load.
 */
using System;

namespace TELRELIN.GameData {
    public class _DROP_ : _GAMEDATA_<_DROP_> {
        public const Byte MAX_DROP_NUMS = 20;
        public const Single BASE_DROP_VALUE = 1000f;
        public UInt32[] uDropItem = new UInt32[MAX_DROP_NUMS];
        public UInt32[] uDropItemNum = new UInt32[MAX_DROP_NUMS];
        public UInt32[] uDropItemProb = new UInt32[MAX_DROP_NUMS];

        public _DROP_() {
            for (Int32 i = 0; i < MAX_DROP_NUMS; i++) {
                uDropItem[i] = GetUInt(String.Format("drop_item{0:00}", i + 1));
                uDropItemNum[i] = GetUInt(String.Format("drop_num{0:00}", i + 1));
                uDropItemProb[i] = GetUInt(String.Format("drop_prob{0:00}", i + 1));
            }
        }
    }
}
