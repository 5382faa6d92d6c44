using System.Collections.Generic;

namespace TELRELIN.GameData {
    /// <summary>
    /// The PvP shop: each row sells one item for nPvpReward PvP points.
    /// </summary>
    public class _PVPDATA_ : _GAMEDATA_<_PVPDATA_> {
        public uint uItemID = GetUInt("itemid");
        public int nPvpReward = GetInt("pvp_reward");

        /// <summary>
        /// Row ids in load order.
        /// </summary>
        public static List<uint> ShopList = new List<uint>();

        public _PVPDATA_() {
            ShopList.Add(id);
        }
    }
}
