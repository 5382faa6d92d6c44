/*
 * Each loaded row registers its id and weight in one of two static sorted lists, depending on the
 * row's type. The two static draw methods then pick five ids each by weighted random choice from
 * those lists. Rows of any other type are skipped, and a repeated id keeps the first weight it was
 * registered with.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TELRELIN.GameData {

    public class _BLACKMARKET_ : _GAMEDATA_<_BLACKMARKET_>{
		public uint uHeroID = GetUInt("hero_id");
		public WorkType Type = (WorkType)GetByte("type");
		public int nMoney = GetInt("money");
		public int nPoint = GetInt("point");
		public int nProb = GetInt("prob");

		public static SortedList<uint,int> SellProbList = new SortedList<uint,int>();
		public static SortedList<uint,int> BuyProbList = new SortedList<uint,int>();

		public enum WorkType : byte{
		    SELL = 1,
		    BUY = 2,
		}

		public _BLACKMARKET_()
        {
            // Field initializers run before this body, so Type and nProb already hold the row's
            // values here.
            if (Type == WorkType.SELL)
            {
                if(!SellProbList.ContainsKey(id))
                SellProbList.Add(id, nProb);
            }
            else if (Type == WorkType.BUY)
            {
                if(!BuyProbList.ContainsKey(id))
                BuyProbList.Add(id, nProb);
            }
	    }

        public static uint[] GetBuyHero() {
            List<uint> BuyList = new List<uint>();
            for (int i = 0; i < 5; i++) {
                // SortedList keeps its keys in ascending order, so the index drawn from Values
                // lines up with ElementAt on the same list. The five draws are independent, so the
                // same id can appear more than once.
                int r = Utility.CumulativeDistribution(BuyProbList.Values.ToArray());
                BuyList.Add(BuyProbList.ElementAt(r).Key);
            }

            return BuyList.ToArray();
            }

        public static uint[] GetSellHero() {
            List<uint> SellList = new List<uint>();
            for (int i = 0; i < 5; i++) {
                int r = Utility.CumulativeDistribution(SellProbList.Values.ToArray());
                SellList.Add(SellProbList.ElementAt(r).Key);
            }

            return SellList.ToArray();
        }


    }
}
