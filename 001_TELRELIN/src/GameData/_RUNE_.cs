/*
 * Every rune row is kept in a static list, and rows with a non-zero god-gift exchange value are
 * also keyed by id in a sorted list. GetRune draws a rune using the weights stored for a given
 * map. The comment methods build a stat label plus the bonus for a level. The exp and price
 * methods derive numbers from the level and the byte value of the rank.
 */
using System.Collections;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace TELRELIN.GameData {

    public class _RUNE_ : _GAMEDATA_<_RUNE_>{
		public string pName = GetString("name");
		public string pIconID = GetString("icon");
		public SVR_DEFINE.RANK cRank = (SVR_DEFINE.RANK)GetByte("rank");
		public uint[] uMapProb = GetUIntToArray("mapprob",5);
		public uint uGodGiftExchange = GetUInt("godgift_exchange");
        public RuneType Type = (RuneType)GetByte("type");
		public uint[] uAddNum = GetUIntToArray("lv",10);            
		public string pComment = GetString("comment");

        public static SortedList<uint, _RUNE_> ExchangeList = new SortedList<uint,_RUNE_>();
        public static List<_RUNE_> All = new List<_RUNE_>();

        public enum RuneType : byte {
          GET_GODGIFT = 1,
          SELL_USE = 2,
          ADD_ATK = 3,
          ADD_DEF = 4,
          ADD_HP = 5,
          ADD_FAITH = 6,
          ADD_SKILLPOWER = 7,
          ATK = ADD_ATK,
          DEF = ADD_DEF,
          HP = ADD_HP,
          FAITHPOINT = ADD_FAITH,
          SKILLPOWER = ADD_SKILLPOWER,
		}

        public _RUNE_() {
            All.Add(this);
            if (uGodGiftExchange != 0) {
                // SortedList.Add throws on a duplicate key, so each exchange row's id must be
                // unique.
                ExchangeList.Add(id, this);
            }
        }

        public static _RUNE_ GetRune(int nMap) {
            List<_RUNE_> temp = new List<_RUNE_>();
            List<int> pTempList = new List<int>();

            foreach (_RUNE_ d in All) {
                // nMap is 1-based and must be 1 to 5 to fit the five map weights. Runes with
                // weight 0 on that map are left out. Because temp and pTempList are filled in
                // step, the drawn index maps straight back to a rune.
                if (d.uMapProb[nMap - 1] != 0) {
                    temp.Add(d);
                    pTempList.Add((int)d.uMapProb[nMap - 1]);
                }    
            }

            return temp[Utility.CumulativeDistribution(pTempList.ToArray())];

        }

        public string GetComment(int nLv) {
            string a = string.Empty;
            switch (Type) {
                case RuneType.ADD_ATK:
                // The label comes from a string table entry and the bonus from the level's entry
                // in uAddNum, so nLv must be 1 to 10. Types without a bonus case return the empty
                // string.
                a = _STRINGDATA_.GetData(503).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_DEF:
                a = _STRINGDATA_.GetData(504).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_HP:
                a = _STRINGDATA_.GetData(505).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_FAITH:
                a = _STRINGDATA_.GetData(506).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_SKILLPOWER:
                a = _STRINGDATA_.GetData(507).pString + "+" + uAddNum[nLv - 1];
                    break;
            }

            return a;
        }

        public string GetCommentEx(int nLv) {
            string a = string.Empty;
            switch (Type) {
                case RuneType.ADD_ATK:
                    // This has the same layout as GetComment but uses a different set of label
                    // entries.
                    a = _STRINGDATA_.GetData(536).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_DEF:
                    a = _STRINGDATA_.GetData(537).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_HP:
                    a = _STRINGDATA_.GetData(538).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_FAITH:
                    a = _STRINGDATA_.GetData(539).pString + "+" + uAddNum[nLv - 1];
                    break;
                case RuneType.ADD_SKILLPOWER:
                    a = _STRINGDATA_.GetData(540).pString + "+" + uAddNum[nLv - 1];
                    break;
            }

            return a;
        }

        public int GetNeedExp(uint uLv) {
            // Example: level 2 at rank byte 3 gives (2 * 3 * 5)^2 = 900.
            return (int)System.Math.Pow(uLv * (byte)cRank * 5, 2);
        }

        public int GetThisExp(uint uLv) {
            // IRON returns 50 at every level, while other ranks scale with level; level 2 at rank
            // byte 3 gives 300.
            if (cRank == SVR_DEFINE.RANK.IRON)
                return 50;

            return (int)uLv * (byte)cRank * 50;
        }

        public int GetSellPrice(uint uLv) {
            // This is integer division. Example: level 2 at rank byte 3 gives 6000 / 5 = 1200.
            return (int)(uLv * 1000 * (byte)cRank) / 5;
        }

	}
}
