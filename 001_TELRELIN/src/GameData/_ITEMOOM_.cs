/*
 * Describes item rows read from data, with byte-backed enums for the item kind and the stacking
 * flag. Two members parse dash-separated text fields. nGetResource picks a random integer between
 * the first and last numbers of the resources field. GetFruitEffect returns exactly three unsigned
 * values from the effect field, padding missing ones with zero.
 */
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData {

    public class _ITEMOOM_ : _GAMEDATA_<_ITEMOOM_>{
		public string pIconID = GetString("icon");
		public string pName = GetString("name");
		public ItemType Type = (ItemType)GetByte("type");
		public byte cRank = GetByte("rank");
		public Stack IsStack = (Stack)GetByte("stack");
		public uint uComposeNum = GetUInt("compose_num");
		public uint uItemID = GetUInt("item_id");
		public uint uHeroID = GetUInt("hero_id");
		public uint uSkillID = GetUInt("skill_id");
		public uint uMoldID = GetUInt("mold_id");
		public string pEffect = GetString("eff_type");
		public uint uBoxID = GetUInt("box_id");
		public uint uKeyID = GetUInt("key_id");
		public string pResources = GetString("resources");
		public string pComment = GetString("comment");

		public enum ItemType : byte{
		  GOLD = 1,
		  FRIEND = 2,
		  STAR = 3,
		  GODGIFT = 4,
		  AP = 5,
		  NORMAL = 6,
		  BATTLE = 7,
		  EQUIP = 8,
		  BOX = 9,
		  RUNE = 10,
		  COMPOSE = 11,
		  RANKUP = 12,
		  SUMMON = 13,
		  FRUIT = 14,
		  BATTLE_UNLIMITED = 15,
		  SCROLLPACK = 16,
		  FRAGMENTPACK = 17,
		  INLAY_ARROWS = 18,
		  INLAYSTONE = 19,
		  KEY_CHOICE_P = 20,
		  KEY_CHOICE_R = 21,
		}

		public enum Stack : byte{
		  FALSE = 0,
		  TRUE = 1,
		}

		public int nGetResource {
            get {
                // A single number such as "40" is both the first and last element, so both bounds
                // are 40, while "10-20" uses 10 and 20. int.Parse throws on an empty or
                // non-numeric field.
                string[] strResources = pResources.Split('-');
                return Utility.GetRandomInt(int.Parse(strResources[0]), int.Parse(strResources[strResources.Length - 1]));
            }
        }

		public uint[] GetFruitEffect(){
            string[] strTemp = pEffect.Split('-');
            string[] strFruitEffect = new string[3];

            for (int i = 0; i < 3; i++)
            {
                // Example: "5-8" becomes 5, 8, 0, and any parts beyond the third are ignored.
                if(i < strTemp.Length)
                    strFruitEffect[i] = strTemp[i];
                else
                    strFruitEffect[i] = "0";
            }

            uint[] uTemp = new uint[3];

            for (int i = 0; i < 3; i++)
            {
                uTemp[i] = uint.Parse(strFruitEffect[i]);
                
            }

			return  uTemp;
		}


	}
}
