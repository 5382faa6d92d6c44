/*
 * Shop rows load through the base Load, and then a fixed set of row ids is indexed by their
 * comment text so that a product id string can find its row. Duplicate comments keep the first
 * row, and an unknown product id yields null.
 */
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData {

    public class _SHOP_ : _GAMEDATA_<_SHOP_>{
		public uint uPicID = GetUInt("pic_id");
		public string pName = GetString("name");
		public CostType cCostType = (CostType)GetByte("cost_type");
		public uint uItemID = GetUInt("itemid");
		public uint uHeroID = GetUInt("heroid");
		public uint uLimit = GetUInt("limit");
		public uint uPosition = GetUInt("sell_position");
		public uint uPrice = GetUInt("price");
		public string pComment = GetString("comment");
			
		public enum CostType : byte{
		    ONCE = 1,
		    FOREVER = 2,
		}

		public static  uint[] shopDataIds ={17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36,37,38,39,40};
        public static  Dictionary<string, _SHOP_> buyPointShopData = new Dictionary<string, _SHOP_>();

        public static void Load(List<Hashtable> Data_list)
        {
            // The base load runs first so that GetData can find the rows indexed below.
            _GAMEDATA_<_SHOP_>.Load(Data_list);

            foreach (uint id in shopDataIds)
            {
                _SHOP_ data = GetData(id);
                if (!buyPointShopData.ContainsKey(data.pComment)) {
                    buyPointShopData.Add(data.pComment, data);
                }
            }
        }



		/// <summary>
		/// TryGetValue leaves data null on a miss, so callers must check the result. A null product
		/// id makes the Dictionary lookup throw.
		/// </summary>
		public static _SHOP_ GetDataByProductID(string pProductID){
            _SHOP_ data;
            buyPointShopData.TryGetValue(pProductID, out data);
			return data;
		}
	}
}
