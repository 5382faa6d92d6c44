using System.Collections.Generic;

namespace TELRELIN.GameData {
    /// <summary>
    /// Tutorial steps. Step n of tutorial t has id t*100+n, so a tutorial has up to 99 steps.
    /// </summary>
    public class _TUTORIALDATA_ : _GAMEDATA_<_TUTORIALDATA_> {
        public Type cType = (Type)GetByte("type");
        /// <summary>
        /// param1..param3; a missing one is "".
        /// </summary>
        public string[] pParams = GetStringToArray("param", 3);

        /// <summary>
        /// The two windows name the same three step kinds differently.
        /// </summary>
        public enum Type : byte {
            E_BIND = 1,
            E_MID = 2,
            E_TIP = 3,
            kGuid = E_BIND,
            kTalk = E_MID,
            kBlack = E_TIP,
        }

        /// <summary>
        /// The steps of tutorial uID in order; empty when it has none.
        /// </summary>
        public static List<_TUTORIALDATA_> Range(uint uID) {
            return RangeData(uID * 100 + 1, uID * 100 + 99);
        }
    }
}
