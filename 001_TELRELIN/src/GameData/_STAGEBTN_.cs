/*
 * Stage buttons with mode 2 are skipped, and the rest are sorted by button type into a normal list
 * or an activity list in load order. Hero buttons, type 5 and any other type join neither list.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData {
    public class _STAGEBTN_ : _GAMEDATA_<_STAGEBTN_>{
		public BtnType StageBtnType = (BtnType)GetByte("type");
		public string pBtnName = GetString("name");
		public byte cMode = GetByte("mode");
		public List<uint> StageIDList = GetUIntToList("stage",20);

		public enum BtnType : byte{
			NORMAL = 1,
			ACTIVITY = 2,
            HERO = 3,
            _5 = 5
		}

		public static List<_STAGEBTN_> StageBtnList = new List<_STAGEBTN_>();
        public static List<_STAGEBTN_> ActivityStageBtnList = new List<_STAGEBTN_>();

		public _STAGEBTN_(){
		    if (cMode == 2) {
                return;
			}

			switch (StageBtnType) {
			case BtnType.NORMAL:
				StageBtnList.Add (this);
				break;
			case BtnType.ACTIVITY:
				ActivityStageBtnList.Add (this);
				break;
			default:
				return;
			}
		}
	}
}
