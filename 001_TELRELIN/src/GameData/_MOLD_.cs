
/*
 * Each row holds four levels of "min-max" stat ranges, and the constructor picks which stat the
 * row boosts from the first non-empty column among attack, defense and HP. GetMold rolls a level,
 * then draws a stat value and a growth value from that level's ranges into a MoldData. The Get*
 * methods combine a level, a growth value and a base stat into a final stat.
 */
namespace TELRELIN.GameData {
    public class _MOLD_ : _GAMEDATA_<_MOLD_>{
		public AddType cAddType;
		public string[] pAtk = GetStringToArray("atk",4);
		public string[] pDef = GetStringToArray("def",4);
		public string[] pHp = GetStringToArray("hp",4);
		public string[] pParam = GetStringToArray("grow",4);

		public enum AddType : byte{
		    ATK = 0,
		    DEF = 1,
		    HP = 2,
		    WEAPON = ATK,
		    DEFENSE = DEF,
		    AType_ATK = ATK,
		    AType_DEF = DEF,
		    AType_HP = HP,
		}

        public _MOLD_()
        {
            if (pAtk[0] != string.Empty)
                cAddType = AddType.ATK;
            else if (pDef[0] != string.Empty)
                cAddType = AddType.DEF;
            else if (pHp[0] != string.Empty)
                cAddType = AddType.HP;
        }

        public MoldData GetMold(){
            // r serves as a 1-based index into the four-element arrays, so r-1 must stay within 0
            // to 3, and r is also stored as the result's level.
            int r = Utility.GetRandomInt(1, 4);

            string[] pValue = new string[0];
            string[] pParamValue = pParam[r-1].Split('-');

            switch (cAddType)
            {
                case AddType.ATK:
                    pValue = pAtk[r-1].Split('-');
                    break;
                case AddType.DEF:
                    pValue = pDef[r-1].Split('-');
                    break;
                case AddType.HP:
                    pValue = pHp[r-1].Split('-');
                    break;
                default:
                    break;
            }

            // A range with fewer than two parts, such as an empty cell, yields 0 instead of
            // throwing; a range with more than two parts uses only the first two.
            int nValue = pValue.Length < 2 ? 0 : Utility.GetRandomInt(int.Parse(pValue[0]), int.Parse(pValue[1]));
            int nParam = pParamValue.Length < 2 ? 0 : Utility.GetRandomInt(int.Parse(pParamValue[0]), int.Parse(pParamValue[1]));

            return new MoldData(nValue, nParam, (byte)r);
        }

        public class MoldData
        {
            public uint uValue;
            public uint uParam;
            public byte cMoldLv;

            public MoldData(int Value, int Param, byte MoldLv)
            {
                uValue = (uint)Value;
                uParam = (uint)Param;
                cMoldLv = MoldLv;
            }
        }

        public int GetAtk(int Lv, uint uAtkParam, uint uAtk)
        {
            // Lv / 1.5f is float division. Example with Lv 10, growth 20 and base 100: 1.0 * 22 *
            // 0.99^6.67 is about 22 * 0.935 = 20.6, giving 121 after rounding. Math.Round sends
            // exact midpoints to the even number.
            return (int)System.Math.Round((0.1f * Lv) * ((uAtkParam * 1.1f)) * System.Math.Pow(0.99f, Lv / 1.5f) + uAtk, 0);
        }

        public int GetDEF(int Lv, uint uDefParam, uint uDef)
        {
           // This uses the same curve as GetAtk, with a growth multiplier of 1.12 here and 1.5 in
           // GetHP.
           return (int)System.Math.Round((0.1f * Lv) * ((uDefParam * 1.12f)) * System.Math.Pow(0.99f, Lv / 1.5f) + uDef, 0);
        }
        public int GetHP(int Lv, uint uHpParam, uint uHp)
        {
            return (int)System.Math.Round((0.1f * Lv) * ((uHpParam * 1.5f)) * System.Math.Pow(0.99f, Lv / 1.5f) + uHp, 0);
        }
	}
}
