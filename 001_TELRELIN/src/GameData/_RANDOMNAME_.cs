/*
 * Builds names by pairing a family name and a given name taken from rows drawn separately, out of
 * the ids collected as rows are constructed.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData {

    public class _RANDOMNAME_ : _GAMEDATA_<_RANDOMNAME_>{
		public string pFirstName = GetString("first_name");
		public string pManName = GetString("man_name");
		public string pWomanName = GetString("woman_name");
        
        public static List<uint> uIDs = new List<uint>();

        public static string GetManName() {
            // GetRandomInt includes its upper end, so Count-1 can pick every row.
            return GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-1)]).pFirstName + GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-1)]).pManName;
        }

        /// <summary>
        /// This follows the same scheme as GetManName but uses the woman column. The two halves
        /// come from separate draws and may come from different rows. With no rows loaded, the
        /// lookup into uIDs throws.
        /// </summary>
        public static string GetWomanName() {
            return GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-1)]).pFirstName + GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-1)]).pWomanName;

        }

        public _RANDOMNAME_() {

            uIDs.Add(id);
        }
	}
}
