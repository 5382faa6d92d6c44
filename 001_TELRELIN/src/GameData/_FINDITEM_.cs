/*
 * Row weights are collected in construction order. GetItem draws an index from those weights and
 * turns it into a 1-based id, so row ids must run 1, 2, 3 in that same order with no gaps.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData {
    public class _FINDITEM_ : _GAMEDATA_<_FINDITEM_>{
		public int nProb = GetInt("prob");
		public ItemType Type = (ItemType)GetByte("type");
		public uint uItemID = GetUInt("itemid");

        public static List<int> ProbArea = new List<int>();

		public enum ItemType : byte{
            ITEM = 0,
            EQUIP = 1,
            BOX = 2,
            GOLD = 3,
            FRIEND = 4,
            STAR = 5
		}

        public _FINDITEM_()
        {
            ProbArea.Add(nProb);
        }

        public static _FINDITEM_ GetItem()
        {

            // Example: with weights 10, 30 and 60, a draw that returns index 2 fetches the row
            // with id 3.
            return GetData((uint)(Utility.CumulativeDistribution(ProbArea.ToArray())+1));
        }

    }
}
