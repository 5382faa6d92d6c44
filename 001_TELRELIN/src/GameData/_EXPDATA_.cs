/*
 * As rows are constructed, each row's per-level values are added to static running sums, and each
 * row stores the sums reached so far. The totals are therefore cumulative only if rows are built
 * once each, in level order. LevelList records ids in that same construction order.
 */
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System.Collections.Generic;

namespace TELRELIN.GameData {
    public class _EXPDATA_ : _GAMEDATA_<_EXPDATA_>
    {
        public uint uPlayerExp = GetUInt("player_exp");
        public byte cAdvantureOpen = GetByte("open_advanture");
        public uint uPlayerAP = GetUInt("player_AP");

        public uint uHeroNeed = GetUInt("hero");

        public uint uGodNeed = GetUInt("god");
        public uint uLandNeed = GetUInt("land");

        public static List<uint> LevelList = new List<uint>();
        public uint uPlayerExpTotal;
        public uint uHeroNeedTotal;
        public uint uGodNeedTotal;
        public uint uLandNeedTotal;
        public byte cAdvantureNum;

        private static uint uTotalPlayerExp = 0;
        private static uint uTotalHeroNeed = 0;
        private static uint uTotalGodNeed = 0;
        private static uint uTotalLandNeed = 0;
        private static byte cAdvantureTotal = 0;

        public _EXPDATA_(){
            // The sums are unsigned and the adventure counter is a byte, so very large tables wrap
            // around instead of failing. Example: rows with player_exp 100, 150 and 200 get
            // uPlayerExpTotal 100, 250 and 450.
            uTotalPlayerExp += uPlayerExp;
            uTotalHeroNeed += uHeroNeed;
            uTotalGodNeed += uGodNeed;
            uTotalLandNeed += uLandNeed;
            cAdvantureTotal += cAdvantureOpen;

            uPlayerExpTotal = uTotalPlayerExp;
            uHeroNeedTotal = uTotalHeroNeed;
            uGodNeedTotal = uTotalGodNeed;
            uLandNeedTotal = uTotalLandNeed;
            cAdvantureNum = cAdvantureTotal;
            LevelList.Add(id);
        }

    }
}
