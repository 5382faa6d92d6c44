using System.Collections.Generic;

namespace TELRELIN.GameData {

    public class _RANDOMNAME_ : _GAMEDATA_<_RANDOMNAME_>{
		public string pFirstName = GetString("first_name");
		public string pManName = GetString("man_name");
		public string pWomanName = GetString("woman_name");
        
        public static List<uint> uIDs = new List<uint>();

        /// <summary>
        /// Surname and given name come from two separate rows.
        /// </summary>
        public static string GetManName() {
            // The bound is Count-2, so the range the picks can reach depends on whether
            // GetRandomInt includes its upper end.
            return GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-2)]).pFirstName + GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-2)]).pManName;
        }

        public static string GetWomanName() {
            return GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-2)]).pFirstName + GetData(uIDs[Utility.GetRandomInt(0, uIDs.Count-2)]).pWomanName;

        }

        public _RANDOMNAME_() {

            uIDs.Add(id);
        }
	}
}
