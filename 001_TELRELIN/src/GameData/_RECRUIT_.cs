/*
 * Each row carries a weight for each of five draw pools, and construction adds the row's id to
 * every pool where that weight is non-zero. GetHero builds running totals over the chosen pool,
 * draws a float between zero and the total, and returns the hero data whose interval holds the
 * draw. Row ids are therefore used as hero ids. An unknown pool type, or a pool whose weights sum
 * to zero or less, gives null.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData {
    public class _RECRUIT_ : _GAMEDATA_<_RECRUIT_>{
		public float fSwordProb = GetFloat("sword");
		public float fAxeProb = GetFloat("axe");
		public float fBowProb = GetFloat("bow");
		public float fFriendProb = GetFloat("friend");
		public float fStarProb = GetFloat("star");

        public static List<DrawData> SwordProb = new List<DrawData>();
        public static List<DrawData> AxeProb = new List<DrawData>();
        public static List<DrawData> BowProb = new List<DrawData>();
        public static List<DrawData> FriendProb = new List<DrawData>();
        public static List<DrawData> StarProb = new List<DrawData>();

        public class DrawData
        {
            public uint uID;
            public float fProb;

            public DrawData(uint ID, float Prob)
            {
                uID = ID;
                fProb = Prob;
            }
        }

        public enum Type : byte
        {
            SWORD = 0,
            AXE = 1,
            BOW,
            FRIEND,
            STAR
		}

        public _RECRUIT_()
        {
            if (fSwordProb != 0)
                SwordProb.Add(new DrawData(id, fSwordProb));

            if (fAxeProb != 0)
                AxeProb.Add(new DrawData(id, fAxeProb));

            if (fBowProb != 0)
                BowProb.Add(new DrawData(id, fBowProb));

            if (fFriendProb != 0)
                FriendProb.Add(new DrawData(id,fFriendProb));

            if (fStarProb != 0)
                StarProb.Add(new DrawData(id,fStarProb));
        }

        public static _HERODATA_ GetHero(Type type)
        {
            // Every valid case replaces this list with a pool, so it only serves as an initial
            // value.
            List<DrawData> clsProb = new List<DrawData>();

            switch (type)
            {
                case Type.SWORD:
                    clsProb = SwordProb;
                    break;
                case Type.AXE:
                    clsProb = AxeProb;
                    break;
                case Type.BOW:
                    clsProb = BowProb;
                    break;
                case Type.FRIEND:
                    clsProb = FriendProb;
                    break;
                case Type.STAR:
                    clsProb = StarProb;
                    break;
                default:
                    return null;
            }

            // These are prefix sums with a leading zero. Weights 0.2, 0.5 and 0.3 give 0, 0.2, 0.7
            // and 1.0, and slot i covers the interval from fTotalProb[i] up to fTotalProb[i+1].
            float[] fTotalProb = new float[clsProb.Count + 1];
            for (int i = 0; i < fTotalProb.Length; i++)
            {
                fTotalProb[i] = i != 0 ? fTotalProb[i - 1] + clsProb[i - 1].fProb : 0;
            }

            if (fTotalProb[fTotalProb.Length - 1] <= 0)
            {
                return null;
            }

            float fRandomdata = Utility.GetRandomFloat(0, fTotalProb[fTotalProb.Length - 1]);

            int nResult = -1;

            for (int i = 0; i < fTotalProb.Length - 1 && nResult == -1; i++)
            {
                // Example with the sums above: a draw of 0.45 fails slot 0, which ends at 0.2, and
                // matches slot 1, which runs from 0.2 to 0.7.
                if (fRandomdata >= fTotalProb[i] && fRandomdata < fTotalProb[i + 1])
                {
                    nResult = i;
                    break;
                }
            }

            return _HERODATA_.GetData(clsProb[nResult].uID);
        }
    }
}
