using System;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace TELRELIN.GameData {
    /// <summary>
    /// Turns the joined lists the server sends ("11001-11006-0") into numbers, and reads flags.
    /// </summary>
    public static class TransData {
        /// <summary>
        /// Splits on cSplit and keeps at most nNum values; empty pieces are dropped, so "" gives
        /// an empty array. "1-2-3" with nNum 2 gives {1, 2}.
        /// </summary>
        public static uint[] StringTransID(string pText, int nNum, char cSplit) {
            return Split(pText, nNum, cSplit).Select(s => Convert.ToUInt32(s)).ToArray();
        }

        public static long[] StringTransLong(string pText, int nNum, char cSplit) {
            return Split(pText, nNum, cSplit).Select(s => Convert.ToInt64(s)).ToArray();
        }

        public static float[] StringTransFloat(string pText, int nNum, char cSplit) {
            return Split(pText, nNum, cSplit).Select(s => Convert.ToSingle(s)).ToArray();
        }

        private static IEnumerable<string> Split(string pText, int nNum, char cSplit) {
            return pText.Split(new char[] { cSplit }, StringSplitOptions.RemoveEmptyEntries).Take(nNum);
        }

        /// <summary>
        /// Clears the bits of uFlag in uTarget: DelFlag(2, ref 7) leaves 5.
        /// </summary>
        public static void DelFlag(uint uFlag, ref uint uTarget) {
            uTarget &= ~uFlag;
        }

        /// <summary>
        /// True when ActMap holds a record for uMapID (the stage button id) that is open at Now:
        /// lOpenTime to lCloseTime (DateTime ticks, inclusive) holds Now, Now's weekday bit is set in
        /// uFlag (FLAG_MONDAY to FLAG_SUNDAY), and lStartTime to lEndTime (ticks since midnight,
        /// inclusive) holds Now's time of day.
        /// </summary>
        public static bool CheakActMap(uint uMapID, Dictionary<uint, DB_ACTMAP_DATA> ActMap, DateTime Now) {
            DB_ACTMAP_DATA d;
            if (!ActMap.TryGetValue(uMapID, out d))
                return false;
            if (Now.Ticks < d.lOpenTime || Now.Ticks > d.lCloseTime)
                return false;
            if ((d.uFlag & (1u << (((int)Now.DayOfWeek + 6) % 7))) == 0)
                return false;
            long lTimeOfDay = Now.TimeOfDay.Ticks;
            return lTimeOfDay >= d.lStartTime && lTimeOfDay <= d.lEndTime;
        }
    }
}
