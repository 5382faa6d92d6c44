/*
 * Shared game constants: caps for stats and gold, index constants into per-character arrays (base
 * parameters, derived statuses, resistances, equipment and appearance slots), chat type codes, and
 * static formulas that turn a base parameter array into derived stats. The formulas index that
 * array with the BASEPARAM_* constants, so it needs at least 6 entries in the order STR, VIT, DEX,
 * AGI, INT, MND. Each formula sums float terms and truncates toward zero with an int cast.
 */
namespace TELRELIN.Defines
{
	public static class COMDEF
	{
		/// <summary>
		/// カンストほぼ全部
		/// </summary>
		public const ushort MAX_HP			= 9999;
		/// <summary>
		/// These caps are plain constants; the formulas below do not clamp to them, so GetMaxHp can
		/// return more than MAX_HP.
		/// </summary>
		public const ushort MAX_MP			= 9999;
		public const uint	MAX_EXP			= 99999999;
		public const ushort MAX_LV			= 999;
		public const uint	MAX_GOLD		= 99999999;
		public const byte	MAX_INVENTORY_CAPACITY = 100;
		public const int	MAX_ACTIVETIMEGAGE_COUNT = 1000;

		public const uint	MAX_LOGIN_ID	= 400000000;
		
		// 性別の選択肢 (0:男性 1:女性)
		public const byte GENDER_MALE			= 0;
		public const byte GENDER_FAMALE			= 1;
		
		// 基本パラメータの添え字
		public const byte BASEPARAM_STR			= 0;
		public const byte BASEPARAM_VIT			= 1;
		public const byte BASEPARAM_DEX			= 2;
		public const byte BASEPARAM_AGI			= 3;
		public const byte BASEPARAM_INT			= 4;
		public const byte BASEPARAM_MND			= 5;
		
		// 基本パラメータの数
		public const byte BASEPARAM_MAX			= 6;
		
		// 素のステータス(内部結線用)
		public const byte CHARSTATUS_PHY_ATK			= 0;	// 物理攻撃力
		public const byte CHARSTATUS_PHY_DEF			= 1;	// 物理防御力
		public const byte CHARSTATUS_ELE_ATK			= 2;	// 魔法攻撃力
		public const byte CHARSTATUS_ELE_DEF			= 3;	// 魔法防御力
		public const byte CHARSTATUS_GUARD_RATE			= 4;	// 防御値
		public const byte CHARSTATUS_GUARD_PHY_DEF		= 5;	// 防御力(物理)
		public const byte CHARSTATUS_GUARD_ELE_DEF		= 6;	// 防御力(魔法)
		public const byte CHARSTATUS_ACCURACY			= 7;	// 命中精度
		public const byte CHARSTATUS_DODGE				= 8;	// 回避率
		
		// 素のステータス数
		public const byte CHARSTATUS_MAX		= 9;
		
		// 属性、状態異常の添え字
		// ※元素属性
		public const byte CHARSTATUS_RESIST_SLASH	= 0;	// 斬撃
		public const byte CHARSTATUS_RESIST_STAB	= 1;	// 刺突
		public const byte CHARSTATUS_RESIST_STRIKE	= 2;	// 打撃
		public const byte CHARSTATUS_RESIST_FIRE	= 3;	// 火
		public const byte CHARSTATUS_RESIST_WATER	= 4;	// 水
		public const byte CHARSTATUS_RESIST_WIND	= 5;	// 風
		public const byte CHARSTATUS_RESIST_EARTH	= 6;	// 土
		public const byte CHARSTATUS_RESIST_SPIRIT	= 7;	// 光

		// ※状態異常
		public const byte CHARSTATUS_RESIST_C_MAX	= 8;	// 状態異常個数
		/// <summary>
		/// RESIST_C_MAX is 8, the count of element entries 0–7, and it shares its value with the
		/// first ailment index, so ailments run 8–9 and CHARSTATUS_RESIST_MAX (10) covers both
		/// groups.
		/// </summary>
		public const byte CHARSTATUS_RESIST_PHY_ABSENCE	= 8;	// 即死
        public const byte CHARSTATUS_RESIST_ELE_ABSENCE	= 9;	// 消去

		// 属性、状態異常の数
		public const byte CHARSTATUS_RESIST_MAX			= 10;

		// ステータス計算式
		public static int GetMaxHp(int level, int[] status)
		{
			// Worked example with level 10 and VIT, STR and MND all 10: 135 + 10 + 45 + 15 = 205.
			// DEX, AGI and INT play no part.
			return (int)(status[BASEPARAM_VIT] * 13.5f + level + status[BASEPARAM_STR] * 4.5f + status[BASEPARAM_MND] * 1.5f);
		}
		public static int GetMaxMp(int level, int[] status)
		{
			// With level 10 and MND, INT and VIT all 10 this gives 65 + 10 + 15 + 5 = 95.
			return (int)(status[BASEPARAM_MND] * 6.5f + level + status[BASEPARAM_INT] * 1.5f + status[BASEPARAM_VIT] * 0.5f);
		}
		public static int GetAttackPower_Physics(int[] status)
		{
			// The division terms add fractions before the truncating cast: with STR, DEX and VIT
			// all 10 this is 30 + 5.56 + 2.86 ≈ 38.4, returned as 38. The three formulas below use
			// the same ×3, /1.8, /3.5 pattern on other parameters.
			return (int)(status[BASEPARAM_STR] * 3.0f + status[BASEPARAM_DEX] / 1.8f + status[BASEPARAM_VIT] / 3.5f);
		}
		public static int GetDiffencePower_Physics (int[] status)
		{
			return (int)(status[BASEPARAM_VIT] * 3.0f + status[BASEPARAM_DEX] / 1.8f + status[BASEPARAM_MND] / 3.5f);
		}
		public static int GetAttackPower_Magical(int[] status)
		{
			return (int)(status[BASEPARAM_INT] * 3.0f + status[BASEPARAM_AGI] / 1.8f + status[BASEPARAM_MND] / 3.5f);
		}
		public static int GetDiffencePower_Magical(int[] status)
		{
			return (int)(status[BASEPARAM_MND] * 3.0f + status[BASEPARAM_AGI] / 1.8f + status[BASEPARAM_VIT] / 3.5f);
		}
		public static int GetHitRate(int[] status)
		{
			// Hit rate, evasion and speed each use a ×2.3 main term, a second term and a ×0.8
			// third term; evasion adds DEX as it is, while speed divides it by 1.5.
			return (int)(status[BASEPARAM_DEX] * 2.3f + status[BASEPARAM_AGI] + status[BASEPARAM_STR] * 0.8f);
		}
		public static int GetEvasion(int[] status)
		{
			return (int)(status[BASEPARAM_AGI] * 2.3f + status[BASEPARAM_DEX] + status[BASEPARAM_INT] * 0.8f);
		}
		public static int GetSpeed(int[] status)
		{
			return (int)(status[BASEPARAM_AGI] * 2.3f + status[BASEPARAM_DEX] / 1.5f + status[BASEPARAM_INT] * 0.8f);
		}
		
		/*
		 * 装備品を装備できる部位の添え字。装備部位の数を定義。
		 */
		public const byte EQUIP_PARTS_HELMET			= 0;
		public const byte EQUIP_PARTS_ARMOR				= 1;
		public const byte EQUIP_PARTS_GLOVES			= 2;
		public const byte EQUIP_PARTS_BOOTS				= 3;
		public const byte EQUIP_PARTS_ACCESSORY			= 4;
		public const byte EQUIP_PARTS_MAX				= 5;
		
		/// <summary>
		/// A separate index space from EQUIP_PARTS, so the same number names a different slot in
		/// each; EQUIP_OUTLOOK_MAX is the slot count.
		/// </summary>
		public const byte EQUIP_OUTLOOK_HEAD			= 0;
		public const byte EQUIP_OUTLOOK_MASK			= 1;
		public const byte EQUIP_OUTLOOK_BACK			= 2;
		public const byte EQUIP_OUTLOOK_RIDE			= 3;
		public const byte EQUIP_OUTLOOK_SUIT			= 4;
		public const byte EQUIP_OUTLOOK_SHIELDLEFT		= 5;
		public const byte EQUIP_OUTLOOK_SHIELDRIGHT		= 6;
		public const byte EQUIP_OUTLOOK_WEAPONLEFT		= 7;
		public const byte EQUIP_OUTLOOK_WEAPONRIGHT		= 8;
		public const byte EQUIP_OUTLOOK_MAX				= 9;
		
		
		public const byte	AVA_BASE_FACE				= 0;
		public const byte	AVA_BASE_HAIR				= 1;
		public const byte	AVA_BASE_HAIRCOLOR			= 2;
		public const byte	AVA_BASE_BIRTHDAY			= 3;		// 誕生日
		public const byte	AVA_BASE_MAX				= 4;
		
		/// <summary>
		/// These indices have their own numbering: the suit is 0 here but EQUIP_OUTLOOK_SUIT is 4.
		/// </summary>
		public const byte    JOB_OUTLOOK_SUIT			= 0;
		public const byte    JOB_OUTLOOK_LSHIELD			= 1;
		public const byte    JOB_OUTLOOK_RSHIELD			= 2;
		public const byte    JOB_OUTLOOK_LWEAPON			= 3;
		public const byte    JOB_OUTLOOK_RWEAPON			= 4;
		public const byte    JOB_OUTLOOK_MAX				= 5;
		
		/// <summary>
		/// A mask for bit 0 only; ANDing a value with it clears every other bit.
		/// </summary>
		public const byte	 CHAR_F_STATE_BATTLE_MASK	= 0x01;
		
		/// <summary>
		/// Chat type codes start at 1, so 0 is none of the listed types.
		/// </summary>
		public const byte	 CHAT_TYPE_SAY				= 1;
		public const byte	 CHAT_TYPE_GUILD			= 2;
		public const byte	 CHAT_TYPE_GROUP			= 3;
		public const byte	 CHAT_TYPE_PRIVATE			= 4;
		public const byte	 CHAT_TYPE_BORADCAST		= 5;
		public const byte	 CHAT_TYPE_SYSTEM			= 6;
		public const byte	 CHAT_TYPE_MESSSAGEBOX		= 7;
		
		
	}
}
