/*
 * Describes a data row whose type byte tells what kind of target its link ids (read with a count
 * of 5) refer to, alongside an effect id, an integer bonus, a float bonus and text fields.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData {
    public class _GODPOWER_ : _GAMEDATA_<_GODPOWER_>{
		public string pName = GetString("name");
		public LinkType Type = (LinkType)GetByte("type");
		public List<uint> uLinks = GetUIntToList("link",5);
		public uint uEffect = GetUInt("effect");
        public int nAddition = GetInt("addition");
		public float fAddValue = GetFloat("addvalue");
		public string pComment = GetString("comment");

		public enum LinkType : byte{
            HERO = 0,
            EQUIP = 1,
            RUNE = 2,
            STAGE = 3,
		}

	}
}
