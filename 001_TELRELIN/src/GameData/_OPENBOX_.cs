/*
 * Box rows hold item ids and matching weights, both read as arrays of 60. GetItem returns either
 * one id drawn by weight or every non-zero id, depending on the row's open type.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData 
{

    public class _OPENBOX_ : _GAMEDATA_<_OPENBOX_>{
		public ItemType iItemType = (ItemType)GetByte("item_type");
		public OpenType oOpenType = (OpenType)GetByte("open_type");
		public uint[] uItems = GetUIntToArray("item",60);
		public int[] nPron = GetintToArray("prob",60);

		public enum OpenType : byte{
            PROB = 0,
            NO_PROB = 1
		}

		public enum ItemType : byte{
            HERO = 0,
            ITEM = 1,
            RUNE = 2,
            HeroId = HERO,
            ItemId = ITEM,
            RuneId = RUNE
		}

        public _OPENBOX_()
        {
		}

        public List<uint> GetItem(){
            List<uint> list = new List<uint>();
            switch(oOpenType){
                case OpenType.PROB :
                    // The drawn weight index is used directly as the item index, so weights must
                    // line up with items. An open type outside the two cases returns an empty
                    // list.
                    list.Add(uItems[Utility.CumulativeDistribution(nPron)]);
                break;
                case OpenType.NO_PROB :
                foreach(uint id in uItems){
                        if(id != 0)
                            list.Add(id);
                    }
                break;
            }
            return list;
        }
	}
}
